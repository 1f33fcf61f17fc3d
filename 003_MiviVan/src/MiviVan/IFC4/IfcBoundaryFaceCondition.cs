/*
 * Face boundary condition with three optional translational stiffness values per unit area along
 * X, Y and Z. They are held as child nodes of one select type, assigned from attribute slots 1 to
 * 3 after the base's attributes.
 */
using Apex;
using MiviVan;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcBoundaryFaceCondition4)]
	public class IfcBoundaryFaceCondition : IfcBoundaryCondition
	{
		public const string TypeName = "IFCBOUNDARYFACECONDITION";

		[ApexResource(310)]
		public IfcModulusOfSubgradeReactionSelect TranslationalStiffnessByAreaX => GetOptionalChild<IfcModulusOfSubgradeReactionSelect>();

		[ApexResource(311)]
		public IfcModulusOfSubgradeReactionSelect TranslationalStiffnessByAreaY => GetOptionalChild<IfcModulusOfSubgradeReactionSelect>();

		[ApexResource(312)]
		public IfcModulusOfSubgradeReactionSelect TranslationalStiffnessByAreaZ => GetOptionalChild<IfcModulusOfSubgradeReactionSelect>();

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			AssignAttributes<IfcModulusOfSubgradeReactionSelect>(1, context, compress);
			AssignAttributes<IfcModulusOfSubgradeReactionSelect>(2, context, compress);
			AssignAttributes<IfcModulusOfSubgradeReactionSelect>(3, context, compress);
			// Sub-nodes are compressed only here, once all three children exist, because the base
			// call was told not to compress.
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
