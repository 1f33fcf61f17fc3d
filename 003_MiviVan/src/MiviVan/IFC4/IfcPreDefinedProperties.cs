/*
 * Abstract base that adds nothing of its own; attribute assignment only forwards to the parent
 * with compression off.
 */
using System;
using Apex;

namespace MiviVan.IFC4
{
    [Serializable]
    public abstract class IfcPreDefinedProperties : IfcPropertyAbstraction
    {
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
        }
    }
}
