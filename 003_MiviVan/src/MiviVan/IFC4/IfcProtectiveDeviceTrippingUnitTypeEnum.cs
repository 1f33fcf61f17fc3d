/*
 * Named tripping unit kinds numbered 0 to 5, with USERDEFINED at 4 and NOTDEFINED at 5.
 */
namespace MiviVan.IFC4 // IfcProtectiveDeviceTrippingUnitTypeEnum
{

    public enum IfcProtectiveDeviceTrippingUnitTypeEnum
    {
        ELECTRONIC,
        ELECTROMAGNETIC,
        RESIDUALCURRENT,
        THERMAL,
        USERDEFINED,
        NOTDEFINED,
    }
}
