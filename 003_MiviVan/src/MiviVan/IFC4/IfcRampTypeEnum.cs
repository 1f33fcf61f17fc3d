/*
 * Named ramp layouts numbered 0 to 7, with USERDEFINED at 6 and NOTDEFINED at 7.
 */
namespace MiviVan.IFC4 // IfcRampTypeEnum
{

    public enum IfcRampTypeEnum
    {
        STRAIGHT_RUN_RAMP,
        TWO_STRAIGHT_RUN_RAMP,
        QUARTER_TURN_RAMP,
        TWO_QUARTER_TURN_RAMP,
        HALF_TURN_RAMP,
        SPIRAL_RAMP,
        USERDEFINED,
        NOTDEFINED,
    }
}
