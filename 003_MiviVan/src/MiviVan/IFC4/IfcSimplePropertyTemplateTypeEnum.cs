/*
 * Template kinds numbered 0 to 11: six P_ members at 0 to 5, then six Q_ members at 6 to 11, with
 * no NOTDEFINED member.
 */
namespace MiviVan.IFC4 // IfcSimplePropertyTemplateTypeEnum
{

    public enum IfcSimplePropertyTemplateTypeEnum
    {
        P_SINGLEVALUE,
        P_ENUMERATEDVALUE,
        P_BOUNDEDVALUE,
        P_LISTVALUE,
        P_TABLEVALUE,
        P_REFERENCEVALUE,
        Q_LENGTH,
        Q_AREA,
        Q_VOLUME,
        Q_COUNT,
        Q_WEIGHT,
        Q_TIME,
    }
}
