namespace MiviVan.IFC4
{
    using System;
    
    /// <summary>
    /// Base Interface for provider material info
    /// </summary>
    interface IIfcMaterialProvider
    {
        /// <summary>
        /// Provide material info (Cost, BCO2 and NL-SFB) for given component
        /// </summary>
        IfcMaterial ProvideMaterial();
    }

    /// <summary>
    /// Indicates the means by which an action is requested by the client (or fabricator).
    /// </summary>
    public enum IfcActionRequestTypeEnum
    {
        /// <summary>
        /// Values run from EMAIL = 0 to NOTDEFINED = 6. The numbers follow declaration order, so
        /// new members go at the end.
        /// </summary>
        EMAIL,       
        FAX,        
        PHONE,         
        POST,     
        VERBAL,     
        USERDEFINED, 
        NOTDEFINED,
    }

    /// <summary>
    /// Source of an action giving rise to one or more load cases.
    /// </summary>
    public enum IfcActionSourceTypeEnum
    {
        /// <summary>
        /// The suffixes such as _G, _Q and _U are part of the member names. String conversion of
        /// these values returns the full name, for example "DEAD_LOAD_G".
        /// </summary>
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
    /// Action type produces the original action for instances of IfcAction; that is actions that 
    /// have not or cannot be associated with a load group. For this IfcActionTypeEnum.VARIABLE_Q 
    /// is interpreted as representing a principle action within a load group.
    /// </summary>
    public enum IfcActionTypeEnum
    {
        /// <summary>
        /// Permanent action
        /// </summary>
        PERMANENT_G,
        /// <summary>
        /// Variable action
        /// </summary>
        VARIABLE_Q,
        /// <summary>
        /// Accidental action
        /// </summary>
        EXTRAORDINARY_A,
        /// <summary>
        /// USERDEFINED is 3 and NOTDEFINED is 4, after the three documented actions PERMANENT_G
        /// (0), VARIABLE_Q (1) and EXTRAORDINARY_A (2).
        /// </summary>
        USERDEFINED,
        NOTDEFINED,
    }

    /// <summary>
    /// Specifies the function of a device that is used to operate an item of mechanical equipment.
    /// </summary>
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
    /// Predefined types of address information sets.
    /// </summary>                            
    public enum IfcAddressTypeEnum
    {
        /// <summary>
        /// This enum has no NOTDEFINED member. default(IfcAddressTypeEnum) is OFFICE (0), and
        /// USERDEFINED is 4.
        /// </summary>
        OFFICE,
        SITE,
        HOME,
        DISTRIBUTIONPOINT,
        USERDEFINED,
    }

    /// <summary>
    /// Enumeration defining the type of air terminal box that is represented by the IfcAirTerminalBox.
    /// </summary>
    public enum IfcAirTerminalBoxTypeEnum
    {
        CONSTANTFLOW,
        VARIABLEFLOWPRESSUREDEPENDANT,
        VARIABLEFLOWPRESSUREINDEPENDANT,
        USERDEFINED,
        NOTDEFINED,
    }        

    /// <summary>
    /// Defines the type of air terminal that defines the type of air terminal used for the IfcAirTerminal.
    /// </summary>
    public enum IfcAirTerminalTypeEnum
    {
        DIFFUSER,
        GRILLE,
        LOUVRE,
        REGISTER,    
        USERDEFINED,
        NOTDEFINED,
    }

    /// <summary>
    /// Enumeration defining the type of air-to-air heat recovery device that is represented by the IfcAirToAirHeatRecovery.
    /// <ul>
    /// <li/>FIXEDPLATECOUNTERFLOWEXCHANGER
    /// <li/>FIXEDPLATECROSSFLOWEXCHANGER
    /// <li/>FIXEDPLATEPARALLELFLOWEXCHANGER
    /// <li/>ROTARYWHEEL
    /// <li/>RUNAROUNDCOILLOOP
    /// <li/>HEATPIPE
    /// <li/>TWINTOWERENTHALPYRECOVERYLOOPS
    /// <li/>THERMOSIPHONSEALEDTUBEHEATEXCHANGERS
    /// <li/>THERMOSIPHONCOILTYPEHEATEXCHANGERS
    /// </ul>  
    /// </summary>
    public enum IfcAirToAirHeatRecoveryTypeEnum
    {
        /// <summary>
        /// The order matches the list in the summary. USERDEFINED is 9 and NOTDEFINED is 10.
        /// </summary>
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

    /// <summary>
    /// Describes the type of an alarm device within the BuildingAutomation domain.
    /// 
    /// NOTE: RAILWAYCROCODILE and RAILWAYDETONATOR have been deprecated in IFC4 Add 2, instead use 
    /// IfcAlarmType.USERDEFINED with the ObjectType set to RAILWAYCROCODILE or RAILWAYDETONATOR.
    /// </summary>
    /// <remarks>
    /// BELL: An alarm device that uses an audio signal as its medium.
    /// BREAKGLASSBUTTON: A visual alarm device that provides a method for the sensing means to be incorporated into a frangible element, such as glass or plastic.
    /// LIGHT: A visual alarm device that uses a visual signal as its medium.
    /// MANUALPULLBOX: A visual alarm device that provides a means for the sensing means to be activated by hand.
    /// SIREN: An audio alarm device that produces a repetitive tone, alternating either between two frequencies or within a range of frequencies.
    /// WHISTLE: An audio alarm device that produces a constant tone within a fixed or variable frequency.
    /// RAILWAYCROCODILE: the Russian term for "crocodile", a pressure-triggered explosive device placed on a railway track as a warning signal to train drivers. (DEPRECATED IN IFC4X3_ADD2) (12)
    /// RAILWAYDETONATOR: a small explosive device placed on a railway track as a warning signal to train drivers. (DEPRECATED IN IFC4X3_ADD2)
    /// </remarks>
    public enum IfcAlarmTypeEnum
    {
        /// <summary>
        /// BELL is 0, USERDEFINED is 6 and NOTDEFINED is 7.
        /// </summary>
        BELL,
        BREAKGLASSBUTTON,
        LIGHT,
        MANUALPULLBOX,
        SIREN,
        WHISTLE,
        USERDEFINED,
        NOTDEFINED,
        /// <summary>
        /// The deprecated members sit after NOTDEFINED, as RAILWAYCROCODILE = 8 and
        /// RAILWAYDETONATOR = 9, so the earlier members keep their values. NOTDEFINED is therefore
        /// not the highest value here.
        /// </summary>
        RAILWAYCROCODILE,
        RAILWAYDETONATOR,
    }    
     
    /// <summary>
    /// Defines the types of segments that may be used for an IfcAlignmentHorizontalSegment curve.
    /// </summary>
    /// <remarks>
    /// LINE: A curve defined by start point and orientation and extended for a given length.
    /// CIRCULARARC: The curve is an arc of a circle. Implicit constraint: RadiusOfCurvature>=0.
    /// CLOTHOID: The curve is a clothoid.
    /// CUBICSPIRAL: The curve is a cubic parabola (used in a spiral).
    /// BIQUADRATICPARABOLA: The curve is a bi-quadratic parabola (used in a spiral).
    /// BLOSSCURVE: The curve is a Bloss curve.
    /// COSINECURVE: The curve is a cosine or versine curve.
    /// SINECURVE: The curve is a sine curve or half-sine curve.
    /// VIENNESEBEND: The curve is a Viennese bend.
    /// CUBIC: The curve is a cubic parabola.
    /// </remarks>
    public enum IfcAlignmentHorizontalSegmentTypeEnum
    {
        /// <summary>
        /// The values are LINE 0, CIRCULARARC 1, CLOTHOID 2, CUBICSPIRAL 3 and HELMERTCURVE 4.
        /// </summary>
        LINE,
        CIRCULARARC,
        CLOTHOID,
        CUBICSPIRAL,
        HELMERTCURVE,
        /// <summary>
        /// The explicit 4 gives BIQUADRATICPARABOLA the same value as HELMERTCURVE. Members after
        /// it count on from there: BLOSSCURVE 5, COSINECURVE 6, SINECURVE 7, VIENNESEBEND 8 and
        /// CUBIC 9. Equality checks and switch statements cannot tell the two equal-valued names
        /// apart, and ToString returns only one of them.
        /// </summary>
        BIQUADRATICPARABOLA = 4,
        BLOSSCURVE,
        COSINECURVE,
        SINECURVE,
        VIENNESEBEND,
        CUBIC,
        /// <summary>
        /// The explicit 9 gives CUBICPARABOLA the same value as CUBIC. A switch statement cannot
        /// hold case labels for both.
        /// </summary>
        CUBICPARABOLA = 9,
    }    
    
    /// <summary>
    /// Specifies the type of information that is described by the production information, including
    /// horizontal and vertical alignments and other production elements such as properties and
    /// attributes.
    /// </summary>
    public enum IfcAlignmentTypeEnum
    {
        /// <summary>
        /// Only the two neutral members exist, so default(IfcAlignmentTypeEnum) is USERDEFINED (0),
        /// not NOTDEFINED (1).
        /// </summary>
        USERDEFINED,
        NOTDEFINED,
    }     
      
    /// <summary>
    /// Describes all the possible kind of analysis model views. 
    /// </summary>
    public enum IfcAnalysisModelTypeEnum
    {
        /// <summary>
        /// C# identifiers cannot start with a digit, so the dimension comes last, as in
        /// IN_PLANE_LOADING_2D.
        /// </summary>
        IN_PLANE_LOADING_2D,
        OUT_PLANE_LOADING_2D,
        LOADING_3D,
        USERDEFINED,
        NOTDEFINED,
    }

    /// <summary>
    /// Describes the theory to be used for structural analysis.
    /// 
    /// </summary>
    /// <remarks>
    /// FIRST_ORDER_THEORY: The analysis shall be performed using the initial geometry of the model.
    /// SECOND_ORDER_THEORY: The analysis shall be performed considering the actual geometry in its displaced position.
    /// THIRD_ORDER_THEORY: Take into account third-order effects.
    /// FULL_NONLINEAR_THEORY: The analysis shall be performed considering geometrical and physical non-linearities simultaneously.
    /// </remarks>
    public enum IfcAnalysisTheoryTypeEnum
    {
        /// <summary>
        /// The theories are declared from FIRST_ORDER_THEORY (0) to FULL_NONLINEAR_THEORY (3) in
        /// order of rising complexity. A numeric comparison follows that order only while no member
        /// is inserted between them.
        /// </summary>
        FIRST_ORDER_THEORY,
        SECOND_ORDER_THEORY,
        THIRD_ORDER_THEORY,
        FULL_NONLINEAR_THEORY,
        USERDEFINED,
        NOTDEFINED,
    }     
    
    /// <summary>
    /// Enumeration defines the type of annotations.
    /// </summary>
    /// <remarks>
    /// ASSUMEDPOINT: An assumed point that is not measured.
    /// ASBUILTAREA: A record of the extents of an area as built.
    /// ASBUILTLINE: A record of the route of a line as built.
    /// NON_PHYSICAL_SIGNAL: An annotation representing a physical non-signal. (ADDED IN IFC 4X03_TC1)
    /// ASSUMEDLINE: An assumed route of a line.
    /// WIDTHEVENT: A width event.
    /// ASSUMEDAREA: An assumed area.
    /// SUPERELEVATIONEVENT: A super-elevation event.
    /// ASBUILTPOINT: An as-built point.
    /// </remarks>
    public enum IfcAnnotationTypeEnum
    {
        /// <summary>
        /// NON_PHYSICAL_SIGNAL sits at 3, between the as-built and assumed members. Values follow
        /// this order, not any grouping by kind.
        /// </summary>
        ASSUMEDPOINT,
        ASBUILTAREA,
        ASBUILTLINE,
        NON_PHYSICAL_SIGNAL,
        ASSUMEDLINE,
        WIDTHEVENT,
        ASSUMEDAREA,
        SUPERELEVATIONEVENT,
        ASBUILTPOINT,
        USERDEFINED,
        NOTDEFINED,
    }

    /// <summary>
    /// Types of arithmetic operations.
    /// </summary>
    public enum IfcArithmeticOperatorEnum
    {
        /// <summary>
        /// This enum has no NOTDEFINED member, so default(IfcArithmeticOperatorEnum) is ADD (0).
        /// </summary>
        ADD,
        DIVIDE,
        MULTIPLY,
        SUBTRACT,
    }   
    
    /// <summary>
    /// Identifies the place where the assembly takes place.
    /// </summary>
    public enum IfcAssemblyPlaceEnum
    {
        /// <summary>
        /// SITE is 0 and FACTORY is 1. This enum has no USERDEFINED member.
        /// </summary>
        SITE,
        FACTORY,
        NOTDEFINED,
    }   
            
    /// <summary>
    /// Classification of audio or visual equipment.
    /// 
    /// NOTE: RECORDINGEQUIPMENT added in IFC4 Add 2
    /// NOTE: COMMUNICATIONTERMINAL added in IFC4 Add 2
    /// NOTE: RAILWAYCOMMUNICATIONTERMINAL deprecated in version IFC4 Add 2, use IfcAudioVisualApplianceType.USERDEFINED instead.
    /// </summary>
    public enum IfcAudioVisualApplianceTypeEnum
    {
        AMPLIFIER,
        CAMERA,
        DISPLAY,
        MICROPHONE,
        PLAYER,
        PROJECTOR,
        RECEIVER,
        SPEAKER,
        SWITCHER,
        TELEPHONE,
        TUNER,
        USERDEFINED,
        NOTDEFINED,
        /// <summary>
        /// The member deprecated in IFC4 Add 2 and the two members added in IFC4 Add 2 all come
        /// after NOTDEFINED (12), at 13, 14 and 15. This keeps the older values stable.
        /// </summary>
        RAILWAY_COMMUNICATION_TERMINAL,
        COMMUNICATIONTERMINAL,
        RECORDINGEQUIPMENT,
    }       
    
    /// <summary>
    /// Describes how a B-spline curve is defined.
    /// </summary>
    /// <remarks>
    /// A curve consists of a sequence of 1 or more polyline segments.
    /// 3D_CIRCULAR_ARC A curve consists of a 3D circular arc.
    /// 3D_ELLIPTIC_ARC A curve consists of a 3D elliptical arc.
    /// 3D_PARABOLIC_ARC A curve consists of a 3D parabolic arc.
    /// 3D_HYPERBOLIC_ARC A curve consists of a 3D hyperbolic arc.
    /// UNSPECIFIED It is unspecified what form the curve represents.
    /// </remarks>
    public enum IfcBSplineCurveForm
    {
        /// <summary>
        /// The remarks use names such as 3D_CIRCULAR_ARC. The members drop the "3D_" prefix because
        /// a C# identifier cannot begin with a digit.
        /// </summary>
        POLYLINE_FORM,
        CIRCULAR_ARC,
        ELLIPTIC_ARC,
        PARABOLIC_ARC,
        HYPERBOLIC_ARC,
        UNSPECIFIED,
    }          
    
    /// <summary>
    /// Describes the surface form as defined by its geometric curvature.
    /// </summary>
    /// <remarks>
    /// PLANE_SURF: Surface consists of a planar quadrilateral.
    /// CYLINDRICAL_SURF: Surface defines a portion of a cylindrical surface.
    /// CONICAL_SURF: Surface defines a portion of a conical surface.
    /// SPHERICAL_SURF: Surface defines a portion of a spherical surface.
    /// TOROIDAL_SURF: Surface defines a portion of a toroidal surface.
    /// SURF_OF_REVOLUTION: Surface is defined by rotating a curve around an axis
    /// RULED_SURF: Surface is a ruled surface having linear isoparameteric curves along one parameter ("isolines").
    /// GENERALISED_CONE: Surface is defined by sweeping a 3d- line or curve along a directrix.
    /// QUADRIC_SURF: Surface is a quadric surface
    /// SURF_OF_LINEAR_EXTRUSION: Surface is formed by linear extrusion along a vector.
    /// UNSPECIFIED: Used as default in case the surface form cannot be defined
    /// </remarks>
    public enum IfcBSplineSurfaceForm
    {
        /// <summary>
        /// PLANE_SURF is 0 and UNSPECIFIED is 10. The remarks describe UNSPECIFIED as the default,
        /// but default(IfcBSplineSurfaceForm) is PLANE_SURF.
        /// </summary>
        PLANE_SURF,
        CYLINDRICAL_SURF,
        CONICAL_SURF,
        SPHERICAL_SURF,
        TOROIDAL_SURF,
        SURF_OF_REVOLUTION,
        RULED_SURF,
        GENERALISED_CONE,
        QUADRIC_SURF,
        SURF_OF_LINEAR_EXTRUSION,
        UNSPECIFIED,
    }     
    
    /// <summary>
    /// Describes the type of a beams.
    /// </summary>
    /// <remarks>
    /// BEAM: Generic beam.
    /// JOIST: Open web steel joist.
    /// HOLLOWCORE: Pre-cast hollow core concrete slab beam.
    /// LINTEL: Lintel beam.
    /// SPANDREL: Spandrel beam.
    /// T_BEAM: T-beam.
    /// USERDEFINED: User-defined beam.
    /// NOTDEFINED: Type of beam not known.
    /// </remarks>
    public enum IfcBeamTypeEnum
    {
        BEAM,
        JOIST,
        HOLLOWCORE,
        LINTEL,
        SPANDREL,
        T_BEAM,
        USERDEFINED,
        NOTDEFINED,
        /// <summary>
        /// The bridge-related members start after NOTDEFINED (7), from GIRDER_SEGMENT = 8 to
        /// EDGEBEAM = 13, so the earlier values are unchanged.
        /// </summary>
        GIRDER_SEGMENT,
        DIAPHRAGM,
        PIERCAP,
        HATSTONE,
        CORNICE,
        EDGEBEAM,
    }    
    
    /// <summary>
    /// Direction of displacement (translation) relative to the bearings X axis.
    /// </summary>
    public enum IfcBearingTypeDisplacementEnum
    {
        /// <summary>
        /// This enum has no USERDEFINED member. FIXED_MOVEMENT is 0 and NOTDEFINED is 4.
        /// </summary>
        FIXED_MOVEMENT,
        GUIDED_LONGITUDINAL,
        GUIDED_TRANSVERSAL,
        FREE_MOVEMENT,
        NOTDEFINED,
    }      
    
    /// <summary>
    /// Classification of the type of a bearing.
    /// </summary>
    public enum IfcBearingTypeEnum
    {
        CYLINDRICAL,
        SPHERICAL,
        ELASTOMERIC,
        POT,
        GUIDE,
        ROCKER,
        ROLLER,
        DISK,
        USERDEFINED,
        NOTDEFINED,
    }
    
    /// <summary>
    /// Definition of the options for the operation of the benchmark (logical operator) for evaluation of 
    /// IfcPropertyConstraintRelationship.
    /// </summary>
    public enum IfcBenchmarkEnum
    {
        /// <summary>
        /// This enum has no neutral member, so default(IfcBenchmarkEnum) is GREATERTHAN (0) and any
        /// unset benchmark acts as a real comparison.
        /// </summary>
        GREATERTHAN,
        GREATERTHANOREQUALTO,
        LESSTHAN,
        LESSTHANOREQUALTO,
        EQUALTO,
        NOTEQUALTO,
        INCLUDES,
        NOTINCLUDES,
        INCLUDEDIN,
        NOTINCLUDEDIN,
    }
    
    /// <summary>
    /// A classification of boilers that describes the specific configuration.
    /// </summary>
    /// <remarks>
    /// The classification is used by the IfcBoilerType.
    /// 
    /// WATER: The boiler is primarily used for generating hot water to be sent into other heating systems.
    /// STEAM: The boiler is primarily used for generating steam to be sent into other heating systems.
    /// USERDEFINED: The user-defined element.
    /// NOTDEFINED: The element has not been defined using the type selection list.
    /// </remarks>
    public enum IfcBoilerTypeEnum
    {
        /// <summary>
        /// WATER is 0, so an unset boiler type reads as WATER.
        /// </summary>
        WATER,
        STEAM,
        USERDEFINED,
        NOTDEFINED,
    }   
    
    /// <summary>
    /// Summary: Specifies the algorithm used to combine two solid models into a single solid model.
    /// 
    /// </summary>
    /// <remarks>
    /// UNION: Results in a combined solid containing all points lying in either of the swept area solids.
    /// INTERSECTION: Results in a combined solid containing only points lying in the first swept area solid 
    /// and in the second swept area solid.UNION: Results in a combined solid containing all points lying in 
    /// either the first or the second.
    /// DIFFERENCE: Results in a combined solid containing only points lying in the first solid but not in 
    /// the second.
    /// </remarks>
    public enum IfcBooleanOperator 
    {
        /// <summary>
        /// Results in a combined solid containing all points lying in either 
        /// the first or the second.
        /// </summary>
        UNION,
        /// <summary>
        /// Results in a combined solid containing only points lying in the 
        /// first swept area solid and in the second swept area solid.
        /// </summary>
        INTERSECTION,
        /// <summary>
        /// Results in a combined solid containing only points lying in 
        /// the first solid but not in the second.
        /// </summary>
        DIFFERENCE,
    }
    
    /// <summary>
    /// Provides the types of bridge parts.
    /// </summary>
    /// <remarks>
    /// ABUTMENT: Fill or retainment between the abutting pier and the roadway
    /// DECK: A deck is the horizontal support system for the anything that is placed on the bridge 
    /// span and transfers load horizontally.
    /// DECK_SEGMENT: A segment of deck.
    /// FOUNDATION: A deep or shallow supporting structural element supporting other bridge structures.
    /// PIER: Structural support between deck spans.
    /// PIER_SEGMENT: A segment of a pier.
    /// PYLON: A vertical or inclined post with foundation above ground.
    /// SUBSTRUCTURE: A base support greater than ground level typically used with short span bridges.
    /// SUPERSTRUCTURE: An elevated framework or platform of a suspended bridge.
    /// SURFACESTRUCTURE: Surface structure that receives imposed vehicle or pedestrian loading.
    /// USERDEFINED: User-defined bridge part.
    /// NOTDEFINED: Bridge part type has not been specified.
    /// </remarks>
    public enum IfcBridgePartTypeEnum
    {
        /// <summary>
        /// ABUTMENT is 0 and NOTDEFINED is 11.
        /// </summary>
        ABUTMENT,
        DECK,
        DECK_SEGMENT,
        FOUNDATION,
        PIER,
        PIER_SEGMENT,
        PYLON,
        SUBSTRUCTURE,
        SUPERSTRUCTURE,
        SURFACESTRUCTURE,
        USERDEFINED,
        NOTDEFINED,
    }
    
    /// <summary>
    /// Classification definition of a bridge, generally by the type and configuration of structural members used.
    /// </summary>
    /// <remarks>
    /// ARCHED: A bridge whose structure tends to push or deflect horizontally as well as down vertically on its supports due to a rise or arch in its span and shape.
    /// CABLE_STAYED: A bridge whose deck is supported by cables that are supported and tensioned by one or more towers or pylons.
    /// CANTILEVER: A bridge whose structure overhangs its supports with counterbalancing reinforcement of tensile strength greater than that of the beams.
    /// CULVERT: A bridge which spans a watercourse or passage and is structurally integral with embankment.
    /// FRAMEWORK: A bridge whose superstructure is comprised of a network of trusses.
    /// GIRDER: Plate girder or box girder bridge.
    /// SUSPENSION: A bridge whose deck is supported by vertical cables attached to a catinary cable which is supported by one or more towers or pylons, and that is held in tension by anchors embedded in the ground or bedrock.
    /// TRUSS: Standard truss bridge.
    /// USERDEFINED: User-defined bridge type, as specified by the bridge type name.
    /// NOTDEFINED: Bridge type is not known.
    /// </remarks>
    public enum IfcBridgeTypeEnum
    {
        /// <summary>
        /// ARCHED is 0 and NOTDEFINED is 9.
        /// </summary>
        ARCHED,
        CABLE_STAYED,
        CANTILEVER,
        CULVERT,
        FRAMEWORK,
        GIRDER,                                                         
        SUSPENSION,                      
        TRUSS, 
        USERDEFINED,                        
        NOTDEFINED,
    }
    
    /// <summary>
    /// Describes the type of a building element.
    /// </summary>
    public enum IfcBuildingElementPartTypeEnum
    {
        INSULATION,
        PRECASTPANEL,
        USERDEFINED,
        NOTDEFINED,
        /// <summary>
        /// APRON (4), ARMOURUNIT (5) and SAFETYCAGE (6) follow NOTDEFINED (3), so the first four
        /// values keep their positions.
        /// </summary>
        APRON,
        ARMOURUNIT,
        SAFETYCAGE,
    }     
    
    /// <summary>
    /// Predefined type indicating that the function of the proxy modifies the intended use for the 
    /// product in combination with the other elements it is aggregated into.
    /// </summary>
    /// <remarks>
    /// COMPLEX: Indicates that the function will only be properly resolved when the proxy is aggregated 
    /// into an element of IfcElementType COMPLEX
    /// USERDEFINED: Used for situations not covered by the above, when the USERDEFINED attribute then 
    /// has to be used to describe the specific type of element to be proxied for.
    /// NOTDEFINED: Type not known.
    /// </remarks>
    public enum IfcBuildingElementProxyTypeEnum
    {
        /// <summary>
        /// ELEMENT, PARTIAL and PROVISIONFORVOID are declared but not described in the remarks.
        /// PROVISIONFORSPACE is 6, after NOTDEFINED (5).
        /// </summary>
        COMPLEX,
        ELEMENT,
        PARTIAL,
        PROVISIONFORVOID,
        USERDEFINED,
        NOTDEFINED,
        PROVISIONFORSPACE,
    }   
    
    /// <summary>
    /// Classification of the type of a building system.
    /// </summary>
    public enum IfcBuildingSystemTypeEnum
    {
        /// <summary>
        /// FOUNDATION is 1 here and 5 in IfcBuiltSystemTypeEnum. Converting between these two enums
        /// must go by name, not by int.
        /// </summary>
        FENESTRATION,
        FOUNDATION,
        LOADBEARING,
        OUTERSHELL,
        SHADING,
        TRANSPORT,
        USERDEFINED,
        NOTDEFINED,
        /// <summary>
        /// REINFORCING (8), PRESTRESSING (9) and EROSIONPREVENTION (10) come after NOTDEFINED (7).
        /// </summary>
        REINFORCING,
        PRESTRESSING,
        EROSIONPREVENTION,
    }     
    
    /// <summary>
    /// Types of built system different from bulding services (e.g. part of the bridge, quay, dyke, pipeline).
    /// 
    /// NOTE: MOORINGSYSTEM deprecated in IFC4 Add 2, use MOORING instead.
    /// NOTE: TRACKCIRCUIT added in IFC4 Add 2
    /// </summary>
    public enum IfcBuiltSystemTypeEnum
    {
        /// <summary>
        /// Unlike most enums here, the order is not alphabetical and does not put new members last.
        /// REINFORCING is 0 and NOTDEFINED is 13.
        /// </summary>
        REINFORCING,
        MOORING,
        OUTERSHELL,
        TRACKCIRCUIT,
        EROSIONPREVENTION,
        FOUNDATION,
        LOADBEARING,
        SHADING,
        FENESTRATION,
        /// <summary>
        /// MOORINGSYSTEM (9) is a separate value from MOORING (1). Code that treats them as the
        /// same must check both.
        /// </summary>
        MOORINGSYSTEM,
        TRANSPORT,
        PRESTRESSING,
        USERDEFINED,
        NOTDEFINED,
    }    
    
    /// <summary>
    /// Classification definition of a burner, the final stage of a duct or pipe system: an opening where 
    /// conditioned air is allowed to exit to a diffuser or nozzle, or an opening where a liquid or gas is 
    /// allowed to be burned.
    /// </summary>
    /// <remarks>
    /// USERDEFINED: Preferred terminal designates an element that is defined by a library reference, rather than an enumerator.
    /// NOTDEFINED: Type not known.
    /// </remarks>
    public enum IfcBurnerTypeEnum
    {
        /// <summary>
        /// Only the neutral members exist, so default(IfcBurnerTypeEnum) is USERDEFINED (0).
        /// </summary>
        USERDEFINED,
        NOTDEFINED,
    }    
    
    /// <summary>
    /// A classification of cable carrier fittings by cable carrier fitting function..
    /// </summary>
    public enum IfcCableCarrierFittingTypeEnum
    {
        /// <summary>
        /// BEND is 0 and NOTDEFINED is 5.
        /// </summary>
        BEND,
        CROSS,
        REDUCER,
        TEE,
        USERDEFINED,
        NOTDEFINED,
    }       

    /// <summary>
    /// A classification of cable carrier segments by structural type.
    /// </summary>
    public enum IfcCableCarrierSegmentTypeEnum
    {
        CABLELADDERSEGMENT,
        CABLETRAYSEGMENT,
        CABLETRUNKINGSEGMENT,
        CONDUITSEGMENT,
        USERDEFINED,
        NOTDEFINED,
        /// <summary>
        /// CABLEBRACKET, CATENARYWIRE and DROPPER take the values 6 to 8, after NOTDEFINED (5).
        /// </summary>
        CABLEBRACKET,
        CATENARYWIRE,
        DROPPER,
    }       
   
    /// <summary>
    /// A classification of electric cable fittings by cable fitting function..
    /// </summary>
    public enum IfcCableFittingTypeEnum
    {
        CONNECTOR,
        ENTRY,
        EXIT,
        JUNCTION,
        TRANSITION,
        USERDEFINED,
        NOTDEFINED,
        /// <summary>
        /// FANOUT is 7, after NOTDEFINED (6).
        /// </summary>
        FANOUT,
    }     

    /// <summary>
    /// Electric cable segment type.
    /// </summary>
    public enum IfcCableSegmentTypeEnum
    {
        BUSBARSEGMENT,
        CABLESEGMENT,
        CONDUCTORSEGMENT,
        CORESEGMENT,
        USERDEFINED,
        NOTDEFINED,
        /// <summary>
        /// The six members from CONTACTWIRESEGMENT onward take the values 6 to 11, after NOTDEFINED
        /// (5).
        /// </summary>
        CONTACTWIRESEGMENT,
        FIBERSEGMENT,
        FIBERTUBE,
        OPTICALCABLESEGMENT,
        STITCHWIRE,
        WIREPAIRSEGMENT,
    }    
    
    /// <summary>
    /// Types of caissonfoundations.
    /// </summary>
    public enum IfcCaissonFoundationTypeEnum
    {
        /// <summary>
        /// WELL is 0 and NOTDEFINED is 3.
        /// </summary>
        WELL,
        CAISSON,
        USERDEFINED,
        NOTDEFINED,
    }       
       
    /// <summary>
    /// Describes the type of construction action.
    /// </summary>
    public enum IfcChangeActionEnum
    {
        /// <summary>
        /// This enum has no USERDEFINED member. NOCHANGE is 0 and is the default for an unset
        /// value.
        /// </summary>
        NOCHANGE,
        MODIFIED,
        ADDED,
        DELETED,
        NOTDEFINED,
    }  
    
    /// <summary>
    /// Chiller types by heat source.
    /// </summary>
    /// <remarks>
    /// AIRCOOLED: Chiller type using air cooled condenser.
    /// WATERCOOLED: Chiller type using water cooled condenser.
    /// HEATRECOVERY: Heat recovery chiller.
    /// </remarks>
    public enum IfcChillerTypeEnum
    {
        /// <summary>
        /// AIRCOOLED is 0 and is the default for an unset value.
        /// </summary>
        AIRCOOLED,
        WATERCOOLED,
        HEATRECOVERY,
        USERDEFINED,
        NOTDEFINED,
    }    
    
    /// <summary>
    /// Types of chimneys by configuration.
    /// </summary>
    public enum IfcChimneyTypeEnum
    {
        /// <summary>
        /// Only the neutral members exist, so default(IfcChimneyTypeEnum) is USERDEFINED (0).
        /// </summary>
        USERDEFINED,
        NOTDEFINED,
    }   
         
    /// <summary>
    /// A coil type classification of how the heat is generated and delivered to the coil.
    /// </summary>
    /// <remarks>
    /// The classification is used by the IfcCoilType.
    /// DXCOOLINGCOIL: A direct expansion-coil used mainly for cooling, in some applications it may also be used for heating.
    /// ELECTRICHEATINGCOIL: An electric heating coil which utilizes electricity to heat the air.
    /// GASHEATINGCOIL: A gas heating coil.
    /// HYDRONICCOIL: A coil that utilizes chilled or warm water to create the cooling or heating source for the coil.
    /// STEAMHEATINGCOIL: A steam heating coil.
    /// WATERCOOLINGCOIL: A water cooling coil.
    /// WATERHEATINGCOIL: A water heating coil.
    /// USERDEFINED: The user-defined element.
    /// NOTDEFINED: The element has not been defined using the type selection list.
    /// </remarks>
    public enum IfcCoilTypeEnum
    {
        /// <summary>
        /// DXCOOLINGCOIL is 0 and NOTDEFINED is 8.
        /// </summary>
        DXCOOLINGCOIL,
        ELECTRICHEATINGCOIL,
        GASHEATINGCOIL,
        HYDRONICCOIL,
        STEAMHEATINGCOIL,
        WATERCOOLINGCOIL,
        WATERHEATINGCOIL,
        USERDEFINED,
        NOTDEFINED,
    }
    
    /// <summary>
    /// Column defines an elongated (compressive) structural member with a comparatively large cross-sectional 
    /// area in relation to its member thickness.
    /// </summary>
    /// <remarks>
    /// The following classifications are provided:
    /// COLUMN: Generic column.
    /// PILASTER: A column that takes the form of rectangular masonry pier projecting from a wall.
    /// PIERSTEM: A column attached to the bridge deck supporting a pier cap. (Defined Added IFC4 Add1)
    /// PIERSTEM_SEGMENT: A segment of a pier stem. (Defined Added IFC4 Add1)
    /// STANDCOLUMN: A column that is not attached to the bridge deck but rather supports a pier cap. (Defined Added IFC4 Add1)
    /// USERDEFINED: User defined column.
    /// NOTDEFINED: Unspecified classification of column.
    /// </remarks>
    public enum IfcColumnTypeEnum
    {
        COLUMN,
        PILASTER,
        USERDEFINED,
        NOTDEFINED,
        /// <summary>
        /// PIERSTEM, PIERSTEM_SEGMENT and STANDCOLUMN take the values 4 to 6, after NOTDEFINED (3).
        /// </summary>
        PIERSTEM,
        PIERSTEM_SEGMENT,
        STANDCOLUMN,
    }    
    
    /// <summary>
    /// Communication appliance types by specific functionality
    /// 
    /// NOTE: INTELLIGENTPERIPHERAL added in IFC4 Add 2
    /// NOTE: IPNETWORKEQUIPMENT added in IFC4 Add 2
    /// NOTE: OPTICALNETWORKUNIT added in IFC4 Add 2
    /// NOTE: OPTICALLINETERMINAL added in IFC4 Add 2
    /// NOTE: LINESIDEELECTRONICUNIT added in IFC4 Add 2
    /// NOTE: RADIOBLOCKCENTER added in IFC4 Add 2
    /// NOTE: INTELLIGENT_PERIPHERAL deprecated in IFC4 Add 2, use INTELLIGENTPERIPHERAL instead. (7)
    /// NOTE: IP_NETWORK_EQUIPMENT deprecated in IFC4 Add 2, use IPNETWORKEQUIPMENT instead. (8)
    /// NOTE: OPTICAL_NETWORK_UNIT deprecated in IFC4 Add 2, use OPTICALNETWORKUNIT instead.
    /// </summary>
    public enum IfcCommunicationsApplianceTypeEnum
    {
        ANTENNA,
        COMPUTER,
        FAX,
        GATEWAY,
        MODEM,
        NETWORKAPPLIANCE,
        NETWORKBRIDGE,
        NETWORKHUB,
        PRINTER,
        REPEATER,
        ROUTER,
        SCANNER,
        USERDEFINED,
        NOTDEFINED,
        /// <summary>
        /// AUTOMATON is 14. INTELLIGENT_PERIPHERAL (15), IP_NETWORK_EQUIPMENT (16) and
        /// OPTICAL_NETWORK_UNIT (17) are distinct from their underscore-free counterparts at 23, 24
        /// and 25.
        /// </summary>
        AUTOMATON,
        INTELLIGENT_PERIPHERAL,
        IP_NETWORK_EQUIPMENT,
        OPTICAL_NETWORK_UNIT,
        TELECOMMAND,
        TELEPHONYEXCHANGE,
        TRANSITIONCOMPONENT,
        TRANSPONDER,
        TRANSPORTEQUIPMENT,
        /// <summary>
        /// INTELLIGENTPERIPHERAL (23) and its two neighbours are separate values from the
        /// underscore spellings. A parse by name treats the two spellings as different members.
        /// </summary>
        INTELLIGENTPERIPHERAL,
        IPNETWORKEQUIPMENT,
        OPTICALNETWORKUNIT,
        OPTICALLINETERMINAL,
        LINESIDEELECTRONICUNIT,
        /// <summary>
        /// RADIOBLOCKCENTER is 28, the last member.
        /// </summary>
        RADIOBLOCKCENTER,
    }       
    
    /// <summary>
    /// Enumeration of the different types of complex property template.
    /// </summary>
    public enum IfcComplexPropertyTemplateTypeEnum
    {
        /// <summary>
        /// P_COMPLEX All properties are specified along a PropertySetTemplate using keyword "P", 
        /// the correct interpretation is defined along the IfcPropertySetTemplate by applicable 
        /// TemplateType.
        /// </summary>
        P_COMPLEX,
        /// <summary>
        /// Q_COMPLEX All properties are to be interpreted as specified along qto_name TemplateType.
        /// </summary>
        Q_COMPLEX,
    }      
    
    /// <summary>
    /// Compressor types by configuration.
    /// </summary>
    /// <remarks>
    /// DYNAMIC: Dynamic compressor category.
    /// RECIPROCATING: Reciprocating compressor category.
    /// ROTARY: Rotary compressor category.
    /// SCROLL: Scroll compressor category.
    /// TROCHOIDAL: Trochoidal compressor category
    /// SINGLESTAGE: Single stage compressor category.
    /// BOOSTER: Compressor category designed for boosting purposes.
    /// OPENTYPE: Open compressor category
    /// HERMETIC: Hermetic compressor category
    /// SEMIHERMETIC: Semi-hermetic compressor category
    /// WELDEDSHELLHERMETIC: Welded shell hermetic compressor category
    /// ROLLINGPISTON: Rotary compressor category using rolling piston
    /// ROTARYVANE: Rotary compressor category using rotating vane.
    /// SINGLESCREW: Rotary compressor category using single screw.
    /// TWINSCREW: Rotary compressor category using twin screw.
    /// USERDEFINED: User-defined compressor category.
    /// NOTDEFINED: The compressor category is not defined.
    /// </remarks>
    public enum IfcCompressorTypeEnum
    {
        /// <summary>
        /// DYNAMIC is 0 and NOTDEFINED is 16. The order follows the list in the remarks.
        /// </summary>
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
    
    /// <summary>
    /// Condenser types by heat source.
    /// </summary>
    /// <remarks>
    /// WATERCOOLEDBRAZEDPLATE: Condenser using brazed plate water cooled heat exchanger.
    /// WATERCOOLEDSHELLCOIL: Condenser using shell and coil tubing water cooled heat exchanger.
    /// WATERCOOLEDSHELLTUBE: Condenser using shell and tube water cooled heat exchanger.
    /// WATERCOOLEDTUBEINTUBE: Condenser using tube in tube water cooled heat exchanger.
    /// EVAPORATIVECOOLED: Evaporative cooled condenser.
    /// </remarks>
    public enum IfcCondenserTypeEnum
    {
        /// <summary>
        /// AIRCOOLED is 0 and WATERCOOLED is 2. The remarks do not cover these two members.
        /// </summary>
        AIRCOOLED,
        EVAPORATIVECOOLED,
        WATERCOOLED,
        WATERCOOLEDBRAZEDPLATE,
        WATERCOOLEDSHELLCOIL,
        WATERCOOLEDSHELLTUBE,
        WATERCOOLEDTUBEINTUBE,
        USERDEFINED,
        NOTDEFINED,
    }    
    
    /// <summary>
    /// The nature of a connection.
    /// </summary>
    public enum IfcConnectionTypeEnum
    {
        /// <summary>
        /// ATPATH is 0, so an unset connection type reads as ATPATH. This enum has no USERDEFINED
        /// member.
        /// </summary>
        ATPATH,
        ATSTART,
        ATEND,
        NOTDEFINED,
    }       
    
    /// <summary>
    /// Controlled constrained to be used for controlled constraints.
    /// </summary>
    public enum IfcConstraintEnum
    {
        /// <summary>
        /// HARD is 0 and is the default for an unset constraint.
        /// </summary>
        HARD,
        SOFT,
        ADVISORY,
        USERDEFINED,
        NOTDEFINED,
    }           
    
    /// <summary>
    /// Classification of the type of construction equipment resource.
    /// </summary>
    public enum IfcConstructionEquipmentResourceTypeEnum
    {
        /// <summary>
        /// DEMOLISHING is 0 and NOTDEFINED is 9.
        /// </summary>
        DEMOLISHING,
        EARTHMOVING,
        ERECTING,
        HEATING,
        LIGHTING,
        PAVING,
        PUMPING,
        TRANSPORTING,
        USERDEFINED,
        NOTDEFINED,
    }       
    
    /// <summary>
    /// Classification of the type of a construction material resource.
    /// </summary>
    public enum IfcConstructionMaterialResourceTypeEnum
    {
        AGGREGATES,
        CONCRETE,
        DRYWALL,
        FUEL,
        GYPSUM,
        MASONRY,
        METAL,
        PLASTIC,
        WOOD,
        /// <summary>
        /// Here NOTDEFINED (9) comes before USERDEFINED (10), the reverse of the neighbouring
        /// enums. Code must not assume that USERDEFINED is always the lower of the two.
        /// </summary>
        NOTDEFINED,
        USERDEFINED,
    }         
    
    /// <summary>
    /// Classification of the type of a construction product resource.
    /// </summary>
    public enum IfcConstructionProductResourceTypeEnum
    {
        /// <summary>
        /// ASSEMBLY is 0 and NOTDEFINED is 3.
        /// </summary>
        ASSEMBLY,
        FORMWORK,
        USERDEFINED,
        NOTDEFINED,
    }      
    
    /// <summary>
    /// Enumeration defining the predefined types of Controller for IfcControllerType.
    /// </summary>
    public enum IfcControllerTypeEnum
    {
        /// <summary>
        /// FLOATING is 0, so an unset controller type reads as FLOATING.
        /// </summary>
        FLOATING,
        PROGRAMMABLE,
        PROPORTIONAL,
        MULTIPOSITION,
        TWOPOSITION,
        USERDEFINED,
        NOTDEFINED,
    }
    
    /// <summary>
    /// Defines types of conveyor segments.
    /// </summary>
    public enum IfcConveyorSegmentTypeEnum
    {
        /// <summary>
        /// CHUTECONVEYOR is 0 and NOTDEFINED is 5.
        /// </summary>
        CHUTECONVEYOR,
        BELTCONVEYOR,
        SCREWCONVEYOR,
        BUCKETCONVEYOR,
        USERDEFINED,
        NOTDEFINED,
    }    
    
    /// <summary>
    /// Enumeration defining the type of cooled beam terminals.
    /// </summary>
    public enum IfcCooledBeamTypeEnum
    {
        /// <summary>
        /// ACTIVE is 0, so an unset cooled beam type reads as ACTIVE.
        /// </summary>
        ACTIVE,
        PASSIVE,
        USERDEFINED,
        NOTDEFINED,
    }  
    
    /// <summary>
    /// Cooling tower types by configuration.
    /// </summary>
    public enum IfcCoolingTowerTypeEnum
    {
        /// <summary>
        /// NATURALDRAFT is 0 and NOTDEFINED is 4.
        /// </summary>
        NATURALDRAFT,
        MECHANICALINDUCEDDRAFT,
        MECHANICALFORCEDDRAFT,
        USERDEFINED,
        NOTDEFINED,
    }            
    
    /// <summary>
    /// Identifies a category for individual cost items in a Cost schedule.
    /// </summary>
    public enum IfcCostItemTypeEnum
    {
        /// <summary>
        /// Only the neutral members exist, so default(IfcCostItemTypeEnum) is USERDEFINED (0).
        /// </summary>
        USERDEFINED,
        NOTDEFINED,
	}      
    
    /// <summary>
    /// Enumeration that defines the different types of Cost schedule.
    /// </summary>
    public enum IfcCostScheduleTypeEnum
    {
        /// <summary>
        /// Budget
        /// </summary>
        BUDGET,
        /// <summary>
        /// Cost plan
        /// </summary>
        COSTPLAN,
        /// <summary>
        /// Estimate
        /// </summary>
        ESTIMATE,
        /// <summary>
        /// Tender
        /// </summary>
        TENDER,
        /// <summary>
        /// Priced Bill of Quantities
        /// </summary>
        PRICEDBILLOFQUANTITIES,
        /// <summary>
        /// Unpriced Bill of Quantities
        /// </summary>
        UNPRICEDBILLOFQUANTITIES,
        /// <summary>
        /// Schedule of Rates
        /// </summary>
        SCHEDULEOFRATES,
        /// <summary>
        /// User defined
        /// </summary>
        USERDEFINED,
        /// <summary>
        /// Not defined
        /// </summary>
        NOTDEFINED,
    }              
    
    /// <summary>
    /// Distinguishes between the different pavement course types.
    /// </summary>
    public enum IfcCourseTypeEnum
    {
        /// <summary>
        /// ARMOUR is 0 and NOTDEFINED is 7.
        /// </summary>
        ARMOUR,
        FILTER,
        BALLASTBED,
        CORE,
        PAVEMENT,
        PROTECTION,
        USERDEFINED,
        NOTDEFINED,
    }        
    
    /// <summary>
    /// Classification of the type of covering.
    /// 
    /// NOTES: COPING introduced in IFC4 Add 2
    /// </summary>
    /// <remarks>
    /// CEILING: Finish of the ceiling surface.
    /// FLOORING: Finish of the floor surface.
    /// CLADDING: Quasi load-bearing cladding or curtain wall finish of outer wall surface.
    /// ROOFING: Weathering shell (also number of reflecting layers) of a roof void.
    /// MOLDING: Finish of wall surface used as decoration.
    /// SKIRTINGBOARD: Decoration at wall/floor jointure.
    /// INSULATION: Thermal and acoustic insulation.
    /// MEMBRANE: Membrane protecting watercloses against hydrostatic pressure from water or damp.
    /// SLEEVING: Finishing stuff applied on structural element.
    /// WRAPPING: Finish applied on the bended end of slab, wall or openings.
    /// COPING: A covering for bridge walls.
    /// </remarks>
    public enum IfcCoveringTypeEnum
    {
        CEILING,
        FLOORING,
        CLADDING,
        ROOFING,
        MOLDING,
        SKIRTINGBOARD,
        INSULATION,
        MEMBRANE,
        SLEEVING,
        WRAPPING,
        USERDEFINED,
        NOTDEFINED,
        /// <summary>
        /// COPING is 12, after NOTDEFINED (11), so the older covering values are unchanged.
        /// </summary>
        COPING,
    }     
    
    /// <summary>
    /// Classification of the type of a construction crew resource i.e. office or site.
    /// </summary>
    public enum IfcCrewResourceTypeEnum
    {
        /// <summary>
        /// OFFICE is 0 and SITE is 1. These share names with IfcAssemblyPlaceEnum.SITE (0), but the
        /// types are unrelated.
        /// </summary>
        OFFICE,
        SITE,
        USERDEFINED,
        NOTDEFINED,
    }       
    
    /// <summary>
    /// Enumeration identifying the curtain wall type. This indicates whether or not the entire curtain 
    /// wall is a single instance (USERDEFINED) or if it uses a pre-defined collection of components 
    /// and spaces (NOTDEFINED).
    /// </summary>
    public enum IfcCurtainWallTypeEnum
    {
        /// <summary>
        /// USERDEFINED is 0 and is the default, although the summary gives it the meaning "single
        /// instance".
        /// </summary>
        USERDEFINED,
        NOTDEFINED,
    }          
    
    /// <summary>
    /// A method by which positions between defined or known values along a curve may be approximated.
    /// </summary>
    public enum IfcCurveInterpolationEnum
    {
        /// <summary>
        /// LINEAR is 0 and NOTDEFINED is 3. This enum has no USERDEFINED member.
        /// </summary>
        LINEAR,
        LOG_LINEAR,
        LOG_LOG,
        NOTDEFINED,
    };     
    
    /// <summary>
    /// Types of dampers by configuration and operation.
    /// </summary>
    public enum IfcDamperTypeEnum
    {
        /// <summary>
        /// BACKDRAFTDAMPER is 0 and NOTDEFINED is 12.
        /// </summary>
        BACKDRAFTDAMPER,
        BALANCINGDAMPER,
        BLASTDAMPER,
        CONTROLDAMPER,
        FIREDAMPER,
        FIRESMOKEDAMPER,
        FUMEHOODEXHAUST,
        GRAVITYDAMPER,
        GRAVITYRELIEFDAMPER,
        RELIEFDAMPER,
        SMOKEDAMPER,
        USERDEFINED,
        NOTDEFINED,
    }   
    
    /// <summary>
    /// Enumeration that indicates the origin of the data.
    /// This allows discrimination between actual measured values versus predictions based on design 
    /// simulation for example.
    /// </summary>
    /// <remarks>
    /// MEASURED indicates that the values originate from on-site measurements.
    /// PREDICTED indicates that the values being provided are predictions based on desing prediction or 
    /// desing simulation.
    /// SIMULATED indicates....
    /// USERDEFINED indicated that the origin of the data is defined outside of the enumeration.
    /// NOTDEFINED indicates that the origain of the data is unknown.
    /// </remarks>
    public enum IfcDataOriginEnum
    {
        /// <summary>
        /// MEASURED is 0, so an unset data origin reads as measured data rather than NOTDEFINED
        /// (4).
        /// </summary>
        MEASURED,
        PREDICTED,
        SIMULATED,
        USERDEFINED,
        NOTDEFINED,
	}      
}
