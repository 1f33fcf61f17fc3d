/*
 * Named pump kinds numbered 0 to 8 in declaration order, with USERDEFINED at 7 and NOTDEFINED at
 * 8.
 */
namespace MiviVan.IFC4 // IfcPumpTypeEnum
{

    public enum IfcPumpTypeEnum
    {
        CIRCULATOR,
        ENDSUCTION,
        SPLITCASE,
        SUBMERSIBLEPUMP,
        SUMPPUMP,
        VERTICALINLINE,
        VERTICALTURBINE,
        USERDEFINED,
        NOTDEFINED,
    }
}
