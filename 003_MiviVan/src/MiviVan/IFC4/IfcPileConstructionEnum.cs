/*
 * Named pile construction methods numbered 0 to 5, with USERDEFINED at 4 and NOTDEFINED at 5.
 */
namespace MiviVan.IFC4 // IfcPileConstructionEnum
{

    public enum IfcPileConstructionEnum
    {
        CAST_IN_PLACE,
        COMPOSITE,
        PRECAST_CONCRETE,
        PREFAB_STEEL,
        USERDEFINED,
        NOTDEFINED,
    }
}
