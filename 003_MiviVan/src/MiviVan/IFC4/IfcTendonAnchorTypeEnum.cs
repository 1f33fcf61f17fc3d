/*
 * Named anchor kinds COUPLER, FIXED_END and TENSIONING_END at 0 to 2, followed by USERDEFINED and
 * NOTDEFINED.
 */
namespace MiviVan.IFC4 // IfcTendonAnchorTypeEnum
{

    public enum IfcTendonAnchorTypeEnum
    {
        COUPLER,
        FIXED_END,
        TENSIONING_END,
        USERDEFINED,
        NOTDEFINED,
    }
}
