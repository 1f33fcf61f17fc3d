/*
 * Named transformer kinds. CHOPPER and COMBINED follow NOTDEFINED (6), so they take 7 and 8.
 */
namespace MiviVan.IFC4 // IfcTransformerTypeEnum
{

    public enum IfcTransformerTypeEnum
    {
        CURRENT,
        FREQUENCY,
        INVERTER,
        RECTIFIER,
        VOLTAGE,
        USERDEFINED,
        NOTDEFINED,
        CHOPPER,
        COMBINED,
    }
}
