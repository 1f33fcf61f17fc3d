/*
 * Named resource kinds: PURCHASE at 0 and WORK at 1, followed by USERDEFINED and NOTDEFINED.
 */
namespace MiviVan.IFC4 // IfcSubContractResourceTypeEnum
{

    public enum IfcSubContractResourceTypeEnum
    {
        PURCHASE,
        WORK,
        USERDEFINED,
        NOTDEFINED,
    }
}
