/*
 * Abstract representation subtype that adds no members or behaviour.
 */
namespace MiviVan.IFC2x3
{
    public abstract class IfcStyleModel : IfcRepresentation
    {
    }
}
