using System.Linq;

namespace MiviVan.IFC2x3 {
	/// <summary>
	/// A geometric set is an assemblage (collection) of points, curves and surfaces that share
	/// a Cartesian co-ordinate system. No explicit relationship between the elements of the set is defined.
	/// </summary>
	/// <remarks>
	/// HISTORY: New maintenance item. The IfcGeometricCurveSet is a subtype of the set.
	/// </remarks>
	[Apex.ApexResource(Apex.ClassID.IfcGeometricSet)]
	public class IfcGeometricSet : IfcGeometricRepresentationItem {
		public new const string TypeName = "IFCGEOMETRICSET";
		private static bool skipSkipMsg = false;

		[Apex.ApexResource(302)]
		public IfcGeometricSetSelect[] Elements {
			get {
				return GetChilds<IfcGeometricSetSelect>();
			}
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress = false) {
			base.AssignAttributes(parent, context, false);

			// Attribute 0 holds the select list of elements, resolved before compression so the
			// children exist.
			IfcSelect.AssignAttributes<IfcGeometricSetSelect>(this, 0, context, compress);


			CompressSubNodes();
		}

		public override string ToString() {
			return (base.ToString() + string.Format(" ({0} {1}D elements)", Elements.Length, Dim));
		}
		public int Dim {
			get {
				// Only the first element decides the dimension; an empty set, or a first element
				// that is not a point, curve or surface, gives 0.
				IfcNode n = Elements.FirstOrDefault()?.Value;
				switch (n) {
					case IfcPoint pnt:
						return pnt.Dim;
					case IfcCurve crv:
						return crv.Dim;
					case IfcSurface srf:
						return srf.Dim;
				}
				return 0;
			}
		}

		protected override void Render(Apex.RenderContext context) {
		}
		public override Apex.Geometry BuildFaceList(uint representationDiffuse, Apex.RenderContext context) {
			// Sets below 3D, including empty ones, build no faces and only raise the shared flag.
			if (Dim < 3) {
				skipSkipMsg = true;
				return null;
			}
			IfcNode[] nodes = Elements.Select(el => el.Value).ToArray();
			var ret = new Apex.Geometry();
			foreach (var node in nodes) {
				System.Collections.Generic.List<Apex.FlatGeometry> facesAdded = null;
				switch (node) {
					case IfcCurve crv:
						facesAdded = crv.BuildFaceList(representationDiffuse, context);
						break;
					case IfcSurface srf:
						facesAdded = srf.BuildFaceList(representationDiffuse, context);
						break;
					// Points and other selects add nothing to the face list.
					default:
						break;
				}
				if (facesAdded != null) {
					ret.AddRange(facesAdded);
				}
			}
			return ret;
		}
	}
}
