namespace MiviVan.IFC2x3
{
	using System.Drawing;
	using static Apex.DirectX;
	using Apex;
	using static Apex.DirectX;
	using System.ServiceModel.Channels;

	[ApexResource(ClassID.IfcExtrudedAreaSolid)]
	public partial class IfcExtrudedAreaSolid : IfcSweptAreaSolid
	{
		public new const string TypeName = "IFCEXTRUDEDAREASOLID";

		private double depth;

		///<summary>
		/// The direction in which the extrusion is performed (extruded direction).
		/// It is specified relative to the dimensions of the Profile
		/// (so is not affected by the geometric directional attributes as Depth).
		/// The length of ExtrudedDirection.DirectionRatios shall be 1.0.
		///</summary>
		[Apex.ApexResource(310)] public IfcDirection ExtrudedDirection { get { return this.GetChild<IfcDirection>(); } }
		///<summary>
		/// The depth of the extrusion, measured from the Profile along the ExtrudedDirection.
		/// The value of the attribute Depth shall be greater than zero. The value is presented
		/// in the length_measure unit of the geometric representation context.
		///</summary>
		[Apex.ApexResource(311)] public double Depth { get { return this.depth; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{

			// Depth is read from attribute 3 and defaults to 0 when absent.
			this.depth = IfcNode.GetDouble(this, 3, 0);
			// Every IfcExtrudedAreaSolid is involved in exactly one nodes inheritance chain, and so can be compressed.
			IfcNode.CompressSubNodes(this);
		}

		public override void Serialize(Apex.Archive ar)
		{
			base.Serialize(ar);
			// Depth is written after the base data; loading reads it back in the same order.
			ar.SerializeExFloat(ref this.depth);
		}

		public override Geometry BuildFaceList(uint representationDiffuse, RenderContext context)
		{
			if (this.SweptArea == null)
				return new Geometry();

			var profile = this.SweptArea;
			var file = context.DDC;

			var data = profile.DefineCrossSection(context);
			// The cross-section's smoothing group is closed before it is transformed and extruded.
			data.EndSmoothingGroup();

			var extruded = this.ExtrudedDirection.UnitDirection;

			// A negative Z extrusion turns the cap inside out, so the winding is flipped to keep
			// the faces pointing outwards.
			if (extruded.Z < 0)
				data.FlipWinding();

			var directionsTransform = Position.Transform(context);
			// The profile moves into the Position frame, and the extrusion direction goes through
			// the same matrix via TransformNorm so that both stay in one space.
			data.Transform(in directionsTransform);

			var extrudedVector = directionsTransform.TransformNorm(in extruded);

			Geometry flatList = data.Extrude(Depth, in extrudedVector, true, profile.IsSmooth, null);
			// The cross-section itself is added as a cap next to the extruded faces.
			flatList.Add(data);

			uint diff = this.DiffuseOr(representationDiffuse);

			// White is treated as having no colour, so the mesh colours are left as they are.
			if (diff != Color.White.ARGB())
			{
				flatList.SetColour(diff);
			}



			return flatList;
		}

		public override string ToString()
		{
			return base.ToString() + " of " + (this.SweptArea == null ? "no profile def":this.SweptArea.ToString());
		}
	}
}
