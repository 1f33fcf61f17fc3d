/*
 * A single-member enum whose one value, NULL, is 0 and so is also its default.
 */
namespace MiviVan.IFC4 // IfcNullStyle
{

    public enum IfcNullStyle
    {
        NULL,
    }
}
