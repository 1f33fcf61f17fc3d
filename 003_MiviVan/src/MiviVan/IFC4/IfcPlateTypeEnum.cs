/*
 * Named plate kinds. USERDEFINED (2) and NOTDEFINED (3) sit mid-list, so FLANGE_PLATE through
 * BASE_PLATE take the values 4 to 10.
 */
namespace MiviVan.IFC4 // IfcPlateTypeEnum
{

    public enum IfcPlateTypeEnum
    {
        CURTAIN_PANEL,
        SHEET,
        USERDEFINED,
        NOTDEFINED,
        FLANGE_PLATE,
        WEB_PLATE,
        STIFFENER_PLATE,
        GUSSET_PLATE,
        COVER_PLATE,
        SPLICE_PLATE,
        BASE_PLATE,
    }
}
