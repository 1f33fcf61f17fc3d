/*
 * Named object categories numbered 0 to 7, with no USERDEFINED member and NOTDEFINED last.
 */
namespace MiviVan.IFC4 // IfcObjectTypeEnum
{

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
}
