/*
 * Adds no attributes: the base class reads everything, and sub-nodes are compressed only when the
 * caller asks.
 */
namespace MiviVan.IFC2x3
{
	using Apex;

	[ApexResource(ClassID.IfcPreDefinedDimensionSymbol)]
	public class IfcPreDefinedDimensionSymbol : IfcPreDefinedSymbol
	{
		public const string TypeName = "IFCPREDEFINEDDIMENSIONSYMBOL";

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			if (compress)
				IfcNode.CompressSubNodes(this);
		}
	}
}
