/*
 * Named project roles numbered 0 to 22, ending with USERDEFINED at 22. There is no NOTDEFINED
 * member, so the default value 0 is SUPPLIER, and adding a role mid-list would renumber every role
 * after it.
 */
namespace MiviVan.IFC4 // IfcRoleEnum
{

    public enum IfcRoleEnum
    {
        SUPPLIER,
        MANUFACTURER,
        CONTRACTOR,
        SUBCONTRACTOR,
        ARCHITECT,
        STRUCTURALENGINEER,
        COSTENGINEER,
        CLIENT,
        BUILDINGOWNER,
        BUILDINGOPERATOR,
        MECHANICALENGINEER,
        ELECTRICALENGINEER,
        PROJECTMANAGER,
        FACILITIESMANAGER,
        CIVILENGINEER,
        COMMISSIONINGENGINEER,
        ENGINEER,
        OWNER,
        CONSULTANT,
        CONSTRUCTIONMANAGER,
        FIELDCONSTRUCTIONMANAGER,
        RESELLER,
        USERDEFINED,
    }
}
