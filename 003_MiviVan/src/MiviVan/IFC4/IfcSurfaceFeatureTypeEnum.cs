/*
 * Named surface feature kinds. USERDEFINED is 3 and NOTDEFINED 4, so the features listed after
 * them run from DEFECT at 5 to TRANSVERSERUMBLESTRIP at 12.
 */
namespace MiviVan.IFC4 // IfcSurfaceFeatureTypeEnum
{

    public enum IfcSurfaceFeatureTypeEnum
    {
        MARK,
        TAG,
        TREATMENT,
        USERDEFINED,
        NOTDEFINED,
        DEFECT,
        HATCHMARKING,
        LINEMARKING,
        PAVEMENTSURFACEMARKING,
        SYMBOLMARKING,
        NONSKIDSURFACING,
        RUMBLESTRIP,
        TRANSVERSERUMBLESTRIP,
    }
}
