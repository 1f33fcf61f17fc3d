/*
 * Named occupant roles numbered 0 to 8 in declaration order, ending with USERDEFINED and
 * NOTDEFINED.
 */
namespace MiviVan.IFC4 // IfcOccupantTypeEnum
{

    public enum IfcOccupantTypeEnum
    {
        ASSIGNEE,
        ASSIGNOR,
        LESSEE,
        LESSOR,
        LETTINGAGENT,
        OWNER,
        TENANT,
        USERDEFINED,
        NOTDEFINED,
    }
}
