/*
 * Named covering operations: GRILL 0, LOUVER 1 and SCREEN 2, followed by USERDEFINED and
 * NOTDEFINED.
 */
namespace MiviVan.IFC4 // IfcPermeableCoveringOperationEnum
{

    public enum IfcPermeableCoveringOperationEnum
    {
        GRILL,
        LOUVER,
        SCREEN,
        USERDEFINED,
        NOTDEFINED,
    }
}
