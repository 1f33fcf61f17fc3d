/*
 * Named road part kinds numbered 0 to 25 in declaration order, with USERDEFINED at 24 and
 * NOTDEFINED at 25. Inserting a member before them would shift both, and every later value, by
 * one.
 */
namespace MiviVan.IFC4 // IfcRoadPartTypeEnum
{

    public enum IfcRoadPartTypeEnum
    {
        ROADSIDEPART,
        BUS_STOP,
        HARDSHOULDER,
        INTERSECTION,
        PASSINGBAY,
        ROADWAYPLATEAU,
        ROADSIDE,
        REFUGEISLAND,
        TOLLPLAZA,
        CENTRALRESERVE,
        SIDEWALK,
        PARKINGBAY,
        RAILWAYCROSSING,
        PEDESTRIAN_CROSSING,
        SOFTSHOULDER,
        BICYCLECROSSING,
        CENTRALISLAND,
        SHOULDER,
        TRAFFICLANE,
        ROADSEGMENT,
        ROUNDABOUT,
        LAYBY,
        CARRIAGEWAY,
        TRAFFICISLAND,
        USERDEFINED,
        NOTDEFINED,
    }
}
