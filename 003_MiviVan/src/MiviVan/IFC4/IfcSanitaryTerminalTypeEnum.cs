/*
 * Named sanitary terminal kinds numbered 0 to 11 in declaration order, with USERDEFINED at 10 and
 * NOTDEFINED at 11.
 */
namespace MiviVan.IFC4 // IfcSanitaryTerminalTypeEnum
{

    public enum IfcSanitaryTerminalTypeEnum
    {
        BATH,
        BIDET,
        CISTERN,
        SHOWER,
        SINK,
        SANITARYFOUNTAIN,
        TOILETPAN,
        URINAL,
        WASHHANDBASIN,
        WCSEAT,
        USERDEFINED,
        NOTDEFINED,
    }
}
