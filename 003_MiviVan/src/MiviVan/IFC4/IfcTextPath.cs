/*
 * Four text directions, LEFT 0, RIGHT 1, UP 2 and DOWN 3; the default value is LEFT.
 */
namespace MiviVan.IFC4 // IfcTextPath
{

    public enum IfcTextPath
    {
        LEFT,
        RIGHT,
        UP,
        DOWN,
    }
}
