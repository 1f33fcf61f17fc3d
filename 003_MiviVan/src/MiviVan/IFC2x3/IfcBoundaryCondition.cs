/*
 * Abstract base that reads an optional name from attribute position 0 into the inherited Name. Its
 * Serialize adds nothing beyond the base, and the Name override only attaches a resource
 * attribute.
 */
namespace MiviVan.IFC2x3
{
    public abstract class IfcBoundaryCondition : IfcEntity
    {
        [Apex.ApexResource(300)]
        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            Name = GetOptionalValue(0);
        }

        public override void Serialize(Apex.Archive ar)
        {
            base.Serialize(ar);
        }
    }
}
