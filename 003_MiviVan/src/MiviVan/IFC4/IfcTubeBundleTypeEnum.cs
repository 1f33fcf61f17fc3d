/*
 * Named tube bundle kinds: FINNED at 0, then USERDEFINED at 1 and NOTDEFINED at 2.
 */
namespace MiviVan.IFC4 // IfcTubeBundleTypeEnum
{

    public enum IfcTubeBundleTypeEnum
    {
        FINNED,
        USERDEFINED,
        NOTDEFINED,
    }
}
