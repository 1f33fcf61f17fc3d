/*
 * Abstract base for geometric representation items; its Render only defers to the base item.
 */
namespace MiviVan.IFC2x3
{
    using Apex;

    [ApexResource(ClassID.IfcGeometricRepresentationItem)]
    public abstract class IfcGeometricRepresentationItem : IfcRepresentationItem
    {
        protected override void Render(RenderContext context)
        {
            base.Render(context);
        }
    }
}
