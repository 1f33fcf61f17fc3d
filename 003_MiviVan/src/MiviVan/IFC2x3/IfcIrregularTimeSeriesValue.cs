using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// TypeID: 262<br></br>
	/// Usage: concrete<br></br>
	/// </summary>
	[ApexResource(ClassID.IfcIrregularTimeSeriesValue)]
	public class IfcIrregularTimeSeriesValue : IfcEntity
	{
		/// <summary>
		/// The type name code as defined in ISO 10303-21.
		/// </summary>
		public const string TypeName = "IFCIRREGULARTIMESERIESVALUE";


		// Properties
		/// <summary>
		/// timestamp value coupled with the respective value in the list
		/// </summary>
		[ApexResource(310)]
		public IfcDateTimeSelect TimeStamp
		{
			get
			{
				return this.GetChild<IfcDateTimeSelect>();
			}
		}
		/// <summary>
		/// list of values
		/// </summary>
		[ApexResource(311)]
		public IfcValue[] ListValues
		{
			get
			{
				return this.GetChilds<IfcValue>();
			}
		}


		// Methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// Both the time stamp and the values are select types, so each is read by the select
			// helper from its own attribute index, 0 and 1.
			IfcSelect.AssignAttributes<IfcDateTimeSelect>(this, 0, context, compress);
			IfcSelect.AssignAttributes<IfcValue>(this, 1, context, compress);
			if (compress)
			{
				CompressSubNodes();
			}
		}
		/// <summary>
		/// implements Serialize for topology navigation
		/// </summary>
		/// <param name="ar"></param>
		public override void Serialize(Archive ar)
		{
			// No fields of its own are saved; the time stamp and values live as child nodes.
			base.Serialize(ar);
		}
	}
}
