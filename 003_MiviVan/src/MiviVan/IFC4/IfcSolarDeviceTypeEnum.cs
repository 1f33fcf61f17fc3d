/*
 * Named solar devices: SOLARCOLLECTOR at 0 and SOLARPANEL at 1, followed by USERDEFINED and
 * NOTDEFINED.
 */
namespace MiviVan.IFC4 // IfcSolarDeviceTypeEnum
{

    public enum IfcSolarDeviceTypeEnum
    {
        SOLARCOLLECTOR,
        SOLARPANEL,
        USERDEFINED,
        NOTDEFINED,
    }
}
