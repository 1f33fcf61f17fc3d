/*
 * Keeps an editable outline of 2D points drawn as two copies, at levels Z 0 and 1 in the space it
 * is drawn in, joined by vertical edges, and turns picks on it into edits. Render draws a closed
 * working copy with dashed ghost lines and intersection markers, then the real points as vertical
 * edges, top and bottom edges and grab handles, recording each group's display-list range and the
 * transform in use. HitTest maps a picked primitive back through those ranges to a point or
 * segment, then inserts or deletes a point or hands one to a PolyLineTool, which moves it through
 * SetPoint. Picking therefore needs a Render with the current point count first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Apex.BIM
	{
	///<remarks>
	/// May be possible to merge this with PolyLine.
	///</remarks>
	partial class CookieCutter
		{
		#region Constants

		/// <summary>
		/// Which group of drawn primitives a pick landed in; each value but None matches one
		/// RenderIndices range filled by Render.
		/// </summary>
		enum RenderParts
			{
			None,
			VerticalLine,
			HorizontalLine0,
			HorizontalLine1,
			Grab0,
			Grab1,
			}

		public const float basicThick = 4.0f;
		const uint white = 0xffffffff;
		#endregion

		#region Fields

		/// <summary>
		/// Points in the cutter's own plan space; a closed outline repeats its first point at the
		/// end.
		/// </summary>
		List<WideVector2>	points;
		Node				parent;
		ViewPort3D			portal;

		/// <summary>
		/// Display-list ranges recorded by Render, which GetRenderPart reads to turn a picked
		/// primitive index back into a part and a point or segment number.
		/// </summary>
		RenderIndices		verticals;
		RenderIndices		horizontalsTop;
		RenderIndices		horizontalsBottom;
		RenderIndices		grabHandlesTop;
		RenderIndices		grabHandlesBottom;
		/// <summary>
		/// The transform in force at the last Render; Derive01PosFromPart inverts it to bring pick
		/// rays back into the space the points were drawn in.
		/// </summary>
		Matrix44			lastTransform;
		#endregion

		#region Properties

		public List<WideVector2> Points
			{
			get
				{
				return points;
				}
			set
				{
				points = value;
				}
			}

		/// <summary>
		/// True if the last point repeats the first.
		/// </summary>
		public bool DuplicatedEndPoint => Points[Points.Count-1].Equals(Points[0]);

		public IEnumerable<WideVector2> Intersections
			{
			get
				{
				// Remove the duplicate as it interferes
				var dedupedCount = points.Count;
				if (DuplicatedEndPoint)
					dedupedCount--;

				// Wrapping nextI also tests the closing segment from the last distinct point back
				// to the first; each segment ignores itself and its joints with its neighbours.
				// Example: with four distinct points, i=3 tests point 3 to point 0 with prevI 2
				// and nextI 0.
				for (int i=0; i<dedupedCount; ++i)
					{
					int prevI=(i - 1 + dedupedCount) % dedupedCount;
					int nextI=(i + 1) % dedupedCount;
					WideLine2 line=new WideLine2 (points[i], points[nextI]);
					foreach (var v in SegmentIntersectsOthers(line, i, -1, prevI, nextI))
						yield return v;
					}
				}
			}
		#endregion Properties

		/// <summary>
		/// Closes the outline in place: with completeByExtension the open ends first move to where
		/// their end segments meet, and if it is still open the first point is appended. The
		/// straight closing segment goes into ghosts only when extension was not asked for. A
		/// two-point line stays unchanged, as ExtendOrRetract needs three points.
		/// </summary>
		public void ModifyEnds (List<WideLine2> ghosts, bool completeByExtension)
			{
			if (Points.Count==2)
				{
				ExtendOrRetract(ghosts);
				return;
				}
			if (completeByExtension)
				ExtendOrRetract(ghosts);
			if (!DuplicatedEndPoint)
				{
				if (ghosts!=null && !completeByExtension)
					ghosts.Add(new WideLine2(Points[0], Points[Points.Count-1]));
				Points.Add(Points[0]);
				}
			}

		/// <summary>
		/// Moves the two open ends along their end segments to where those segments' lines meet,
		/// extending or retracting them, so the line closes there; the moves are added to ghosts.
		/// Lines that never meet (a single segment, parallel ends) are left as they are.
		/// </summary>
		void ExtendOrRetract (List<WideLine2> ghosts)
			{
			int n=Points.Count;
			if (n<3)
				return;
			var first=new WideLine2(Points[0], Points[1]);
			var last=new WideLine2(Points[n-2], Points[n-1]);
			// The meet must not lie past Points[1] on the first segment nor before Points[n-2] on
			// the last. Example: for (1,0),(2,0),(2,2),(0,2),(0,1) the end lines meet at (0,0)
			// with tFirst -1 and tLast 2, so both ends are extended there.
			if (!first.GetIntersectWith(in last, out double tFirst, out double tLast) || tFirst>1 || tLast<0)
				return;
			var meet=first.Lerp(tFirst);
			ghosts?.Add(new WideLine2(Points[0], meet));
			ghosts?.Add(new WideLine2(Points[n-1], meet));
			Points[0]=meet;
			Points[n-1]=meet;
			}

		public CookieCutter(Node parent, ViewPort3D portal)
			{
			points = new List<WideVector2>();
			this.parent = parent;
			this.portal = portal;
			}

		#region Eventually

		#region WIP
		/// <summary>
		/// Yields each point where lineA meets a stored segment, points[i] to points[i+1] with no
		/// wrap, with both parameters inside 0..1. A parallel segment counts only when its start
		/// lies within 1e-5 of lineA and its parameter range on lineA reaches into 0..1.
		/// </summary>
		private IEnumerable<WideVector2> SegmentIntersectsOthers (WideLine2 lineA, int ignoreLine1=-1, int ignoreLine2=-1, int ignorePrevJoint=-1, int ignoreNextJoint=-1)
			{
			int n=points.Count;
			for (int i=0; i<n-1; ++i)
				{
				if (i==ignoreLine1 || i==ignoreLine2)
					continue;
				WideVector2 p1=points[i];
				WideVector2 p2=points[i+1];
				WideLine2 lineB=new WideLine2(in p1, in p2);
				if (lineA.GetIntersectWith(in lineB, out double tA, out double tB))
					{
					if (tA<0 || tA>1 || tB<0 || tB>1)
						continue;
					}
				else
					{
					// If lines A and B overlap, the fundamental algorithm fails, as it returns PARALLEL.
					// But in such cases, we'll take there to be an intersection if the starts are incident AND the ranges overlap.
					// If A and B are exactly coincident, we'll return an infinite distance - so those are probably edge cases
					// that are going to need attention.

					double pAonBintersection=lineA.NearestT(in lineB.Start,0.5);
					WideVector2 pIB=lineA.Lerp(pAonBintersection);
					if (pIB.DistanceSquared(in lineB.Start) > 1e-5*1e-5)	// Could wave our hands and use 0 for exact equality.
						continue;
					double pBonAintersection=lineA.NearestT(in lineB.End,0.5);
					if (Math.Min(pAonBintersection,pBonAintersection)>1.0 ||
						Math.Max(pAonBintersection,pBonAintersection)<0.0)
						continue;
					// sqrt(float.MaxValue) is about 1.8e19, so for a lineA of non-zero length the
					// yielded point lies far beyond the 1e8 bound Render uses to skip drawing a
					// marker there.
					tA=Math.Sqrt(float.MaxValue);	// Kinda stupid, but really can't see what we can do here.
					}
				// Neighbouring segments always touch at their shared vertex; those contacts are
				// dropped.
				if (i==ignoreNextJoint && (lineA.End.DistanceSquared(in lineB.Start)<1e-5*1e-5))
					continue;
				if (i==ignorePrevJoint && (lineA.Start.DistanceSquared(in lineB.End) < 1e-5*1e-5))
					continue;
				yield return lineA.Lerp (tA);
				}
			}

		/// <summary>
		/// Splits each range evenly: points.Count items for verticals and handles, one fewer for
		/// edges, so points.Count must still match the count drawn at the last Render. Example: a
		/// verticals range of 10 primitives over 5 points gives 2 per point, so primitive From+7 is
		/// point 3.
		/// </summary>
		private bool GetRenderPart (int i, out RenderParts part, out int partNo)
			{
			int count=points.Count;
			int dedupedCount=count-1;

			//This could all use popcount, but we're probably better off by simply keeping a map of index to info
			if (verticals.Contains(i))
				{
				int partLength=(int)verticals.Count/count;
				part=RenderParts.VerticalLine;
				partNo=(int)(i-verticals.From)/partLength;
				return true;
				}
			if (horizontalsTop.Contains(i))
				{
				int partLength=(int)horizontalsTop.Count/dedupedCount;
				part=RenderParts.HorizontalLine0;
				partNo=(int)(i-horizontalsTop.From)/partLength;
				return true;
				}
			if (horizontalsBottom.Contains(i))
				{
				int partLength=(int)horizontalsBottom.Count/dedupedCount;
				part=RenderParts.HorizontalLine1;
				partNo=(int)(i-horizontalsBottom.From)/partLength;
				return true;
				}
			if (grabHandlesTop.Contains(i))
				{
				int partLength=(int)grabHandlesTop.Count/count;
				part=RenderParts.Grab0;
				partNo=(int)(i-grabHandlesTop.From)/partLength;
				return true;
				}
			if (grabHandlesBottom.Contains(i))
				{
				int partLength=(int)grabHandlesBottom.Count/count;
				part=RenderParts.Grab1;
				partNo=(int)(i-grabHandlesBottom.From)/partLength;
				return true;
				}
			part=RenderParts.None;
			partNo=0;
			return false;
			}


		/// <summary>
		/// Tessellates the outline into triangles, adds them plus their extrusion by 1 along +Z to
		/// one geometry, and builds a mesh from its faces with texturing switched off first.
		/// </summary>
		private MeshWrapper BuildExtrusion (MeshCollection meshCollection, DDC ddc, Plan.View planView)
			{
			var tris=new FlatTriangleSoup(false, 9);
			ddc.dc.StartTess((uint)points.Count, 0, false);
			ddc.dc.AddTessContour2(points.ToArray(), (uint)points.Count);
			ddc.dc.EndTess(tris);

			Geometry geo=new Geometry();
			geo.Add(tris);
			geo.AddRange (tris.Extrude(1.0,new WideVector3(0,0,1), true, false));
			planView.TexAndColourManager.TextureContext=null;	// Don't want texturing
			return MeshEmitter.BuildMeshPossiblySmooth (meshCollection, geo.Faces, planView, "Cookie Extrusion", false, false);
			}
#endregion
		#endregion

		#region Rendering

		public void Render(DDC ddc, DisplayList dList, bool completeByExtension, MeshWrapper openCylinderMesh, MeshWrapper sphereMesh, float z)
			{
			IDC dc = ddc.dc;
			// Stored for Derive01PosFromPart, so later picks are read in the space of this draw.
			lastTransform = (Matrix44) dc.Transform;

			uint black = System.Drawing.Color.Black.ARGB();
			uint inderRedDiamond = System.Drawing.Color.IndianRed.ARGB();
			// ModifyEnds works on a copy, so closing or extending for display never changes the
			// stored points, which are put back below.
			var savePoints=Points;
			Points = new List<WideVector2>(Points);
			ddc.Colour(black);
			dc.LineWidth = 3;
			dc.SetDashStyle(6, 6, 0, 0);
			List<WideLine2> ghostLines = new List<WideLine2>();
			ModifyEnds (ghostLines, completeByExtension);
			foreach (var line in ghostLines)
				{
				// Each ghost line is drawn at both levels.
				dList.PlaceLineSegment (line.Start.Narrow.XY0, line.End.Narrow.XY0);
				dList.PlaceLineSegment (line.Start.Narrow.XY1, line.End.Narrow.XY1);
				}

			ddc.Colour(inderRedDiamond);
			dc.SetDashStyle(0, 1, 0, 0);
			dc.LineWidth = 8;
			int savedCount = points.Count;
			int dedupedCount = savedCount;
			if (DuplicatedEndPoint)
				dedupedCount--;

			// Intersections are found on the closed copy, its closing segment included.
			for (int i = 0; i < savedCount - 1; i++)	// In Plan 
				{
				WideLine2 line=new WideLine2 (points[i], points[i + 1]);
				int prevI=(i-1+dedupedCount)%dedupedCount, nextI=(i+1)%dedupedCount;
				foreach (var hit in SegmentIntersectsOthers(line, i, -1, prevI, nextI))
					{
					bool drawAnything= !(Math.Abs(hit.X) > 100000000 || Math.Abs(hit.Y) > 100000000);
					// Hits beyond 1e8 in X or Y, such as the marker for overlapping parallel
					// segments, get a sprite under a zero-scale transform instead of one at that
					// position.
					if (!drawAnything)
						ddc.StackTransform ( 
							() =>
								{
								dc.Transform=Matrix.IdScale(0);
								dList.PlaceUnitSpriteCircle(true, 0);
								} );
					else
						{
						ddc.StackTransform( () =>
									{
									// A marker at each level, placed at the transformed point with
									// a fixed 0.06 scale rather than the object transform's scale.
									Vector3 pos=dc.Transform.TransformCoord(hit.Narrow.XY0);
									dc.Transform = Matrix.IdScale(0.06f).Translate(pos);
									dList.PlaceUnitSpriteCircle(true, dc.LineWidth);
									} );
						ddc.StackTransform( () =>
									{
									Vector3 pos=dc.Transform.TransformCoord(hit.Narrow.XY1);
									dc.Transform = Matrix.IdScale(0.06f).Translate(pos);
									dList.PlaceUnitSpriteCircle(true, dc.LineWidth);
									} );
						}
					}
				}
			Points=savePoints;
			savedCount = points.Count;
			int count = savedCount;
			if (DuplicatedEndPoint)
				count--;

			ddc.Colour(System.Drawing.Color.Gray);
			dc.LineWidth = basicThick + 0.5f;

			var loXY0=points.Select(p=>p.Narrow.XY0).ToList();
			var loXY1=points.Select(p=>p.Narrow.XY1).ToList();

			// Each Start/End pair records one range for GetRenderPart; the item counts drawn here,
			// one per point or one per segment, are the divisors it uses.
			verticals.Start(dList);
			for (int i = 0; i < savedCount; i++)
				{
				dList.PlaceLineSegment(loXY0[i], loXY1[i]);
				}
			verticals.End(dList);

			ddc.Colour(black);
			horizontalsTop.Start(dList);
			for (int i = 0; i < savedCount - 1; i++)
				{
				ddc.Colour(black);
				dList.PlaceLineSegment(loXY0[i], loXY0[i + 1]);
				}
			horizontalsTop.End(dList);

			horizontalsBottom.Start(dList);
			for (int i = 0; i < savedCount - 1; i++)
				{
				ddc.Colour(black);
				dList.PlaceLineSegment(loXY1[i], loXY1[i + 1]);
				}
			horizontalsBottom.End(dList);

			grabHandlesTop.Start(dList);
			for (int i = 0; i < savedCount; i++)
				{
				RenderGrabHandle(ddc, dList, loXY0[i], sphereMesh);
				}
			grabHandlesTop.End(dList);

			grabHandlesBottom.Start(dList);
			for (int i = 0; i < savedCount; i++)
				{
				RenderGrabHandle(ddc, dList, loXY1[i], sphereMesh);
				}
			grabHandlesBottom.End(dList);
			}

		/// <summary>
		/// Maps the handle through the current transform, then draws under a pure translation so
		/// its size ignores the object transform's scale: a black disc at width 8, then one at
		/// width 6 in innerColour on top.
		/// </summary>
		private void RenderGrabHandle (DDC ddc, DisplayList dList, in Vector3 objectSpaceGrabPos, MeshWrapper sphereMesh, uint innerColour = white)
			{
			IDC dc=ddc.dc;
			dc.PushTransform(TransformID.GRABHANDLE);
			Vector3 point = dc.Transform.TransformCoord(objectSpaceGrabPos);
			dc.Transform=Matrix.IdTranslate(point);
			ddc.Colour(System.Drawing.Color.Black);
			dc.LineWidth=8;
			dList.PlaceUnitSpriteCircle(true, 8);
			ddc.Colour(innerColour);
			dc.LineWidth=6;
			dList.PlaceUnitSpriteCircle(true, 8);
			dc.PopTransform(TransformID.GRABHANDLE);
			}
		#endregion Rendering


		#region Hit-testing

		/// <summary>
		/// Returns a PolyLineTool to drag a point, or null. The tool gets the box transform, its
		/// inverse and the picked Z as the height of its drag plane.
		/// </summary>
		internal object HitTest(ref PickInfo pick, in Matrix44 obbTransform, string mouseSummary)
			{
			if (!GetRenderPart(pick.Primitive, out RenderParts part, out int partNo))
				return null;
			Matrix44 m44 = obbTransform;
			Matrix44 invSub44 = m44.Inverted;

			var fromPos = Derive01PosFromPart(portal, in pick.PickPos, part, partNo);
			if (fromPos==null)
				return null;

			if (part==RenderParts.HorizontalLine0 || part==RenderParts.HorizontalLine1)
				{
				// A left press on a top or bottom edge inserts a point at the nearest place on
				// that segment and drags it, unless that place is within 1e-6 (squared 1e-12) of
				// either end.
				if (mouseSummary=="l")	// insert
					{
					WideLine2 line=new WideLine2(points[partNo], points[partNo + 1]);
					var pNear=line.Lerp(line.NearestT(fromPos.Value.XY.Wide,0.5));
					if (points[partNo].DistanceSquared (in pNear)>1e-12 && points[partNo+1].DistanceSquared (in pNear)>1e-12)
						{
						// placing new grab handle
						points.Insert(partNo + 1, pNear);
						pick.Portal.PlanView.RequestRepaint();
						var tool=new PolyLineTool();
						tool.PreInit(this, partNo + 1, obbTransform, invSub44, fromPos.Value.Z);
						return tool;
						}
					}
				return null;
				}

			if (part==RenderParts.Grab0 || part==RenderParts.Grab1 || part==RenderParts.VerticalLine)
				{
				// A right press on a handle or vertical deletes that point while more than two
				// remain; the context menu is suppressed whether or not a point was deleted.
				if (mouseSummary=="r")	// delete
					{
					if (points.Count>2)
						{
						bool closed=DuplicatedEndPoint;
						points.RemoveAt(partNo);
						// Removing the first point of a closed outline leaves the old duplicate at
						// the end, so it is reset to the new first point. Example: A,B,C,A becomes
						// B,C,A, then B,C,B.
						if (closed && partNo==0)
							points[points.Count-1]=points[0];
						pick.Portal.PlanView.RequestRepaint();
						}
					MouseChord.CurrentChord.PreventContextMenu();
					}
				if (mouseSummary=="l")
					{
					var tool=new PolyLineTool();
					tool.PreInit(this, partNo, obbTransform, invSub44, fromPos.Value.Z);
					return tool;
					}
				return null;
				}

			return null;
			}

		/// <summary>
		/// Where the pick lies on the picked part, in the cutter's 0..1 space (the space it was
		/// last drawn in: the points in X and Y, the two levels at Z 0 and 1): the handle itself,
		/// or the point of the line nearest the pick ray. Null for other parts.
		/// </summary>
		private Vector3? Derive01PosFromPart (ViewPort3D portal, in Vector2 pickPos, RenderParts part, int partNo)
			{
			portal.PickToWorldSpaceRay(pickPos.Wide, out WideVector3 origin, out WideVector3 direction, true);
			WideMatrix43 worldTo01=lastTransform.Wide.Inverted;
			var ray=new WideLine3(worldTo01.TransformCoord(origin), worldTo01.TransformCoord(origin+direction));
			// Top-edge and Grab0 picks lie at level 0, HorizontalLine1 and Grab1 picks at level 1,
			// matching the XY0 and XY1 drawing in Render.
			double level=(part==RenderParts.Grab1 || part==RenderParts.HorizontalLine1) ? 1 : 0;
			WideLine3 target;
			switch (part)
				{
				case RenderParts.Grab0:
				case RenderParts.Grab1:
					return new Vector3((float)points[partNo].X, (float)points[partNo].Y, (float)level);
				case RenderParts.HorizontalLine0:
				case RenderParts.HorizontalLine1:
					target=new WideLine3(new WideVector3(points[partNo].X, points[partNo].Y, level), new WideVector3(points[partNo+1].X, points[partNo+1].Y, level));
					break;
				case RenderParts.VerticalLine:
					target=new WideLine3(new WideVector3(points[partNo].X, points[partNo].Y, 0), new WideVector3(points[partNo].X, points[partNo].Y, 1));
					break;
				default:
					return null;
				}
			// The start of the shortest connecting segment is the point on the target nearest the
			// pick ray.
			return WideLine3.ShortestSegmentConnectingTwoSegments(target, ray, null, bIsLine: true).Start.Narrow;
			}

		/// <summary>
		/// Replaces one point by index and requests a repaint; the rest of the list, including any
		/// repeated end point, stays as it is.
		/// </summary>
		internal void SetPoint(int movingPoint, in WideVector2 position, ViewPort3D portal)
			{
			points.RemoveAt(movingPoint);
			points.Insert(movingPoint, position);
			portal.PlanView.RequestRepaint();
			}
		#endregion Hit-testing
		}
	}
