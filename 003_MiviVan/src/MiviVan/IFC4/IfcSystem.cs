/*
 * Group subtype with no attributes of its own; it only adds sub-node compression after the base
 * attributes.
 */
namespace MiviVan.IFC4
{
	using Apex;

	[ApexResource(ClassID.IfcSystem4)]
	public class @IfcSystem : @IfcGroup
	{
		public new const string TypeName = "IFCSYSTEM";

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);

			if (compress) CompressSubNodes();
		}
	}
}
