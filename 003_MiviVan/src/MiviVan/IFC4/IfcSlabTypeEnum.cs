/*
 * Named slab kinds. After USERDEFINED (4) and NOTDEFINED (5) come APPROACH_SLAB at 6 through
 * TRACKSLAB at 10.
 */
namespace MiviVan.IFC4 // IfcSlabTypeEnum
{

    public enum IfcSlabTypeEnum
    {
        FLOOR,
        ROOF,
        LANDING,
        BASESLAB,
        USERDEFINED,
        NOTDEFINED,
        APPROACH_SLAB,
        PAVING,
        WEARING,
        SIDEWALK,
        TRACKSLAB,
    }
}
