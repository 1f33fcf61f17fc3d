/*
 * Named bar kinds, ordered differently from IfcReinforcingBarRoleEnum, so a numeric cast between
 * the two changes names. MAIN is 3 here but 0 there, and SPACEBAR is 10.
 */
namespace MiviVan.IFC4 // IfcReinforcingBarTypeEnum
{

    public enum IfcReinforcingBarTypeEnum
    {
        ANCHORING,
        EDGE,
        LIGATURE,
        MAIN,
        PUNCHING,
        RING,
        SHEAR,
        STUD,
        USERDEFINED,
        NOTDEFINED,
        SPACEBAR,
    }
}
