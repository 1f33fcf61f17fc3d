/*
 * Named ramp flight shapes: STRAIGHT 0 and SPIRAL 1, followed by USERDEFINED and NOTDEFINED.
 */
namespace MiviVan.IFC4 // IfcRampFlightTypeEnum
{

    public enum IfcRampFlightTypeEnum
    {
        STRAIGHT,
        SPIRAL,
        USERDEFINED,
        NOTDEFINED,
    }
}
