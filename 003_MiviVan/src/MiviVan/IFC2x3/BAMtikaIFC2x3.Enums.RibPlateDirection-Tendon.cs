/*
 * Defines further enums in MiviVan.IFC2x3, each a plain list of named choices with no behavior.
 * Most take implicit ints counting from 0 in listed order, so default(T) is their first member.
 * IfcSIPrefix alone gives every member an explicit int, and those ints stay fixed if the members
 * are reordered. In IfcSensorTypeEnum, members added after NOTDEFINED leave the earlier numbers
 * unchanged. CS1591 warnings about missing XML docs are switched off for the file.
 */
#pragma warning disable 1591

namespace MiviVan.IFC2x3
{
    using System = global::System;
    
    
    /// <summary>
    /// Only two members, so an unset value reads as DIRECTION_X (0).
    /// </summary>
    public enum IfcRibPlateDirectionEnum
    {
        DIRECTION_X,
        DIRECTION_Y,
    }
    
    /// <summary>
    /// Has no NOTDEFINED; the 22 named roles take 0 to 21, USERDEFINED is 22, and an unset role
    /// reads as SUPPLIER.
    /// </summary>
    public enum IfcRoleEnum
    {
        
        SUPPLIER,
        MANUFACTURER,
        CONTRACTOR,
        SUBCONTRACTOR,
        ARCHITECT,
        STRUCTURALENGINEER,
        COSTENGINEER,
        CLIENT,
        BUILDINGOWNER,
        BUILDINGOPERATOR,
        MECHANICALENGINEER,
        ELECTRICALENGINEER,
        PROJECTMANAGER,
        FACILITIESMANAGER,
        CIVILENGINEER,
        COMISSIONINGENGINEER,
        ENGINEER,
        OWNER,
        CONSULTANT,
        CONSTRUCTIONMANAGER,
        FIELDCONSTRUCTIONMANAGER,
        RESELLER,
        USERDEFINED,
    }
    
    /// <summary>
    /// FREEFORM is 12 and NOTDEFINED 13; there is no USERDEFINED member.
    /// </summary>
    public enum IfcRoofTypeEnum
    {
        FLAT_ROOF,
        SHED_ROOF,
        GABLE_ROOF,
        HIP_ROOF,
        HIPPED_GABLE_ROOF,
        GAMBREL_ROOF,
        MANSARD_ROOF,
        BARREL_ROOF,
        RAINBOW_ROOF,
        BUTTERFLY_ROOF,
        PAVILION_ROOF,
        DOME_ROOF,
        FREEFORM,
        NOTDEFINED,
    }
    
    /// <summary>
    /// Every member has an explicit int, so these values do not depend on order. Casting an int
    /// that no member carries, for example 1 or 4, still compiles and gives an unnamed value, which
    /// Enum.IsDefined reports as false. default(IfcSIPrefix) is the member set to 0.
    /// </summary>
    public enum IfcSIPrefix
    {
        EXA = 18,
        PETA = 15,
        TERA = 12,
        GIGA = 9,
        MEGA = 6,
        KILO = 3,
        HECTO = 2,
        DECA = 0,
        DECI = -1,
        CENTI = -2,
        MILLI = -3,
        MICRO = -6,
        NANO = -9,
        PICO = -12,
        FEMTO = -15,
        ATTO = -18,
    }
    
    /// <summary>
    /// Thirty units take 0 to 29 in alphabetical order, with no USERDEFINED or NOTDEFINED. Adding a
    /// unit in its alphabetical place would renumber every later member.
    /// </summary>
    public enum IfcSIUnitName
    {
        AMPERE,
        BECQUEREL,
        CANDELA,
        COULOMB,
        CUBIC_METRE,
        DEGREE_CELSIUS,
        FARAD,
        GRAM,
        GRAY,
        HENRY,
        HERTZ,
        JOULE,
        KELVIN,
        LUMEN,
        LUX,
        METRE,
        MOLE,
        NEWTON,
        OHM,
        PASCAL,
        RADIAN,
        SECOND,
        SIEMENS,
        SIEVERT,
        SQUARE_METRE,
        STERADIAN,
        TESLA,
        VOLT,
        WATT,
        WEBER,
    }
    
    public enum IfcSanitaryTerminalTypeEnum
    {
        BATH,
        BIDET,
        CISTERN,
        SHOWER,
        SINK,
        SANITARYFOUNTAIN,
        TOILETPAN,
        URINAL,
        WASHHANDBASIN,
        WCSEAT,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcSectionTypeEnum
    {
        UNIFORM,
        TAPERED,
    }
    
    /// <summary>
    /// USERDEFINED is 13 and NOTDEFINED 14, and the three members after them take 15, 16 and 17.
    /// NOTDEFINED is therefore not the highest value here, and a range check that stops at
    /// NOTDEFINED would miss those three.
    /// </summary>
    public enum IfcSensorTypeEnum
    {
        CO2SENSOR,
        FIRESENSOR,
        FLOWSENSOR,
        GASSENSOR,
        HEATSENSOR,
        HUMIDITYSENSOR,
        LIGHTSENSOR,
        MOISTURESENSOR,
        MOVEMENTSENSOR,
        PRESSURESENSOR,
        SMOKESENSOR,
        SOUNDSENSOR,
        TEMPERATURESENSOR,
        USERDEFINED,
        NOTDEFINED,
        /// <summary>
        /// Placed after NOTDEFINED instead of among the other sensors, so the ints of every earlier
        /// member stay as they were.
        /// </summary>
        FROSTSENSOR,
        IDENTIFIERSENSOR,
        COSENSOR,
    }
    
    public enum IfcSequenceEnum
    {
        START_START,
        START_FINISH,
        FINISH_START,
        FINISH_FINISH,
        NOTDEFINED,
    }
    
    /// <summary>
    /// The letter prefixes follow position: A_QUALITYOFCOMPONENTS is 0 through G_MAINTENANCELEVEL
    /// at 6.
    /// </summary>
    public enum IfcServiceLifeFactorTypeEnum
    {
        A_QUALITYOFCOMPONENTS,
        B_DESIGNLEVEL,
        C_WORKEXECUTIONLEVEL,
        D_INDOORENVIRONMENT,
        E_OUTDOORENVIRONMENT,
        F_INUSECONDITIONS,
        G_MAINTENANCELEVEL,
        USERDEFINED,
        NOTDEFINED,
    }
    
    /// <summary>
    /// Has no USERDEFINED or NOTDEFINED, so an unset value reads as ACTUALSERVICELIFE (0).
    /// </summary>
    public enum IfcServiceLifeTypeEnum
    {
        ACTUALSERVICELIFE,
        EXPECTEDSERVICELIFE,
        OPTIMISTICREFERENCESERVICELIFE,
        PESSIMISTICREFERENCESERVICELIFE,
        REFERENCESERVICELIFE,
    }
    
    public enum IfcSlabTypeEnum
    {
        FLOOR,
        ROOF,
        LANDING,
        BASESLAB,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcSoundScaleEnum
    {
        DBA,
        DBB,
        DBC,
        NC,
        NR,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcSpaceHeaterTypeEnum
    {
        SECTIONALRADIATOR,
        PANELRADIATOR,
        TUBULARRADIATOR,
        CONVECTOR,
        BASEBOARDHEATER,
        FINNEDTUBEUNIT,
        UNITHEATER,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcSpaceTypeEnum
    {
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcStackTerminalTypeEnum
    {
        BIRDCAGE,
        COWL,
        RAINWATERHOPPER,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcStairFlightTypeEnum
    {
        STRAIGHT,
        WINDER,
        SPIRAL,
        CURVED,
        FREEFORM,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcStairTypeEnum
    {
        STRAIGHT_RUN_STAIR,
        TWO_STRAIGHT_RUN_STAIR,
        QUARTER_WINDING_STAIR,
        QUARTER_TURN_STAIR,
        HALF_WINDING_STAIR,
        HALF_TURN_STAIR,
        TWO_QUARTER_WINDING_STAIR,
        TWO_QUARTER_TURN_STAIR,
        THREE_QUARTER_WINDING_STAIR,
        THREE_QUARTER_TURN_STAIR,
        SPIRAL_STAIR,
        DOUBLE_RETURN_STAIR,
        CURVED_RUN_STAIR,
        TWO_CURVED_RUN_STAIR,
        USERDEFINED,
        NOTDEFINED,
    }
    
    /// <summary>
    /// Five members with no NOTDEFINED; an unset state reads as READWRITE (0).
    /// </summary>
    public enum IfcStateEnum
    {
        READWRITE,
        READONLY,
        LOCKED,
        READWRITELOCKED,
        READONLYLOCKED,
    }
    
    public enum IfcStructuralCurveTypeEnum
    {
        RIGID_JOINED_MEMBER,
        PIN_JOINED_MEMBER,
        CABLE,
        TENSION_MEMBER,
        COMPRESSION_MEMBER,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcStructuralSurfaceTypeEnum
    {
        BENDING_ELEMENT,
        MEMBRANE_ELEMENT,
        SHELL,
        USERDEFINED,
        NOTDEFINED,
    }
    
    /// <summary>
    /// Three members with no NOTDEFINED; BOTH (2) is a member of its own and not POSITIVE (0)
    /// combined with NEGATIVE (1).
    /// </summary>
    public enum IfcSurfaceSide
    {
        POSITIVE,
        NEGATIVE,
        BOTH,
    }
    
    public enum IfcSurfaceTextureEnum
    {
        BUMP,
        OPACITY,
        REFLECTION,
        SELFILLUMINATION,
        SHININESS,
        SPECULAR,
        TEXTURE,
        TRANSPARENCYMAP,
        NOTDEFINED,
    }
    
    public enum IfcSwitchingDeviceTypeEnum
    {
        CONTACTOR,
        EMERGENCYSTOP,
        STARTER,
        SWITCHDISCONNECTOR,
        TOGGLESWITCH,
        USERDEFINED,
        NOTDEFINED,
    }
    
    public enum IfcTankTypeEnum
    {
        PREFORMED,
        SECTIONAL,
        EXPANSION,
        PRESSUREVESSEL,
        USERDEFINED,
        NOTDEFINED,
    }
    
    /// <summary>
    /// STRAND is 0, so an unset tendon type reads as STRAND; USERDEFINED is 4 and NOTDEFINED 5.
    /// </summary>
    public enum IfcTendonTypeEnum
    {
        STRAND,
        WIRE,
        BAR,
        COATED,
        USERDEFINED,
        NOTDEFINED,
    }
}

#pragma warning restore 1591
