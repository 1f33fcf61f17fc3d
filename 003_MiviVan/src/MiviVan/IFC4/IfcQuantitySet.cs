/*
 * Abstract IFC4 layer for quantity sets that has no attributes and forwards assignment with
 * compression off.
 */
using Apex;
using ClassID = Apex.ClassID;

// ReSharper disable once CheckNamespace
namespace MiviVan.IFC4
{
    // ENTITY IfcQuantitySet
    public abstract class IfcQuantitySet
        :
        IfcPropertySetDefinition
    {
        // ATTRIBUTES

        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            base.AssignAttributes( parent, context, false );
        }
    }
}
