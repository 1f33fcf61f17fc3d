/*
 * Declares the IFC4 enumeration types used by the rest of the program, each a closed set of named
 * choices with no behaviour, shared state or call order of its own. No enum has an explicit base
 * type or [Flags], so every value is an int. Values are implicit and follow declaration order,
 * starting at 0 and rising by one. The exceptions are a few aliases that reuse an earlier member's
 * value. Many enums end with USERDEFINED and NOTDEFINED, and several have further members appended
 * after them, which keeps the older members' numbers unchanged.
 */
namespace MiviVan.IFC4
{

    /// <summary>
    /// Has USERDEFINED (52) but no NOTDEFINED. The zero value is ANGULARVELOCITYUNIT, so an enum
    /// field that is never assigned reads as that real unit rather than as an unknown one.
    /// </summary>
    public enum IfcDerivedUnitEnum
    {
        ANGULARVELOCITYUNIT, 
        AREADENSITYUNIT, 
        COMPOUNDPLANEANGLEUNIT, 
        DYNAMICVISCOSITYUNIT, 
        HEATFLUXDENSITYUNIT, 
        INTEGERCOUNTRATEUNIT, 
        ISOTHERMALMOISTURECAPACITYUNIT, 
        KINEMATICVISCOSITYUNIT, 
        LINEARVELOCITYUNIT, 
        MASSDENSITYUNIT, 
        MASSFLOWRATEUNIT, 
        MOISTUREDIFFUSIVITYUNIT, 
        MOLECULARWEIGHTUNIT, 
        SPECIFICHEATCAPACITYUNIT, 
        THERMALADMITTANCEUNIT, 
        THERMALCONDUCTANCEUNIT, 
        THERMALRESISTANCEUNIT, 
        THERMALTRANSMITTANCEUNIT, 
        VAPORPERMEABILITYUNIT, 
        VOLUMETRICFLOWRATEUNIT, 
        /// <summary>
        /// Position fixes the number: ROTATIONALFREQUENCYUNIT is 20 because it follows twenty
        /// members counted from 0. Sorting or inserting above it would renumber every later member.
        /// </summary>
        ROTATIONALFREQUENCYUNIT, 
        TORQUEUNIT, 
        MOMENTOFINERTIAUNIT, 
        LINEARMOMENTUNIT, 
        LINEARFORCEUNIT, 
        PLANARFORCEUNIT, 
        MODULUSOFELASTICITYUNIT, 
        SHEARMODULUSUNIT, 
        LINEARSTIFFNESSUNIT, 
        ROTATIONALSTIFFNESSUNIT, 
        MODULUSOFSUBGRADEREACTIONUNIT, 
        ACCELERATIONUNIT, 
        CURVATUREUNIT, 
        HEATINGVALUEUNIT, 
        IONCONCENTRATIONUNIT, 
        LUMINOUSINTENSITYDISTRIBUTIONUNIT, 
        MASSPERLENGTHUNIT, 
        MODULUSOFLINEARSUBGRADEREACTIONUNIT, 
        MODULUSOFROTATIONALSUBGRADEREACTIONUNIT, 
        PHUNIT, 
        ROTATIONALMASSUNIT, 
        SECTIONAREAINTEGRALUNIT, 
        SECTIONMODULUSUNIT, 
        SOUNDPOWERLEVELUNIT, 
        SOUNDPOWERUNIT, 
        SOUNDPRESSURELEVELUNIT, 
        SOUNDPRESSUREUNIT, 
        TEMPERATUREGRADIENTUNIT, 
        TEMPERATURERATEOFCHANGEUNIT, 
        THERMALEXPANSIONCOEFFICIENTUNIT, 
        WARPINGCONSTANTUNIT, 
        WARPINGMOMENTUNIT, 
        USERDEFINED, 
    
    }
    /// <summary>
    /// POSITIVE is 0 and so is also the default. Without [Flags], combining members with | is
    /// meaningless: POSITIVE | NEGATIVE gives 1, which is simply NEGATIVE.
    /// </summary>
    public enum IfcDirectionSenseEnum
    {
        POSITIVE, 
        NEGATIVE, 
    
    }
    /// <summary>
    /// The first five members run from ANCHORPLATE 0 to NOTDEFINED 4. Everything from
    /// EXPANSION_JOINT_DEVICE on is appended after them, so those five keep their values.
    /// </summary>
    public enum IfcDiscreteAccessoryTypeEnum
    {
        ANCHORPLATE, 
        BRACKET, 
        SHOE, 
        USERDEFINED, 
        NOTDEFINED, 
        EXPANSION_JOINT_DEVICE,
        /// <summary>
    /// vogelbescherming
    /// </summary>
        BIRDPROTECTION,
        /// <summary>
    /// kabelarmering
    /// </summary>
        CABLEARRANGER,
        /// <summary>
    /// isolator
    /// </summary>
        INSULATOR,
        /// <summary>
    /// slot
    /// </summary>
        LOCK,
        TENSIONINGEQUIPMENT,
        /// <summary>
    /// rail onderlaag
    /// </summary>
        RAILPAD,
        SLIDINGCHAIR,
        PANEL_STRENGTHENING,
        RAILBRACE,
        ELASTIC_CUSHION,
        SOUNDABSORPTION,
        RAIL_LUBRICATION,
        RAIL_MECHANICAL_EQUIPMENT,
        POINTMACHINEMOUNTINGDEVICE,
        /// <summary>
        /// POINT_MACHINE_LOCKING_DEVICE is 20, and a member added after it would take 21. Adding
        /// one anywhere above would shift every member below by one.
        /// </summary>
        POINT_MACHINE_LOCKING_DEVICE,
    }
    /// <summary>
    /// The member order differs from IfcElectricDistributionBoardTypeEnum, so an int cast between
    /// the two changes the meaning. SWITCHBOARD is 0 here, and casting it gives CONSUMERUNIT, which
    /// is 0 there. Converting by name avoids this only where the names match exactly.
    /// </summary>
    public enum IfcDistributionBoardTypeEnum
    {
        SWITCHBOARD, 
        CONSUMBERUNIT, 
        MOTORCONTROLCENTRE, 
        DISTRIBUTIONFRAME, 
        DISTRIBUTIONBOARD, 
        USERDEFINED, 
        NOTDEFINED, 
        /// <summary>
        /// DISPATCHINGBOARD is 7, placed after NOTDEFINED 6.
        /// </summary>
        DISPATCHINGBOARD, 
    
    }
    /// <summary>
    /// The same member name in different enums is not the same value. TRENCH is 6 here but 0 in
    /// IfcEarthworksCutTypeEnum, and the two types do not convert into each other without a cast.
    /// </summary>
    public enum IfcDistributionChamberElementTypeEnum
    {
        FORMEDDUCT, 
        INSPECTIONCHAMBER, 
        INSPECTIONPIT, 
        MANHOLE, 
        METERCHAMBER, 
        SUMP, 
        TRENCH, 
        VALVECHAMBER, 
        USERDEFINED, 
        NOTDEFINED, 
    
    }
    public enum IfcDistributionPortTypeEnum
    {
        CABLE, 
        CABLECARRIER, 
        DUCT, 
        PIPE, 
        USERDEFINED, 
        NOTDEFINED, 
        /// <summary>
        /// WIRELESS is 6, appended after NOTDEFINED 5.
        /// </summary>
        WIRELESS, 
    
    }
    /// <summary>
    /// USERDEFINED is 42 and NOTDEFINED is 43. The members after them start at CATENARY_SYSTEM 44.
    /// </summary>
    public enum IfcDistributionSystemEnum
    {
        AIRCONDITIONING, 
        AUDIOVISUAL, 
        CHEMICAL, 
        CHILLEDWATER, 
        COMMUNICATION, 
        COMPRESSEDAIR, 
        CONDENSERWATER, 
        CONTROL, 
        CONVEYING, 
        DATA, 
        DISPOSAL, 
        DOMESTICCOLDWATER, 
        DOMESTICHOTWATER, 
        DRAINAGE, 
        EARTHING, 
        ELECTRICAL, 
        ELECTROACOUSTIC, 
        EXHAUST, 
        FIREPROTECTION, 
        FUEL, 
        GAS, 
        HAZARDOUS, 
        HEATING, 
        LIGHTING, 
        LIGHTNINGPROTECTION, 
        MUNICIPALSOLIDWASTE, 
        OIL, 
        OPERATIONAL, 
        POWERGENERATION, 
        RAINWATER, 
        REFRIGERATION, 
        SECURITY, 
        SEWAGE, 
        SIGNAL, 
        STORMWATER, 
        TELEPHONE, 
        TV, 
        VACUUM, 
        VENT, 
        VENTILATION, 
        WASTEWATER, 
        WATERSUPPLY, 
        USERDEFINED, 
        NOTDEFINED, 
        CATENARY_SYSTEM,
        /// <summary>
    /// bovenleidingsysteem
    /// </summary>
        OVERHEAD_CONTACTLINE_SYSTEM,
        /// <summary>
    /// retourleiding
    /// </summary>
        RETURN_CIRCUIT,
        /// <summary>
    /// vast telecomnetwerk
    /// </summary>
        FIXEDTRANSMISSIONNETWORK,
        /// <summary>
    /// systeem voor bedrijfs telefonie
    /// </summary>
        OPERATIONALTELEPHONYSYSTEM,
        /// <summary>
    /// mobiele telefonie netwerk
    /// </summary>
        MOBILENETWORK,
        /// <summary>
    /// Systeem voor bewaking van het spoor
    /// </summary>
        MONITORINGSYSTEM,
    }
    /// <summary>
    /// PUBLIC is 0, so an unassigned field of this type reads as PUBLIC rather than NOTDEFINED (5).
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
    /// This enum has no USERDEFINED, so NOTDEFINED is 4. DRAFT is 0 and is also the default.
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
        REVOLVING, 
        ROLLINGUP, 
        FIXEDPANEL, 
        USERDEFINED, 
        NOTDEFINED, 
    
    }
    /// <summary>
    /// NOTDEFINED is 3. Casting an int such as 4 compiles and runs without error but gives an
    /// unnamed value, which Enum.IsDefined reports as false.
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
    /// Every name here also exists in IfcDoorTypeOperationEnum, some of them through its aliases,
    /// so Enum.Parse by name converts all of them. An int cast agrees only for 0 to 15: USERDEFINED
    /// is 16 here but 18 there, so a cast turns it into SWING_FIXED_LEFT.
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
    /// BOOM_BARRIER (5) and TURNSTILE (6) come after NOTDEFINED (4).
    /// </summary>
    public enum IfcDoorTypeEnum
    {
        DOOR, 
        GATE, 
        TRAPDOOR, 
        USERDEFINED, 
        NOTDEFINED, 
        BOOM_BARRIER,
        TURNSTILE,
    }
    /// <summary>
    /// Each alias sits directly after its target, and the next implicit member continues from the
    /// target plus one, so no numbers are skipped. For example, DOUBLE_PANEL_SINGLE_SWING and
    /// DOUBLE_DOOR_SINGLE_SWING are both 2, and DOUBLE_PANEL_SINGLE_SWING_OPPOSITE_LEFT is 3.
    /// </summary>
    public enum IfcDoorTypeOperationEnum
    {
        SINGLE_SWING_LEFT, 
        SINGLE_SWING_RIGHT, 
        DOUBLE_PANEL_SINGLE_SWING, 
        /// <summary>
        /// Because both names share one value, ToString or Enum.GetName may return either name for
        /// 2. A switch cannot list both names as separate case labels, because the compiler rejects
        /// duplicate case values.
        /// </summary>
        DOUBLE_DOOR_SINGLE_SWING = DOUBLE_PANEL_SINGLE_SWING, 
        DOUBLE_PANEL_SINGLE_SWING_OPPOSITE_LEFT, 
        DOUBLE_DOOR_SINGLE_SWING_OPPOSITE_LEFT = DOUBLE_PANEL_SINGLE_SWING_OPPOSITE_LEFT, 
        DOUBLE_PANEL_SINGLE_SWING_OPPOSITE_RIGHT, 
        DOUBLE_DOOR_SINGLE_SWING_OPPOSITE_RIGHT = DOUBLE_PANEL_SINGLE_SWING_OPPOSITE_RIGHT, 
        DOUBLE_SWING_LEFT, 
        DOUBLE_SWING_RIGHT, 
        DOUBLE_PANEL_DOUBLE_SWING, 
        DOUBLE_DOOR_DOUBLE_SWING = DOUBLE_PANEL_DOUBLE_SWING, 
        SLIDING_TO_LEFT, 
        SLIDING_TO_RIGHT, 
        DOUBLE_PANEL_SLIDING, 
        DOUBLE_DOOR_SLIDING = DOUBLE_PANEL_SLIDING, 
        FOLDING_TO_LEFT, 
        FOLDING_TO_RIGHT, 
        DOUBLE_PANEL_FOLDING, 
        DOUBLE_DOOR_FOLDING = DOUBLE_PANEL_FOLDING, 
        REVOLVING_HORIZONTAL,
        /// <summary>
        /// REVOLVING equals REVOLVING_HORIZONTAL, which is 14. ROLLINGUP therefore follows as 15,
        /// matching the other enum's ROLLINGUP.
        /// </summary>
        REVOLVING = REVOLVING_HORIZONTAL, 
        ROLLINGUP, 
        SWING_FIXED_LEFT,
        SWING_FIXED_RIGHT,
        /// <summary>
        /// USERDEFINED is 18 and NOTDEFINED is 19. The members below take 20 to 24.
        /// </summary>
        USERDEFINED, 
        NOTDEFINED,
        /// <summary>
    /// omhoog trekken
    /// </summary>
        DOUBLE_PANEL_LIFTING_VERTICAL, 
        /// <summary>
    /// horizontaal bewegen
    /// </summary>
        LIFTING_HORIZONTAL,
        /// <summary>
        /// LIFTING_VERTICAL_LEFT is 22, coming after DOUBLE_PANEL_LIFTING_VERTICAL 20 and
        /// LIFTING_HORIZONTAL 21.
        /// </summary>
        LIFTING_VERTICAL_LEFT,
        LIFTING_VERTICAL_RIGHT,
        /// <summary>
    /// verticaal draaien
    /// </summary>
        REVOLVING_VERTICAL,
    }
    /// <summary>
    /// BEND is 0, so an unassigned fitting type reads as BEND.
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
    /// USERDEFINED (9) and NOTDEFINED (10) come after CUT (7) and BASE_EXCAVATION (8). Code should
    /// not assume these two markers sit at the same position in every enum.
    /// </summary>
    public enum IfcEarthworksCutTypeEnum
    {
        TRENCH, 
        DREDGING, 
        EXCAVATION, 
        OVEREXCAVATION, 
        TOPSOILREMOVAL, 
        STEPEXCAVATION, 
        PAVEMENTMILLING, 
        CUT,
        BASE_EXCAVATION, 
        USERDEFINED, 
        NOTDEFINED, 
    
    }
    /// <summary>
    /// EMBANKMENT is 3 here but 2 in IfcMarineFacilityTypeEnum. The shared name does not make the
    /// values interchangeable.
    /// </summary>
    public enum IfcEarthworksFillTypeEnum
    {
        BACKFILL, 
        COUNTERWEIGHT, 
        SUBGRADE, 
        EMBANKMENT, 
        TRANSITIONSECTION, 
        SUBGRADEBED, 
        SLOPEFILL, 
        USERDEFINED, 
        NOTDEFINED, 
    
    }
    public enum IfcElectricApplianceTypeEnum
    {
        DISHWASHER, 
        ELECTRICCOOKER, 
        FREESTANDINGELECTRICHEATER, 
        FREESTANDINGFAN, 
        FREESTANDINGWATERHEATER, 
        FREESTANDINGWATERCOOLER, 
        FREEZER, 
        FRIDGE_FREEZER, 
        HANDDRYER, 
        KITCHENMACHINE, 
        MICROWAVE, 
        PHOTOCOPIER, 
        REFRIGERATOR, 
        TUMBLEDRYER, 
        VENDINGMACHINE, 
        WASHINGMACHINE, 
        USERDEFINED, 
        NOTDEFINED, 
    
    }
    public enum IfcElectricDistributionBoardTypeEnum
    {
        CONSUMERUNIT, 
        DISTRIBUTIONBOARD, 
        MOTORCONTROLCENTRE, 
        SWITCHBOARD, 
        USERDEFINED, 
        NOTDEFINED, 
    
    }
    /// <summary>
    /// CAPACITOR through RECHARGER take 7 to 10, after NOTDEFINED 6.
    /// </summary>
    public enum IfcElectricFlowStorageDeviceTypeEnum
    {
        BATTERY, 
        CAPACITORBANK, 
        HARMONICFILTER, 
        INDUCTORBANK, 
        UPS, 
        USERDEFINED, 
        NOTDEFINED, 
        CAPACITOR, 
        COMPENSATOR, 
        INDUCTOR, 
        RECHARGER, 
    
    }
    /// <summary>
    /// With only three members, ELECTRONICFILTER is both the sole concrete choice and the default
    /// value 0.
    /// </summary>
    public enum IfcElectricFlowTreatmentDeviceTypeEnum
    {
        ELECTRONICFILTER, 
        USERDEFINED, 
        NOTDEFINED, 
    
    }
    public enum IfcElectricGeneratorTypeEnum
    {
        CHP, 
        ENGINEGENERATOR, 
        STANDALONE, 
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
    /// <summary>
    /// USERDEFINED is 9 and NOTDEFINED is 10. The appended members run from ABUTMENT 11 to
    /// TRAFFIC_CALMING_DEVICE 29.
    /// </summary>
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
        ABUTMENT,
        PIER,
        PYLON,
        /// <summary>
    /// kruisverbinding
    /// </summary>
        CROSS_BRACING,
        /// <summary>
    /// brug rijplaat
    /// </summary>
        DECK,
        MAST,
        SIGNALASSEMBLY,
        GRID,
        SHELTER,
        SUPPORTINGASSEMBLY,
        SUSPENSIONASSEMBLY,
        TRACTION_SWITCHING_ASSEMBLY,
        TRACKPANEL,
        TURNOUTPANEL,
        DILATATIONPANEL,
        RAL_MECHANICAL_EQUIPMENT_ASSEMBLY,
        ENTRANCEWORKS,
        SUMPBUSTER,
        TRAFFIC_CALMING_DEVICE,
    }
    /// <summary>
    /// There are no USERDEFINED or NOTDEFINED members, so COMPLEX (0) is the default.
    /// </summary>
    public enum IfcElementCompositionEnum
    {
        COMPLEX, 
        ELEMENT, 
        PARTIAL, 
    
    }
    public enum IfcEngineTypeEnum
    {
        EXTERNALCOMBUSTION, 
        INTERNALCOMBUSTION, 
        USERDEFINED, 
        NOTDEFINED, 
    
    }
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
        DIRECTEXPANSION, 
        DIRECTEXPANSIONSHELLANDTUBE, 
        DIRECTEXPANSIONTUBEINTUBE, 
        DIRECTEXPANSIONBRAZEDPLATE, 
        FLOODEDSHELLANDTUBE, 
        SHELLANDCOIL, 
        USERDEFINED, 
        NOTDEFINED, 
    
    }
    public enum IfcEventTriggerTypeEnum
    {
        EVENTRULE, 
        EVENTMESSAGE, 
        EVENTTIME, 
        EVENTCOMPLEX, 
        USERDEFINED, 
        NOTDEFINED, 
    
    }
    public enum IfcEventTypeEnum
    {
        STARTEVENT, 
        ENDEVENT, 
        INTERMEDIATEEVENT, 
        USERDEFINED, 
        NOTDEFINED, 
    
    }
    /// <summary>
    /// EXTERNAL is 0 here but 1 in IfcInternalOrExternalEnum, where INTERNAL takes 0. Converting
    /// between the two must go by name.
    /// </summary>
    public enum IfcExternalSpatialElementTypeEnum
    {
        EXTERNAL, 
        EXTERNAL_EARTH, 
        EXTERNAL_WATER, 
        EXTERNAL_FIRE, 
        USERDEFINED, 
        NOTDEFINED, 
    
    }
    /// <summary>
    /// SEGMENT is 0 and the default. USERDEFINED is 9 and NOTDEFINED is 10.
    /// </summary>
    public enum IfcFacilityPartCommonTypeEnum
    {
        SEGMENT,
        /// <summary>
        /// boven de grond
        /// </summary>
        ABOVEGROUND,
        
        JUNCTION,
        /// <summary>
        /// gelijkvloerse kruising
        /// </summary>
        LEVELCROSSING, 
        /// <summary>
        /// onder de grond
        /// </summary>
        BELOWGROUND,
        SUBSTRUCTURE,
        TERMINAL,
        SUPERSTRUCTURE,
        USERDEFINED, 
        NOTDEFINED, 
    
    }
    /// <summary>
    /// LATERAL is 0, so an unassigned usage reads as LATERAL.
    /// </summary>
    public enum IfcFacilityUsageEnum
    {
        LATERAL, 
        /// <summary>
    /// volledig gebied
    /// </summary>
        REGION, 
        VERTICAL,
        /// <summary>
        /// longitudinaal
        /// </summary>
        LONGITUDINAL, 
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
    public enum IfcFastenerTypeEnum
    {
        GLUE, 
        MORTAR, 
        WELD, 
        USERDEFINED, 
        NOTDEFINED, 
    
    }
    public enum IfcFilterTypeEnum
    {
        AIRPARTICLEFILTER, 
        COMPRESSEDAIRFILTER, 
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
        /// <summary>
        /// FIREMONITOR is 7, appended after NOTDEFINED 6.
        /// </summary>
        FIREMONITOR, 
    
    }
    /// <summary>
    /// There is no USERDEFINED, so NOTDEFINED is 3.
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
        COMBINED,
        /// <summary>
        /// VOLTMETER (11) is distinct from VOLTMETER_PEAK (6) and VOLTMETER_RMS (7). Code that
        /// matches either of those does not match it.
        /// </summary>
        VOLTMETER,
    }
    public enum IfcFlowMeterTypeEnum
    {
        ENERGYMETER, 
        GASMETER, 
        OILMETER, 
        WATERMETER, 
        USERDEFINED, 
        NOTDEFINED, 
    
    }
    public enum IfcFootingTypeEnum
    {
        CAISSON_FOUNDATION, 
        FOOTING_BEAM, 
        PAD_FOOTING, 
        PILE_CAP, 
        STRIP_FOOTING, 
        USERDEFINED, 
        NOTDEFINED, 
    
    }
    public enum IfcFurnitureTypeEnum
    {
        CHAIR, 
        TABLE, 
        DESK, 
        BED, 
        FILECABINET, 
        SHELF, 
        SOFA, 
        USERDEFINED, 
        NOTDEFINED,
        TECHNICALCABINET,
    }
    public enum IfcGeographicElementTypeEnum
    {
        TERRAIN, 
        USERDEFINED, 
        NOTDEFINED, 
        /// <summary>
        /// SOIL_BORING_POINT is 3, after NOTDEFINED 2. It has no trailing comma, which the language
        /// allows either way.
        /// </summary>
        SOIL_BORING_POINT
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
    /// GLOBAL_COORDS is 0 and therefore the default.
    /// </summary>
    public enum IfcGlobalOrLocalEnum
    {
        GLOBAL_COORDS, 
        LOCAL_COORDS, 
    
    }
    /// <summary>
    /// RECTANGULAR is 0 here but 1 in IfcDuctSilencerTypeEnum.
    /// </summary>
    public enum IfcGridTypeEnum
    {
        RECTANGULAR, 
        RADIAL, 
        TRIANGULAR, 
        IRREGULAR, 
        USERDEFINED, 
        NOTDEFINED, 
    
    }
    public enum IfcHeatExchangerTypeEnum
    {
        PLATE, 
        SHELLANDTUBE, 
        USERDEFINED, 
        NOTDEFINED, 
        TURNOUTHEATING,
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
    public enum IfcImpactProtectionDeviceTypeEnum
    {
        CRASHCUSHION, 
        DAMPINGSYSTEM, 
        FENDER, 
        BUMPER,
        USERDEFINED, 
        NOTDEFINED, 
    
    }
    public enum IfcInterceptorTypeEnum
    {
        CYCLONIC, 
        GREASE, 
        OIL, 
        PETROL, 
        USERDEFINED, 
        NOTDEFINED, 
    
    }
    /// <summary>
    /// NOTDEFINED is 5, and there is no USERDEFINED member.
    /// </summary>
    public enum IfcInternalOrExternalEnum
    {
        INTERNAL, 
        EXTERNAL, 
        EXTERNAL_EARTH, 
        EXTERNAL_WATER, 
        EXTERNAL_FIRE, 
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
    public enum IfcJunctionBoxTypeEnum
    {
        DATA, 
        POWER, 
        USERDEFINED, 
        NOTDEFINED, 
    
    }
    /// <summary>
    /// The type has no USERDEFINED or NOTDEFINED. UNSPECIFIED is 3 and is not the default;
    /// UNIFORM_KNOTS (0) is.
    /// </summary>
    public enum IfcKnotType
    {
        UNIFORM_KNOTS, 
        QUASI_UNIFORM_KNOTS, 
        PIECEWISE_BEZIER_KNOTS, 
        UNSPECIFIED, 
    
    }
    public enum IfcLaborResourceTypeEnum
    {
        /// <summary>
    /// administratieve arbeid
    /// </summary>
        ADMINISTRATION, 
        /// <summary>
        /// timmerwerk
        /// </summary>
        CARPENTRY, 
        /// <summary>
        /// reiniging
        /// </summary>
        CLEANING, 
        /// <summary>
        /// betonwerk
        /// </summary>
        CONCRETE, 
        /// <summary>
        /// plaatwerk
        /// </summary>
        DRYWALL, 
        /// <summary>
        /// elektro
        /// </summary>
        ELECTRIC,
        /// <summary>
    /// afwerking
    /// </summary>
        FINISHING, 
        /// <summary>
        /// bevloering
        /// </summary>
        FLOORING, 
        /// <summary>
        /// algemeen
        /// </summary>
        GENERAL, 
        /// <summary>
        /// verwarming ventilatie airconditioning
        /// </summary>
        HVAC, 
        /// <summary>
        /// groenbouw
        /// </summary>
        LANDSCAPING, 
        /// <summary>
        /// metselwerk
        /// </summary>
        MASONRY, 
        /// <summary>
        /// schilderwerk
        /// </summary>
        PAINTING, 
        /// <summary>
        /// bestratingwerk
        /// </summary>
        PAVING, 
        /// <summary>
        /// sanitair
        /// </summary>
        PLUMBING,
        /// <summary>
        /// daken
        /// </summary>
        ROOFING, 
        /// <summary>
        /// grondverzet
        /// </summary>
        SITEGRADING, 
        /// <summary>
        /// staalconstructie montage
        /// </summary>
        STEELWORK, 
        /// <summary>
        /// landmeten
        /// </summary>
        SURVEYING, 
        /// <summary>
        /// USERDEFINED is 19 and NOTDEFINED is 20, after the nineteen trades numbered 0 to 18.
        /// </summary>
        USERDEFINED, 
        NOTDEFINED, 
    
    }
    public enum IfcLampTypeEnum
    {
        COMPACTFLUORESCENT, 
        FLUORESCENT, 
        HALOGEN, 
        HIGHPRESSUREMERCURY, 
        HIGHPRESSURESODIUM, 
        LED, 
        METALHALIDE, 
        OLED, 
        TUNGSTENFILAMENT, 
        USERDEFINED, 
        NOTDEFINED, 
    
    }
    /// <summary>
    /// AXIS1 is 0, so an unassigned direction reads as AXIS1.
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
    /// There is no USERDEFINED, so NOTDEFINED is 10. LIGHTEMITTINGDIODE here and LED in
    /// IfcLampTypeEnum differ in both name and value (4 versus 5), so neither a cast nor a parse by
    /// name maps one to the other.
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
        SECURITYLIGHTING, 
        USERDEFINED, 
        NOTDEFINED, 
    
    }
    public enum IfcLiquidTerminalTypeEnum
    {
        LOADINGARM, 
        HOSEREEL, 
        USERDEFINED, 
        NOTDEFINED, 
    
    }
    public enum IfcLoadGroupTypeEnum
    {
        LOAD_GROUP, 
        LOAD_CASE, 
        LOAD_COMBINATION, 
        USERDEFINED, 
        NOTDEFINED, 
    
    }
    /// <summary>
    /// There are no USERDEFINED or NOTDEFINED members. LOGICALAND (0) is the default, and
    /// LOGICALNOTOR is 4.
    /// </summary>
    public enum IfcLogicalOperatorEnum
    {
        LOGICALAND, 
        LOGICALOR, 
        LOGICALXOR, 
        LOGICALNOTAND, 
        LOGICALNOTOR, 
    
    }
    public enum IfcMarineFacilityTypeEnum
    {
        CANAL, 
        WATERWAYSHIPLIFT, 
        EMBANKMENT, 
        LAUNCHRECOVERY, 
        MARINEDEFENCE, 
        HYDROLIFT, 
        SHIPYARD, 
        SHIPLIFT, 
        PORT, 
        QUAY, 
        FLOATINGDOCK, 
        NAVIGATIONALCHANNEL, 
        BREAKWATER, 
        DRYDOCK, 
        JETTY, 
        SHIPLOCK, 
        BARRIERBEACH, 
        SLIPWAY, 
        WATERWAY, 
        USERDEFINED, 
        NOTDEFINED, 
    
    }
    /// <summary>
    /// This enum has two aliases: STORAGE equals STORAGEAREA (9), and GUDINGSTRUCTURE equals
    /// GUIDINGSTRUCTURE (14). Enum.GetNames returns 28 names but only 26 distinct values, so
    /// counting names overstates the choices.
    /// </summary>
    public enum IfcMarinePartTypeEnum
    {
        CREST, 
        MANUFACTURING, 
        LOWWATERLINE, 
        CORE, 
        WATERFIELD, 
        CILL_LEVEL, 
        BERTHINGSTRUCTURE, 
        COPELEVEL, 
        CHAMBER, 
        STORAGEAREA, 
        /// <summary>
        /// Because STORAGE is an alias, APPROACHCHANNEL continues at 10 with no gap.
        /// </summary>
        STORAGE = STORAGEAREA, 
        APPROACHCHANNEL, 
        VEHICLESERVICING,
        SHIPTRANSFER,
        GATEHEAD,
        GUIDINGSTRUCTURE, 
        /// <summary>
        /// BELOWWATERLINE follows as 15. USERDEFINED ends up at 24 and NOTDEFINED at 25.
        /// </summary>
        GUDINGSTRUCTURE = GUIDINGSTRUCTURE, 
        BELOWWATERLINE, 
        WEATHERSIDE,
        LANDFIELD, 
        PROTECTION,
        /// <summary>
    /// achter
    /// </summary>
        LEEWARDSIDE,
        ABOVEWATERLINE, 
        ANCHORAGE, 
        NAVIGATIONALAREA, 
        HIGHWATERLINE, 
        USERDEFINED, 
        NOTDEFINED, 
    
    }
    public enum IfcMechanicalFastenerTypeEnum
    {
        ANCHORBOLT, 
        BOLT, 
        DOWEL, 
        NAIL, 
        NAILPLATE, 
        RIVET, 
        SCREW, 
        SHEARCONNECTOR, 
        STAPLE, 
        STUDSHEARCONNECTOR, 
        USERDEFINED, 
        NOTDEFINED,
        /// <summary>
        /// COUPLER is 12, and the appended members run to ROPE at 16.
        /// </summary>
        COUPLER, 
        RAILJOINT,
        /// <summary>
    /// rail verankering
    /// </summary>        
        RAILFASTENING, 
        CHAIN, 
        ROPE,
    }
    /// <summary>
    /// AIRSTATION is 0 and the default. USERDEFINED is 5 and NOTDEFINED is 6.
    /// </summary>
    public enum IfcMedicalDeviceTypeEnum
    {
        AIRSTATION, 
        FEEDAIRUNIT, 
        OXYGENGENERATOR, 
        OXYGENPLANT, 
        VACUUMSTATION, 
        USERDEFINED, 
        NOTDEFINED, 
    
    }

}
