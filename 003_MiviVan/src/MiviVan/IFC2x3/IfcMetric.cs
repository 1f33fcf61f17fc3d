/*
 * Reads a metric constraint's benchmark enum and optional value source from attribute positions 7
 * and 8, and hands position 9 to the select handler. It archives the two scalar fields after the
 * base class's data.
 */
namespace MiviVan.IFC2x3
{
	using Apex;

	[ApexResource(ClassID.IfcMetric)]
	public class IfcMetric : IfcConstraint
	{
		public const string TypeName = "IFCMETRIC";

		#region Attributes

		private string valueSource;
		private sbyte benchmark;

		[ApexResource((ushort)320)]
		public IfcBenchmarkEnum Benchmark
		{
			get
			{
				return (IfcBenchmarkEnum)this.benchmark;
			}
		}

		[ApexResource((ushort)321)]
		public string ValueSource
		{
			get
			{
				return this.valueSource;
			}
		}

		[ApexResource((ushort)322)]
		public IfcMetricValueSelect DataValue
		{
			get
			{
				// The data value is not kept in a field or serialized by this class; it is looked
				// up among the child nodes on each access.
				return IfcNode.GetChild<IfcMetricValueSelect>(this);
			}
		}

		#endregion

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			this.benchmark = IfcNode.GetEnum<IfcBenchmarkEnum>(this, 7);
			this.valueSource = IfcNode.GetOptionalValue(this, 8, "");
			IfcSelect.AssignAttributes<IfcMetricValueSelect>(this, 9, context, compress);
			if (compress)
				IfcNode.CompressSubNodes(this);
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref this.benchmark);
			ar.Serialize(ref this.valueSource);
		}
	}
}
