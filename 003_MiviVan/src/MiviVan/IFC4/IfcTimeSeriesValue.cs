/*
 * Resolves attribute 0 as a list of IfcValue selects, compresses sub-nodes when asked to, and
 * exposes the values as ListValues. Serialize adds no fields of its own, so the values persist
 * only as child nodes.
 */
using Apex;
using System.Runtime.CompilerServices;

namespace MiviVan.IFC4
{
	[ApexResource(Apex.ClassID.IfcTimeSeriesValue4)]
	public class IfcTimeSeriesValue : IfcEntity
	{
		public const string TypeName = "IFCTIMESERIESVALUE";

		[ApexResource(310)]
		public IfcValue[] ListValues
		{
			get
			{
				return IfcNode.GetChilds<IfcValue>(this);
			}
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			IfcSelect.AssignAttributes<IfcValue>(this, 0, context, compress);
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
