/*
 * Named pile kinds numbered 0 to 7, with USERDEFINED at 6 and NOTDEFINED at 7.
 */
namespace MiviVan.IFC4 // IfcPileTypeEnum
{

    public enum IfcPileTypeEnum
    {
        BORED,
        DRIVEN,
        JETGROUTING,
        COHESION,
        FRICTION,
        SUPPORT,
        USERDEFINED,
        NOTDEFINED,
    }
}
