/*
 * Turns a composite curve into one point list by joining the sampled points of its segments in
 * order. Each segment is flipped when its SameSense flag is false, and the whole list is flipped
 * when the caller asks for it backwards. The curve's dimension is the largest dimension among its
 * segments. Only 2D curves are added to the mesh, as one tessellation contour.
 */
using System.Linq;

#pragma warning disable CA1036 // Override methods on comparable types
namespace MiviVan.IFC2x3 {
	/// <summary>
	/// A composite curve is an aggregation of bounded curve segments.
	/// </summary>
	/// <remarks>
	/// HISTORY: Entity new in IFC2x. Attribute change between Release IFC1.5.1 and IFC2x: 
	/// 
	/// 1. the new attribute SelfIntersect added.
	/// </remarks>
	[Apex.ApexResource(Apex.ClassID.IfcCompositeCurve)]
	public class IfcCompositeCurve : IfcBoundedCurve {
		public new const string TypeName = "IFCCOMPOSITECURVE";
		/// <summary>
		/// Read from attribute 1, or false if that is missing. It is archived only at version V11
		/// or later.
		/// </summary>
		private bool selfIntersect;


		[Apex.ApexResource(309, NonNullArray = true)]
		public IfcCompositeCurveSegment[] Segments {
			get {
				// A new array is built on each access.
				return this.FlatChilds<IfcCompositeCurveSegment>().ToArray();
			}
		}


		[Apex.ApexResource(310)]
		public bool SelfIntersect => selfIntersect;


		public override int Dim {
			get {
				IfcCompositeCurveSegment[] crvs = Segments;
				if (crvs.Length == 0)
					return 0;
				// The largest segment dimension wins, so segments of dimension 2 and 3 give 3.
				return crvs.Max((seg) => seg.Dim);
			}
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress = false) {
			selfIntersect = GetValue(1, false);

			base.AssignAttributes(parent, context, compress);

			if (compress) {
				CompressSubNodes();
			}
		}

		public override void Serialize(Apex.Archive ar) {
			base.Serialize(ar);
			// Archives older than V11 neither read nor write the flag, so its value stays
			// unchanged.
			if (ar.Version >= Apex.ApexVersion.V11) {
				ar.Serialize(ref selfIntersect);
			}
		}

		internal override void AddToMesh(Apex.RenderContext context) {
			if (Dim == 2) {
				// Right now we just mash all the transitions together and
				// ignore points that are at the same position.
				Apex.WideVector2[] allPts = CurvePoints2D(context).ToArray();
				context.DDC.dc.AddTessContour2(allPts, (uint)allPts.Count());
			}
		}

		internal override Apex.WideVector2[] CurvePoints2D(Apex.RenderContext context, bool backwards = false) {
			var ptList = new System.Collections.Generic.List<Apex.WideVector2>();
			foreach (IfcCompositeCurveSegment segment in Segments) {
				// Each segment is always sampled forward and then ordered by SameSense. The
				// caller's backwards flag is applied once, to the joined list.
				var seg = new System.Collections.Generic.List<Apex.WideVector2>(((IfcBoundedCurve)segment.ParentCurve).CurvePoints2D(context, backwards: false));
				if (!segment.SameSense) {
					seg.Reverse();
				}
				// CleanUpPoints gets the points gathered so far and the next segment before that
				// segment is appended.
				CleanUpPoints(0.0001, ptList, seg);
				ptList.AddRange(seg);
			}
			if (backwards) {
				ptList.Reverse();
			}
			return ptList.ToArray();
		}

		/// <summary>
		/// Works like CurvePoints2D in 3D, and the parameter range is ignored.
		/// </summary>
		internal override Apex.WideVector3[] CurvePoints3D(Apex.RenderContext context, bool backwards = false, System.Nullable<Apex.WideVector2> uRangeUnused = null) {
			var ptList = new System.Collections.Generic.List<Apex.WideVector3>();
			foreach (IfcCompositeCurveSegment segment in Segments) {
				var seg = new System.Collections.Generic.List<Apex.WideVector3>(((IfcBoundedCurve)segment.ParentCurve).CurvePoints3D(context, backwards: false));
				if (!segment.SameSense) {
					seg.Reverse();
				}
				CleanUpPoints(0.0001, ptList, seg);
				ptList.AddRange(seg);
			}
			if (backwards) {
				ptList.Reverse();
			}
			return ptList.ToArray();
		}
	}
}
