/*
 * Resolves attribute 0 as a list of IfcUnit selects, compresses sub-nodes when asked to, and
 * returns them through Units. Serialize adds nothing, so the units persist only as child nodes.
 */
using Apex;
using System.Runtime.CompilerServices;

namespace MiviVan.IFC4
{
	[ApexResource(Apex.ClassID.IfcUnitAssignment4)]
	public class IfcUnitAssignment : IfcEntity
	{
		public const string TypeName = "IFCUNITASSIGNMENT";

		[ApexResource(310)]
		public IfcUnit[] Units
		{
			get
			{
				return IfcNode.GetChilds<IfcUnit>(this);
			}
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			IfcSelect.AssignAttributes<IfcUnit>(this, 0, context, compress);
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
