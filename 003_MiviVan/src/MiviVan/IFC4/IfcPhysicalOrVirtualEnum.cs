/*
 * Three choices, PHYSICAL 0, VIRTUAL 1 and NOTDEFINED 2; an unset value defaults to PHYSICAL.
 */
namespace MiviVan.IFC4 // IfcPhysicalOrVirtualEnum
{

    public enum IfcPhysicalOrVirtualEnum
    {
        PHYSICAL,
        VIRTUAL,
        NOTDEFINED,
    }
}
