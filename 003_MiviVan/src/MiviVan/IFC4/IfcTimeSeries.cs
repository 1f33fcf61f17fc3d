using System;

using Apex;

namespace MiviVan.IFC4
{
	/// <summary>
	///   <para>
	///   <see cref="T:MiviVan.IFC4.IfcTimeSeries" /> holds a set of recorded or predefined time dependent values that describe a time dependent
	///   property.
	///   </para>
	/// </summary>
	/// <remarks>
	///   <para>
	///   Definition from IAI: This entity defines a recorded or predefined data (variate) that is time dependent - such as, values of volumetric
	///   flow rate in a pipe - which forms the series of data that fully represent some time dependent property of a product occurrence, such as
	///   a HVAC system, for recorded values or for predefined values.
	///   </para>
	/// </remarks>
	/// <revisionHistory>
	///   <list type="table">
	///     <listheader>
	///       <term>Revision</term>
	///       <description>Description</description>
	///     </listheader>
	///     <item>
	///       <term>IFC4</term>
	///       <description>Initial release</description>
	///     </item>
	///     <item>
	///       <term>IFC2X2</term>
	///       <description>Initial release</description>
	///     </item>
	///   </list>
	/// </revisionHistory>
	public abstract class IfcTimeSeries : IfcEntity
	{
		[ApexResource(309)]
		public override string Name
		{
			get
			{
				return base.Name;
			}
			set
			{
				base.Name = value;
			}
		}

		private string description;

		/// <summary>
		///   <para>
		///   Optional definition of the property intent and or inverse of the <see cref="P:MiviVan.IFC4.IfcTimeSeries.Name" />
		///   .
		///   </para>
		/// </summary>
		/// <term>Description</term>
		/// <value>
		///   <para>
		///   Specification: Optional textual description of the property intent.
		///   </para>
		/// </value>
		/// <remarks>
		///   <para>
		///   Definition from IAI: A textual description of the property intent or inverse of the Name e.g whether Pressure signifies Inlet or
		///   Outlet.
		///   </para>
		/// </remarks>
		[ApexResource(310)]
		public string Description
		{
			get
			{
				return description;
			}
		}

		private string startTime;

		/// <summary>
		///   <para>
		///   Optional date and time of the first point in the time series.
		///   </para>
		/// </summary>
		/// <term>StartTime</term>
		/// <value>
		///   <para>
		///   Specification: Optional date and time of the first point in the time series.
		///   </para>
		/// </value>
		[ApexResource(311)]
		public string StartTime
		{
			get
			{
				return startTime;
			}
		}

		private string endTime;

		/// <summary>
		///   <para>
		///   Optional date and time of the last point in the time series.
		///   </para>
		/// </summary>
		/// <term>EndTime</term>
		/// <value>
		///   <para>
		///   Specification: Optional date and time of the last point in the time series.
		///   </para>
		/// </value>
		[ApexResource(312)]
		public string EndTime
		{
			get
			{
				return endTime;
			}
		}

		private sbyte timeSeriesDataType;

		/// <summary>
		///   <para>
		///   Data type for time series defines whether the time series is continuous, discrete or discontinuous.
		///   </para>
		/// </summary>
		/// <term>TimeSeriesDataType</term>
		/// <value>
		///   <para>
		///   Specification: Description, whether the series is continuous or discrete, or there are discontinuous events in the time series.
		///   </para>
		/// </value>
		/// <remarks>
		///   <para>
		///   Definition from IAI: A definition to whether the time series is Continuous - a function of time, Discrete -counted events or
		///   Discontinuous - as the result of spontaneous events that do not constitute a time-dependent function.
		///   </para>
		/// </remarks>
		[ApexResource(313)]
		public IfcTimeSeriesDataTypeEnum TimeSeriesDataType
		{
			get
			{
				return (IfcTimeSeriesDataTypeEnum)timeSeriesDataType;
			}
		}

		private sbyte dataOrigin;

		/// <summary>
		///   <para>
		///   Data origin type definition to whether the time series is recorded measure, predicted value or unset.
		///   </para>
		/// </summary>
		/// <term>DataOrigin</term>
		/// <value>
		///   <para>
		///   Specification: Type definition for how the time series data was created, either recorded or predicted or unset.
		///   </para>
		/// </value>
		[ApexResource(314)]
		public IfcDataOriginEnum DataOrigin
		{
			get
			{
				return (IfcDataOriginEnum)dataOrigin;
			}
		}

		private string userDefinedDataOrigin;

		/// <summary>
		///   <para>
		///   Optional user defined type how the time series data was created, in case data origin was defined unset.
		///   </para>
		/// </summary>
		/// <term>UserDefinedDataOrigin</term>
		/// <value>
		///   <para>
		///   Specification: An optional user defined type, in case <see cref="P:MiviVan.IFC4.IfcTimeSeries.DataOrigin" /> was defined as Unset.
		///   </para>
		/// </value>
		[ApexResource(315)]
		public string UserDefinedDataOrigin
		{
			get
			{
				return userDefinedDataOrigin;
			}
		}

		/// <summary>
		///   <para>
		///   Optional unit type, in case the property is defined by object attributes.
		///   </para>
		/// </summary>
		/// <term>Unit</term>
		/// <value>
		///   <para>
		///   Specification: Optional unit type definition, in case the property is of type <see cref="T:MiviVan.IFC4.IfcMeasureWithUnit" />
		///   .
		///   </para>
		/// </value>
		[ApexResource(316)]
		public IfcUnit Unit => GetOptionalChild<IfcUnit>(this);

		/// <summary>
		/// Positions 0 to 7 in order. Name, start, end, data type and origin are read as required
		/// values. The unit at position 7 becomes a child. Unlike most concrete entities here, this
		/// supertype does not compress its sub-nodes.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			Name = GetValue(this, 0);
			description = GetOptionalValue(this, 1);
			startTime = GetValue(this, 2);
			endTime = GetValue(this, 3);
			timeSeriesDataType = GetEnum<IfcTimeSeriesDataTypeEnum>(this, 4);
			// Here the data origin is a required enum, whereas IfcSchedulingTime treats it as
			// optional.
			dataOrigin = GetEnum<IfcDataOriginEnum>(this, 5);
			userDefinedDataOrigin = GetOptionalValue(this, 6);
			IfcSelect.AssignAttributes<IfcUnit>(this, 7, context, compress);
		}

		/// <summary>
		/// The field order is the archive format. Name and the unit are not written at this level.
		/// </summary>
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref description);
			ar.Serialize(ref startTime);
			ar.Serialize(ref endTime);
			ar.Serialize(ref timeSeriesDataType);
			ar.Serialize(ref dataOrigin);
			ar.Serialize(ref userDefinedDataOrigin);
		}
	}
}
