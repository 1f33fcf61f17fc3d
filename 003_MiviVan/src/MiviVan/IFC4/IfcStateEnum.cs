/*
 * Five access states numbered 0 to 4, with READWRITE as the default and no NOTDEFINED member.
 */
namespace MiviVan.IFC4 // IfcStateEnum
{

    public enum IfcStateEnum
    {
        READWRITE,
        READONLY,
        LOCKED,
        READWRITELOCKED,
        READONLYLOCKED,
    }
}
