using System;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// An IfcTimeSeries is used to store the values of a time series in an external document holding the time series data.
	/// </summary>
	public abstract class IfcTimeSeries : IfcEntity
	{
		private string description;
		private string userDefinedDataOrigin;
		private sbyte timeSeriesDataType; // IfcTimeSeriesDataTypeEnum
		private sbyte dataOrigin; // IfcDataOriginEnum

		/// <summary>
		/// It is an identifying designation for reference purposes. Its use depends on the
		/// application. It may be the same as the IfcRoot.GlobalId, in which case it may be used
		/// for identifying system objects or an application specific key, in which case it may be
		/// used as part of a user interface.
		/// </summary>
		[Apex.ApexResource(309)] public override string Name { get => base.Name; set => base.Name = value; }

		/// <summary>
		/// Description of the time series.
		/// </summary>
		[Apex.ApexResource(310)] public string Description => this.description;

		/// <summary>
		/// Time associated with the time at which the first value of the time series
		/// needs to be valid.
		/// </summary>
		[Apex.ApexResource(311)] public IfcDateTimeSelect StartTime => IfcNode.GetChild<IfcDateTimeSelect>(this, 0);

		/// <summary>
		/// Time associated with the time at which the last value of the time series
		/// needs to be valid.
		/// </summary>
		[Apex.ApexResource(312)] public IfcDateTimeSelect EndTime => IfcNode.GetChild<IfcDateTimeSelect>(this, 1);

		/// <summary>
		/// Data type of the values of the time series.
		/// </summary>
		/// <remarks>
		/// Type of data values provided by the time series.
		/// Values of IfcTimeSeriesDataTypeEnum: {CONTINUOUS, DISCRETE, DISCRETEBINARY, PIECEWISEBINARY, PIECEWISECONSTANT, PIECEWISEBEZIER, USERDEFINED, NOTDEFINED}
		/// </remarks>
		[Apex.ApexResource(313)] public IfcTimeSeriesDataTypeEnum TimeSeriesDataType => (IfcTimeSeriesDataTypeEnum)this.timeSeriesDataType;

		/// <summary>
		/// Label indicating the origin of the provided time series.
		/// </summary>
		[Apex.ApexResource(314)] public IfcDataOriginEnum DataOrigin => (IfcDataOriginEnum)this.dataOrigin;

		/// <summary>
		/// User defined value why the data originates in case,
		/// the DataOrigin attributes shows USERDEFINED.
		/// </summary>
		[Apex.ApexResource(315)] public string UserDefinedDataOrigin => this.userDefinedDataOrigin;

		/// <summary>
		/// Unit applicable to the values stored in all columns of the time series.
		/// It may be given, in case all columns share the same unit.
		/// </summary>
		[Apex.ApexResource(316)] public IfcUnit Unit => IfcNode.GetOptionalChild<IfcUnit>(this);

		/// <summary>
		/// Reads attributes 0 to 7 of the time series in order. Positions 2, 3 and 7 are select
		/// children, and the rest are stored in fields.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			// Name is required and description is optional, and both default to an empty string.
			this.Name = IfcNode.GetValue(this, 0, "");
			this.description = IfcNode.GetOptionalValue(this, 1, "");
			// The start and end times are assigned as child nodes. StartTime and EndTime then read
			// them by child index, 0 and 1, so they depend on this assignment order.
			IfcSelect.AssignAttributes<IfcDateTimeSelect>(this, 2, context, compress);
			IfcSelect.AssignAttributes<IfcDateTimeSelect>(this, 3, context, compress);
			// Both enums are stored as signed bytes, and the getters cast them back to their enum
			// types.
			this.timeSeriesDataType = IfcNode.GetEnum<IfcTimeSeriesDataTypeEnum>(this, 4);
			this.dataOrigin = IfcNode.GetEnum<IfcDataOriginEnum>(this, 5);
			this.userDefinedDataOrigin = IfcNode.GetOptionalValue(this, 6, "");
			// The unit is optional and is reached through Unit.
			IfcSelect.AssignAttributes<IfcUnit>(this, 7, context, compress);
		}

		/// <summary>
		/// Only the scalar fields are written, in a fixed order that write and read must share. The
		/// start time, end time and unit children are not archived by this method.
		/// </summary>
		public override void Serialize(Apex.Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref this.description);
			ar.Serialize(ref this.timeSeriesDataType);
			ar.Serialize(ref this.dataOrigin);
			ar.Serialize(ref this.userDefinedDataOrigin);
		}
	}
}
