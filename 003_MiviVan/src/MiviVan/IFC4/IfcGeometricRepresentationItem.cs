namespace MiviVan.IFC4
{
    /// <summary>
    /// Common base for geometric items; it adds no attributes of its own.
    /// </summary>
    public abstract class IfcGeometricRepresentationItem : IfcRepresentationItem
    {
        /// <summary>A whole turn in radians, for the curves and surfaces that sweep an angle.</summary>
        protected const double PI2 = 2 * System.Math.PI;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
        }
    }
}
