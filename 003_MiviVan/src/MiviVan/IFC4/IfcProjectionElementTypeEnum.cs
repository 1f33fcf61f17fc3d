/*
 * USERDEFINED and NOTDEFINED come first at 0 and 1, so BLISTER is 2 and DEVIATOR 3.
 */
namespace MiviVan.IFC4 // IfcProjectionElementTypeEnum
{

    public enum IfcProjectionElementTypeEnum
    {
        USERDEFINED,
        NOTDEFINED,
        BLISTER,
        DEVIATOR,
    }
}
