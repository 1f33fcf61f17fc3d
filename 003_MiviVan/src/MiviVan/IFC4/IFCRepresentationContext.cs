/*
 * Abstract base for representation contexts. It reads the optional identifier and type from
 * attributes 0 and 1, with "" passed as the default, and archives both strings in that order. The
 * derived contexts shown read from index 2 onward.
 */
using Apex;

namespace MiviVan.IFC4
{
    public abstract class IfcRepresentationContext : IfcEntity
    {
        private string contextIdentifier;
        private string contextType;

        [ApexResource(310)]
        public string ContextIdentifier { get { return contextIdentifier; } }
        [ApexResource(311)]
        public string ContextType { get { return contextType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            contextIdentifier = GetOptionalValue(0, "");
            contextType = GetOptionalValue(1, "");
        }
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref contextIdentifier);
            ar.Serialize(ref contextType);
        }
    }
}
