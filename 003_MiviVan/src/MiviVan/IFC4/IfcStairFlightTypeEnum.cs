/*
 * Named stair flight shapes numbered 0 to 6, with USERDEFINED at 5 and NOTDEFINED at 6.
 */
namespace MiviVan.IFC4 // IfcStairFlightTypeEnum
{

    public enum IfcStairFlightTypeEnum
    {
        STRAIGHT,
        WINDER,
        SPIRAL,
        CURVED,
        FREEFORM,
        USERDEFINED,
        NOTDEFINED,
    }
}
