/*
 * Named rail kinds numbered 0 to 7, with USERDEFINED at 6 and NOTDEFINED at 7.
 */
namespace MiviVan.IFC4 // IfcRailTypeEnum
{

    public enum IfcRailTypeEnum
    {
        RACKRAIL,
        BLADE,
        GUARDRAIL,
        STOCKRAIL,
        CHECKRAIL,
        RAIL,
        USERDEFINED,
        NOTDEFINED,
    }
}
