/*
 * Named outlet kinds numbered 0 to 6; the five specific kinds come before USERDEFINED and
 * NOTDEFINED.
 */
namespace MiviVan.IFC4 // IfcOutletTypeEnum
{

    public enum IfcOutletTypeEnum
    {
        AUDIOVISUALOUTLET,
        COMMUNICATIONSOUTLET,
        POWEROUTLET,
        DATAOUTLET,
        TELEPHONEOUTLET,
        USERDEFINED,
        NOTDEFINED,
    }
}
