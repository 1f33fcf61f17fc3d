/*
 * Abstract element type with no members of its own.
 */
namespace MiviVan.IFC2x3
{
    public abstract class IfcSpatialStructureElementType : IfcElementType
    {
    }
}
