/*
 * Six curve kinds numbered 0 to 5, with no USERDEFINED or NOTDEFINED member.
 */
namespace MiviVan.IFC4 // IfcTransitionCurveType
{

    public enum IfcTransitionCurveType
    {
        BIQUADRATICPARABOLA,
        BLOSSCURVE,
        CLOTHOIDCURVE,
        COSINECURVE,
        CUBICPARABOLA,
        SINECURVE,
    }
}
