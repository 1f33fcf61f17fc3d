/*
 * Abstract point base that makes every point report its Dim, which IfcGeometricSet reads to decide
 * whether to mesh a set.
 */
namespace MiviVan.IFC4
{
    public abstract class IfcPoint : IfcGeometricRepresentationItem
    {
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
        }

        public abstract int Dim { get; }
    }
}
