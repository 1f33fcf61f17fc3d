#pragma warning disable 1591

namespace MiviVan.IFC2x3
{
    using System = global::System;
    
    
    /// <summary>
    /// PUBLIC is 0 and NOTDEFINED is 5, so a field of this type that was never assigned reads as
    /// PUBLIC, not as NOTDEFINED.
    /// </summary>
    public enum IfcDocumentConfidentialityEnum
    {
        PUBLIC,
        RESTRICTED,
        CONFIDENTIAL,
        PERSONAL,
        USERDEFINED,
        NOTDEFINED,
    }
    
    /// <summary>
    /// default(IfcDocumentStatusEnum) is DRAFT (0), the same int as an explicitly chosen DRAFT, so
    /// an unset value and a real draft status can't be told apart.
    /// </summary>
    public enum IfcDocumentStatusEnum
    {
        DRAFT,
        FINALDRAFT,
        FINAL,
        REVISION,
        NOTDEFINED,
    }
    
    public enum IfcDoorPanelOperationEnum
    {
        SWINGING,
        DOUBLE_ACTING,
        SLIDING,
        FOLDING,
        /// <summary>
        /// REVOLVING is 4 here but 14 in IfcDoorStyleOperationEnum, and ROLLINGUP is 5 here against
        /// 15 there, so mapping a panel operation to a style operation must go by name, not by int
        /// cast.
        /// </summary>
        REVOLVING,
        ROLLINGUP,
        USERDEFINED,
        NOTDEFINED,
    }
    
    /// <summary>
    /// LEFT, MIDDLE and RIGHT are 0, 1 and 2 and NOTDEFINED is 3, so the ints rise from left to
    /// right and an unset value reads as LEFT.
    /// </summary>
    public enum IfcDoorPanelPositionEnum
    {
        LEFT,
        MIDDLE,
        RIGHT,
        NOTDEFINED,
    }
    
    public enum IfcDoorStyleConstructionEnum
    {
        ALUMINIUM,
        HIGH_GRADE_STEEL,
        STEEL,
        WOOD,
        ALUMINIUM_WOOD,
        ALUMINIUM_PLASTIC,
        PLASTIC,
        USERDEFINED,
        NOTDEFINED,
    }
    
    /// <summary>
    /// Eighteen members numbered 0 to 17; adding a new operation before USERDEFINED would move
    /// USERDEFINED from 16 to 17 and NOTDEFINED from 17 to 18, changing the meaning of any int
    /// already saved.
    /// </summary>
    public enum IfcDoorStyleOperationEnum
    {
        SINGLE_SWING_LEFT,
        SINGLE_SWING_RIGHT,
        DOUBLE_DOOR_SINGLE_SWING,
        DOUBLE_DOOR_SINGLE_SWING_OPPOSITE_LEFT,
        DOUBLE_DOOR_SINGLE_SWING_OPPOSITE_RIGHT,
        DOUBLE_SWING_LEFT,
        DOUBLE_SWING_RIGHT,
        DOUBLE_DOOR_DOUBLE_SWING,
        SLIDING_TO_LEFT,
        SLIDING_TO_RIGHT,
        DOUBLE_DOOR_SLIDING,
        FOLDING_TO_LEFT,
        FOLDING_TO_RIGHT,
        DOUBLE_DOOR_FOLDING,
        REVOLVING,
        ROLLINGUP,
        USERDEFINED,
        NOTDEFINED,
    }
    
    /// <summary>
    /// Lists the same names in the same order as IfcPipeFittingTypeEnum, so each name has the same
    /// int in both, from BEND 0 to NOTDEFINED 8; that holds only while the two lists are changed
    /// together.
    /// </summary>
    public enum IfcDuctFittingTypeEnum
    {
        BEND,
        CONNECTOR,
        ENTRY,
        EXIT,
        JUNCTION,
        OBSTRUCTION,
        TRANSITION,
        USERDEFINED,
        NOTDEFINED,
    }
    
    /// <summary>
    /// RIGIDSEGMENT is 0 and FLEXIBLESEGMENT is 1, the reverse of IfcPipeSegmentTypeEnum, so
    /// casting a value of one type to the other by int swaps rigid and flexible.
    /// </summary>
    public enum IfcDuctSegmentTypeEnum
    {
        RIGIDSEGMENT,
        FLEXIBLESEGMENT,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcDuctSilencerTypeEnum
    {
        FLATOVAL,
        RECTANGULAR,
        ROUND,
        USERDEFINED,
        NOTDEFINED,
    }
    
    /// <summary>
    /// The 24 named appliances take 0 to 23, USERDEFINED is 24 and NOTDEFINED 25; the order is not
    /// strictly alphabetical (REFRIGERATOR 14 comes before RADIANTHEATER 15), and sorting the list
    /// would renumber those members.
    /// </summary>
    public enum IfcElectricApplianceTypeEnum
    {
        COMPUTER,
        DIRECTWATERHEATER,
        DISHWASHER,
        ELECTRICCOOKER,
        ELECTRICHEATER,
        FACSIMILE,
        FREESTANDINGFAN,
        FREEZER,
        FRIDGE_FREEZER,
        HANDDRYER,
        INDIRECTWATERHEATER,
        MICROWAVE,
        PHOTOCOPIER,
        PRINTER,
        REFRIGERATOR,
        RADIANTHEATER,
        SCANNER,
        TELEPHONE,
        TUMBLEDRYER,
        TV,
        VENDINGMACHINE,
        WASHINGMACHINE,
        WATERHEATER,
        WATERCOOLER,
        USERDEFINED,
        NOTDEFINED,
    }
    
    /// <summary>
    /// ALTERNATING is 0, so an unset current type reads as ALTERNATING rather than NOTDEFINED (2).
    /// </summary>
    public enum IfcElectricCurrentEnum
    {
        ALTERNATING,
        DIRECT,
        NOTDEFINED,
    }
    
    public enum IfcElectricDistributionPointFunctionEnum
    {
        ALARMPANEL,
        CONSUMERUNIT,
        CONTROLPANEL,
        DISTRIBUTIONBOARD,
        GASDETECTORPANEL,
        INDICATORPANEL,
        MIMICPANEL,
        MOTORCONTROLCENTRE,
        SWITCHBOARD,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcElectricFlowStorageDeviceTypeEnum
    {
        BATTERY,
        CAPACITORBANK,
        HARMONICFILTER,
        INDUCTORBANK,
        UPS,
        USERDEFINED,
        NOTDEFINED,
    }
    
    /// <summary>
    /// Has only USERDEFINED (0) and NOTDEFINED (1), so the default value of this type is
    /// USERDEFINED.
    /// </summary>
    public enum IfcElectricGeneratorTypeEnum
    {
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcElectricHeaterTypeEnum
    {
        ELECTRICPOINTHEATER,
        ELECTRICCABLEHEATER,
        ELECTRICMATHEATER,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcElectricMotorTypeEnum
    {
        DC,
        INDUCTION,
        POLYPHASE,
        RELUCTANCESYNCHRONOUS,
        SYNCHRONOUS,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcElectricTimeControlTypeEnum
    {
        TIMECLOCK,
        TIMEDELAY,
        RELAY,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcElementAssemblyTypeEnum
    {
        ACCESSORY_ASSEMBLY,
        ARCH,
        BEAM_GRID,
        BRACED_FRAME,
        GIRDER,
        REINFORCEMENT_UNIT,
        RIGID_FRAME,
        SLAB_FIELD,
        TRUSS,
        USERDEFINED,
        NOTDEFINED,
    }
    
    /// <summary>
    /// Has no USERDEFINED or NOTDEFINED member, so every named value is a real choice and an unset
    /// one reads as COMPLEX.
    /// </summary>
    public enum IfcElementCompositionEnum
    {
        COMPLEX,
        ELEMENT,
        PARTIAL,
    }
    
    public enum IfcEnergySequenceEnum
    {
        PRIMARY,
        SECONDARY,
        TERTIARY,
        AUXILIARY,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcEnvironmentalImpactCategoryEnum
    {
        COMBINEDVALUE,
        DISPOSAL,
        EXTRACTION,
        INSTALLATION,
        MANUFACTURE,
        TRANSPORTATION,
        USERDEFINED,
        NOTDEFINED,
    }
    
    /// <summary>
    /// Nine named cooler kinds take 0 to 8, USERDEFINED is 9 and NOTDEFINED 10.
    /// </summary>
    public enum IfcEvaporativeCoolerTypeEnum
    {
        DIRECTEVAPORATIVERANDOMMEDIAAIRCOOLER,
        DIRECTEVAPORATIVERIGIDMEDIAAIRCOOLER,
        DIRECTEVAPORATIVESLINGERSPACKAGEDAIRCOOLER,
        DIRECTEVAPORATIVEPACKAGEDROTARYAIRCOOLER,
        DIRECTEVAPORATIVEAIRWASHER,
        INDIRECTEVAPORATIVEPACKAGEAIRCOOLER,
        INDIRECTEVAPORATIVEWETCOIL,
        INDIRECTEVAPORATIVECOOLINGTOWERORCOILCOOLER,
        INDIRECTDIRECTCOMBINATION,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcEvaporatorTypeEnum
    {
        DIRECTEXPANSIONSHELLANDTUBE,
        DIRECTEXPANSIONTUBEINTUBE,
        DIRECTEXPANSIONBRAZEDPLATE,
        FLOODEDSHELLANDTUBE,
        SHELLANDCOIL,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcFanTypeEnum
    {
        CENTRIFUGALFORWARDCURVED,
        CENTRIFUGALRADIAL,
        CENTRIFUGALBACKWARDINCLINEDCURVED,
        CENTRIFUGALAIRFOIL,
        TUBEAXIAL,
        VANEAXIAL,
        PROPELLORAXIAL,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcFilterTypeEnum
    {
        AIRPARTICLEFILTER,
        ODORFILTER,
        OILFILTER,
        STRAINER,
        WATERFILTER,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcFireSuppressionTerminalTypeEnum
    {
        BREECHINGINLET,
        FIREHYDRANT,
        HOSEREEL,
        SPRINKLER,
        SPRINKLERDEFLECTOR,
        USERDEFINED,
        NOTDEFINED,
    }
    
    /// <summary>
    /// SOURCEANDSINK (2) is a member of its own, not the two flags SOURCE (0) and SINK (1)
    /// combined; the type has no Flags attribute, and 0 | 1 gives SINK, not SOURCEANDSINK.
    /// </summary>
    public enum IfcFlowDirectionEnum
    {
        SOURCE,
        SINK,
        SOURCEANDSINK,
        NOTDEFINED,
    }
    
    public enum IfcFlowInstrumentTypeEnum
    {
        PRESSUREGAUGE,
        THERMOMETER,
        AMMETER,
        FREQUENCYMETER,
        POWERFACTORMETER,
        PHASEANGLEMETER,
        VOLTMETER_PEAK,
        VOLTMETER_RMS,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcFlowMeterTypeEnum
    {
        ELECTRICMETER,
        ENERGYMETER,
        FLOWMETER,
        GASMETER,
        OILMETER,
        WATERMETER,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcFootingTypeEnum
    {
        FOOTING_BEAM,
        PAD_FOOTING,
        PILE_CAP,
        STRIP_FOOTING,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcGasTerminalTypeEnum
    {
        GASAPPLIANCE,
        GASBOOSTER,
        GASBURNER,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcGeometricProjectionEnum
    {
        GRAPH_VIEW,
        SKETCH_VIEW,
        MODEL_VIEW,
        PLAN_VIEW,
        REFLECTED_PLAN_VIEW,
        SECTION_VIEW,
        ELEVATION_VIEW,
        USERDEFINED,
        NOTDEFINED,
    }
    
    /// <summary>
    /// Only two members and no NOTDEFINED, so an unset value reads as GLOBAL_COORDS (0).
    /// </summary>
    public enum IfcGlobalOrLocalEnum
    {
        GLOBAL_COORDS,
        LOCAL_COORDS,
    }
    
    public enum IfcHeatExchangerTypeEnum
    {
        PLATE,
        SHELLANDTUBE,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcHumidifierTypeEnum
    {
        STEAMINJECTION,
        ADIABATICAIRWASHER,
        ADIABATICPAN,
        ADIABATICWETTEDELEMENT,
        ADIABATICATOMIZING,
        ADIABATICULTRASONIC,
        ADIABATICRIGIDMEDIA,
        ADIABATICCOMPRESSEDAIRNOZZLE,
        ASSISTEDELECTRIC,
        ASSISTEDNATURALGAS,
        ASSISTEDPROPANE,
        ASSISTEDBUTANE,
        ASSISTEDSTEAM,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcInternalOrExternalEnum
    {
        INTERNAL,
        EXTERNAL,
        NOTDEFINED,
    }
    
    public enum IfcInventoryTypeEnum
    {
        ASSETINVENTORY,
        SPACEINVENTORY,
        FURNITUREINVENTORY,
        USERDEFINED,
        NOTDEFINED,
    }
    
    /// <summary>
    /// Like IfcElectricGeneratorTypeEnum, only USERDEFINED (0) and NOTDEFINED (1), so the default
    /// is USERDEFINED.
    /// </summary>
    public enum IfcJunctionBoxTypeEnum
    {
        USERDEFINED,
        NOTDEFINED,
    }
    
    /// <summary>
    /// Shares its first four names and ints (0 to 3) with IfcLightEmissionSourceEnum, but
    /// METALHALIDE is 4 here and 8 there, and TUNGSTENFILAMENT is 5 here and 9 there, so converting
    /// between the two types must go by name.
    /// </summary>
    public enum IfcLampTypeEnum
    {
        COMPACTFLUORESCENT,
        FLUORESCENT,
        HIGHPRESSUREMERCURY,
        HIGHPRESSURESODIUM,
        METALHALIDE,
        TUNGSTENFILAMENT,
        USERDEFINED,
        NOTDEFINED,
    }
    
    /// <summary>
    /// Each int is one less than the digit in the name: AXIS1 is 0, AXIS2 is 1 and AXIS3 is 2.
    /// </summary>
    public enum IfcLayerSetDirectionEnum
    {
        AXIS1,
        AXIS2,
        AXIS3,
    }
    
    public enum IfcLightDistributionCurveEnum
    {
        TYPE_A,
        TYPE_B,
        TYPE_C,
        NOTDEFINED,
    }
    
    /// <summary>
    /// Has NOTDEFINED (10) but no USERDEFINED member, unlike IfcLampTypeEnum.
    /// </summary>
    public enum IfcLightEmissionSourceEnum
    {
        COMPACTFLUORESCENT,
        FLUORESCENT,
        HIGHPRESSUREMERCURY,
        HIGHPRESSURESODIUM,
        LIGHTEMITTINGDIODE,
        LOWPRESSURESODIUM,
        LOWVOLTAGEHALOGEN,
        MAINVOLTAGEHALOGEN,
        METALHALIDE,
        TUNGSTENFILAMENT,
        NOTDEFINED,
    }
    
    public enum IfcLightFixtureTypeEnum
    {
        POINTSOURCE,
        DIRECTIONSOURCE,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcLoadGroupTypeEnum
    {
        LOAD_GROUP,
        LOAD_CASE,
        LOAD_COMBINATION_GROUP,
        LOAD_COMBINATION,
        USERDEFINED,
        NOTDEFINED,
    }
    
    /// <summary>
    /// Only two members and no NOTDEFINED, so an unset operator reads as LOGICALAND (0).
    /// </summary>
    public enum IfcLogicalOperatorEnum
    {
        LOGICALAND,
        LOGICALOR,
    }
    
    public enum IfcMemberTypeEnum
    {
        BRACE,
        CHORD,
        COLLAR,
        MEMBER,
        MULLION,
        PLATE,
        POST,
        PURLIN,
        RAFTER,
        STRINGER,
        STRUT,
        STUD,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcMotorConnectionTypeEnum
    {
        BELTDRIVE,
        COUPLING,
        DIRECTDRIVE,
        USERDEFINED,
        NOTDEFINED,
    }
    
    /// <summary>
    /// Seven named kinds take 0 to 6 and NOTDEFINED is 7; there is no USERDEFINED member.
    /// </summary>
    public enum IfcObjectTypeEnum
    {
        PRODUCT,
        PROCESS,
        CONTROL,
        RESOURCE,
        ACTOR,
        GROUP,
        PROJECT,
        NOTDEFINED,
    }
    
    public enum IfcObjectiveEnum
    {
        CODECOMPLIANCE,
        DESIGNINTENT,
        HEALTHANDSAFETY,
        REQUIREMENT,
        SPECIFICATION,
        TRIGGERCONDITION,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcOccupantTypeEnum
    {
        ASSIGNEE,
        ASSIGNOR,
        LESSEE,
        LESSOR,
        LETTINGAGENT,
        OWNER,
        TENANT,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcOutletTypeEnum
    {
        AUDIOVISUALOUTLET,
        COMMUNICATIONSOUTLET,
        POWEROUTLET,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcPermeableCoveringOperationEnum
    {
        GRILL,
        LOUVER,
        SCREEN,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcPhysicalOrVirtualEnum
    {
        PHYSICAL,
        VIRTUAL,
        NOTDEFINED,
    }
    
    public enum IfcPileConstructionEnum
    {
        CAST_IN_PLACE,
        COMPOSITE,
        PRECAST_CONCRETE,
        PREFAB_STEEL,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcPileTypeEnum
    {
        COHESION,
        FRICTION,
        SUPPORT,
        USERDEFINED,
        NOTDEFINED,
    }
    
    /// <summary>
    /// Mirrors IfcDuctFittingTypeEnum name for name and int for int.
    /// </summary>
    public enum IfcPipeFittingTypeEnum
    {
        BEND,
        CONNECTOR,
        ENTRY,
        EXIT,
        JUNCTION,
        OBSTRUCTION,
        TRANSITION,
        USERDEFINED,
        NOTDEFINED,
    }
    
    /// <summary>
    /// FLEXIBLESEGMENT is 0 and RIGIDSEGMENT 1, then GUTTER 2 and SPOOL 3, members with no
    /// counterpart in IfcDuctSegmentTypeEnum.
    /// </summary>
    public enum IfcPipeSegmentTypeEnum
    {
        FLEXIBLESEGMENT,
        RIGIDSEGMENT,
        GUTTER,
        SPOOL,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcPlateTypeEnum
    {
        CURTAIN_PANEL,
        SHEET,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcProcedureTypeEnum
    {
        ADVICE_CAUTION,
        ADVICE_NOTE,
        ADVICE_WARNING,
        CALIBRATION,
        DIAGNOSTIC,
        SHUTDOWN,
        STARTUP,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcProfileTypeEnum
    {
        CURVE,
        AREA,
    }
    
    /// <summary>
    /// Runs parallel to IfcProjectOrderTypeEnum: CHANGE and CHANGEORDER are both 0, up to WORK and
    /// WORKORDER at 4, then USERDEFINED 5 and NOTDEFINED 6. An int cast keeps the matching pairs,
    /// but conversion by name does not, because the names differ.
    /// </summary>
    public enum IfcProjectOrderRecordTypeEnum
    {
        CHANGE,
        MAINTENANCE,
        MOVE,
        PURCHASE,
        WORK,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcProjectOrderTypeEnum
    {
        CHANGEORDER,
        MAINTENANCEWORKORDER,
        MOVEORDER,
        PURCHASEORDER,
        WORKORDER,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcProjectedOrTrueLengthEnum
    {
        PROJECTED_LENGTH,
        TRUE_LENGTH,
    }
    
    /// <summary>
    /// Ends with NOTKNOWN (8) instead of NOTDEFINED, so a lookup for a member named NOTDEFINED
    /// finds none in this type.
    /// </summary>
    public enum IfcPropertySourceEnum
    {
        DESIGN,
        DESIGNMAXIMUM,
        DESIGNMINIMUM,
        SIMULATED,
        ASBUILT,
        COMMISSIONING,
        MEASURED,
        USERDEFINED,
        NOTKNOWN,
    }
    
    public enum IfcProtectiveDeviceTypeEnum
    {
        FUSEDISCONNECTOR,
        CIRCUITBREAKER,
        EARTHFAILUREDEVICE,
        RESIDUALCURRENTCIRCUITBREAKER,
        RESIDUALCURRENTSWITCH,
        VARISTOR,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcPumpTypeEnum
    {
        CIRCULATOR,
        ENDSUCTION,
        SPLITCASE,
        VERTICALINLINE,
        VERTICALTURBINE,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcRailingTypeEnum
    {
        HANDRAIL,
        GUARDRAIL,
        BALUSTRADE,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcRampFlightTypeEnum
    {
        STRAIGHT,
        SPIRAL,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcRampTypeEnum
    {
        STRAIGHT_RUN_RAMP,
        TWO_STRAIGHT_RUN_RAMP,
        QUARTER_TURN_RAMP,
        TWO_QUARTER_TURN_RAMP,
        HALF_TURN_RAMP,
        SPIRAL_RAMP,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcReflectanceMethodEnum
    {
        BLINN,
        FLAT,
        GLASS,
        MATT,
        METAL,
        MIRROR,
        PHONG,
        PLASTIC,
        STRAUSS,
        NOTDEFINED,
    }
    
    /// <summary>
    /// STUD is 3 here but 11 in IfcMemberTypeEnum; the same name carries different ints in
    /// different types.
    /// </summary>
    public enum IfcReinforcingBarRoleEnum
    {
        MAIN,
        SHEAR,
        LIGATURE,
        STUD,
        PUNCHING,
        EDGE,
        RING,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcReinforcingBarSurfaceEnum
    {
        PLAIN,
        TEXTURED,
    }
    
    /// <summary>
    /// Eight members from CONSUMED 0 to NOTDEFINED 7; an unset value reads as CONSUMED.
    /// </summary>
    public enum IfcResourceConsumptionEnum
    {
        CONSUMED,
        PARTIALLYCONSUMED,
        NOTCONSUMED,
        OCCUPIED,
        PARTIALLYOCCUPIED,
        NOTOCCUPIED,
        USERDEFINED,
        NOTDEFINED,
    }
}

#pragma warning restore 1591
