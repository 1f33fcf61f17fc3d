/*
 * Maps IFC4 entity records onto typed nodes and keeps their scalar attributes in private fields
 * that can be stored in an Archive. In every concrete class, AssignAttributes first lets the base
 * class read the inherited attributes. It then reads its own values by attribute position and, if
 * asked, calls CompressSubNodes once at the end. Attributes that point at other entities get no
 * field; the properties fetch them on every read through GetChild, GetChilds or their optional
 * forms. Serialize passes the base state and then the fields through the Archive in a fixed order.
 * The Version checks in the two quantity classes show that older archive layouts are read as well,
 * so field order and types must stay as they are.
 */
using Apex;
using System;

namespace MiviVan.IFC4
{
	/// <summary>
	/// Adds no scalar attributes; its only extra data is the IfcIrregularTimeSeriesValue children
	/// that Values fetches, so Serialize has nothing of its own to store.
	/// </summary>
	[ApexResource(ClassID.IfcIrregularTimeSeries4)]
	public class IfcIrregularTimeSeries : IfcTimeSeries
	{
		public new const string TypeName = "IFCIRREGULARTIMESERIES";

		/// <summary>
		/// Rebuilt from the child nodes on each read rather than cached in a field.
		/// </summary>
		[ApexResource(320)]	// "Values"
		public IfcIrregularTimeSeriesValue[] Values
		{get	{return GetChilds<IfcIrregularTimeSeriesValue>(this);}}
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// The base is called with compress false, so compression happens once, here, after
			// this class has read its own attributes. Every AssignAttributes in this file passes
			// false to its base in the same way.
			base.AssignAttributes(parent, context, false);
			if(compress) CompressSubNodes(this);
		}
		// Serialization
		public override void Serialize(Archive ar)
		{
			// Only base state goes through the archive; the value children are not written by this
			// method.
			base.Serialize(ar);
		}
	}
	[ApexResource(ClassID.IfcLagTime4)]
	public class IfcLagTime : IfcSchedulingTime
	{
		public new const string TypeName = "IFCLAGTIME";

		[ApexResource(320)]	// "LagValue"
		public IfcTimeOrRatioSelect LagValue
		{get	{return GetChild<IfcTimeOrRatioSelect>(this);}}
		/// <summary>
		/// The enum is stored as an sbyte and cast back by DurationType, so the archive holds a
		/// single byte per node.
		/// </summary>
		private sbyte durationType;
		[ApexResource(321)]	// "DurationType"
		public IfcTaskDurationEnum DurationType
		{get {return (IfcTaskDurationEnum)durationType;}}
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// Attribute 3 is a select. It goes through IfcSelect.AssignAttributes with compress
			// forwarded and is read back through LagValue, not from a field.
			IfcSelect.AssignAttributes<IfcTimeOrRatioSelect>(this, 3, context, compress);
			// The duration type is attribute 4, after the inherited attributes and the select at
			// 3; it is required, so GetEnum is used and not GetOptionalEnum.
			durationType = GetEnum<IfcTaskDurationEnum>(this, 4);
			if(compress) CompressSubNodes(this);
		}
		// Serialization
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// Only durationType is archived, because LagValue has no field to store.
			ar.Serialize(ref durationType);
		}
	}
	[ApexResource(ClassID.IfcLibraryReference4)]
	public class IfcLibraryReference : IfcExternalReference
	{
		public new const string TypeName = "IFCLIBRARYREFERENCE";

		private string description; // optional [3] (0..1)
		private string language;    // optional [4] (0..1)

		[ApexResource(320)]	// "Description"
		public string Description
		{get {return description;}}
		[ApexResource(321)]	// "Language"
		public string Language
		{get {return language;}}
		
		[ApexResource(322)]	// "ReferencedLibrary"
		public IfcLibraryInformation ReferencedLibrary
		{get {return GetOptionalChild<IfcLibraryInformation>(this);}}
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// Both attributes are optional, so GetOptionalValue with a default is used, unlike
			// GetValue for the required Discrimination further down.
			description = GetOptionalValue(this, 3, "");
			language    = GetOptionalValue(this, 4, "");
			if(compress) CompressSubNodes(this);
		}
		// Serialization
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// The strings are archived in the same order as they are read from attributes 3 and 4;
			// swapping them would change the archive layout and mix up the two on read.
			ar.Serialize(ref description);
			ar.Serialize(ref language   );
		}
	}
	[ApexResource(ClassID.IfcMetric4)]
	public class IfcMetric : IfcConstraint
	{
		public new const string TypeName = "IFCMETRIC";

		/// <summary>
		/// Set from optional attribute 8; benchmark below comes from required attribute 7.
		/// </summary>
		private string valueSource;
		private sbyte benchmark;
		[ApexResource(320)]	// "Benchmark"
		public IfcBenchmarkEnum Benchmark
		{get {return (IfcBenchmarkEnum)benchmark;}}
		[ApexResource(321)]	// "ValueSource"
		public string ValueSource
		{get {return valueSource;}}
		
		[ApexResource(322)]	// "DataValue"
		public IfcMetricValueSelect DataValue
		{get {return GetOptionalChild<IfcMetricValueSelect>(this);}}
		
		[ApexResource(323)]	// "ReferencePath"
		public IfcReference ReferencePath
		{get {return GetOptionalChild<IfcReference>(this);}}
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// Positions 7 to 9 follow the inherited IfcConstraint attributes: benchmark is
			// required, and valueSource is optional with a default.
			benchmark  = GetEnum<IfcBenchmarkEnum>(this, 7);
			valueSource= GetOptionalValue(this, 8, "");
			// The data value at 9 is a select and gets no field; DataValue later looks it up as an
			// optional child.
			IfcSelect.AssignAttributes<IfcMetricValueSelect>(this, 9, context, compress);
			if(compress) CompressSubNodes(this);
		}
		// Serialization
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// Archive order is benchmark then valueSource, which matches attribute order 7 then 8.
			ar.Serialize(ref benchmark  );
			ar.Serialize(ref valueSource);
		}
	}
	[ApexResource(ClassID.IfcObjective4)]
	public class IfcObjective : IfcConstraint
	{
		public new const string TypeName = "IFCOBJECTIVE";

		private string userDefinedQualifier; // optional [10] (0..1)
		/// <summary>
		/// Nullable so that a missing attribute 8 can be kept as null rather than being forced onto
		/// one of the enum values.
		/// </summary>
		private sbyte? logicalAggregator;    // optional [8] (0..1)
		private sbyte objectiveQualifier;

		[ApexResource(320)]	// "BenchmarkValues"
		public IfcConstraint[] BenchmarkValues
		{get {return GetOptionalChilds<IfcConstraint>(this);}}
		/// <summary>
		/// Returns null when logicalAggregator has no value and otherwise casts the stored sbyte;
		/// for example, a stored 1 becomes (IfcLogicalOperatorEnum)1.
		/// </summary>
		[ApexResource(321)]	// "LogicalAggregator"
		public IfcLogicalOperatorEnum? LogicalAggregator
		{get {sbyte? t = logicalAggregator; if(!t.HasValue) return null; else return (IfcLogicalOperatorEnum)t.Value;}}
		[ApexResource(322)]	// "ObjectiveQualifier"
		public IfcObjectiveEnum ObjectiveQualifier
		{get {return (IfcObjectiveEnum)objectiveQualifier;}}
		[ApexResource(323)]	// "UserDefinedQualifier"
		public string UserDefinedQualifier
		{get {return userDefinedQualifier;}}
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// Positions 8, 9 and 10 continue after the IfcConstraint attributes; only the
			// objective qualifier at 9 is read as required.
			logicalAggregator  = IfcNode.GetOptionalEnum<IfcLogicalOperatorEnum>(this, 8);
			objectiveQualifier = IfcNode.GetEnum<IfcObjectiveEnum>(this, 9);
			userDefinedQualifier = IfcNode.GetOptionalValue(this, 10, "");
			if(compress) CompressSubNodes(this);
		}
		// Serialization
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// Fields are archived in attribute order 8, 9, 10, and the nullable aggregator goes
			// through its own sbyte? overload.
			ar.Serialize(ref logicalAggregator                      );
			ar.Serialize(ref objectiveQualifier                     );
			ar.Serialize(ref userDefinedQualifier);
		}
	}
	[ApexResource(ClassID.IfcPhysicalComplexQuantity4)]
	public class IfcPhysicalComplexQuantity : IfcPhysicalQuantity
	{
		public new const string TypeName = "IFCPHYSICALCOMPLEXQUANTITY";

		private string discrimination;
		[ApexResource(321)]	// "Discrimination"
		public string Discrimination
		{get {return discrimination;}}
		private string quality;
		[ApexResource(322)]	// "Quality"
		public string Quality
		{get {return quality;}}
		private string usage;
		[ApexResource(323)]	// "Usage"
		public string Usage
		{get {return usage;}}

		
		/// <summary>
		/// The element type is the IfcPhysicalQuantity base, so nested complex quantities and
		/// simple quantities can both appear among the children.
		/// </summary>
		[ApexResource(320)]	// "HasQuantities"
		public IfcPhysicalQuantity[] HasQuantities
		{get {return GetChilds<IfcPhysicalQuantity>(this);}}
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// Discrimination at 3 is read with GetValue as required, while Quality and Usage at 4
			// and 5 use GetOptionalValue.
			discrimination = GetValue(this, 3, "");
			quality        = GetOptionalValue(this, 4, "");
			usage          = GetOptionalValue(this, 5, "");
			if(compress) CompressSubNodes(this);
		}
		// Serialization
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// Archive order follows attribute order 3, 4, 5.
			ar.Serialize(ref discrimination);
			ar.Serialize(ref quality       );
			ar.Serialize(ref usage         );
		}
	}
	/// <summary>
	/// Common base for single-valued quantities: Unit is an optional child, and ScaledValue gives
	/// the value with the unit applied, in a way each subclass decides.
	/// </summary>
	public abstract class IfcPhysicalSimpleQuantity : IfcPhysicalQuantity
	{
		[ApexResource(320)]	// "Unit"
		public IfcNamedUnit Unit
		{get {return GetOptionalChild<IfcNamedUnit>(this);}}

		/// <summary>
		/// IfcQuantityArea implements this as the squared unit scale times AreaValue, and
		/// IfcQuantityCount returns the raw count.
		/// </summary>
		public abstract double ScaledValue
		{get;}
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// compress is neither used here nor passed on; the subclasses call CompressSubNodes
			// themselves after reading their own value and formula.
			base.AssignAttributes(parent, context, false);
		}
		// Serialization
		public override void Serialize(Archive ar)
		{
			// Adds nothing to the archive; the value and formula fields belong to the subclasses.
			base.Serialize(ar);
		}
	}
	[ApexResource(ClassID.IfcRecurrencePattern4)]
	public class IfcRecurrencePattern : IfcEntity
	{
		public new const string TypeName = "IFCRECURRENCEPATTERN";

		private sbyte recurrenceType;
		[ApexResource(310)]	// "RecurrenceType"
		public IfcRecurrenceTypeEnum RecurrenceType
		{get {return (IfcRecurrenceTypeEnum)recurrenceType;}}
		private int[] dayComponent; // optional [1] (0..1)
		[ApexResource(311)]	// "DayComponent"
		public int[] DayComponent
		{get {return dayComponent;}}
		private int[] weekdayComponent; // optional [2] (0..1)
		[ApexResource(312)]	// "WeekdayComponent"
		public int[] WeekdayComponent
		{get {return weekdayComponent;}}
		private int[] monthComponent; // optional [3] (0..1)
		[ApexResource(313)]	// "MonthComponent"
		public int[] MonthComponent
		{get {return monthComponent;}}
		private int position; // optional [4] (0..1)
		[ApexResource(314)]	// "Position"
		public int Position
		{get {return position;}}
		private int interval; // optional [5] (0..1)
		[ApexResource(315)]	// "Interval"
		public int Interval
		{get {return interval;}}
		private int occurrences; // optional [6] (0..1)
		[ApexResource(316)]	// "Occurrences"
		public int Occurrences
		{get {return occurrences;}}
		
		[ApexResource(317)]	// "TimePeriods"
		public IfcTimePeriod[] TimePeriods
		{get {return GetOptionalChilds<IfcTimePeriod>(this);}}
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// Positions 0 to 6 are read in order, and only the recurrence type at 0 is required.
			recurrenceType  = GetEnum<IfcRecurrenceTypeEnum>(this, 0);
			dayComponent     = GetOptionalIntList(this, 1);
			weekdayComponent = GetOptionalIntList(this, 2);
			monthComponent   = GetOptionalIntList(this, 3);
			// A missing optional integer falls back to 0, so an absent Position, Interval or
			// Occurrences reads the same as an explicit 0.
			position   = GetOptionalInt(this, 4, 0);
			interval   = GetOptionalInt(this, 5, 0);
			occurrences= GetOptionalInt(this, 6, 0);
			if(compress) CompressSubNodes(this);
		}
		// Serialization
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// Archive order follows attribute order 0 to 6: the enum byte, the three int arrays,
			// then the three ints.
			ar.Serialize(ref recurrenceType );
			ar.Serialize(ref dayComponent );
			ar.Serialize(ref weekdayComponent );
			ar.Serialize(ref monthComponent );
			ar.Serialize(ref position );
			ar.Serialize(ref interval );
			ar.Serialize(ref occurrences );
		}
	}
	[ApexResource(ClassID.IfcRegularTimeSeries4)]
	public class IfcRegularTimeSeries : IfcTimeSeries
	{
		public new const string TypeName = "IFCREGULARTIMESERIES";

		private double timeStep;
		[ApexResource(320)]	// "TimeStep"
		public double TimeStep
		{get {return timeStep;}}
		
		/// <summary>
		/// Values are child nodes fetched on each read; only TimeStep is stored in a field.
		/// </summary>
		[ApexResource(321)]	// "Values"
		public IfcTimeSeriesValue[] Values
		{get {return GetChilds<IfcTimeSeriesValue>(this);}}
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// The time step is attribute 8, after the inherited IfcTimeSeries attributes, and 0.0
			// is the fallback given to GetDouble.
			timeStep = GetDouble(this, 8, 0.0);
			if(compress) CompressSubNodes(this);
		}
		// Serialization
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// Written with SerializeExFloat, as are the other doubles in this file except
			// AreaValue and CountValue, which use plain Serialize.
			ar.SerializeExFloat(ref timeStep);
		}
	}
	[ApexResource(ClassID.IfcResourceApprovalRelationship4)]
	public class IfcResourceApprovalRelationship : IfcResourceLevelRelationship
	{
		public new const string TypeName = "IFCRESOURCEAPPROVALRELATIONSHIP";

		[ApexResource(320)]	// "RelatedResourceObjects"
		public IfcResourceObjectSelect[] RelatedResourceObjects
		{get {return GetChilds<IfcResourceObjectSelect>(this);}}
		
		[ApexResource(321)]	// "RelatingApproval"
		public IfcApproval RelatingApproval
		{get {return GetChild<IfcApproval>(this);}}
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// RelatedResourceObjects is attribute 2, a select list resolved by
			// IfcSelect.AssignAttributes; RelatingApproval needs no step here because GetChild
			// finds it on read.
			IfcSelect.AssignAttributes<IfcResourceObjectSelect>(this, 2, context, compress);
			if(compress) CompressSubNodes(this);
		}
		// Serialization
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
		}
	}
	[ApexResource(ClassID.IfcResourceConstraintRelationship4)]
	public class IfcResourceConstraintRelationship : IfcResourceLevelRelationship
	{
		public new const string TypeName = "IFCRESOURCECONSTRAINTRELATIONSHIP";

		
		[ApexResource(320)]	// "RelatingConstraint"
		public IfcConstraint RelatingConstraint
		{get {return GetChild<IfcConstraint>(this);}}
		
		[ApexResource(321)]	// "RelatedResourceObjects"
		public IfcResourceObjectSelect[] RelatedResourceObjects
		{get {return GetChilds<IfcResourceObjectSelect>(this);}}
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// Here the select list is attribute 3, not 2, because in this IFC4 entity the relating
			// constraint comes before the related objects.
			IfcSelect.AssignAttributes<IfcResourceObjectSelect>(this, 3, context, compress);
			if(compress) CompressSubNodes(this);
		}
		// Serialization
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
		}
	}
	[ApexResource(ClassID.IfcResourceTime4)]
	public class IfcResourceTime : IfcSchedulingTime
	{
		public new const string TypeName = "IFCRESOURCETIME";

		/// <summary>
		/// Fields are grouped by type, not by position; the bracketed numbers give each one's
		/// attribute position, and both AssignAttributes and Serialize go through positions 3 to 17
		/// in order.
		/// </summary>
		private string scheduleWork;       // optional [3] (0..1)
		private string scheduleStart;      // optional [5] (0..1)
		private string scheduleFinish;     // optional [6] (0..1)
		private string scheduleContour;    // optional [7] (0..1)
		private string levelingDelay;      // optional [8] (0..1)
		private string statusTime;         // optional [10] (0..1)
		private string actualWork;         // optional [11] (0..1)
		private string actualStart;        // optional [13] (0..1)
		private string actualFinish;       // optional [14] (0..1)
		private string remainingWork;      // optional [15] (0..1)
		private bool? isOverAllocated;    // optional [9] (0..1)
		private double? scheduleUsage; // optional [4] (0..1)
		private double? actualUsage;   // optional [12] (0..1)
		private double? remainingUsage;// optional [16] (0..1)
		private double? completion;    // optional [17] (0..1)

		[ApexResource(320)]	// "ScheduleWork"
		public string ScheduleWork
		{get {return scheduleWork;}}
		[ApexResource(321)]	// "ScheduleUsage"
		public double? ScheduleUsage
		{get {return scheduleUsage;}}
		[ApexResource(322)]	// "ScheduleStart"
		public string ScheduleStart
		{get {return scheduleStart;}}
		[ApexResource(323)]	// "ScheduleFinish"
		public string ScheduleFinish
		{get {return scheduleFinish;}}
		[ApexResource(324)]	// "ScheduleContour"
		public string ScheduleContour
		{get {return scheduleContour;}}
		[ApexResource(325)]	// "LevelingDelay"
		public string LevelingDelay
		{get {return levelingDelay;}}
		[ApexResource(326)]	// "IsOverAllocated"
		public bool? IsOverAllocated
		{get {return isOverAllocated;}}
		[ApexResource(327)]	// "StatusTime"
		public string StatusTime
		{get {return statusTime;}}
		[ApexResource(328)]	// "ActualWork"
		public string ActualWork
		{get {return actualWork;}}
		[ApexResource(329)]	// "ActualUsage"
		public double? ActualUsage
		{get {return actualUsage;}}
		[ApexResource(330)]	// "ActualStart"
		public string ActualStart
		{get {return actualStart;}}
		[ApexResource(331)]	// "ActualFinish"
		public string ActualFinish
		{get {return actualFinish;}}
		[ApexResource(332)]	// "RemainingWork"
		public string RemainingWork
		{get {return remainingWork;}}
		[ApexResource(333)]	// "RemainingUsage"
		public double? RemainingUsage
		{get {return remainingUsage;}}
		[ApexResource(334)]	// "Completion"
		public double? Completion
		{get {return completion;}}
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			scheduleWork    = GetOptionalValue(this, 3, "");
			// Usage and completion values are nullable doubles, so an absent value can be kept as
			// null rather than replaced by a number, unlike the strings, which get a default.
			scheduleUsage	= GetOptionalDouble(this, 4);
			scheduleStart	= GetOptionalValue(this, 5, "");
			scheduleFinish	= GetOptionalValue(this, 6, "");
			scheduleContour	= GetOptionalValue(this, 7, "");
			levelingDelay	= GetOptionalValue(this, 8, "");
			// A nullable bool keeps three states: true, false, and no value read.
			isOverAllocated	= GetOptionalBool(this, 9);
			statusTime		= GetOptionalValue(this, 10, "");
			actualWork		= GetOptionalValue(this, 11, "");
			actualUsage		= GetOptionalDouble(this, 12);
			actualStart		= GetOptionalValue(this, 13, "");
			actualFinish	= GetOptionalValue(this, 14, "");
			remainingWork	= GetOptionalValue(this, 15, "");
			remainingUsage	= GetOptionalDouble(this, 16);
			completion		= GetOptionalDouble(this, 17);
			if(compress) CompressSubNodes(this);
		}
		// Serialization
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref scheduleWork);
			// Nullable doubles go through SerializeExFloat and the rest through Serialize. The
			// sequence follows attribute order, so inserting a field anywhere would shift every
			// later value in the archive.
			ar.SerializeExFloat(ref scheduleUsage);
			ar.Serialize(ref scheduleStart);
			ar.Serialize(ref scheduleFinish);
			ar.Serialize(ref scheduleContour);
			ar.Serialize(ref levelingDelay);
			ar.Serialize(ref isOverAllocated);
			ar.Serialize(ref statusTime);
			ar.Serialize(ref actualWork);
			ar.SerializeExFloat(ref actualUsage);
			ar.Serialize(ref actualStart);
			ar.Serialize(ref actualFinish);
			ar.Serialize(ref remainingWork);
			ar.SerializeExFloat(ref remainingUsage);
			ar.SerializeExFloat(ref completion);
		}
	}
	[ApexResource(ClassID.IfcTable4)]
	public class IfcTable : IfcEntity
	{
		public new const string TypeName = "IFCTABLE";

		/// <summary>
		/// Overridden only to carry the ApexResource attribute; get and set pass straight to the
		/// base Name.
		/// </summary>
		[ApexResource(309)]	// "Name"
		public override string Name
		{get	{return base.Name;}	// optional [0] (0..1)
			set {base.Name  = value;}}
		
		[ApexResource(310)]	// "Rows"
		public IfcTableRow[] Rows
		{get {return GetOptionalChilds<IfcTableRow>(this);}}
		
		[ApexResource(311)]	// "Columns"
		public IfcTableColumn[] Columns
		{get {return GetOptionalChilds<IfcTableColumn>(this);}}
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// Name is optional attribute 0 and is stored through the base setter, so this class
			// keeps no separate field for it.
			Name = GetOptionalValue(this, 0, "");
			if(compress) CompressSubNodes(this);
		}
		// Serialization
		public override void Serialize(Archive ar)
		{
			// Rows and Columns are child nodes and Name belongs to the base, so nothing extra is
			// archived here.
			base.Serialize(ar);
		}
	}
	[ApexResource(ClassID.IfcTaskTime4)]
	public class IfcTaskTime : IfcSchedulingTime
	{
		public new const string TypeName = "IFCTASKTIME";

		private string scheduleDuration; // optional [4] (0..1)
		private string scheduleStart;    // optional [5] (0..1)
		private string scheduleFinish;   // optional [6] (0..1)
		private string earlyStart;       // optional [7] (0..1)
		private string earlyFinish;      // optional [8] (0..1)
		private string lateStart;        // optional [9] (0..1)
		private string lateFinish;       // optional [10] (0..1)
		private string freeFloat;        // optional [11] (0..1)
		private string totalFloat;       // optional [12] (0..1)
		private string statusTime;       // optional [14] (0..1)
		private string actualDuration;   // optional [15] (0..1)
		private string actualStart;      // optional [16] (0..1)
		private string actualFinish;     // optional [17] (0..1)
		private string remainingTime;    // optional [18] (0..1)
		private bool? isCritical;         // optional [13] (0..1)
		private double? completion;       // optional [19] (0..1)
		/// <summary>
		/// Nullable so that an absent attribute 3 stays null; DurationType converts it to and from
		/// the enum.
		/// </summary>
		private sbyte? durationType;      // optional [3] (0..1)

		// Public properties
		[ApexResource(320)]	// DurationType
		public IfcTaskDurationEnum? DurationType
		{get {sbyte? n = durationType; if(!n.HasValue) return null; else return (IfcTaskDurationEnum)n.Value;}
			// Assigning null clears the stored value. After load the field may still be null, which comes
			// from the optional attribute 3.
			set {durationType = value.HasValue ? (sbyte?)(sbyte)value.Value : null;}}
		
		/// <summary>
		/// Like the quantity classes' value and formula, these properties have setters, so values
		/// can be changed after load; a later call to AssignAttributes overwrites them from the
		/// attributes again.
		/// </summary>
		[ApexResource(321)]	// ScheduleDuration
		public string ScheduleDuration
		{get {return scheduleDuration;}
			set {scheduleDuration = value;}}
		
		[ApexResource(322)]	// ScheduleStart
		public string ScheduleStart
		{get {return scheduleStart;}
			set {scheduleStart = value;}}
		
		[ApexResource(323)]	// ScheduleFinish
		public string ScheduleFinish
		{get {return scheduleFinish;}
			set {scheduleFinish = value;}}
		
		[ApexResource(324)]	// EarlyStart
		public string EarlyStart
		{get {return earlyStart;}
			set {earlyStart = value;}}
		
		[ApexResource(325)]	// EarlyFinish
		public string EarlyFinish
		{get {return earlyFinish;}
			set {earlyFinish = value;}}
		
		[ApexResource(326)]	// LateStart
		public string LateStart
		{get {return lateStart;}
			set {lateStart = value;}}
		
		[ApexResource(327)]	// LateFinish
		public string LateFinish
		{get {return lateFinish;}
			set {lateFinish = value;}}
		
		[ApexResource(328)]	// FreeFloat
		public string FreeFloat
		{get {return freeFloat;}
			set {freeFloat = value;}}
		
		[ApexResource(329)]	// TotalFloat
		public string TotalFloat
		{get {return totalFloat;}
			set {totalFloat = value;}}
		
		[ApexResource(330)]	// IsCritical
		public bool? IsCritical
		{get {return isCritical;}
			set {isCritical = value;}}
		
		[ApexResource(331)]	// StatusTime
		public string StatusTime
		{get {return statusTime;}
			set {statusTime = value;}}
		
		[ApexResource(332)]	// ActualDuration
		public string ActualDuration
		{get {return actualDuration;}
			set {actualDuration = value;}}
		
		[ApexResource(333)]	// ActualStart
		public string ActualStart
		{get {return actualStart;}
			set {actualStart = value;}}
		
		[ApexResource(334)]	// ActualFinish
		public string ActualFinish
		{get {return actualFinish;}
			set {actualFinish = value;}}
		
		[ApexResource(335)]	// RemainingTime
		public string RemainingTime
		{get {return remainingTime;}
			set {remainingTime = value;}}
		
		[ApexResource(336)]	// Completion
		public double? Completion
		{get {return completion;}
			set {completion = value;}}
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// Positions 3 to 19 are read in order. Only the enum, the critical flag and completion
			// are nullable, and the strings are read with a default.
			durationType	= GetOptionalEnum<IfcTaskDurationEnum>(this, 3);
			scheduleDuration= GetOptionalValue(this, 4, "");
			scheduleStart	= GetOptionalValue(this, 5, "");
			scheduleFinish	= GetOptionalValue(this, 6, "");
			earlyStart		= GetOptionalValue(this, 7, "");
			earlyFinish		= GetOptionalValue(this, 8, "");
			lateStart		= GetOptionalValue(this, 9, "");
			lateFinish		= GetOptionalValue(this, 10, "");
			freeFloat     	= GetOptionalValue(this, 11, "");
			totalFloat    	= GetOptionalValue(this, 12, "");
			isCritical		= GetOptionalBool(this, 13);
			statusTime    	= GetOptionalValue(this, 14, "");
			actualDuration	= GetOptionalValue(this, 15, "");
			actualStart   	= GetOptionalValue(this, 16, "");
			actualFinish  	= GetOptionalValue(this, 17, "");
			remainingTime 	= GetOptionalValue(this, 18, "");
			completion    	= GetOptionalDouble(this, 19);
			if(compress) CompressSubNodes(this);
		}
		// Serialization
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// The archive order matches positions 3 to 19, and only completion needs
			// SerializeExFloat.
			ar.Serialize(ref durationType );
			ar.Serialize(ref scheduleDuration );
			ar.Serialize(ref scheduleStart );
			ar.Serialize(ref scheduleFinish );
			ar.Serialize(ref earlyStart );
			ar.Serialize(ref earlyFinish );
			ar.Serialize(ref lateStart );
			ar.Serialize(ref lateFinish );
			ar.Serialize(ref freeFloat );
			ar.Serialize(ref totalFloat );
			ar.Serialize(ref isCritical );
			ar.Serialize(ref statusTime );
			ar.Serialize(ref actualDuration );
			ar.Serialize(ref actualStart );
			ar.Serialize(ref actualFinish );
			ar.Serialize(ref remainingTime );
			// The last value in the archive for this class; new fields would have to keep this
			// order on both read and write.
			ar.SerializeExFloat(ref completion );
		}
	}
	[ApexResource(ClassID.IfcCurrencyRelationship4)]
	public class IfcCurrencyRelationship : IfcResourceLevelRelationship
	{
		public new const string TypeName = "IFCCURRENCYRELATIONSHIP";

		private string rateDateTime; // optional [5] (0..1)
		private double exchangeRate;

		
		[ApexResource(320)]	// "RelatingMonetaryUnit"
		public IfcMonetaryUnit RelatingMonetaryUnit
		{get {return GetChild<IfcMonetaryUnit>(this);}}
		
		[ApexResource(321)]	// "RelatedMonetaryUnit"
		public IfcMonetaryUnit RelatedMonetaryUnit
		{get {return GetChild<IfcMonetaryUnit>(this);}}
		
		[ApexResource(322)]	// "ExchangeRate"
		public double ExchangeRate
		{get {return exchangeRate;}}
		
		[ApexResource(323)]	// "RateDateTime"
		public string RateDateTime
		{get {return rateDateTime;}}
		
		[ApexResource(324)]	// "RateSource"
		public IfcLibraryInformation RateSource
		{get {return GetOptionalChild<IfcLibraryInformation>(this);}}
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// ExchangeRate at 4 is read as required with fallback 0.0, and RateDateTime at 5 is
			// optional. The monetary units and RateSource are fetched as children by their
			// properties.
			exchangeRate = GetDouble(this, 4, 0.0);
			rateDateTime = GetOptionalValue(this, 5, "");
			if(compress) CompressSubNodes(this);
		}
		// Serialization
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// Archive order is the rate, then the date text, matching attribute order 4 then 5.
			ar.SerializeExFloat(ref exchangeRate);
			ar.Serialize(ref rateDateTime);
		}
	}
	[ApexResource(ClassID.IfcQuantityArea4)]
	public class IfcQuantityArea : IfcPhysicalSimpleQuantity
	{
		public new const string TypeName = "IFCQUANTITYAREA";

		private string formula; // optional [4] (0..1)
		private double areaValue;

		[ApexResource(330)]	// "AreaValue"
		public double AreaValue
		{get {return areaValue;}
			set {areaValue = value;}}
		[ApexResource(331)]	// "Formula"
		public string Formula
		{get {return formula;}
			set {formula = value;}}

		/// <summary>
		/// Without a Unit the factor is 1.0; otherwise the unit scale is squared because the value
		/// is an area. For example, a scale of 0.001 gives 0.000001, and 2,000,000 times that is 2.
		/// </summary>
		public override double ScaledValue
		{get {return (Unit == null ? 1.0 : FloatingExtensions.Pow(Unit.CalculateScale(), 2.0)) * AreaValue;}}
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// The area at 3 is required, and the formula at 4 is optional.
			areaValue = GetDouble(this, 3, 0.0);
			formula = GetOptionalValue(this, 4, "");
			if(compress) CompressSubNodes(this);
		}
		// Serialization
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// From archive version 15 the area is stored as a full double; older archives hold a
			// float instead.
			if(ar.Version >= 15) ar.Serialize(ref areaValue);
			else
			{
				// The value is rounded to 7 decimal places and then narrowed to float. For
				// example, 12.345678912 becomes 12.3456789 and then the nearest float, about
				// 12.345679.
				float t = (float)Math.Round(areaValue, 7);
				ar.Serialize(ref t);
				// Copying t back leaves the field holding what t holds after the call, so after an
				// old-format pass the area has float precision.
				areaValue = t;
			}
			ar.Serialize(ref formula);
		}
	}
	[ApexResource(ClassID.IfcQuantityCount4)]
	public class IfcQuantityCount : IfcPhysicalSimpleQuantity
	{
		public new const string TypeName = "IFCQUANTITYCOUNT";

		private string formula; // optional [4] (0..1)
		private double countValue;
		
		[ApexResource(330)]	// "CountValue"
		public double CountValue
		{get {return countValue;}
			set {countValue = value;}}
		
		[ApexResource(331)]	// "Formula"
		public string Formula
		{get {return formula;}
			set {formula = value;}}

		/// <summary>
		/// No unit scale is applied to a count, so Unit has no effect on this value.
		/// </summary>
		public override double ScaledValue
		{get {return CountValue;}}
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// Read through GetInt with fallback 0, so a loaded count is a whole number even though
			// the field is a double.
			countValue = GetInt(this, 3, 0);
			formula = GetOptionalValue(this, 4, "");
			if(compress) CompressSubNodes(this);
		}
		// Serialization
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// From archive version 14 the count is stored as a double; older archives hold an int.
			if(ar.Version >= 14) ar.Serialize(ref countValue);
			else
			{
				// Math.Round rounds halves to the nearest even number by default, so 2.5 becomes 2
				// and 3.5 becomes 4 before the cast to int.
				int t = (int)Math.Round(countValue);
				ar.Serialize(ref t);
				// As with the area, the int is copied back, so the field holds the whole-number
				// value after an old-format pass.
				countValue = t;
			}
			ar.Serialize(ref formula);
		}
	}
}
