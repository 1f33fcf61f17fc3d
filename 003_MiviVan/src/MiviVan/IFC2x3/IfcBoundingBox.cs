namespace MiviVan.IFC2x3
{
using System;
using static Apex.DirectX;
using Apex;
using static Apex.DirectX;

	[ApexResource(ClassID.IfcBoundingBox)]
	public partial class IfcBoundingBox : IfcGeometricRepresentationItem
	{
		public new const string TypeName = "IFCBOUNDINGBOX";

		private Vector3 size;
		public override Type[] ParentTypes { get { return new Type[] { typeof(IfcBoxedHalfSpace) }; } }

		///<summary>
		/// X, Y and Z coordinates of the lower left hand corner of a bounding box, relative to its coordinate system
		///</summary>
		[Apex.ApexResource(301)] public IfcCartesianPoint Corner { get { return this.GetChild<IfcCartesianPoint>(); } }
		///<summary>
		/// Dimension of the box in its local coordinate system along its local X axis
		///</summary>
		[Apex.ApexResource(303)] public float XDim { get { return this.size.X; } }
		///<summary>
		/// Dimension of the box in its local coordinate system along its local Y axis
		///</summary>
		[Apex.ApexResource(304)] public float YDim { get { return this.size.Y; } }
		///<summary>
		/// Dimension of the box in its local coordinate system along its local Z axis
		///</summary>
		[Apex.ApexResource(305)] public float ZDim { get { return this.size.Z; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// The X, Y and Z sizes come from attributes 1 to 3 and default to 0.
			this.size = new Vector3(IfcNode.GetFloat(this, 1, 0), IfcNode.GetFloat(this, 2, 0), IfcNode.GetFloat(this, 3, 0));
		}

		public override void Serialize(Apex.Archive ar)
		{
			base.Serialize(ar);
			size.Serialize(ar);
		}

		public override string ToString()
		{
			return "IfcBoundingBox(" + this.Corner.ToWideVector3().ToString() + ", " + size + ")";
		}

		protected override void Render(Apex.RenderContext context)
		{
			// Nothing is drawn without a display list.
			if (context.DDC.DisplayList == null)
				return;
			// The corner is narrowed to single precision for display.
			Vector3 corner = this.Corner.ToWideVector3().Narrow;
			context.DDC.DisplayList.PlaceBBox(corner, this.size);

		}
	}
}
