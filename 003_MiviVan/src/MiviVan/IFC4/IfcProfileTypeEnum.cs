/*
 * Two profile kinds, CURVE at 0 and AREA at 1; the default value is CURVE.
 */
namespace MiviVan.IFC4 // IfcProfileTypeEnum
{

    public enum IfcProfileTypeEnum
    {
        CURVE,
        AREA,
    }
}
