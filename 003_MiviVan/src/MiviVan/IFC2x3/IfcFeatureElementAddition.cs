/*
 * Abstract feature-element subtype with no members or behaviour of its own.
 */
namespace MiviVan.IFC2x3
{
    public abstract class IfcFeatureElementAddition : IfcFeatureElement
    {
    }
}
