/*
 * Abstract styled-item subtype that adds no members or behaviour of its own.
 */
namespace MiviVan.IFC2x3
{
    public abstract class IfcAnnotationOccurrence : IfcStyledItem
    {
    }
}
