/*
 * Attaches extended properties to a material definition, which stays a child node. It stores no
 * fields of its own, so AssignAttributes and Serialize only defer to the base; AssignAttributes
 * also compresses sub-nodes when asked.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcMaterialProperties4)]
	public class IfcMaterialProperties : IfcExtendedProperties
	{
		new public const string TypeName = "IFCMATERIALPROPERTIES";
		[ApexResource(320)]
		public IfcMaterialDefinition Material { get { return IfcNode.GetChild<IfcMaterialDefinition>(this); } }
		#region IfcNode Interface

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);

			if (compress)
				IfcNode.CompressSubNodes(this);
		}
		#endregion
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
		}
	}
}
