namespace MiviVan.IFC4
{
    /// <summary>
    /// Common base for geometric items; it adds no attributes of its own.
    /// </summary>
    public abstract class IfcGeometricRepresentationItem : IfcRepresentationItem
    {
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
        }
    }
}
