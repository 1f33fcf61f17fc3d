/*
 * Two section kinds: UNIFORM at 0, which is the default, and TAPERED at 1.
 */
namespace MiviVan.IFC4 // IfcSectionTypeEnum
{

    public enum IfcSectionTypeEnum
    {
        UNIFORM,
        TAPERED,
    }
}
