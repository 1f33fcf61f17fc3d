/*
 * Holds just two members, USERDEFINED at 0 and NOTDEFINED at 1, so the default value is
 * USERDEFINED.
 */
namespace MiviVan.IFC4 // IfcPerformanceHistoryTypeEnum
{

    public enum IfcPerformanceHistoryTypeEnum
    {
        USERDEFINED,
        NOTDEFINED,
    }
}
