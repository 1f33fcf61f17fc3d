/*
 * Abstract IFC4 layer that adds the property-set-definition interface but no attributes, passing
 * assignment up with compression off.
 */
using Apex;
using ClassID = Apex.ClassID;

// ReSharper disable once CheckNamespace
namespace MiviVan.IFC4
{
    // ENTITY IfcPropertySetDefinition
    public abstract class IfcPropertySetDefinition
        :
        IfcPropertyDefinition,
        IIfcPropertySetDefinition
    {
        // ATTRIBUTES
        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            base.AssignAttributes( parent, context, false );
        }
    }
}
