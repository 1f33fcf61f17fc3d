/*
 * Named tank kinds numbered 0 to 9. OILRETENTIONTRAY comes after USERDEFINED (7) and NOTDEFINED
 * (8), so it takes 9.
 */
namespace MiviVan.IFC4 // IfcTankTypeEnum
{

    public enum IfcTankTypeEnum
    {
        BASIN,
        BREAKPRESSURE,
        EXPANSION,
        FEEDANDEXPANSION,
        PRESSUREVESSEL,
        STORAGE,
        VESSEL,
        USERDEFINED,
        NOTDEFINED,
        OILRETENTIONTRAY,
    }
}
