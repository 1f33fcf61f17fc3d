/*
 * Three duration choices, ELAPSEDTIME 0, WORKTIME 1 and NOTDEFINED 2; the default value is
 * ELAPSEDTIME.
 */
namespace MiviVan.IFC4 // IfcTaskDurationEnum
{

    public enum IfcTaskDurationEnum
    {
        ELAPSEDTIME,
        WORKTIME,
        NOTDEFINED,
    }
}
