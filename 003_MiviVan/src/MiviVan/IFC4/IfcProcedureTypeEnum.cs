/*
 * Named procedure kinds numbered 0 to 8 in declaration order, with USERDEFINED at 7 and NOTDEFINED
 * at 8.
 */
namespace MiviVan.IFC4 // IfcProcedureTypeEnum
{

    public enum IfcProcedureTypeEnum
    {
        ADVICE_CAUTION,
        ADVICE_NOTE,
        ADVICE_WARNING,
        CALIBRATION,
        DIAGNOSTIC,
        SHUTDOWN,
        STARTUP,
        USERDEFINED,
        NOTDEFINED,
    }
}
