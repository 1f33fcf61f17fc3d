/*
 * Turns a profile extruded along a direction by a depth into triangle geometry. BuildFaceList
 * takes the cross-section soup from SweptArea and flips its winding when the direction points
 * down. It moves the soup and the direction by the optional Position placement, then extrudes,
 * adds the cross-section to the result and colours it. Depth comes from slot 3.
 */
using System.Drawing;
using Apex;

namespace MiviVan.IFC4 {
	[ApexResource(ClassID.IfcExtrudedAreaSolid4)]
	public class IfcExtrudedAreaSolid : IfcSweptAreaSolid {

		public const string TypeName = "IFCEXTRUDEDAREASOLID";

		private double depth;

		[ApexResource(320)]
		public IfcDirection ExtrudedDirection{get{ return this.GetChild<IfcDirection>(); } }

		[ApexResource(321)]
		public double Depth{ get{ return this.depth; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			// Slots 0–2 (area, position, direction) are child nodes, so only the depth is read as
			// a value; if it is absent it becomes 0.
			this.depth = this.GetDouble(3, 0);
			if(compress) {
				this.CompressSubNodes();
			} //if
		} //

		public override void Serialize(Archive ar) {
			base.Serialize (ar);
			ar.SerializeExFloat(ref this.depth);
		} //

		/// <summary>
		/// Empty: this solid is drawn through BuildFaceList instead.
		/// </summary>
		protected override void Render(RenderContext context) {
		} //

		/// <summary>
		/// Returns null here, so Extrude gets no second soup unless a derived class supplies one.
		/// Any soup returned is moved by the same placement as the cross-section.
		/// </summary>
		protected virtual Apex.FlatTriangleSoup SecondSoup(RenderContext context) {
			return null;
		}

		public override Apex.Geometry BuildFaceList(uint representationDiffuse, double scaleGuideline, RenderContext context) {
			IfcProfileDef sweptArea = this.SweptArea;
			if(sweptArea == null)
				return new Apex.Geometry();

			var ddc = context.DDC;
			WideVector3 dir = this.ExtrudedDirection.UnitDirection;
			// For example, a direction of (0,0,-1) gives flip true, and the cross-section's
			// winding is reversed before extrusion.
			bool flip = dir.Z < 0;
			FlatTriangleSoup spine = sweptArea.DefineCrossSection(context);

			spine.EndSmoothingGroup();

			if(flip)
				spine.FlipWinding();

			FlatTriangleSoup second = this.SecondSoup(context);
			IfcAxis2Placement3D ax2 = this.Position;
			WideVector3 extX = dir;
			if(ax2 != null) {
				WideMatrix43 tf = ax2.Transform(context);
				spine.Transform(in tf);
				if(second != null)
					second.Transform(in tf);

				// Only the direction's orientation is carried through the placement
				// (TransformNorm). Without a Position the raw direction is used.
				extX = tf.TransformNorm(in dir);
			} //if

			Apex.Geometry geom = spine.Extrude(this.Depth, in extX, true, sweptArea.IsSmooth, second);

			uint diffuse = this.DiffuseOr(representationDiffuse);
			// The cross-section soup is added to the extruded geometry after Extrude has used it.
			geom.Add(spine);
			// Geometry is recoloured only when the resolved diffuse differs from white.
			if(diffuse != Color.White.ARGB())
				geom.SetColour(diffuse);

			return geom;
		}

		public override string ToString () {
			return base.ToString() + " of " + this.SweptArea.ToString();
		}
	} //
} //
