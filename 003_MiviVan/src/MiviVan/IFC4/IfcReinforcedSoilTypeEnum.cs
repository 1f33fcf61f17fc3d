/*
 * Named soil reinforcement kinds numbered 0 to 7, with USERDEFINED at 6 and NOTDEFINED at 7.
 */
namespace MiviVan.IFC4 // IfcReinforcedSoilTypeEnum
{

    public enum IfcReinforcedSoilTypeEnum
    {
        SURCHARGEPRELOADED,
        VERTICALLYDRAINED,
        DYNAMICALLYCOMPACTED,
        REPLACED,
        ROLLERCOMPACTED,
        GROUTED,
        USERDEFINED,
        NOTDEFINED,
    }
}
