/*
 * Three representation choices numbered 0 to 2, with CURVE3D as the default value.
 */
namespace MiviVan.IFC4 // IfcPreferredSurfaceCurveRepresentation
{

    public enum IfcPreferredSurfaceCurveRepresentation
    {
        CURVE3D,
        PCURVE_S1,
        PCURVE_S2,
    }
}
