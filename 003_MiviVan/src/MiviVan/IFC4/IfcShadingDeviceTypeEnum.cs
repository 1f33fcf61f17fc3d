/*
 * Named shading devices JALOUSIE, SHUTTER and AWNING at 0 to 2, followed by USERDEFINED and
 * NOTDEFINED.
 */
namespace MiviVan.IFC4 // IfcShadingDeviceTypeEnum
{

    public enum IfcShadingDeviceTypeEnum
    {
        JALOUSIE,
        SHUTTER,
        AWNING,
        USERDEFINED,
        NOTDEFINED,
    }
}
