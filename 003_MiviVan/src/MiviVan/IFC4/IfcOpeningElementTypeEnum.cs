/*
 * Named opening element kinds: OPENING is 0 and RECESS 1, followed by USERDEFINED and NOTDEFINED.
 */
namespace MiviVan.IFC4 // IfcOpeningElementTypeEnum
{

    public enum IfcOpeningElementTypeEnum
    {
        OPENING,
        RECESS,
        USERDEFINED,
        NOTDEFINED,
    }
}
