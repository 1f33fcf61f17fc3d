/*
 * Ways to specify a circle or arc; values start at 1.
 */
namespace Apex
{
    public enum CircleInputs
    {
        CentrePointAndRadius = 1,
        TwoEdgePointsAndRadius,
        ThreeEdgePoints,
        OneEdgePointAndCentre,
        ThreeEdgePointsArc,
    }
}
