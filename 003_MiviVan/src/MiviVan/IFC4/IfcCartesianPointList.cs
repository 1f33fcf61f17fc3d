/*
 * Abstract point-list base whose Dim reads 0 unless a subclass overrides it.
 */
namespace MiviVan.IFC4
{
    public abstract class IfcCartesianPointList : IfcGeometricRepresentationItem
    {
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
        }

        public virtual int Dim { get; }
    }
}
