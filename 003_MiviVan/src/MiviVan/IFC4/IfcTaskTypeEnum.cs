/*
 * Named task kinds numbered 0 to 13 in declaration order, with USERDEFINED at 12 and NOTDEFINED at
 * 13.
 */
namespace MiviVan.IFC4 // IfcTaskTypeEnum
{

    public enum IfcTaskTypeEnum
    {
        ATTENDANCE,
        CONSTRUCTION,
        DEMOLITION,
        DISMANTLE,
        DISPOSAL,
        INSTALLATION,
        LOGISTIC,
        MAINTENANCE,
        MOVE,
        OPERATION,
        REMOVAL,
        RENOVATION,
        USERDEFINED,
        NOTDEFINED,
    }
}
