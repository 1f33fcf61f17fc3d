/*
 * Named project order kinds numbered 0 to 6, with USERDEFINED at 5 and NOTDEFINED at 6.
 */
namespace MiviVan.IFC4 // IfcProjectOrderTypeEnum
{

    public enum IfcProjectOrderTypeEnum
    {
        CHANGEORDER,
        MAINTENANCEWORKORDER,
        MOVEORDER,
        PURCHASEORDER,
        WORKORDER,
        USERDEFINED,
        NOTDEFINED,
    }
}
