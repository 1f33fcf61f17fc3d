/*
 * Named signal kinds VISUAL, AUDIO and MIXED at 0 to 2, followed by USERDEFINED and NOTDEFINED.
 */
namespace MiviVan.IFC4 // IfcSignalTypeEnum
{

    public enum IfcSignalTypeEnum
    {
        VISUAL,
        AUDIO,
        MIXED,
        USERDEFINED,
        NOTDEFINED,
    }
}
