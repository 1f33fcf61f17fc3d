/*
 * Reads attribute 0 as a list of presentation-style selects, compresses sub-nodes when asked to,
 * and returns the selects as an array through Styles. Serialize stores nothing beyond the base, so
 * the styles exist only as child nodes.
 */
using Apex;
using System.Runtime.CompilerServices;

namespace MiviVan.IFC4
{
	[ApexResource(Apex.ClassID.IfcPresentationStyleAssignment4)]
	public class IfcPresentationStyleAssignment : IfcEntity
	{
		public const string TypeName = "IFCPRESENTATIONSTYLEASSIGNMENT";

		[ApexResource(310)]
		public IfcPresentationStyleSelect[] Styles
		{
			get
			{
				return IfcNode.GetChilds<IfcPresentationStyleSelect>(this);
			}
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			IfcSelect.AssignAttributes<IfcPresentationStyleSelect>(this, 0, context, compress);
			if (compress)
			{
				IfcNode.CompressSubNodes(this);
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
		}
	}
}
