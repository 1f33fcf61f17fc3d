/*
 * Named navigation element kinds: BEACON is 0 and BUOY 1, followed by USERDEFINED and NOTDEFINED.
 */
namespace MiviVan.IFC4 // IfcNavigationElementTypeEnum
{

    public enum IfcNavigationElementTypeEnum
    {
        BEACON,
        BUOY,
        USERDEFINED,
        NOTDEFINED,
    }
}
