/*
 * Base for representation contexts, placed under a project. AssignAttributes reads the identifier
 * and type from attributes 0 and 1, defaulting to empty strings. Serialize stores both after the
 * base fields in that order, and ToString appends them.
 */
using System;

namespace MiviVan.IFC2x3
{
    using Apex;

    public abstract class IfcRepresentationContext : IfcEntity
    {
        public override Type[] ParentTypes
        {
            get { return new Type[] { typeof(IfcProject) }; }
        }

        string contextIdentifier;
        string contextType;

        [ApexResource(301)]
        public string ContextIdentifier
        {
            get { return contextIdentifier; }
        }

        [ApexResource(302)]
        public string ContextType
        {
            get { return contextType; }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            contextIdentifier = GetOptionalValue(this, 0, "");
            contextType = GetOptionalValue(this, 1, "");
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // Loading must read these in the same order they were stored: identifier first, then
            // type.
            ar.Serialize(ref contextIdentifier);
            ar.Serialize(ref contextType);
        }

        public override string ToString()
        {
            return base.ToString() + "=" + ToString(contextIdentifier, contextType);
        }
    }
}
