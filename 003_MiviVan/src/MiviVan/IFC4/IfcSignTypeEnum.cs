/*
 * Named sign kinds MARKER, PICTORAL and MIRROR at 0 to 2, followed by USERDEFINED and NOTDEFINED.
 */
namespace MiviVan.IFC4 // IfcSignTypeEnum
{

    public enum IfcSignTypeEnum
    {
        MARKER,
        PICTORAL,
        MIRROR,
        USERDEFINED,
        NOTDEFINED,
    }
}
