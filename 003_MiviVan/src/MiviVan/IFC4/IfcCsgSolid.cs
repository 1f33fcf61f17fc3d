/*
 * A CSG solid whose geometry comes from the root of its expression tree. BuildFaceList unwraps the
 * select and passes the work to a boolean result or a CSG primitive when the root is one of these,
 * and otherwise uses the base build.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcCsgSolid4)]
	public class IfcCsgSolid : IfcSolidModel
	{
		public const string TypeName = "IFCCSGSOLID";
		[ApexResource(310)]
		public IfcCsgSelect TreeRootExpression => GetChild<IfcCsgSelect>(this);
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			IfcSelect.AssignAttributes<IfcCsgSelect>(this, 0, context, compress);
			if(compress)
				CompressSubNodes(this);
		}
		public override void Serialize(Apex.Archive ar)
		{
			base.Serialize(ar);
		}


		public override Geometry BuildFaceList(uint representationDiffuse, double scaleGuideline, RenderContext context)
		{
			// Value is the item that the select holds, and the type patterns are tested in order,
			// boolean result first.
			switch(TreeRootExpression.Value )
			{
				case IfcBooleanResult br:
					return br.BuildFaceList(representationDiffuse, scaleGuideline, context);
				case IfcCsgPrimitive3D pr:
					return pr.BuildFaceList(representationDiffuse, scaleGuideline, context);
			}
			// Reached for any root value that matches neither pattern.
			return base.BuildFaceList(representationDiffuse, scaleGuideline, context);
		}
	}

}
