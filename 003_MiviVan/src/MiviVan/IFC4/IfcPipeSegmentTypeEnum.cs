/*
 * Named pipe segment kinds numbered 0 to 6, with USERDEFINED at 5 and NOTDEFINED at 6.
 */
namespace MiviVan.IFC4 // IfcPipeSegmentTypeEnum
{

    public enum IfcPipeSegmentTypeEnum
    {
        CULVERT,
        FLEXIBLESEGMENT,
        RIGIDSEGMENT,
        GUTTER,
        SPOOL,
        USERDEFINED,
        NOTDEFINED,
    }
}
