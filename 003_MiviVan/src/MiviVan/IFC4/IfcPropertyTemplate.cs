/*
 * Abstract IFC4 layer for property templates that holds no attributes and only forwards assignment
 * to its base with compression off.
 */
using Apex;
using ClassID = Apex.ClassID;

// ReSharper disable once CheckNamespace
namespace MiviVan.IFC4
{
    // ENTITY IfcPropertyTemplate
    public abstract class IfcPropertyTemplate
        :
        IfcPropertyTemplateDefinition
    {
        // ATTRIBUTES
        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            base.AssignAttributes( parent, context, false );
        }
    }
}
