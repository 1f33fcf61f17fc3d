namespace MiviVan.IFC2x3
{
    using System.Windows.Forms;

    /// <summary>
    /// Specifies the direction for text string.
    /// </summary>
    public enum IfcTextPath
    {
        /// <summary>
        /// Members carry implicit int values from 0 in declaration order, so default(IfcTextPath)
        /// and any unset field read as LEFT. Inserting or reordering members shifts the numbers of
        /// every later member.
        /// </summary>
        LEFT,
        RIGHT,
        UP,
        DOWN,
    }

    /// <summary>
    /// Source of thermal gain for design and sizing.
    /// </summary>
    public enum IfcThermalLoadSourceEnum
    {
        /// <summary>
        /// Values run from PEOPLE = 0 to NOTDEFINED = 12. Add new members only before the closing
        /// brace so that numbers already stored or compared keep their meaning.
        /// </summary>
        PEOPLE,
        LIGHTING,
        EQUIPMENT,
        VENTILATIONINDOORAIR,
        VENTILATIONOUTSIDEAIR,
        RECIRCULATEDAIR,
        EXHAUSTAIR,
        AIREXCHANGERATE,
        DRYBULBTEMPERATURE,
        RELATIVEHUMIDITY,
        INFILTRATION,
        /// <summary>
        /// USERDEFINED (11) comes before NOTDEFINED (12), as in most enums here. The pair still
        /// gets different numbers in each enum, so neither can be tested by a fixed integer.
        /// </summary>
        USERDEFINED,
        NOTDEFINED,
    }

    /// <summary>
    /// Types of thermal load.
    /// </summary>
    public enum IfcThermalLoadTypeEnum
    {
        SENSIBLE,
        LATENT,
        RADIANT,
        NOTDEFINED,
    }

    /// <summary>
    /// Temporal distribution type of time series data.
    /// </summary>
    public enum IfcTimeSeriesDataTypeEnum
    {
        /// <summary>
        /// An unset value of this type reads as CONTINUOUS (0), not NOTDEFINED (6).
        /// </summary>
        CONTINUOUS,
        DISCRETE,
        DISCRETEBINARY,
        PIECEWISEBINARY,
        PIECEWISECONSTANT,
        PIECEWISECONTINUOUS,
        NOTDEFINED,
    }

    /// <summary>
    /// Specifies the possible schedule types for a time series. 
    /// </summary>
    public enum IfcTimeSeriesScheduleTypeEnum
    {
        ANNUAL,
        MONTHLY,
        WEEKLY,
        DAILY,
        USERDEFINED,
        NOTDEFINED,
    }

    /// <summary>
    /// The default value of this enum is CURRENT (0). Callers cannot tell an unset field from a
    /// real current transformer by the value alone.
    /// </summary>
    public enum IfcTransformerTypeEnum
    {
        CURRENT,
        FREQUENCY,
        VOLTAGE,
        USERDEFINED,
        NOTDEFINED,

    }

    /// <summary>
    /// Specifies the methods of continuity (connectivity, natural order, or
    /// parametric continuity) between curve and surface segments.
    /// </summary>
    public enum IfcTransitionCode
    {
        /// <summary>
        /// DISCONTINUOUS is 0 and CONTSAMEGRADIENTSAMECURVATURE is 3. The declaration order runs
        /// from weakest to strongest continuity.
        /// </summary>
        DISCONTINUOUS,
        CONTINUOUS,
        CONTSAMEGRADIENT,
        CONTSAMEGRADIENTSAMECURVATURE,
    };

    public enum IfcTransportElementTypeEnum
    {
        ELEVATOR,
        ESCALATOR,
        MOVINGWALKWAY,
        USERDEFINED,
        NOTDEFINED,
    }

    public enum IfcTrimmingPreference
    {
        /// <summary>
        /// This enum has no NOTDEFINED member. UNSPECIFIED (2) is the only neutral choice, while
        /// default(IfcTrimmingPreference) is CARTESIAN (0).
        /// </summary>
        CARTESIAN,
        PARAMETER,
        UNSPECIFIED,
    }

    public enum IfcTubeBundleTypeEnum
    {
        FINNED,
        USERDEFINED,
        NOTDEFINED,
    }

    /// <summary>
    /// The set of unit names that are required to be supported (recognized) by any IFC implementation. 
    /// Unit names that are not included in this list may or may not be recognized by any implementation.
    /// </summary>
    public enum IfcUnitEnum
    {
        /// <summary>
        /// This enum has no NOTDEFINED member, so default(IfcUnitEnum) is ABSORBEDDOSEUNIT (0).
        /// Code cannot treat 0 as "no unit".
        /// </summary>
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
        /// <summary>
        /// USERDEFINED is 29, the last of 30 members. Appending a new unit name after it leaves the
        /// existing numbers unchanged.
        /// </summary>
        USERDEFINED,
    }    
    
    /// <summary>
    /// A classification definition of a piece of equipment, and the unitary equipment within which it is organized.
    /// </summary>
    public enum IfcUnitaryEquipmentTypeEnum
    {
        AIRHANDLER,
        AIRCONDITIONINGUNIT,
        SPLITSYSTEM,
        ROOFTOPUNIT,
        USERDEFINED,
        NOTDEFINED,
    }
    
    /// <summary>
    /// A classification of a valve by function.
    /// </summary>
    /// <remarks>
    /// TABLE A-060, Table 6.2, Page 380, ASHRAE Handbook Systems & EquipmentSystems 1996.
    /// </remarks>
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
        NOTDEFINED,
    }
    
    /// <summary>
    /// Vibration isolator type enumeration.
    /// </summary>
    public enum IfcVibrationIsolatorTypeEnum
    {
        COMPRESSION,
        SPRING,
        USERDEFINED,
        NOTDEFINED,
    }      
    
    /// <summary>
    /// Defines the kind of wall.
    /// </summary>
    /// <remarks>
    /// STANDARD: To be used to indicate default wall constructed of ordinary materials such as wood, steel, concrete, or glass.
    /// POLYGONAL: To be used to indicate wall initially constructed at a different angle with respect to grid lines at either the top or bottom of wall.
    /// SHEAR: To be used to indicate wall that is designed to resist lateral building forces.
    /// ELEMENTEDWALL: To be used to indicate multi-functional wall that is in-filling the structure. One or more of the other standard walls may be used in combination to form a curtain wall assembly.
    /// PLUMBINGWALL: To be used to indicate wall that is integrating the plumbing drain and water services.
    /// USERDEFINED: User-defined wall type.
    /// NOTDEFINED: Wall type not known.
    /// </remarks>
    public enum IfcWallTypeEnum
    {
        /// <summary>
        /// STANDARD is 0 and so doubles as the default for an unset wall type. NOTDEFINED is 6.
        /// </summary>
        STANDARD,
        POLYGONAL,
        SHEAR,
        ELEMENTEDWALL,
        PLUMBINGWALL,
        USERDEFINED,
        NOTDEFINED,
    }
    
    /// <summary>
    /// A classification definition of a waste terminal, and the SanitarySystem within which it is organized.
    /// </summary>
    public enum IfcWasteTerminalTypeEnum
    {
        FLOORTRAP,
        FLOORWASTE,
        GULLYSUMP,
        GULLYTRAP,
        GREASEINTERCEPTOR,
        OILINTERCEPTOR,
        PETROLINTERCEPTOR,
        ROOFDRAIN,
        WASTEDISPOSALUNIT,
        WASTETRAP,
        USERDEFINED,
        NOTDEFINED,
    }
    
    /// <summary>
    /// Operation of window Panel.
    /// </summary>
    public enum IfcWindowPanelOperationEnum
    {
        /// <summary>
        /// This enum ends in OTHEROPERATION (12) and NOTDEFINED (13), with no USERDEFINED. Code
        /// that expects USERDEFINED in every type enum fails here.
        /// </summary>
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
        NOTDEFINED,
    }
    
    /// <summary>
    /// The position of window panels.
    /// </summary>
    public enum IfcWindowPanelPositionEnum
    {
        /// <summary>
        /// LEFT is 0 here and also 0 in IfcTextPath. The two types are unrelated, so a cast between
        /// them through int matches only by coincidence of position.
        /// </summary>
        LEFT,
        MIDDLE,
        RIGHT,
        BOTTOM,
        TOP,
        NOTDEFINED,
    }
    
    /// <summary>
    /// Construction type of window style.
    /// </summary>
    public enum IfcWindowStyleConstructionEnum
    {
        /// <summary>
        /// The member names keep underscores, such as HIGH_GRADE_STEEL, so any string matching
        /// against schema text must use the exact spelling.
        /// </summary>
        ALUMINIUM,
        HIGH_GRADE_STEEL,
        STEEL,
        WOOD,
        ALUMINIUM_WOOD,
        PLASTIC,
        /// <summary>
        /// OTHER_CONSTRUCTION takes the place that USERDEFINED holds in other enums. NOTDEFINED is
        /// 7.
        /// </summary>
        OTHER_CONSTRUCTION,
        NOTDEFINED,
    }
    
    /// <summary>
    /// Operation of window style.
    /// </summary>
    public enum IfcWindowStyleOperationEnum
    {
        /// <summary>
        /// SINGLE_PANEL is 0 and NOTDEFINED is 10. An unset style therefore reads as a single
        /// panel.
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
        NOTDEFINED,         
    }      
    
    /// <summary>
    /// Enumeration defines whether the work control is defined for the work schedule, 
    /// a work plan, or a work calendar.
    /// </summary>
    public enum IfcWorkControlTypeEnum
    {
        /// <summary>
        /// ACTUAL is 0, so an unset work control type cannot be told apart from ACTUAL by value.
        /// </summary>
        ACTUAL,
        BASELINE,
        PLANNED,
        USERDEFINED,
        NOTDEFINED,
	}
}
