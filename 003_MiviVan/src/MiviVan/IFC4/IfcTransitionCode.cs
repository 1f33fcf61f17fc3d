/*
 * Four continuity codes numbered 0 to 3, with DISCONTINUOUS as the default value.
 */
namespace MiviVan.IFC4 // IfcTransitionCode
{

    public enum IfcTransitionCode
    {
        DISCONTINUOUS,
        CONTINUOUS,
        CONTSAMEGRADIENT,
        CONTSAMEGRADIENTSAMECURVATURE,
    }
}
