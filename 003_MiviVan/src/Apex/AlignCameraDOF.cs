/*
 * Enumerates the camera alignment degrees of freedom: yaw, clock, grips, plane motions and
 * variable-speed modes.
 */
namespace Apex
{
    public enum AlignCameraDOF
    {
        None,
        Yaw,
        Clock,
        ElevationGrip,
        FloorPlaneGrip,
        PlanePush,
        PlaneTurn,
        PlaneSlant,
        CameraPlane,
        ElevationVariableSpeed,
        FloorPlaneVariableSpeed,
    }
}
