/*
 * Named stack terminals BIRDCAGE, COWL and RAINWATERHOPPER at 0 to 2, followed by USERDEFINED and
 * NOTDEFINED.
 */
namespace MiviVan.IFC4 // IfcStackTerminalTypeEnum
{

    public enum IfcStackTerminalTypeEnum
    {
        BIRDCAGE,
        COWL,
        RAINWATERHOPPER,
        USERDEFINED,
        NOTDEFINED,
    }
}
