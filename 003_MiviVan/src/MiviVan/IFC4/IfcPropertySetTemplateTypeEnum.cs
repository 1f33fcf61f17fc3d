/*
 * Template kinds numbered 0 to 7: four PSET_ members at 0 to 3, three QTO_ members at 4 to 6, and
 * NOTDEFINED at 7, with no USERDEFINED member.
 */
namespace MiviVan.IFC4 // IfcPropertySetTemplateTypeEnum
{

    public enum IfcPropertySetTemplateTypeEnum
    {
        PSET_TYPEDRIVENONLY,
        PSET_TYPEDRIVENOVERRIDE,
        PSET_OCCURRENCEDRIVEN,
        PSET_PERFORMANCEDRIVEN,
        QTO_TYPEDRIVENONLY,
        QTO_TYPEDRIVENOVERRIDE,
        QTO_OCCURRENCEDRIVEN,
        NOTDEFINED,
    }
}
