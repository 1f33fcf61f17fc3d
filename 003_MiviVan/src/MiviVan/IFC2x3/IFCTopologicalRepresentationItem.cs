/*
 * Abstract base for topological items; Render only defers to the base item.
 */
namespace MiviVan.IFC2x3
{
    using Apex;

    public abstract class IfcTopologicalRepresentationItem : IfcRepresentationItem
    {
        protected override void Render(RenderContext context)
        {
            base.Render(context);
        }
    }
}
