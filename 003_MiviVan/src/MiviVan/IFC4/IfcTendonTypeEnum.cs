/*
 * Named tendon kinds numbered 0 to 5, with USERDEFINED at 4 and NOTDEFINED at 5.
 */
namespace MiviVan.IFC4 // IfcTendonTypeEnum
{

    public enum IfcTendonTypeEnum
    {
        BAR,
        COATED,
        STRAND,
        WIRE,
        USERDEFINED,
        NOTDEFINED,
    }
}
