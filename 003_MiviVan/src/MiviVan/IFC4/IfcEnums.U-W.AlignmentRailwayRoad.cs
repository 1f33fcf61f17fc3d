/*
 * Declares enumerations for named IFC type values: unit, equipment, wall, window and work schedule
 * kinds under IFC4, alignment segment kinds under IFC4x3rc2, and railway and road kinds under
 * IFC4x3rc3. None of the members has an explicit number except one alias, so each member's value
 * is its position in its list.
 */
namespace MiviVan.IFC4
{
	/// <summary>
	/// There are 30 members, from ABSORBEDDOSEUNIT = 0 up to USERDEFINED = 29. default(IfcUnitEnum)
	/// is therefore ABSORBEDDOSEUNIT, not USERDEFINED.
	/// </summary>
	public enum IfcUnitEnum
	{
		ABSORBEDDOSEUNIT,
		AMOUNTOFSUBSTANCEUNIT,
		AREAUNIT,
		DOSEEQUIVALENTUNIT,
		ELECTRICCAPACITANCEUNIT,
		ELECTRICCHARGEUNIT,
		ELECTRICCONDUCTANCEUNIT,
		ELECTRICCURRENTUNIT,
		ELECTRICRESISTANCEUNIT,
		ELECTRICVOLTAGEUNIT,
		ENERGYUNIT,
		FORCEUNIT,
		FREQUENCYUNIT,
		ILLUMINANCEUNIT,
		INDUCTANCEUNIT,
		LENGTHUNIT,
		LUMINOUSFLUXUNIT,
		LUMINOUSINTENSITYUNIT,
		MAGNETICFLUXDENSITYUNIT,
		MAGNETICFLUXUNIT,
		MASSUNIT,
		PLANEANGLEUNIT,
		POWERUNIT,
		PRESSUREUNIT,
		RADIOACTIVITYUNIT,
		SOLIDANGLEUNIT,
		THERMODYNAMICTEMPERATUREUNIT,
		TIMEUNIT,
		VOLUMEUNIT,
		USERDEFINED
	}

	public enum IfcUnitaryControlElementTypeEnum
	{
		ALARMPANEL,
		CONTROLPANEL,
		GASDETECTIONPANEL,
		INDICATORPANEL,
		MIMICPANEL,
		HUMIDISTAT,
		THERMOSTAT,
		WEATHERSTATION,
		USERDEFINED,
		NOTDEFINED,
		/// <summary>
		/// COMBINED and BASESTATIONCONTROLLER follow NOTDEFINED, so their values are 10 and 11,
		/// after USERDEFINED = 8 and NOTDEFINED = 9.
		/// </summary>
		COMBINED,
		BASESTATIONCONTROLLER
	}

	public enum IfcUnitaryEquipmentTypeEnum
	{
		AIRHANDLER,
		AIRCONDITIONINGUNIT,
		DEHUMIDIFIER,
		SPLITSYSTEM,
		ROOFTOPUNIT,
		USERDEFINED,
		NOTDEFINED
	}

	public enum IfcValveTypeEnum
	{
		AIRRELEASE,
		ANTIVACUUM,
		CHANGEOVER,
		CHECK,
		COMMISSIONING,
		DIVERTING,
		DRAWOFFCOCK,
		DOUBLECHECK,
		DOUBLEREGULATING,
		FAUCET,
		FLUSHING,
		GASCOCK,
		GASTAP,
		ISOLATING,
		MIXING,
		PRESSUREREDUCING,
		PRESSURERELIEF,
		REGULATING,
		SAFETYCUTOFF,
		STEAMTRAP,
		STOPCOCK,
		USERDEFINED,
		NOTDEFINED
	}

	public enum IfcVibrationIsolatorTypeEnum
	{
		COMPRESSION,
		SPRING,
		USERDEFINED,
		NOTDEFINED,
		/// <summary>
		/// BASE follows NOTDEFINED and gets the value 4.
		/// </summary>
		BASE
	}

	public enum IfcVoidingFeatureTypeEnum
	{
		CUTOUT,
		NOTCH,
		HOLE,
		MITER,
		CHAMFER,
		EDGE,
		USERDEFINED,
		NOTDEFINED
	}

	public enum IfcWallTypeEnum
	{
		MOVABLE,
		PARAPET,
		PARTITIONING,
		PLUMBINGWALL,
		SHEAR,
		SOLIDWALL,
		STANDARD,
		POLYGONAL,
		ELEMENTEDWALL,
		USERDEFINED,
		NOTDEFINED,
		/// <summary>
		/// RETAININGWALL and WAVEWALL come after NOTDEFINED, with values 11 and 12.
		/// </summary>
		RETAININGWALL,
		WAVEWALL
	}

	public enum IfcWasteTerminalTypeEnum
	{
		FLOORTRAP,
		FLOORWASTE,
		GULLYSUMP,
		GULLYTRAP,
		ROOFDRAIN,
		WASTEDISPOSALUNIT,
		WASTETRAP,
		USERDEFINED,
		NOTDEFINED
	}

	public enum IfcWindowPanelOperationEnum
	{
		SIDEHUNGRIGHTHAND,
		SIDEHUNGLEFTHAND,
		TILTANDTURNRIGHTHAND,
		TILTANDTURNLEFTHAND,
		TOPHUNG,
		BOTTOMHUNG,
		PIVOTHORIZONTAL,
		PIVOTVERTICAL,
		SLIDINGHORIZONTAL,
		SLIDINGVERTICAL,
		REMOVABLECASEMENT,
		FIXEDCASEMENT,
		OTHEROPERATION,
		NOTDEFINED
	}

	public enum IfcWindowPanelPositionEnum
	{
		LEFT,
		MIDDLE,
		RIGHT,
		BOTTOM,
		TOP,
		NOTDEFINED
	}

	public enum IfcWindowStyleConstructionEnum
	{
		ALUMINIUM,
		HIGH_GRADE_STEEL,
		STEEL,
		WOOD,
		ALUMINIUM_WOOD,
		PLASTIC,
		OTHER_CONSTRUCTION,
		NOTDEFINED
	}

	public enum IfcWindowStyleOperationEnum
	{
		SINGLE_PANEL,
		DOUBLE_PANEL_VERTICAL,
		DOUBLE_PANEL_HORIZONTAL,
		TRIPLE_PANEL_VERTICAL,
		TRIPLE_PANEL_BOTTOM,
		TRIPLE_PANEL_TOP,
		TRIPLE_PANEL_LEFT,
		TRIPLE_PANEL_RIGHT,
		TRIPLE_PANEL_HORIZONTAL,
		USERDEFINED,
		NOTDEFINED
	}

	public enum IfcWindowTypeEnum
	{
		WINDOW,
		SKYLIGHT,
		LIGHTDOME,
		USERDEFINED,
		NOTDEFINED
	}

	public enum IfcWindowTypePartitioningEnum
	{
		/// <summary>
		/// The names and order match IfcWindowStyleOperationEnum, so a numeric cast between the two
		/// keeps the name.
		/// </summary>
		SINGLE_PANEL,
		DOUBLE_PANEL_VERTICAL,
		DOUBLE_PANEL_HORIZONTAL,
		TRIPLE_PANEL_VERTICAL,
		TRIPLE_PANEL_BOTTOM,
		TRIPLE_PANEL_TOP,
		TRIPLE_PANEL_LEFT,
		TRIPLE_PANEL_RIGHT,
		TRIPLE_PANEL_HORIZONTAL,
		USERDEFINED,
		NOTDEFINED
	}

	public enum IfcWorkCalendarTypeEnum
	{
		FIRSTSHIFT,
		SECONDSHIFT,
		THIRDSHIFT,
		USERDEFINED,
		NOTDEFINED
	}

	public enum IfcWorkPlanTypeEnum
	{
		ACTUAL,
		BASELINE,
		PLANNED,
		USERDEFINED,
		NOTDEFINED
	}

	public enum IfcWorkScheduleTypeEnum
	{
		/// <summary>
		/// Matches IfcWorkPlanTypeEnum member for member, so values cast between the two keep their
		/// names.
		/// </summary>
		ACTUAL,
		BASELINE,
		PLANNED,
		USERDEFINED,
		NOTDEFINED
	}
} // namespace MiviVan.IFC4

namespace MiviVan.IFC4x3rc2
{
	public enum IfcAlignmentCantSegmentTypeEnum
	{
		CONSTANTCANT,
		LINEARTRANSITION,
		HELMERTCURVE,
		/// <summary>
		/// The alias shares the value 2 with HELMERTCURVE, and counting resumes from it, so
		/// BLOSSCURVE is 3, VIENNESEBEND is 6 and CLOTHOID is 11. Parsing either name gives 2, but
		/// ToString cannot tell the two apart.
		/// </summary>
		BIQUADRATICPARABOLA = HELMERTCURVE,
		BLOSSCURVE,
		COSINECURVE,
		SINECURVE,
		VIENNESEBEND,
		// The types of the earlier draft, which IfcAlignmentCantSegment still reads.
		NONE,
		LINEAR,
		DOUBLELINEAR,
		CIRCULARARC,
		CLOTHOID
	}

	public enum IfcAlignmentVerticalSegmentTypeEnum
	{
		CONSTANTGRADIENT,
		CIRCULARARC,
		/// <summary>
		/// CIRCULARARC is 1 here but 10 in the cant enum, so these enums cannot be cast into each
		/// other by number.
		/// </summary>
		PARABOLICARC,
		CLOTHOID
	}
} // namespace MiviVan.IFC4x3rc2

namespace MiviVan.IFC4x3rc3
{
	public enum IfcRailwayTypeEnum
	{
		/// <summary>
		/// USERDEFINED is 0 here, so a default value of this enum, and of IfcRoadTypeEnum, reads as
		/// USERDEFINED.
		/// </summary>
		USERDEFINED,
		NOTDEFINED
	}

	public enum IfcRoadTypeEnum
	{
		USERDEFINED,
		NOTDEFINED
	}
} // namespace MiviVan.IFC4x3rc3
