/*
 * Named heater kinds: CONVECTOR at 0 and RADIATOR at 1, followed by USERDEFINED and NOTDEFINED.
 */
namespace MiviVan.IFC4 // IfcSpaceHeaterTypeEnum
{

    public enum IfcSpaceHeaterTypeEnum
    {
        CONVECTOR,
        RADIATOR,
        USERDEFINED,
        NOTDEFINED,
    }
}
