/*
 * Holds one row of time series values. Attribute 0 is resolved as a list of value selects kept as
 * child nodes, so Serialize adds nothing to the base data.
 */
using Apex;

namespace MiviVan.IFC2x3
{
	[ApexResource(ClassID.IfcTimeSeriesValue)]
	public class IfcTimeSeriesValue : IfcEntity
	{
		public const string TypeName = "IFCTIMESERIESVALUE";

		[ApexResource(310)]
		public IfcValue[] ListValues => GetChilds<IfcValue>();

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context);
			IfcSelect.AssignAttributes<IfcValue>(this, 0, context, compress);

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
