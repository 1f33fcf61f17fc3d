/*
 * Named stair layouts, numbered from 0 in declaration order. The fourteen named layouts take 0 to
 * 13, USERDEFINED is 14 and NOTDEFINED 15, and LADDER, listed after them, is 16.
 */
namespace MiviVan.IFC4 // IfcStairTypeEnum
{

    public enum IfcStairTypeEnum
    {
        STRAIGHT_RUN_STAIR,
        TWO_STRAIGHT_RUN_STAIR,
        QUARTER_WINDING_STAIR,
        QUARTER_TURN_STAIR,
        HALF_WINDING_STAIR,
        HALF_TURN_STAIR,
        TWO_QUARTER_WINDING_STAIR,
        TWO_QUARTER_TURN_STAIR,
        THREE_QUARTER_WINDING_STAIR,
        THREE_QUARTER_TURN_STAIR,
        SPIRAL_STAIR,
        DOUBLE_RETURN_STAIR,
        CURVED_RUN_STAIR,
        TWO_CURVED_RUN_STAIR,
        USERDEFINED,
        NOTDEFINED,
        LADDER,
    }
}
