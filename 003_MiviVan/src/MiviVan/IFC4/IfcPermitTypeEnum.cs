/*
 * Named permit kinds ACCESS, BUILDING and WORK at 0 to 2, followed by USERDEFINED and NOTDEFINED.
 */
namespace MiviVan.IFC4 // IfcPermitTypeEnum
{

    public enum IfcPermitTypeEnum
    {
        ACCESS,
        BUILDING,
        WORK,
        USERDEFINED,
        NOTDEFINED,
    }
}
