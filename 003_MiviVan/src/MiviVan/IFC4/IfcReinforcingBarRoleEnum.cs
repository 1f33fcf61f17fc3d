/*
 * Named bar roles numbered 0 to 9, with USERDEFINED at 8 and NOTDEFINED at 9.
 */
namespace MiviVan.IFC4 // IfcReinforcingBarRoleEnum
{

    public enum IfcReinforcingBarRoleEnum
    {
        MAIN,
        SHEAR,
        LIGATURE,
        STUD,
        PUNCHING,
        EDGE,
        RING,
        ANCHORING,
        USERDEFINED,
        NOTDEFINED,
    }
}
