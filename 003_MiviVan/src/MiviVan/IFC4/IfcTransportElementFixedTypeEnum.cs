/*
 * Named fixed transport kinds. The first seven match IfcTransportElementTypeEnum by name and
 * number, and HAULINGEAR adds the value 7.
 */
namespace MiviVan.IFC4 // IfcTransportElementFixedTypeEnum
{

    public enum IfcTransportElementFixedTypeEnum
    {
        ELEVATOR,
        ESCALATOR,
        MOVINGWALKWAY,
        CRANEWAY,
        LIFTINGGEAR,
        USERDEFINED,
        NOTDEFINED,
        HAULINGEAR,
    }
}
