using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Text;

namespace Apex
{
	/// <summary>
	/// Sparse 2D map from integer points to values. Points are grouped into square buckets of side
	/// 1&lt;&lt;bucketShift so area queries only visit overlapping buckets.
	/// </summary>
	class BucketGrid<T>
	{ //because .NET did not come with a 2D dictionary incase you are wondering! You could cat this into String-based single keys but in 2D - Durrr
		readonly Bucket[,] buckets;
		readonly int bucketShift;
		Point max;
		/// <summary>
		/// Enumerates every item on each call, so the cost grows with the grid contents, not
		/// constant time.
		/// </summary>
		internal int Count => Items().Count();

		internal BucketGrid(uint xMax, uint yMax, int bucketShift)
		{
			var msk = (1 << bucketShift) - 1;
			// Sized to hold every coordinate up to and including xMax/yMax. The +msk rounds up,
			// and the extra 1 covers a coordinate that sits exactly on a bucket boundary. E.g.
			// xMax 100, shift 4: (100+15)>>4 = 7, plus 1 gives 8 columns for indices 0..7, and
			// 100>>4 = 6 fits.
			buckets = new Bucket[1 + ((xMax + msk) >> bucketShift), 1 + ((yMax + msk) >> bucketShift)];
			this.bucketShift = bucketShift;
			max = new Point((int)xMax, (int)yMax);
		}

		internal Bucket BucketFor(uint x, uint y) //protection against out of bounds checks is quite a lot of work, but it does mean side lines and measurements can be interrogated OK
		{
			// Coordinates are unsigned, so only the upper bound needs checking. Points beyond max
			// give null rather than an index exception, and every caller treats null as absent.
			if (x > max.X || y > max.Y) { return null; }
			return buckets[x >> bucketShift, y >> bucketShift];
		}

		/// <summary>
		/// Sets the value at the point, making its bucket when it has none; points beyond the
		/// grid's size are ignored, as everywhere else here.
		/// </summary>
		internal void Add(uint x, uint y, T value)
		{
			if (x > max.X || y > max.Y) { return; }
			var bucket = buckets[x >> bucketShift, y >> bucketShift] ?? (buckets[x >> bucketShift, y >> bucketShift] = new Bucket());
			bucket[new Point((int)x, (int)y)] = value;
		}

		internal void Remove(uint x, uint y)
		{
			var bucket = BucketFor(x, y);
			bucket?.Remove(new Point((int)x, (int)y));
		}

		internal T Get(uint x, uint y)
		{
			Bucket bucket = BucketFor(x, y);
			if (bucket == null) { return default(T); }
			bucket.TryGetValue(new Point((int)x, (int)y), out T found);
			return found;
		}

		internal bool Contains(uint x, uint y)
		{
			Bucket bucket = BucketFor(x, y);
			if (bucket == null) { return false; }
			return bucket.ContainsKey(new Point((int)x, (int)y));
		}

		internal bool Contains(Point p)
		{
			// A negative X or Y casts to a huge uint, so it falls into the out-of-range null path
			// and reports false.
			Bucket bucket = BucketFor((uint)p.X, (uint)p.Y);
			if (bucket == null) { return false; }
			return bucket.ContainsKey(p);
		}

		internal IEnumerable<KeyValuePair<Point, T>> Items()
		{
			return ItemsInArea(0, 0, max.X, max.Y);
		}

		internal IEnumerable<KeyValuePair<Point, T>> ItemsInArea(int xMin, int yMin, int xMax, int yMax)
		{
			// Clamping keeps the bucket indices computed below inside the array.
			if (xMin < 0) { xMin = 0; }
			if (yMin < 0) { yMin = 0; }
			if (xMax > max.X) { xMax = max.X; }
			if (yMax > max.Y) { yMax = max.Y; }

			for (int y = yMin >> bucketShift; y <= yMax >> bucketShift; y++)
			{ //bucket coordinates
				// A bucket row spans y<<shift to ((y+1)<<shift)-1; when that whole span lies
				// inside [yMin, yMax] no per-item Y test is needed. E.g. shift 4, yMin 16, yMax
				// 47: rows 1 and 2 pass (16..31, 32..47).
				bool skipYChecks = (y << bucketShift) >= yMin && (y + 1) << bucketShift <= yMax + 1;
				for (int x = xMin >> bucketShift; x <= xMax >> bucketShift; x++)
				{   //bucket coordinates
					// Buckets are created lazily elsewhere, so unfilled cells stay null and are
					// skipped.
					if (buckets[x, y] == null) { continue; }
					// Same containment test on X; only buckets wholly inside both ranges skip the
					// per-item trimming below.
					bool skipXYChecks = skipYChecks && (x << bucketShift) >= xMin && (x + 1) << bucketShift <= xMax + 1;
					if (skipXYChecks)
					{
						foreach (KeyValuePair<Point, T> item in buckets[x, y])
						{
							yield return item;
						}
					}
					else // some edges to trim
					{
						foreach (KeyValuePair<Point, T> item in buckets[x, y])
						{
							if (item.Key.Y < yMin) { continue; }
							if (item.Key.Y > yMax) { continue; }
							if (item.Key.X < xMin) { continue; }
							if (item.Key.X > xMax) { continue; }
							yield return item;
						}
					}
				}
			}
		}

		internal class Bucket : Dictionary<Point, T> { }
	}

	public class PickInfo
	{
		public Vector2 PickPos;
		public Vector3 WorldPos;        //the printed position, will be whatever the cursor was over at the time, or pulled onto the ground plane if no plan context matches
		public Vector3 WorldNormal;
		public bool IsBatched;
		public int Primitive;           //what was the face of the thing you clicked
		public float DistanceToRayStart;
		public bool HitPerformed { get; private set; }

		private IntPtr displayListPtr;
		public IntPtr DisplayListPtr
		{
			get { return displayListPtr; }
			set { displayListPtr = value; }
		}

		internal static void EnsureHitTestPerformed(IDC dc, ref PickInfo pick, ViewPort3D portal)
		{   //Deferred and ignored if not needed.
			// The G-buffer lookup is costly, so it runs at most once per PickInfo; afterwards the
			// flag keeps later calls from repeating it.
			if (pick.HitPerformed == false) { portal.PickFromGBuffer(pick); pick.HitPerformed = true; }
		}

		public Node Node;

		private Node PortalNode;    //this could be a view instead of a portal if the portal type is GlobeView
		internal ViewPort3D Portal
		{
			get { return PortalNode as ViewPort3D; }
			set { PortalNode = value; }
		}
		/// <summary>
		/// Prefers Node when it is itself a viewport, otherwise falls back to Portal.
		/// </summary>
		internal ViewPort3D PortalSafe => Node as ViewPort3D ?? Portal;  //in the case of the GlobeView, the portal is the viewpoint itself which is somewhat unhelpful when trying to tidy up pick info

		public IEnumerable<Node> InstanceAncestry()
		{
			var portal = Portal;
			// Ancestry exists only for batched picks with a plan view. Otherwise nothing is
			// yielded.
			if (IsBatched && portal?.PlanView != null)
			{
				// Finds the display list whose PipeInto pointer matches the picked one; Primitive
				// indexes an instance within it.
				IWrapper<IntPtr> temp = portal.PlanView.DDC.displayListWrappers.FirstOrDefault(dl => (dl as DisplayList).PipeInto.ptr.Equals(displayListPtr));
				DisplayList displayList = (DisplayList)temp;
				foreach (var n in displayList.InstanceAncestry((uint)this.Primitive)) { yield return n; }
			}
		}

		public override string ToString()
		{
			StringBuilder s = new StringBuilder();
			s.Append("pick " + PickPos.ToString("0.0")).Append('\n');
			s.Append('\n');
			s.Append("world " + WorldPos.ToString("0.###")).Append('\n');
			s.Append(", DL ").Append(DisplayListPtr).Append(':').Append(Primitive).Append(')');
			if (Node == null) { s.Append(" -"); }
			else { s.Append('\n').Append(Node.ToString()); }
			if (IsBatched)
			{
				foreach (var n in InstanceAncestry())
				{
					if (n == null)
					{
						s.Append("\n/ NULL!");
					}
					else
					{
						s.Append("\n/ ").Append(n.ToString());
					}
				}
			}
			return s.ToString();
		}

		public bool DirectHit = true;

		private bool dragWasPressed, rotateWasPressed;
		public bool DragWasPressed => dragWasPressed;
		public bool RotateWasPressed => rotateWasPressed;

		public PickInfo(System.Drawing.Point pickPos, bool keys = false)
		{
			this.PickPos = (Vector2)pickPos;
			this.WorldPos = default(Vector3);
			this.WorldNormal = default(Vector3);
			this.Node = null;
			this.IsBatched = false;
			this.DistanceToRayStart = 0f;
			this.Primitive = 0;
			this.PortalNode = null;
			this.displayListPtr = default(IntPtr);
			this.HitPerformed = false;
			// Modifier state is captured at construction only when keys is true, so a later key
			// change does not alter this pick.
			this.dragWasPressed = keys && Tool.ControlPressed;
			this.rotateWasPressed = keys && Tool.AltPressed;
		}

		/// <summary>
		/// Whether the picked surface faces away from the camera (its normal points along the
		/// view direction).
		/// </summary>
		public bool BackFacing(ICamera camera) => WorldNormal.Wide.Dot(camera.ZDirectionWorld) > 0;

		public PickInfo(PickInfo other)  //which I wish C# had!
		{
			this.PickPos = other.PickPos;
			this.WorldPos = other.WorldPos;
			this.WorldNormal = other.WorldNormal;
			this.Node = other.Node;
			this.IsBatched = other.IsBatched;
			this.Primitive = other.Primitive;
			this.DistanceToRayStart = other.DistanceToRayStart;
			this.DisplayListPtr = other.DisplayListPtr;
			// The copy goes through Portal, which yields null when PortalNode is not a ViewPort3D,
			// so such a node is not carried over.
			this.Portal = other.Portal;
			this.dragWasPressed = other.dragWasPressed;
			this.rotateWasPressed = other.rotateWasPressed;
			this.HitPerformed = other.HitPerformed;
		}

		public void SelectTheseObjectsOnlyExpandTree(Node[] nodes)
		{
			// nodes must be non-empty; the first node supplies the portal and plan view for the
			// whole selection.
			var arg = new SelectTheseObjectsOnlyExpandTree_Data { Selection = nodes, Portal = nodes[0].Portal };
			AppRootForm.InvokeCommand(nodes[0].PlanView, Command.SelectThisObjectOnlyExpandingTree, arg);
		}
	}

	public class DistanceMeasurement : Node
	{
		private List<WideVector3> solarPos;
		private WideVector3 preStartSolar, postEndSolar;
		private Guid identity;
		private byte startDimension, endDimension;      //0=point,1=line,2=face
		private byte directionDOF;
		public string StartModel, EndModel;

		private bool repull;

		public bool explicitlyHidden;

		private WideVector3 textCenterPull;

		public string Label { get => label; set => label = value; }
		private string label;

		public Guid Identity { get => identity; set => identity = value; }

		public List<WideVector3> SolarPolyLine => new List<WideVector3>(solarPos);

		private RenderIndices ri;

		/// <summary>
		/// Packs the lower of the two dimensions into bits 0-1, the higher into bits 2-3 and
		/// directionDOF from bit 4. Start and end order is dropped, so point-to-face and
		/// face-to-point give the same value. E.g. dims 2 and 0 with DOF 1: 0 | 2&lt;&lt;2 |
		/// 1&lt;&lt;4 = 24.
		/// </summary>
		public byte MeasurementTypeSummary => (byte)((byte)(new[] { startDimension, endDimension }.Min()) | (byte)(new[] { startDimension, endDimension }.Max() << 2) | (byte)(directionDOF << 4));

		public void RequestRepull() { repull = true; }

		public bool RevelantToModel(string modelID) { return (modelID.Equals(StartModel, StringComparison.InvariantCultureIgnoreCase) || modelID.Equals(EndModel, StringComparison.InvariantCultureIgnoreCase)); }

		public bool RevelantToModelOnly(string modelID) { return (modelID.Equals(StartModel, StringComparison.InvariantCultureIgnoreCase) && modelID.Equals(EndModel, StringComparison.InvariantCultureIgnoreCase)); }

		public override void Serialize(Archive ar)
		{
			ar.Serialize(ref identity);
			// Archives before version 27 hold a single two-point line and no quaternions, so both
			// lists are rebuilt from it. The field order after this must match on store and load.
			if (!ar.Storing && ar.Version < 27)
			{ //push out for legacy two point lines => concatenate to become minimum set
				var one = new WideLine3(); one.Serialize(ar);
				solarPos = new List<WideVector3> { one.Start, one.End };
				worldQuats = new List<Vector4>();
			}
			else
			{ //naturally serialized multipoint line
				ar.Serialize(ref solarPos);
				ar.Serialize(ref worldQuats);
			}
			preStartSolar.Serialize(ar);
			postEndSolar.Serialize(ar);
			textCenterPull.Serialize(ar);
			ar.Serialize(ref label);
			ar.Serialize(ref directionDOF);
			ar.Serialize(ref startDimension);
			ar.Serialize(ref endDimension);
			ar.Serialize(ref StartModel);
			ar.Serialize(ref EndModel);
		}

		public static DistanceMeasurement CombineMeasures(List<DistanceMeasurement> measures)
		{
			if (measures.Count < 2) { return measures.FirstOrDefault(); }
			// Only two-point measures can be chained; each one contributes its end point after the
			// first start.
			if (measures.Any(measure => measure.solarPos.Count > 2)) { throw new NotImplementedException(); } //we can't take this route with measures comprising more than two point line connectors, so don't call me as such

			DistanceMeasurement result = new DistanceMeasurement();
			double toleranceApparentPointsPull = 0.0001; //this value really should be further evaluated as 0.0001d might be 10mm to 10km or something, no harm in the ability to test for same though because this will be harmless in the common case
			// Assumes the measures are ordered so each one starts where the last ended. Only end
			// points are tested against the last kept point, and any closer than the tolerance are
			// dropped.
			List<WideVector3> combinedPosWithEliminatedDuplicates = new List<WideVector3> { measures.First().solarPos[0] };
			foreach (var measure in measures)
			{
				if (measure.solarPos[1].Distance(combinedPosWithEliminatedDuplicates.Last()) >= toleranceApparentPointsPull) { combinedPosWithEliminatedDuplicates.Add(measure.solarPos[1]); }
			}

			var firstMeasure = measures.First();
			var lastMeasure = measures.Last();
			result.solarPos = combinedPosWithEliminatedDuplicates;

			// The ends of the result come from the first and last measures, while the label and
			// DOF come from the first alone.
			result.preStartSolar = firstMeasure.preStartSolar;
			result.postEndSolar = lastMeasure.postEndSolar;
			result.label = firstMeasure.label;
			result.directionDOF = firstMeasure.directionDOF;
			result.startDimension = firstMeasure.startDimension;
			result.endDimension = lastMeasure.endDimension;
			result.StartModel = firstMeasure.StartModel;
			result.EndModel = lastMeasure.EndModel;
			return result;
		}

		public bool ImplicitlyHidden { get; set; }

		/// <summary>
		/// Sum of all segment lengths of the polyline.
		/// </summary>
		public double Length //this can be more than a->b because the measure might have a bendy bit on it
		{
			get
			{
				double total = 0;
				for (int i = 1; i < solarPos.Count; i++)
				{
					total += solarPos[i - 1].Distance(solarPos[i]);
				}
				return total;
			}
		}

		public WideVector3 PositionAtFraction(double t, out int startIndex) //for placing dimension
		{
			// t is a fraction of the total length, so 0.5 on segments of lengths 3 and 1 lands 2
			// units along the first segment. Zero-length segments are passed over; if nothing
			// matches, the last point is returned with the last segment index.
			double remains = Length * t;
			for (int i = 1; i < solarPos.Count; i++)
			{
				double thisLiner = solarPos[i - 1].Distance(solarPos[i]);
				if (thisLiner > 0 && remains <= thisLiner)
				{
					startIndex = i - 1;
					return solarPos[i - 1].Lerp(solarPos[i], remains / thisLiner);
				}
				remains -= thisLiner;
			}
			startIndex = solarPos.Count - 2;
			return solarPos.Last();
		}

		public WideLine3 LongestSubLine //for measures with more than two points
		{
			get
			{
				double longest = 0;
				int longestAt = 0;
				for (int i = 1; i < solarPos.Count; i++)
				{
					var thisDist = solarPos[i - 1].Distance(solarPos[i]);
					if (thisDist > longest)
					{
						longestAt = i - 1;
						longest = thisDist;
					}
				}
				// With a single point, longestAt stays 0 and reading index 1 throws. Ties keep the
				// earliest segment.
				return new WideLine3(solarPos[longestAt], solarPos[longestAt + 1]);
			}
		}

		public List<Vector4> worldQuats = new List<Vector4> { };

		public DistanceMeasurement() { }

		public DistanceMeasurement(Plan.View plan, in WideLine3 connectionSolar, WideVector3? preStartSolar = null, WideVector3? postEndSolar = null)
		{
			// Missing witness points default to the connection ends, so a free measure has no
			// extension lines.
			preStartSolar = preStartSolar ?? connectionSolar.Start;
			postEndSolar = postEndSolar ?? connectionSolar.End;
			this.solarPos = new List<WideVector3> { connectionSolar.Start, connectionSolar.End };
			this.preStartSolar = preStartSolar.Value;
			this.postEndSolar = postEndSolar.Value;
			this.identity = Guid.NewGuid();
		}

		public void SetDefinitionDimensions(byte dof, int startDimensionality, int endDimensionality)
		{
			directionDOF = dof;
			startDimension = (byte)startDimensionality;
			endDimension = (byte)endDimensionality;
		}

		public override object OnMouse(PickInfo pick, MouseChord chord)
		{
			return pick.Portal.OnMouse(pick, chord);
		}

		/// <summary>
		/// Puts the label at the middle of the measured line, where it shows whatever the
		/// witness lines do, and asks for a repaint.
		/// </summary>
		public void PullForVisibility(Plan.View planView)
		{
			textCenterPull = solarPos[0].Lerp(solarPos[solarPos.Count - 1], 0.5);
			repull = false;
			planView.RequestRepaint();
		}

		public void RepullText(WideVector3 tcp)
		{
			textCenterPull = tcp;
		}

		private enum OffsetType { None, LineAndText, Text };

		private static OffsetType offsetStyle = OffsetType.Text;

		internal static RenderIndices DrawPossiblyFadingLine(DisplayList dList, IDC dc, in WideLine3 lineWorld)
		{   //we do not want to see the whole bloody ifc site with a line meant for just the room you are in.
			// Segments over 100000 units use the fading line so they do not span the whole scene;
			// shorter ones are drawn narrowed.
			if (lineWorld.Length > 100000) { return dList.PlaceFadingLineSegment(lineWorld); }       //lines longer than 100k are drawn fading
			return dList.PlaceLineSegment(lineWorld.Narrow);
		}

		internal static DistanceMeasurement FindSegmentGeneral(Plan.View plan, GizmoPickAction action, IMeasurementTerminal a, IMeasurementTerminal b, WideLine3? idealSegment)
		{
			// Swapping so a has the lower dimensionality halves the combinations handled below.
			// The ideal segment is reversed to keep its ends matched to a and b. Unlisted pairs
			// give null.
			if (a.Dimensionality > b.Dimensionality) //since these are commutative, it doesn't matter which way they are called
			{
				var temp = a; a = b; b = temp;
				if (idealSegment.HasValue) { idealSegment = idealSegment.Value.Reversed; }
			}
			DistanceMeasurement result = null;
			switch (a)
			{
				case WideVector3 va:
					switch (b)
					{
						case WideVector3 vb: result = FindSegment(plan, action, in va, in vb); break;
						case WideLine3 lb: result = FindSegment(plan, action, va, lb); break;
						case WideFace3 fb: result = FindSegment(plan, action, va, fb.Triangles, idealSegment); break;
						case WideMesh3 mb: result = FindSegment(plan, action, va, mb.Triangles, idealSegment); break;
					}
					break;
				case WideLine3 la:
					switch (b)
					{
						case WideLine3 lb: result = FindSegment(plan, action, la, lb, idealSegment); break;
						case WideFace3 fb: result = FindSegment(plan, action, la, fb.Triangles, idealSegment); break;
						case WideMesh3 mb: result = FindSegment(plan, action, la, mb.Triangles, idealSegment); break;
					}
					break;
				case WideFace3 fa:
					switch (b)
					{
						case WideFace3 fb: result = FindSegment(plan, action, fa.Triangles, fb.Triangles, idealSegment); break;
						case WideMesh3 mb: result = FindSegment(plan, action, fa.Triangles, mb.Triangles, idealSegment); break;
					}
					break;
				case WideMesh3 ma:
					if (b is WideMesh3 mb2) { result = FindSegment(plan, action, ma.Triangles, mb2.Triangles, idealSegment); }
					break;
			}
			return result;
		}

		internal static DistanceMeasurement FindSegment(Plan.View plan, GizmoPickAction action, in WideVector3 corner, in WideVector3 corner2)
		{
			switch (action)
			{
				default: { throw new Exception("Invalid action"); }
				case GizmoPickAction.MeasureFree:
					return new DistanceMeasurement(plan, new WideLine3(in corner, in corner2));
				case GizmoPickAction.MeasureHoriz:
					// Horizontal: both ends share the mid height, while the original corners
					// become the witness points.
					var vert0 = corner.Y.Lerp(corner2.Y, 0.5);
					return new DistanceMeasurement(plan, new WideLine3(new WideVector3(corner.X, vert0, corner.Z), new WideVector3(corner2.X, vert0, corner2.Z)), corner, corner2);
				case GizmoPickAction.MeasureVert:
					// Vertical: both ends share the mid X/Z position, keeping each corner's own
					// height.
					double v0 = corner.X.Lerp(corner2.X, 0.5), v1 = corner.Z.Lerp(corner2.Z, 0.5);
					return new DistanceMeasurement(plan, new WideLine3(new WideVector3(v0, corner.Y, v1), new WideVector3(v0, corner2.Y, v1)), corner, corner2);
			}
		}

		internal static DistanceMeasurement FindSegment(Plan.View plan, GizmoPickAction action, in WideVector3 corner, in WideLine3 edge)
		{
			WideVector3 nearest;
			switch (action)
			{
				default: { throw new Exception("Invalid action"); }
				case GizmoPickAction.MeasureFree:
					nearest = corner.NearestPointOnLineSegment(edge);
					return new DistanceMeasurement(plan, new WideLine3(in corner, in nearest));
				case GizmoPickAction.MeasureHoriz: // difficult this, because this partner can be at an acute angle to us. So we will contort our edge to find it in the line plane
					// Finds the edge parameter nearest the corner in plan (XZ) view, then measures
					// point to point horizontally against that edge point.
					var projectedMe = edge.XZ.NearestTOnLineSegment(corner.XZ);
					return FindSegment(plan, action, corner, edge.Lerp(projectedMe));
				case GizmoPickAction.MeasureVert: //vertical can work with the projection of the edge to the horizontal corner by trivial inspection of the edge, we just need to find the point of the edge which is closest in terms of height
					var v = new WideLine1(edge.Start.Y, edge.End.Y);
					// The edge parameter whose height matches the corner, clamped so it stays on
					// the segment; the measure runs straight up or down from the corner.
					var t = v.TOf(corner.Y).Clamp01();
					return new DistanceMeasurement(plan, new WideLine3(in corner, new WideVector3(corner.X, edge.Lerp(t).Y, corner.Z)),
						corner, edge.Lerp(t));
			}
		}

		/// <summary>
		/// Edge to edge: the shortest connecting segment for a free measure; level and upright
		/// measures run from the point of the first edge nearest the second, as from a corner.
		/// </summary>
		internal static DistanceMeasurement FindSegment(Plan.View plan, GizmoPickAction action, WideLine3 edge, WideLine3 edge2, WideLine3? idealSegment)
		{
			var shortest = WideLine3.ShortestSegmentConnectingTwoSegments(edge, edge2, idealSegment);
			if (action == GizmoPickAction.MeasureFree)
				return new DistanceMeasurement(plan, shortest, shortest.Start, shortest.End);
			return FindSegment(plan, action, shortest.Start, edge2);
		}

		/// <summary>
		/// Edge to mesh: the point of the edge (checked at 33 even steps) nearest the mesh is
		/// measured from as a corner.
		/// </summary>
		internal static DistanceMeasurement FindSegment(Plan.View plan, GizmoPickAction action, WideLine3 edge, List<IGroup<WideVector3>> triangles, WideLine3? idealSegment)
		{
			var best = edge.Start;
			var bestDistance = double.MaxValue;
			for (int i = 0; i <= 32; i++)
			{
				var point = edge.Lerp(i / 32.0);
				var nearest = point.NearestPointOnTriangles(triangles, false, idealSegment?.End);
				if (nearest != null && (nearest.Value - point).LengthSquared < bestDistance)
				{
					bestDistance = (nearest.Value - point).LengthSquared;
					best = point;
				}
			}
			return FindSegment(plan, action, best, triangles, idealSegment);
		}

		internal static DistanceMeasurement FindSegment(Plan.View plan, GizmoPickAction action, WideVector3 corner, List<IGroup<WideVector3>> triangles, WideLine3? idealSegment)
		{
			var nearestStart = idealSegment?.End;
			switch (action)
			{
				default: { throw new Exception("Invalid action"); }
				case GizmoPickAction.MeasureFree:
					var nearest = corner.NearestPointOnTriangles(triangles, false, nearestStart);
					if (nearest == null) { return null; }
					return new DistanceMeasurement(plan, new WideLine3(corner, (WideVector3)nearest), null, null);
				case GizmoPickAction.MeasureHoriz:
					var nearest1 = corner.NearestPointOnTriangles(triangles, false, nearestStart);
					if (nearest1 == null) { return null; }
					// Flattens the triangles in place for the plan-view search, then restores their
					// heights. The true nearest point is taken before this, because while flattened
					// only the plan-view nearest point is meaningful.
					var savedY = new List<double>();
					foreach (var tri in triangles) { for (int i = 0; i < tri.Length; i++) { savedY.Add(tri.pos(i).Y); tri.pos(i).Y = 0; } }
					WideVector3? nearest0;
					try { nearest0 = corner.X0Z.NearestPointOnTriangles(triangles, true, nearestStart); }
					finally
					{
						int k = 0;
						foreach (var tri in triangles) { for (int i = 0; i < tri.Length; i++) { tri.pos(i).Y = savedY[k++]; } }
					}
					if (nearest0 == null) { return null; }
					WideVector3 projBottom = (WideVector3)nearest0;
					// The plan-view nearest point is raised to the corner height so the measure
					// stays level.
					projBottom.Y = corner.Y;
					return new DistanceMeasurement(plan, new WideLine3(corner, projBottom), corner, (WideVector3)nearest1);
				case GizmoPickAction.MeasureVert:
					var bballmesh = WideRange1.Empty;
					foreach (var tri in triangles) { for (int i = 0; i < tri.Length; i++) { bballmesh.Include(tri.pos(i).Y); } }
					// A corner within the mesh's height range has no vertical gap to it, so there
					// is no measure.
					if (bballmesh.Contains(corner.Y)) { return null; }
					// Measures to whichever extreme height of the mesh is nearer the corner's side
					// of its mid height.
					double yFlip = corner.Y < bballmesh.Mid ? bballmesh.Min : bballmesh.Max;
					{
						var projBottom0 = new WideVector3(corner.X, yFlip, corner.Z);
						var nearest2 = projBottom0.NearestPointOnTriangles(triangles, false, nearestStart);
						return new DistanceMeasurement(plan, new WideLine3(corner, projBottom0), corner, (WideVector3)nearest2);
					}
			}
		}

		internal static DistanceMeasurement FindSegment(Plan.View plan, GizmoPickAction action, List<IGroup<WideVector3>> triangles, List<IGroup<WideVector3>> triangles2, WideLine3? idealSegment)
		{
			switch (action)
			{
				default: { throw new Exception("Invalid action"); }
				case GizmoPickAction.MeasureFree:
					var freeMeasureLine = WideTriangle3.ShortestSegmentConnectingTwoTriangleMeshes(triangles, triangles2, idealSegment);
					return new DistanceMeasurement(plan, freeMeasureLine, freeMeasureLine.Start, freeMeasureLine.End);
				case GizmoPickAction.MeasureHoriz:
					var horizontal = WideTriangle3.HorizontalSeparationOfTwoTriangleMeshes(triangles, triangles2, idealSegment);
					if (horizontal == null) { return null; }
					// Each end's witness point is the nearest point on its own mesh, seeded by the
					// matching end of the ideal segment.
					return new DistanceMeasurement(plan, (WideLine3)horizontal, ((WideLine3)horizontal).Start.NearestPointOnTriangles(triangles, false, idealSegment?.Start).Value, ((WideLine3)horizontal).End.NearestPointOnTriangles(triangles2, false, idealSegment?.End).Value);
				case GizmoPickAction.MeasureVert:
					var vertical = WideTriangle3.VerticalSeparationOfTwoTriangleMeshes(triangles, triangles2, idealSegment);
					if (vertical == null) { return null; }
					return new DistanceMeasurement(plan, (WideLine3)vertical, ((WideLine3)vertical).Start.NearestPointOnTriangles(triangles, false, idealSegment?.Start).Value, ((WideLine3)vertical).End.NearestPointOnTriangles(triangles2, false, idealSegment?.End).Value);
			}
		}
	}
}
