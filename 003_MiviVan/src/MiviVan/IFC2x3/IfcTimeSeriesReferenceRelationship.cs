/*
 * Links a time series to document references, both held as child nodes. Attribute 1 is resolved as
 * a document select, and the archive holds only the base data.
 */
using Apex;

namespace MiviVan.IFC2x3
{
	[ApexResource(ClassID.IfcTimeSeriesReferenceRelationship)]
	public class IfcTimeSeriesReferenceRelationship : IfcEntity
	{
		public const string TypeName = "IFCTIMESERIESREFERENCERELATIONSHIP";

		[ApexResource(310)]
		public IfcTimeSeries ReferencedTimeSeries => GetChild<IfcTimeSeries>();

		[ApexResource(311)]
		public IfcDocumentSelect[] TimeSeriesReferences => GetChilds<IfcDocumentSelect>();

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context);
			IfcSelect.AssignAttributes<IfcDocumentSelect>(this, 1, context, compress);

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
