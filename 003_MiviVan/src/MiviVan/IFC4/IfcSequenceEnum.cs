/*
 * Named sequence kinds START_START through FINISH_FINISH at 0 to 3, followed by USERDEFINED and
 * NOTDEFINED.
 */
namespace MiviVan.IFC4 // IfcSequenceEnum
{

    public enum IfcSequenceEnum
    {
        START_START,
        START_FINISH,
        FINISH_START,
        FINISH_FINISH,
        USERDEFINED,
        NOTDEFINED,
    }
}
