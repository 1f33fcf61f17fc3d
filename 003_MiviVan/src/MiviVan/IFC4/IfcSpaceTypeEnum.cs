/*
 * Named space kinds numbered 0 to 6, with USERDEFINED at 5 and NOTDEFINED at 6.
 */
namespace MiviVan.IFC4 // IfcSpaceTypeEnum
{

    public enum IfcSpaceTypeEnum
    {
        SPACE,
        PARKING,
        GFA,
        INTERNAL,
        EXTERNAL,
        USERDEFINED,
        NOTDEFINED,
    }
}
