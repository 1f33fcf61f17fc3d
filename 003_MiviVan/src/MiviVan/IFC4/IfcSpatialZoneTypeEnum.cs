/*
 * Named zone kinds. RESERVATION and INTERFERENCE follow USERDEFINED (8) and NOTDEFINED (9), so
 * they take 10 and 11.
 */
namespace MiviVan.IFC4 // IfcSpatialZoneTypeEnum
{

    public enum IfcSpatialZoneTypeEnum
    {
        CONSTRUCTION,
        FIRESAFETY,
        LIGHTING,
        OCCUPANCY,
        SECURITY,
        THERMAL,
        TRANSPORT,
        VENTILATION,
        USERDEFINED,
        NOTDEFINED,
        RESERVATION,
        INTERFERENCE,
    }
}
