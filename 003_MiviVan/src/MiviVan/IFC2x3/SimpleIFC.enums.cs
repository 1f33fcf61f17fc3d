#pragma warning disable 1591

namespace MiviVan.IFC2x3
{
   /// <summary>
   /// DEAD_LOAD_G is 0 and NOTDEFINED is 26, so a default field reads DEAD_LOAD_G. Set NOTDEFINED
   /// explicitly when the source is not known.
   /// </summary>
   public enum IfcActionSourceTypeEnum
   {
       DEAD_LOAD_G,
       COMPLETION_G1,
       LIVE_LOAD_Q,
       SNOW_S,
       WIND_W,
       PRESTRESSING_P,
       SETTLEMENT_U,
       TEMPERATURE_T,
       EARTHQUAKE_E,
       FIRE,
       IMPULSE,
       IMPACT,
       TRANSPORT,
       ERECTION,
       PROPPING,
       SYSTEM_IMPERFECTION,
       SHRINKAGE,
       CREEP,
       LACK_OF_FIT,
       BUOYANCY,
       ICE,
       CURRENT,
       WAVE,
       RAIN,
       BRAKES,
       USERDEFINED,
       NOTDEFINED,
   }

   /// <summary>
   /// PERMANENT_G is 0, USERDEFINED 3 and NOTDEFINED 4. Inserting a member shifts the number of
   /// every member after it.
   /// </summary>
   public enum IfcActionTypeEnum
   {
       PERMANENT_G,
       VARIABLE_Q,
       EXTRAORDINARY_A,
       USERDEFINED,
       NOTDEFINED,
   }

   public enum IfcActuatorTypeEnum
   {
       ELECTRICACTUATOR,
       HANDOPERATEDACTUATOR,
       HYDRAULICACTUATOR,
       PNEUMATICACTUATOR,
       THERMOSTATICACTUATOR,
       USERDEFINED,
       NOTDEFINED,
   }

   /// <summary>
   /// Has USERDEFINED as 4 but no NOTDEFINED, so the default value is OFFICE and no member stands
   /// for an unknown type.
   /// </summary>
   public enum IfcAddressTypeEnum
   {
       OFFICE,
       SITE,
       HOME,
       DISTRIBUTIONPOINT,
       USERDEFINED,
   }

   /// <summary>
   /// Only two values: AHEAD is 0 and BEHIND is 1.
   /// </summary>
   public enum IfcAheadOrBehind
   {
       AHEAD,
       BEHIND,
   }

   public enum IfcAirTerminalBoxTypeEnum
   {
       CONSTANTFLOW,
       VARIABLEFLOWPRESSUREDEPENDANT,
       VARIABLEFLOWPRESSUREINDEPENDANT,
       USERDEFINED,
       NOTDEFINED,
   }

   public enum IfcAirTerminalTypeEnum
   {
       GRILLE,  
       REGISTER,
       DIFFUSER,
       EYEBALL,
       IRIS,
       LINEARGRILLE,
       LINEARDIFFUSER,
       USERDEFINED,
       NOTDEFINED,
   }

   /// <summary>
   /// There are eleven members, from FIXEDPLATECOUNTERFLOWEXCHANGER at 0 to NOTDEFINED at 10.
   /// </summary>
   public enum IfcAirToAirHeatRecoveryTypeEnum
   {
       FIXEDPLATECOUNTERFLOWEXCHANGER,  
       FIXEDPLATECROSSFLOWEXCHANGER,
       FIXEDPLATEPARALLELFLOWEXCHANGER,
       ROTARYWHEEL,
       RUNAROUNDCOILLOOP,
       HEATPIPE,
       TWINTOWERENTHALPYRECOVERYLOOPS,
       THERMOSIPHONSEALEDTUBEHEATEXCHANGERS,
       THERMOSIPHONCOILTYPEHEATEXCHANGERS,
       USERDEFINED,
       NOTDEFINED,
   }

   public enum IfcAlarmTypeEnum
   {
       BELL,  
       BREAKGLASSBUTTON,
       LIGHT,
       MANUALPULLBOX,
       SIREN,
       WHISTLE,
       USERDEFINED,
       NOTDEFINED,
   }

   /// <summary>
   /// IN_PLANE_LOADING_2D is 0, LOADING_3D is 2 and NOTDEFINED is 4.
   /// </summary>
   public enum IfcAnalysisModelTypeEnum
   {
       IN_PLANE_LOADING_2D,  
       OUT_PLANE_LOADING_2D,
       LOADING_3D,
       USERDEFINED,
       NOTDEFINED,
   }

   public enum IfcAnalysisTheoryTypeEnum
   {
       FIRST_ORDER_THEORY,  
       SECOND_ORDER_THEORY,
       THIRD_ORDER_THEORY,
       FULL_NONLINEAR_THEORY,
       USERDEFINED,
       NOTDEFINED,
   }

   /// <summary>
   /// Has no USERDEFINED or NOTDEFINED member, so default(IfcArithmeticOperatorEnum) is ADD.
   /// </summary>
   public enum IfcArithmeticOperatorEnum
   {
       ADD,  
       DIVIDE,
       MULTIPLY,
       SUBTRACT,
   }

   /// <summary>
   /// SITE is 0 here but 1 in IfcAddressTypeEnum, another case where the same name has a different
   /// number.
   /// </summary>
   public enum IfcAssemblyPlaceEnum
   {
       SITE,  
       FACTORY,
       NOTDEFINED,
   }

   /// <summary>
   /// Ends with UNSPECIFIED at 5 rather than with USERDEFINED and NOTDEFINED.
   /// </summary>
   public enum IfcBSplineCurveForm
   {
       POLYLINE_FORM,  
       CIRCULAR_ARC,
       ELLIPTIC_ARC,
       PARABOLIC_ARC,
       HYPERBOLIC_ARC,
       UNSPECIFIED,
   }

   public enum IfcBeamTypeEnum
   {
       BEAM,  
       JOIST,
       LINTEL,
       T_BEAM,
       USERDEFINED,
       NOTDEFINED,
   }

   /// <summary>
   /// Six comparisons run from GREATERTHAN at 0 to NOTEQUALTO at 5, and the default value is
   /// GREATERTHAN.
   /// </summary>
   public enum IfcBenchmarkEnum
   {
       GREATERTHAN,  
       GREATERTHANOREQUALTO,
       LESSTHAN,
       LESSTHANOREQUALTO,
       EQUALTO,
       NOTEQUALTO,
   }

   /// <summary>
   /// WATER is 0 and NOTDEFINED is 3.
   /// </summary>
   public enum IfcBoilerTypeEnum
   {
       WATER,  
       STEAM,
       USERDEFINED,
       NOTDEFINED,
   }

   /// <summary>
   /// UNION is 0, INTERSECTION 1 and DIFFERENCE 2, and no member stands for an unset operator.
   /// </summary>
   public enum IfcBooleanOperator
   {
       UNION,  
       INTERSECTION,
       DIFFERENCE,
   }

   /// <summary>
   /// Only the two generic members exist, so USERDEFINED is 0 here but 3 in IfcActionTypeEnum.
   /// Casting between these enums by number mismatches the names.
   /// </summary>
   public enum IfcBuildingElementProxyTypeEnum
   {
       USERDEFINED,
       NOTDEFINED,
   }

   public enum IfcCableCarrierFittingTypeEnum
   {
       BEND,
       CROSS,
       REDUCER,
       TEE,
       USERDEFINED,
       NOTDEFINED,
   }

   public enum IfcCableCarrierSegmentTypeEnum
   {
       CABLELADDERSEGMENT,  
       CABLETRAYSEGMENT,
       CABLETRUNKINGSEGMENT,
       CONDUITSEGMENT,
       USERDEFINED,
       NOTDEFINED,
   }

   public enum IfcCableSegmentTypeEnum
   {
       CABLESEGMENT,  
       CONDUCTORSEGMENT,
       USERDEFINED,
       NOTDEFINED,
   }

   /// <summary>
   /// NOCHANGE is member 0, so an unset field already reads NOCHANGE. DELETED is 3 and
   /// MODIFIEDDELETED is 5.
   /// </summary>
   public enum IfcChangeActionEnum
   {
       NOCHANGE,  
       MODIFIED,
       ADDED,
       DELETED,
       MODIFIEDADDED,
       MODIFIEDDELETED,
   }

   public enum IfcChillerTypeEnum
   {
       AIRCOOLED,  
       WATERCOOLED,
       HEATRECOVERY,
       USERDEFINED,
       NOTDEFINED,
   }

   public enum IfcCoilTypeEnum
   {
       DXCOOLINGCOIL,  
       WATERCOOLINGCOIL,
       STEAMHEATINGCOIL,
       WATERHEATINGCOIL,
       ELECTRICHEATINGCOIL,
       GASHEATINGCOIL,
       USERDEFINED,
       NOTDEFINED,
   }

   public enum IfcColumnTypeEnum
   {
       COLUMN,  
       USERDEFINED,
       NOTDEFINED,
   }

   /// <summary>
   /// There are seventeen members: DYNAMIC is 0, USERDEFINED 15 and NOTDEFINED 16.
   /// </summary>
   public enum IfcCompressorTypeEnum
   {
       DYNAMIC, 
       RECIPROCATING,
       ROTARY,
       SCROLL,
       TROCHOIDAL,
       SINGLESTAGE,
       BOOSTER,
       OPENTYPE,
       HERMETIC,
       SEMIHERMETIC,
       WELDEDSHELLHERMETIC,
       ROLLINGPISTON,
       ROTARYVANE,
       SINGLESCREW,
       TWINSCREW,
       USERDEFINED,
       NOTDEFINED,
   }

   public enum IfcCondenserTypeEnum
   {
       WATERCOOLEDSHELLTUBE,
       WATERCOOLEDSHELLCOIL,
       WATERCOOLEDTUBEINTUBE,
       WATERCOOLEDBRAZEDPLATE,
       AIRCOOLED,
       EVAPORATIVECOOLED,
       USERDEFINED,
       NOTDEFINED,
   }

   /// <summary>
   /// Ends with NOTDEFINED at 3 and has no USERDEFINED member.
   /// </summary>
   public enum IfcConnectionTypeEnum
   {
       ATPATH, 
       ATSTART,
       ATEND,
       NOTDEFINED,
   }

   public enum IfcConstraintEnum
   {
       HARD,  
       SOFT,
       ADVISORY,
       USERDEFINED,
       NOTDEFINED,
   }

   public enum IfcControllerTypeEnum
   {
       FLOATING, 
       PROPORTIONAL,
       PROPORTIONALINTEGRAL,
       PROPORTIONALINTEGRALDERIVATIVE,
       TIMEDTWOPOSITION,
       TWOPOSITION,
       USERDEFINED,
       NOTDEFINED,
   }

   public enum IfcCooledBeamTypeEnum
   {
       ACTIVE,
       PASSIVE,
       USERDEFINED,
       NOTDEFINED,
   }

   public enum IfcCoolingTowerTypeEnum
   {
       NATURALDRAFT,
       MECHANICALINDUCEDDRAFT,
       MECHANICALFORCEDDRAFT,
       USERDEFINED,
       NOTDEFINED,
   }

   /// <summary>
   /// BUDGET is 0, SCHEDULEOFRATES 6, USERDEFINED 7 and NOTDEFINED 8.
   /// </summary>
   public enum IfcCostScheduleTypeEnum
   {
       BUDGET,   
       COSTPLAN,
       ESTIMATE,
       TENDER,
       PRICEDBILLOFQUANTITIES,
       UNPRICEDBILLOFQUANTITIES,
       SCHEDULEOFRATES,
       USERDEFINED,
       NOTDEFINED,
   }

   /// <summary>
   /// CEILING is 0 and NOTDEFINED is 9.
   /// </summary>
   public enum IfcCoveringTypeEnum
   {
       CEILING,  
       FLOORING,
       CLADDING,
       ROOFING,
       INSULATION,
       MEMBRANE,
       SLEEVING,
       WRAPPING,
       USERDEFINED,
       NOTDEFINED,
   }

   /// <summary>
   /// Has the same two generic members as IfcBuildingElementProxyTypeEnum, with USERDEFINED at 0
   /// and NOTDEFINED at 1.
   /// </summary>
   public enum IfcCurtainWallTypeEnum
   {
       USERDEFINED,
       NOTDEFINED,
   }

   /// <summary>
   /// There are thirteen members: FUMEHOODEXHAUST is 10, USERDEFINED 11 and NOTDEFINED 12.
   /// </summary>
   public enum IfcDamperTypeEnum
   {
       CONTROLDAMPER,
       FIREDAMPER,
       SMOKEDAMPER,
       FIRESMOKEDAMPER,
       BACKDRAFTDAMPER,
       RELIEFDAMPER,
       BLASTDAMPER,
       GRAVITYDAMPER,
       GRAVITYRELIEFDAMPER,
       BALANCINGDAMPER,
       FUMEHOODEXHAUST,
       USERDEFINED,
       NOTDEFINED,
   }

   /// <summary>
   /// Runs from MEASURED at 0 to NOTDEFINED at 4.
   /// </summary>
   public enum IfcDataOriginEnum
   {
       MEASURED,
       PREDICTED,
       SIMULATED,
       USERDEFINED,
       NOTDEFINED,
   }

   /// <summary>
   /// There are forty-nine members, from ACCELERATIONUNIT at 0 to USERDEFINED at 48, and no
   /// NOTDEFINED. The order stops being alphabetical after VOLUMETRICFLOWRATEUNIT at 30, and
   /// CURVATUREUNIT is 31. Adding a unit anywhere but just before USERDEFINED changes the numbers
   /// of the units after it, and any addition changes USERDEFINED's own number.
   /// </summary>
   public enum IfcDerivedUnitEnum
   {
       ACCELERATIONUNIT,
       ANGULARVELOCITYUNIT,
       COMPOUNDPLANEANGLEUNIT,
       DYNAMICVISCOSITYUNIT,
       HEATFLUXDENSITYUNIT,
       INTEGERCOUNTRATEUNIT,
       ISOTHERMALMOISTURECAPACITYUNIT,
       KINEMATICVISCOSITYUNIT,
       LINEARFORCEUNIT,
       LINEARMOMENTUNIT,
       LINEARSTIFFNESSUNIT,
       LINEARVELOCITYUNIT,
       MASSDENSITYUNIT,
       MASSFLOWRATEUNIT,
       MODULUSOFELASTICITYUNIT,
       MODULUSOFSUBGRADEREACTIONUNIT,
       MOISTUREDIFFUSIVITYUNIT,
       MOLECULARWEIGHTUNIT,
       MOMENTORINERTIAUNIT,
       PLANARFORCEUNIT,
       ROTATIONALFREQUENCYUNIT,
       ROTATIONALSTIFFNESSUNIT,
       SHEARMODULUSUNIT,
       SPECIFICHEATCAPACITYUNIT,
       THERMALADMITTANCEUNIT,
       THERMALCONDUCTANCEUNIT,
       THERMALRESISTANCEUNIT,
       THERMALTRANSMITTANCEUNIT,
       TORQUEUNIT,
       VAPORPERMEABILITYUNIT,
       VOLUMETRICFLOWRATEUNIT,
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
       SOUNDPOWERUNIT,
       SOUNDPRESSUREUNIT,
       TEMPERATUREGRADIENTUNIT,
       THERMALEXPANSIONCOEFFICIENTUNIT,
       WARPINGCONSTANTUNIT,
       WARPINGMOMENTUNIT,
       USERDEFINED,
   }

   /// <summary>
   /// ORIGIN is 0 and TARGET is 1, so an unset usage reads ORIGIN.
   /// </summary>
   public enum IfcDimensionExtentUsage
   {
       ORIGIN,
       TARGET,
   }

   /// <summary>
   /// POSITIVE is 0, so an unset sense reads POSITIVE.
   /// </summary>
   public enum IfcDirectionSenseEnum
   {
       POSITIVE,
       NEGATIVE,
   }

   /// <summary>
   /// There are ten members: VALVECHAMBER is 7, USERDEFINED 8 and NOTDEFINED 9.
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
}
