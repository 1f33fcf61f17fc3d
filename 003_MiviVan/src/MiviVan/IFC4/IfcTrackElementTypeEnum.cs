/*
 * Named track element kinds numbered 0 to 9 in declaration order, with USERDEFINED at 8 and
 * NOTDEFINED at 9.
 */
namespace MiviVan.IFC4 // IfcTrackElementTypeEnum
{

    public enum IfcTrackElementTypeEnum
    {
        TRACKENDOFALIGNMENT,
        BLOCKINGDEVICE,
        VEHICLESTOP,
        SLEEPER,
        HALF_SET_OF_BLADES,
        SPEEDREGULATOR,
        DERAILER,
        FROG,
        USERDEFINED,
        NOTDEFINED,
    }
}
