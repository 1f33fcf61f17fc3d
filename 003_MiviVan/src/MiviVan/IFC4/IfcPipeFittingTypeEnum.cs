/*
 * Named pipe fitting kinds numbered 0 to 8 in declaration order, ending with USERDEFINED and
 * NOTDEFINED.
 */
namespace MiviVan.IFC4 // IfcPipeFittingTypeEnum
{

    public enum IfcPipeFittingTypeEnum
    {
        BEND,
        CONNECTOR,
        ENTRY,
        EXIT,
        JUNCTION,
        OBSTRUCTION,
        TRANSITION,
        USERDEFINED,
        NOTDEFINED,
    }
}
