using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Apex
{
	struct WideLine1
	{
		public double Start;
		public double End;

		public WideLine1(double start, double end)
		{
			Start= start;
			End= end;
		}

		public double Lerp(double t= .5)
		{
			return Start*(1-t) + End*t;
		}

		public double TOf(double point)
		{
			// The parameter comes from projecting onto the span: t = (point-Start)*d/d², so
			// Start=2, End=6, point=5 gives 3*4/16 = 0.75. It is not clamped, so points outside
			// the span give t below 0 or above 1.
			var d= End-Start;
			double t= .5;
			// A zero-length span has no direction, so every point maps to the midpoint parameter
			// 0.5 instead of dividing by zero.
			if(d!=0)
			{
				var lenSq= d*d;
				t= (point-Start)*d / lenSq;
			}
			return t;			
		}
	}

	//----------------------------------------------------------------------------

	[Serializable]
	public partial struct WideLine2
	{
		public WideVector2 Start;
		public WideVector2 End;

		public WideLine2(in WideVector2 start, in WideVector2 end)
		{
			Start= start;
			End= end;
		}

        //----------------------------------------

        public double Length {  get { return System.Math.Sqrt(LengthSquared); } }

        public double LengthSquared { get
            {
                var x= Start.X - End.X;
                var y= Start.Y - End.Y;
                return x*x + y*y;
            }
        }

		//----------------------------------------

		public double LerpX(double t= .5)
		{
			return Start.X*(1-t) + End.X*t;
		}

		public double LerpY(double t= .5)
		{
			return Start.Y*(1-t) + End.Y*t;
		}

		public WideVector2 LerpXY(double tx= .5, double ty= .5)
		{
			return new WideVector2(
				Start.X*(1-tx) + End.X*tx,
				Start.Y*(1-ty) + End.Y*ty);
		}

		public WideVector2 Lerp(double t= .5)
		{
			return new WideVector2(Start.X*(1-t) + End.X*t, Start.Y*(1-t) + End.Y*t);
		}

		/// <summary>
		/// Where the infinite lines cross, as parameters along each (0 at Start, 1 at End); false
		/// for parallel or degenerate lines.
		/// </summary>
		public bool GetIntersectWith(in WideLine2 other, out double t, out double tOther)
		{
			double dx= End.X-Start.X, dy= End.Y-Start.Y;
			double ex= other.End.X-other.Start.X, ey= other.End.Y-other.Start.Y;
			double det= dx*ey - dy*ex;
			t= tOther= 0;
			if(det==0) return false;
			double sx= other.Start.X-Start.X, sy= other.Start.Y-Start.Y;
			t= (sx*ey - sy*ex) / det;
			tOther= (sx*dy - sy*dx) / det;
			return true;
		}

		/// <summary>
		/// Parameter of the point on the infinite line nearest pos; a zero-length line gives degenerateT.
		/// </summary>
		public double NearestT(in WideVector2 pos, double degenerateT = .5)
		{
			double dx= End.X-Start.X, dy= End.Y-Start.Y;
			double lenSq= dx*dx + dy*dy;
			if(lenSq==0) return degenerateT;
			return ((pos.X-Start.X)*dx + (pos.Y-Start.Y)*dy) / lenSq;
		}

		/// <summary>
		/// Distance of pos from the infinite line, positive on the left (counter-clockwise) side.
		/// </summary>
		public double SignedPointLineDistance(in WideVector2 pos)
		{
			double dx= End.X-Start.X, dy= End.Y-Start.Y;
			double len= System.Math.Sqrt(dx*dx + dy*dy);
			if(len==0) return System.Math.Sqrt(pos.DistanceSquared(Start));
			return (dx*(pos.Y-Start.Y) - dy*(pos.X-Start.X)) / len;
		}

		//----------------------------------------

		WideRange1 TRangeForX(in WideRange1 range)
		{
			// A vertical line never changes X, so either every t lies inside the X range or none
			// does; the division below would be by zero.
			if(End.X==Start.X)	// special case: line is vertical
			{
				return Start.X>=range.Min && Start.X<=range.Max ? WideRange1.Full : WideRange1.Empty;
			}

			double r= 1 / (End.X-Start.X);		
			double t0= (range.Min-Start.X) * r;
			double t1= (range.Max-Start.X) * r;

			// A negative X delta makes range.Min map to the larger t, so the pair is swapped to
			// keep Min <= Max. For Start.X=4, End.X=0 and range [1,3], t0=0.75 and t1=0.25, giving
			// [0.25,0.75].
			return t0 > t1 ?
				new WideRange1 { Min= t1, Max= t0 } :
				new WideRange1 { Min= t0, Max= t1 }
			;
		}

		WideRange1 TRangeForY(in WideRange1 range)
		{
			// A horizontal line never changes Y, so the whole t range is either inside the Y range
			// or outside it.
			if(End.Y==Start.Y)	// special case: line is horizontal
			{
				return Start.Y>=range.Min && Start.Y<=range.Max ? WideRange1.Full : WideRange1.Empty;
			}

			double r= 1 / (End.Y-Start.Y);		
			double t0= (range.Min-Start.Y) * r;
			double t1= (range.Max-Start.Y) * r;

			return t0 > t1 ?
				new WideRange1 { Min= t1, Max= t0 } :
				new WideRange1 { Min= t0, Max= t1 }
			;
		}

        public double TOf(in WideVector2 pos)
        {
            return NearestT(pos, .5);
        }

        public double NearestTOnLineSegment(in WideVector2 pos)
        {
            return TOf(pos).Clamp01();
        }

        public WideVector2 NearestPointOnLineSegment(in WideVector2 pos)
        {
            return Lerp(NearestTOnLineSegment(pos));
        }

		//----------------------------------------

		// Rets null if the lines don't intersect, or are colinear
		public static WideVector2? Intersection(in WideLine2 line1, in WideLine2 line2, bool checkSegment)
		{
			return Intersection(line1, line2, checkSegment, checkSegment);
		}

		// Rets null if the lines don't intersect, or are colinear
		public static WideVector2? Intersection(in WideLine2 line1, in WideLine2 line2, bool checkSeg1, bool checkSeg2)
		{
			double l1x1= line1.Start.X;
			double l1x2= line1.End.X;
			double l2x1= line2.Start.X;
			double l2x2= line2.End.X;

			double l1y1= line1.Start.Y;
			double l1y2= line1.End.Y;
			double l2y1= line2.Start.Y;
			double l2y2= line2.End.Y;

			// A zero determinant means the direction vectors are parallel, which covers both
			// parallel and colinear lines, so both return null.
			double det= (l1x1-l1x2)*(l2y1-l2y2) - (l1y1-l1y2)*(l2x1-l2x2);
			
			if(det==0)
			{
				return null;
			}

			double lxy1= l1x1*l1y2-l1y1*l1x2;
			double lxy2= l2x1*l2y2-l2y1*l2x2;
			double invDet= 1 / det;

			double x= (lxy1*(l2x1-l2x2) - (l1x1-l1x2)*lxy2) * invDet;
			double y= (lxy1*(l2y1-l2y2) - (l1y1-l1y2)*lxy2) * invDet;

			// The segment test compares against the endpoint bounding box on each axis. Because
			// the point already lies on the infinite line, being inside the box means being on the
			// segment.
			if(checkSeg1)
			{
				if((x<l1x1 && x<l1x2) || (x>l1x1 && x>l1x2))
				{
					return null;
				}
				if((y<l1y1 && y<l1y2) || (y>l1y1 && y>l1y2))
				{
					return null;
				}
			}
			
			if(checkSeg2)
			{
				if((x<l2x1 && x<l2x2) || (x>l2x1 && x>l2x2))
				{
					return null;
				}
				if((y<l2y1 && y<l2y2) || (y>l2y1 && y>l2y2))
				{
					return null;
				}
			}

			return new WideVector2(x, y);
		}
	}

	//----------------------------------------------------------------------------

	public struct WideFace3: IMeasurementTerminal
	{
		public MiviVan.IfcStub Stub;
		List<IGroup<WideVector3>> triangles;

		public int Dimensionality { get { return 2; } }
		public List<IGroup<WideVector3>> Triangles { get { return triangles; } }

		public WideFace3(MiviVan.IfcStub stub, List<IGroup<WideVector3>> solarTriangles)
		{
			Stub= stub;
			triangles= solarTriangles;
		}
	}

	//----------------------------------------

	public struct WideMesh3: IMeasurementTerminal
	{
		public MiviVan.IfcStub Stub;
		List<IGroup<WideVector3>> triangles;

		public int Dimensionality { get { return 3; } }
		public List<IGroup<WideVector3>> Triangles { get { return triangles; } }

		public WideMesh3(MiviVan.IfcStub stub)
		{
			Stub= stub;
			triangles= stub.GetNonIndexedSolarTriangles();
		}
	}

	//----------------------------------------------------------------------------

	[Serializable]
	public partial struct WideLine3: IMeasurementTerminal, ISerialize, ISerializePacket
	{
		public WideVector3 Start;
		public WideVector3 End;

		public IEnumerable<WideVector3> Points { get
			{
				yield return Start;
				yield return End;
			}
		}

		public int Dimensionality { get { return 1; } }
		public List<IGroup<WideVector3>> Triangles { get { throw new Exception(); } }

		public WideVector3 Delta { [MethodImpl(MethodImplOptions.AggressiveInlining)] get { return new WideVector3(
			End.X-Start.X,
			End.Y-Start.Y,
			End.Z-Start.Z); } }
        public WideVector3 UnitDirection { get { return Delta.Normalized; } }

        //----------

		public Line3 Narrow
		{
			get
			{
				Vector3 s= Start.Narrow, e= End.Narrow;
				return new Line3(s, e);
			}
		}

		public WideLine2 XY
		{
			get
			{
				WideVector2 s= Start.XY, e= End.XY;
				return new WideLine2(s, e);
			}
		}

        public WideLine2 XZ
        {
            get
            {
                WideVector2 s = Start.XZ, e = End.XZ;
                return new WideLine2(s, e);
            }
        }

        public WideLine3 X0Z
        {
            get
            {
                WideVector3 s = Start.X0Z, e = End.X0Z;
                return new WideLine3(s, e);
            }
        }

        public WideRange1 XRange
        {
            get
            {
                if (Start.X < End.X)
                    return new WideRange1() { Min = Start.X, Max = End.X };
                else
                    return new WideRange1() { Min = End.X, Max = Start.X };
            }
        }

        public WideRange1 YRange
        {
            get
            {
                if (Start.Y < End.Y)
                    return new WideRange1() { Min = Start.Y, Max = End.Y };
                else
                    return new WideRange1() { Min = End.Y, Max = Start.Y };
            }
        }

        public WideRange1 ZRange
        {
            get
            {
                if (Start.Z < End.Z)
                    return new WideRange1() { Min = Start.Z, Max = End.Z };
                else
                    return new WideRange1() { Min = End.Z, Max = Start.Z };
            }
        }

        public WideLine3 GetSegment(in WideRange1 t)
        {
            WideVector3 start= Lerp(t.Min), end= Lerp(t.Max);
            return new WideLine3(start, end);
        }

		public WideVector3 Lerp(in double t= .5)
		{
			return new WideVector3(Start.X*(1-t) + End.X*t, Start.Y*(1-t) + End.Y*t, Start.Z*(1-t) + End.Z*t);
		}

		public WideVector3 Mid => Lerp(.5);

		/// <summary>
		/// Where this line crosses the other segment seen in X and Y only: the parameter along
		/// this line; false when they are parallel or the crossing is off the other segment.
		/// </summary>
		public bool Get2DIntersectWith(in WideLine3 other, out double t)
		{
			return XY.GetIntersectWith(other.XY, out t, out double tOther) && tOther>=0 && tOther<=1;
		}

		/// <summary>
		/// Parameter of the point on the infinite line nearest point (0 at Start, 1 at End); a
		/// zero-length line gives the midpoint parameter.
		/// </summary>
		public double TOf(in WideVector3 point)
		{
			var d= Delta;
			double lenSq= d.LengthSquared;
			if(lenSq==0) return .5;
			return (point-Start).Dot(d) / lenSq;
		}

		/// <summary>
		/// The range of parameters covered by the triangle's corners projected onto this line.
		/// </summary>
		public WideRange1 TRangeOf(IGroup<WideVector3> triangle)
		{
			var ret= WideRange1.Empty;
			for(int i= 0; i<triangle.Length; i++)
				ret.Include(TOf(triangle.pos(i)));
			return ret;
		}

		/// <summary>
		/// For a segment colinear with this one, the part of this segment's 0..1 parameters that
		/// the other covers; false when they do not overlap.
		/// </summary>
		public bool GetSegmentOverlap(in WideLine3 other, out double start, out double end)
		{
			double t0= TOf(other.Start), t1= TOf(other.End);
			start= System.Math.Max(0, System.Math.Min(t0, t1));
			end= System.Math.Min(1, System.Math.Max(t0, t1));
			return start<=end;
		}

		/// <summary>
		/// Closest approach of the infinite lines through a and b: 1 with the parameters of the
		/// nearest points (where they meet, for lines that cross), 2 when the lines are colinear,
		/// 0 when they are parallel apart (or either is degenerate).
		/// </summary>
		public static int LineIntersectsLineAtPoint(in WideLine3 a, in WideLine3 b, out double ta, out double tb)
		{
			var u= a.Delta;
			var v= b.Delta;
			var w= a.Start-b.Start;
			double uu= u.Dot(u), uv= u.Dot(v), vv= v.Dot(v), uw= u.Dot(w), vw= v.Dot(w);
			double denom= uu*vv - uv*uv;
			ta= tb= 0;
			if(uu==0 || vv==0) return 0;
			if(System.Math.Abs(denom) <= 1e-12*uu*vv)
			{
				// Parallel: colinear when b's start lies on a's line.
				var offset= w - u*(u.Dot(w)/uu);
				return offset.LengthSquared <= 1e-16*System.Math.Max(1, uu) ? 2 : 0;
			}
			ta= (uv*vw - vv*uw) / denom;
			tb= (uu*vw - uv*uw) / denom;
			return 1;
		}

		/// <summary>
		/// Where the infinite line meets the sphere, as parameters; returns how many (0, 1 or 2).
		/// </summary>
		public int IntersectSphere(in WideSphere sphere, out double t1, out double t2)
		{
			return IntersectSphere(Start, Delta, sphere.Centre, sphere.Radius, out t1, out t2);
		}

		internal static int IntersectSphere(in WideVector3 start, in WideVector3 delta, in WideVector3 centre, double radius, out double t1, out double t2)
		{
			var m= start-centre;
			double a= delta.Dot(delta), b= 2*m.Dot(delta), c= m.Dot(m) - radius*radius;
			t1= t2= 0;
			if(a==0) return 0;
			double disc= b*b - 4*a*c;
			if(disc<0) return 0;
			double root= System.Math.Sqrt(disc);
			t1= (-b-root) / (2*a);
			t2= (-b+root) / (2*a);
			return disc==0 ? 1 : 2;
		}

		/// <summary>
		/// Two random segments of unit-ish size for exercising the shortest-segment search: they meet
		/// at a point (onA/onB say whether that point lies within each segment), or run parallel.
		/// distance is the expected length of the shortest connecting segment.
		/// </summary>
		public static void GenerateRandomSegsForTesting(bool onA, bool onB, bool atPoint, bool parallel, System.Random r, out WideLine3 A, out WideLine3 B, out double distance)
		{
			var meet= new WideVector3(r.NextDouble(), r.NextDouble(), r.NextDouble());
			var dirA= WideVector3.RandomUnitNormal(r);
			var dirB= parallel ? dirA : WideVector3.RandomUnitNormal(r);
			var gap= parallel || !atPoint ? dirA.ExamplePerpendicular * r.NextDouble() : WideVector3.Zero;
			double ta= onA ? r.NextDouble() : 1 + r.NextDouble();
			double tb= onB ? r.NextDouble() : 1 + r.NextDouble();
			A= new WideLine3(meet - dirA*ta, meet + dirA*(1-ta));
			B= new WideLine3(meet + gap - dirB*tb, meet + gap + dirB*(1-tb));
			distance= ShortestSegmentConnectingTwoSegments(A, B).Length;
		}

		//----------

		public WideLine3(in WideVector3 start, in WideVector3 end)
		{
			Start= start;
			End= end;
		}

        public WideLine3 Reversed
        {
			get { return new WideLine3(End, Start); }
        }

		//----------

        public double Length {  get { return System.Math.Sqrt(LengthSquared); } }

        public double LengthSquared
        {
            get
            {
                return End.DistanceSquared(Start);
            }
        }

		//----------

		public WideLine3 ProjectOntoPlane(in Plane plane)
		{
			return new WideLine3(
				Start.ProjectedOnto(plane),
				End.ProjectedOnto(plane)
				);
		}

		//----------

		public bool ParallelToPlane(in Plane plane)
		{
			return (System.Math.Abs(Delta.Dot(plane.normal))<1e-8);
		}

		public bool EmbeddedInPlane(in Plane plane)
		{
			return (System.Math.Abs(plane.SignedDistanceToPoint(Start))<1e-8)
				&& (System.Math.Abs(plane.SignedDistanceToPoint(End))<1e-8);
		}

		//------------------------------------------------------------

		WideLine3 ShortestSegmentConnectingTriangleToCoplanarSegment(IGroup<WideVector3> triangle)
		{
			var intersection= LineIntersectCoplanarTriangle(triangle, segment: true);

			// An empty range means the segment does not cross the triangle's outline, so the
			// nearest approach lies between the segment and one of the triangle's edges.
			if(intersection.IsEmpty) // Criss-cross: Find shortest segment connecting 'this' to a triangle edge.
			{
				return ShortestSegmentConnectingSegmentToHollowTriangle(triangle);
			}
			else
			{
				// The segment crosses the triangle, so a zero-length segment at the middle of the
				// crossing range is returned as the connection.
				var pt= Lerp(intersection.Lerp());
				return new WideLine3(pt, pt);
			}
		}

		WideLine3 ShortestSegmentConnectingSegmentToHollowTriangle(IGroup<WideVector3> triangle)
		{
			var edges= WideTriangle3.GetEdges(triangle);

			var s0= ShortestSegmentConnectingTwoSegments(this, edges[0], null);
			var s1= ShortestSegmentConnectingTwoSegments(this, edges[1], null);
			var s2= ShortestSegmentConnectingTwoSegments(this, edges[2], null);

			double l0= s0.Delta.LengthSquared;
			double l1= s1.Delta.LengthSquared;
			double l2= s2.Delta.LengthSquared;

			// Find shortest of s0, s1 or s2
			if(l0<l1)
			{
				if(l0<l2) return s0; else return s2;
			}
			else
			{
				if(l1<l2) return s1; else return s2;
			}
		}

			// For debugging the more complex algorithm used by ShortestSegmentConnectingTwoSegments:
			// This allows us to check all solutions are at least as good.
		public static WideLine3 ShortishSegmentConnectingTwoSegmentsViaSlowScanning(in WideLine3 a, in WideLine3 b, WideLine3? idealSegment = null)
		{
			var best= new ShortestSegmentTracker(idealSegment);

			// A step of .01 checks about 101 x 101 point pairs. Because of floating-point
			// accumulation, the final t may fall just short of 1 or skip it.
			const double step= .01;

			for(double ta=0; ta<=1; ta+=step)
			{
				var seg= new WideLine3 { Start= a.Lerp(ta) };

				for(double tb=0; tb<=1; tb+=step)
				{
					seg.End= b.Lerp(tb);
					best.Consider(seg);
				}
			}

			return best.Shortest;
		}

		public static WideLine3 ShortestSegmentConnectingTwoSegments(in WideLine3 a, in WideLine3 b, WideLine3? idealSegment= null, bool bIsLine= false)
		{
			double ta, tb;
			int intersectResult= LineIntersectsLineAtPoint(a, b, out ta, out tb);

			switch(intersectResult)
			{
				case 1: // Lines intersect at a point
				{
					// ta and tb are parameters on the infinite lines. A value outside [0,1] means
					// the crossing point lies beyond that segment's end.
					bool aGood= (ta>=0 && ta<=1);
					// When b is treated as an infinite line, any tb is accepted.
					bool bGood= bIsLine || (tb>=0 && tb<=1);

					if(aGood)
					{
						if(bGood)
						{
							var sa= a.Lerp(ta);
							var sb= b.Lerp(tb);
							return new WideLine3(sa, sb);
						}
						else
						{
							// Only b's crossing falls off its segment, so b's parameter is clamped
							// to the nearer end and the closest point on a to that end is used.
							var t= (new WideLine3() { End= b.Lerp(tb.Clamp01()) });
							t.Start= t.End.NearestPointOnLineSegment(a);
							return t;
						}
					}
					else
					{
						if(bGood)
						{
							var t= (new WideLine3() { Start= a.Lerp(ta.Clamp01()) });
							t.End= t.Start.NearestPointOnLineSegment(b);
							return t;
						}
					}

					// Both parameters lie outside their segments, so control falls through to the
					// endpoint scan below.
					break; // Can happen if both line1 and line2 are partways off the end of their segments
				}

				case 2: // Lines are colinear
				{
					// The overlap is expressed as parameters along a, so the midpoint of the
					// shared span gives a single contact point.
					double seg0Start, seg0End;	// Note: Either of a or b could be the one inside the other - don't assume.
					bool overlap= a.GetSegmentOverlap(b, out seg0Start, out seg0End);
					if(overlap)
					{
						var sa= a.Lerp( VecExtensions.Lerp(seg0Start, seg0End, .5) );
						return new WideLine3(sa, sa);
					}

					break; // They're colinear but don't overlap. So find shortest segment connected to both segment endpoints.
				}
			}

			// Lines are parallel, or infinitely long and crossing at a point. Or lines purposefully don't intersect.
			var best= new ShortestSegmentTracker(idealSegment);

			// The ideal-segment seeding runs only for result 0, which is the non-intersecting,
			// non-colinear case. Every other fall-through uses the four endpoint-to-segment
			// projections.
			if(intersectResult==0 && idealSegment.HasValue)
			{
			// If 'a' and 'b' are parallel then we can't just scan a.Start->b and a.End->b. The series of shortest
			// lines between this will often point in the wrong direction instead of the shortest route.
			// So attack it from the other end as well.
				WideLine3 seg= idealSegment.Value;
				var from= seg.Start.NearestPointOnLineSegment(a);
				best.Consider(new WideLine3(from, from.NearestPointOnLineSegment(b)));

				from= seg.End.NearestPointOnLineSegment(b);
				best.Consider(new WideLine3(from, from.NearestPointOnLineSegment(a)));
			}
			else
			{
				{
					WideLine3 seg= new WideLine3(a.Start, a.Start.NearestPointOnLineSegment(b));
					best.Consider(seg);
				}

				{
					WideLine3 seg= new WideLine3(a.End, a.End.NearestPointOnLineSegment(b));
					best.Consider(seg);
				}

				{
					WideLine3 seg= new WideLine3(b.Start.NearestPointOnLineSegment(a), b.Start);
					best.Consider(seg);
				}

				{
					WideLine3 seg= new WideLine3(b.End.NearestPointOnLineSegment(a), b.End);
					best.Consider(seg);
				}
			}

			return best.Shortest;
		}

		//------------------------------------------------------------

		public WideRange1 LineIntersectCoplanarTriangle(
			IGroup<WideVector3> triangle,
			bool segment
			)
		{
			var edges= WideTriangle3.GetEdges(triangle);

			double ta, tb;
			int aResult= LineIntersectsLineAtPoint(this, edges[0], out ta, out tb);
			int bResult= LineIntersectsLineAtPoint(this, edges[1], out double tc, out double td);
			int cResult= LineIntersectsLineAtPoint(this, edges[2], out double te, out double tf);

			// When all three edges are colinear with this line, the whole parameter range covering
			// the triangle is returned instead of edge crossings.
			if(aResult==2 && bResult==2 && cResult==2)
			{
				return TRangeOf(triangle);
			}

			// Each crossing counts only when it falls within the edge's own [0,1] range and, if
			// segment is set, within this segment's [0,1] range. An empty result means there was
			// no crossing.
			var ret= WideRange1.Empty;

			if(aResult==1 && tb>=0 && tb<=1)
				if(!segment || (ta>=0 && ta<=1))
					ret.Include(ta);

			if(bResult==1 && td>=0 && td<=1)
				if(!segment || (tc>=0 && tc<=1))
					ret.Include(tc);

			if(cResult==1 && tf>=0 && tf<=1)
				if(!segment || (te>=0 && te<=1))
					ret.Include(te);

			return ret;
		}

		//------------------------------------------------------------

		public double LerpX(double t= .5)
		{
			return Start.X*(1-t) + End.X*t;
		}

		public double LerpY(double t= .5)
		{
			return Start.Y*(1-t) + End.Y*t;
		}

		public double LerpZ(double t= .5)
		{
			return Start.Z*(1-t) + End.Z*t;
		}

		//------------------------------------------------------------

		public WideLine3? ClipAgainstPlane(in Plane clipWorld)
		{
			double d0= clipWorld.SignedDistanceToPoint(Start);
			double d1= clipWorld.SignedDistanceToPoint(End);

			// Points with negative signed distance are treated as clipped away. A point lying
			// exactly on the plane (distance 0) is kept.
			if(d0<0)
			{
				if(d1<0)
				{
					// Entire line clipped
					return null;
				}
				else
				{
					// The endpoints lie on opposite sides of the plane here, so the parametric
					// intersection is expected to exist and .Value is taken directly.
					var t= Plane.ParametricLineIntersect(d0, d1).Value;
					return new WideLine3(Lerp(t), End);
				}
			}
			else // d0>=0
			{
				if(d1<0)
				{
					var t= Plane.ParametricLineIntersect(d0, d1).Value;
					return new WideLine3(Start, Lerp(t));
				}

				// Line not clipped
				return this;
			}
		}

        public void Serialize(Archive ar)
        {
            Start.Serialize(ar);
            End.Serialize(ar);
        }

        public void Write(WritePacket packet)
        {
			packet
				.Write(Start)
                .Write(End);
        }

        public void Read(ReadPacket packet)
        {
            packet
                .Read(out Start)
                .Read(out End);
        }

    }

	//------------------------------------------------------------

	public partial class ShortestSegmentTracker
	{
		WideLine3? idealEndpoints;
		WideLine3? best;
		double bestDistSq;
		/// <summary>
		/// This list is static, so candidates are shared across every tracker instance. It is only
		/// drawn while it is not null.
		/// </summary>
		static List<WideLine3> segments;

		//----------

		public bool GotOne { get { return best.HasValue; } }
		public bool AssertIfDegenerate { get; set; }

		//----------

		public ShortestSegmentTracker(WideLine3? idealSegment = null)
		{
			idealEndpoints= idealSegment;
		}

		/// <summary>
		/// Keeps the candidate when it is shorter than the best so far; between equally short ones the
		/// one whose ends lie nearer the ideal segment's ends wins.
		/// </summary>
		public bool Consider(in WideLine3 candidate)
		{
			segments?.Add(candidate);
			double distSq= candidate.LengthSquared;
			if(best.HasValue)
			{
				if(distSq>bestDistSq) return false;
				if(distSq==bestDistSq)
				{
					if(!idealEndpoints.HasValue) return false;
					var ideal= idealEndpoints.Value;
					var was= best.Value;
					if(candidate.Start.DistanceSquared(ideal.Start) + candidate.End.DistanceSquared(ideal.End)
						>= was.Start.DistanceSquared(ideal.Start) + was.End.DistanceSquared(ideal.End)) return false;
				}
			}
			best= candidate;
			bestDistSq= distSq;
			return true;
		}

		public static void RenderCandidates(DisplayList dList)
		{
			if(segments==null) return;

			var dc= dList.ddc.dc;
			// The identity transform is pushed so that segments are drawn in world coordinates.
			// The matching PopTransform restores the caller's transform.
			dc.PushTransform(0);
			dc.Transform= Matrix.Identity;

			dc.LineWidth= .2f;
			dc.SetDashStyle(0, 1, 0, 0);

			foreach(var s in segments)
				dList.PlaceLineSegment(s.Narrow);

			dc.PopTransform(0);
		}

		/// <summary>
		/// Reading this before any candidate has been considered throws, because best has no value
		/// yet.
		/// </summary>
		public WideLine3 Shortest { get { return best.Value; } }
		public bool ZeroLength { get { return bestDistSq==0; } }
		public double ShortestLength { get { return System.Math.Sqrt(bestDistSq); } }
	}

	//------------------------------------------------------------
    
    public class ClosestSegment2DTracker
    {
        WideLine2? best;
        double? bestT;
        double bestDistSq;
        WideVector2 to;

		public ClosestSegment2DTracker(in WideVector2 to)
        {
            this.to= to;
        }

        public WideLine2 Closest { get { return best.Value; } }
        public bool Touching { get { return bestDistSq==0; } }
        public double ClosestDistance { get { return System.Math.Sqrt(bestDistSq); } }
        public double ClosestDistanceSquared { get { return bestDistSq; } }
        public WideVector2 ClosestPoint { get { return best.Value.Lerp(bestT.Value); } }
        public double BestT { get { return bestT.Value; } }

        public bool Consider(in WideLine2 candidateSegment)
        {
            // Only the parameter of the nearest point on the candidate segment is kept, so
            // ClosestPoint can be recomputed later from best and bestT.
            double t= to.NearestTOnLineSegment2D(candidateSegment);
            var candidateNearest= candidateSegment.Lerp(t);
            double distSq= to.DistanceSquared(candidateNearest);

			// Ties replace the current best, so among equally close segments the most recently
			// considered one is kept. The first candidate is always accepted.
			if(best != null && bestDistSq<distSq) return false;

            best= candidateSegment;
            bestT= t;
            bestDistSq= distSq;

            return true;
        }
    }
}
