/*
 * Three side choices, POSITIVE 0, NEGATIVE 1 and BOTH 2; an unset value reads as POSITIVE.
 */
namespace MiviVan.IFC4 // IfcSurfaceSide
{

    public enum IfcSurfaceSide
    {
        POSITIVE,
        NEGATIVE,
        BOTH,
    }
}
