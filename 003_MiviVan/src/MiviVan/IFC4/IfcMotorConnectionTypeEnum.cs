/*
 * Named ways a motor connects, numbered 0 to 4 in declaration order.
 */
namespace MiviVan.IFC4 // IfcMotorConnectionTypeEnum
{

    public enum IfcMotorConnectionTypeEnum
    {
        BELTDRIVE,
        COUPLING,
        DIRECTDRIVE,
        USERDEFINED,
        NOTDEFINED,
    }
}
