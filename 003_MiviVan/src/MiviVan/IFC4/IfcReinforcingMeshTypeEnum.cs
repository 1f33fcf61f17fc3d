/*
 * Holds only USERDEFINED at 0 and NOTDEFINED at 1, so the default value is USERDEFINED.
 */
namespace MiviVan.IFC4 // IfcReinforcingMeshTypeEnum
{

    public enum IfcReinforcingMeshTypeEnum
    {
        USERDEFINED,
        NOTDEFINED,
    }
}
