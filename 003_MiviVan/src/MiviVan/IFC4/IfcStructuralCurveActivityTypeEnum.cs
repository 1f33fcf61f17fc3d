/*
 * Named curve activity kinds numbered 0 to 8, with USERDEFINED at 7 and NOTDEFINED at 8.
 */
namespace MiviVan.IFC4 // IfcStructuralCurveActivityTypeEnum
{

    public enum IfcStructuralCurveActivityTypeEnum
    {
        CONST,
        LINEAR,
        POLYGONAL,
        EQUIDISTANT,
        SINUS,
        PARABOLA,
        DISCRETE,
        USERDEFINED,
        NOTDEFINED,
    }
}
