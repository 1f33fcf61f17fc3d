/*
 * Named transport kinds numbered 0 to 6, matching the first seven members of
 * IfcTransportElementFixedTypeEnum.
 */
namespace MiviVan.IFC4 // IfcTransportElementTypeEnum
{

    public enum IfcTransportElementTypeEnum
    {
        ELEVATOR,
        ESCALATOR,
        MOVINGWALKWAY,
        CRANEWAY,
        LIFTINGGEAR,
        USERDEFINED,
        NOTDEFINED,
    }
}
