/*
 * Named mooring device kinds, numbered 0 to 6 in declaration order, with USERDEFINED at 5 and
 * NOTDEFINED at 6.
 */
namespace MiviVan.IFC4 // IfcMooringDeviceTypeEnum
{

    public enum IfcMooringDeviceTypeEnum
    {
        LINETENSIONER,
        MAGNETICDEVICE,
        MOORINGHOOKS,
        VACUUMDEVICE,
        BOLLARD,
        USERDEFINED,
        NOTDEFINED,
    }
}
