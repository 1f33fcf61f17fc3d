/*
 * Named surface activity kinds numbered 0 to 5. CONST is 0 here, as in
 * IfcStructuralCurveActivityTypeEnum, but DISCRETE is 2 here and 6 there.
 */
namespace MiviVan.IFC4 // IfcStructuralSurfaceActivityTypeEnum
{

    public enum IfcStructuralSurfaceActivityTypeEnum
    {
        CONST,
        BILINEAR,
        DISCRETE,
        ISOCONTOUR,
        USERDEFINED,
        NOTDEFINED,
    }
}
