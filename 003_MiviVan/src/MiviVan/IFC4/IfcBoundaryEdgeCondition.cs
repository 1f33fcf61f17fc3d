/*
 * Models a boundary condition along an edge with six optional stiffness values per unit length:
 * three translational and three rotational, along X, Y and Z. AssignAttributes first lets the base
 * read its part without compressing. It then assigns attribute slots 1 to 6 as child nodes of the
 * two select types and compresses sub-nodes once at the end if asked. The properties read those
 * children back through GetOptionalChild rather than from fields, so Serialize adds nothing beyond
 * the base.
 */
using Apex;
using MiviVan;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcBoundaryEdgeCondition4)]
	public class IfcBoundaryEdgeCondition : IfcBoundaryCondition
	{
		public const string TypeName = "IFCBOUNDARYEDGECONDITION";

		[ApexResource(310)]
		public IfcModulusOfTranslationalSubgradeReactionSelect TranslationalStiffnessByLengthX => GetOptionalChild<IfcModulusOfTranslationalSubgradeReactionSelect>();

		[ApexResource(311)]
		public IfcModulusOfTranslationalSubgradeReactionSelect TranslationalStiffnessByLengthY => GetOptionalChild<IfcModulusOfTranslationalSubgradeReactionSelect>();

		[ApexResource(312)]
		public IfcModulusOfTranslationalSubgradeReactionSelect TranslationalStiffnessByLengthZ => GetOptionalChild<IfcModulusOfTranslationalSubgradeReactionSelect>();

		[ApexResource(313)]
		public IfcModulusOfRotationalSubgradeReactionSelect RotationalStiffnessByLengthX => GetOptionalChild<IfcModulusOfRotationalSubgradeReactionSelect>();

		[ApexResource(314)]
		public IfcModulusOfRotationalSubgradeReactionSelect RotationalStiffnessByLengthY => GetOptionalChild<IfcModulusOfRotationalSubgradeReactionSelect>();

		[ApexResource(315)]
		public IfcModulusOfRotationalSubgradeReactionSelect RotationalStiffnessByLengthZ => GetOptionalChild<IfcModulusOfRotationalSubgradeReactionSelect>();

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// Compression is held back here so it runs once, after this class's own six children
			// are attached below.
			base.AssignAttributes(parent, context, compress: false);
			AssignAttributes<IfcModulusOfTranslationalSubgradeReactionSelect>(1, context, compress);
			AssignAttributes<IfcModulusOfTranslationalSubgradeReactionSelect>(2, context, compress);
			AssignAttributes<IfcModulusOfTranslationalSubgradeReactionSelect>(3, context, compress);
			AssignAttributes<IfcModulusOfRotationalSubgradeReactionSelect>(4, context, compress);
			AssignAttributes<IfcModulusOfRotationalSubgradeReactionSelect>(5, context, compress);
			AssignAttributes<IfcModulusOfRotationalSubgradeReactionSelect>(6, context, compress);
			if (compress)
			{
				CompressSubNodes();
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
		}
	}
}
