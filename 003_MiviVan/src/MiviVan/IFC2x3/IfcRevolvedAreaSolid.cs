/*
 * Models a solid made by revolving a swept area about an axis through an angle. The angle is read
 * from attribute 3 and serialized after the base's data. BuildFaceList builds the cross-section,
 * revolves it in local space, moves the result into the object's frame and applies the diffuse
 * colour unless it is white.
 */
using System;
using Apex;

namespace MiviVan.IFC2x3
{
	[Serializable]
	[ApexResource(ClassID.IfcRevolvedAreaSolid)]
	public class IfcRevolvedAreaSolid : IfcSweptAreaSolid
	{
		public new const string TypeName = "IFCREVOLVEDAREASOLID";

		#region Attributes

		private Double angle; // : IfcPlaneAngleMeasure

		#region Nested Getters

		[ApexResource(310)] // Json: Axis
		public IfcAxis1Placement Axis { get { return IfcNode.GetChild<IfcAxis1Placement>(this); } }
		[ApexResource(311)] // Json: Angle
		public Double Angle { get { return angle; } }

		#endregion

		#endregion

		public override void AssignAttributes(IfcNode parent, AssignContext context, Boolean compress)
		{
			base.AssignAttributes(parent, context, false);

			angle = IfcNode.GetDouble(this, 3);

			if (compress) { IfcNode.CompressSubNodes(this); }
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);

			ar.SerializeExFloat(ref angle);
		}

		public override Geometry BuildFaceList(uint representationDiffuse, RenderContext context)
		{
			var extrusionSketch = SweptArea;
			// With no swept area, an empty Geometry is returned instead of null.
			if (extrusionSketch == null)
				return new Geometry();

			FlatTriangleSoup extrusionSketchCrossSection = extrusionSketch.DefineCrossSection(context);

			WideMatrix43 objectFrame = Position.Transform(context);
			// The stored angle is scaled by the context's angle unit factor. For example, Angle 90
			// with a factor of 0.0174533 gives 1.5708 radians.
			var angleX = Angle * context.AngleUnitInRadians;
			// The revolve uses the axis location and unit direction in local coordinates, so the
			// frame transform has to be applied afterwards.
			Geometry model = extrusionSketchCrossSection.Revolve(angleX, Axis.LocationAsWideVector3, Axis.Axis.UnitDirection);

			model.Transform(objectFrame);

			// If no diffuse on faces, add diffuse
			uint diffuse = DiffuseOr(representationDiffuse);
			// A diffuse equal to white is skipped, so the model's existing face colours stay as
			// they are.
			if (diffuse != System.Drawing.Color.White.ARGB())
				model.SetColour(diffuse);
			return model;
		}
	}
}
