/*
 * Three trimming choices, CARTESIAN 0, PARAMETER 1 and UNSPECIFIED 2; the default value is
 * CARTESIAN.
 */
namespace MiviVan.IFC4 // IfcTrimmingPreference
{

    public enum IfcTrimmingPreference
    {
        CARTESIAN,
        PARAMETER,
        UNSPECIFIED,
    }
}
