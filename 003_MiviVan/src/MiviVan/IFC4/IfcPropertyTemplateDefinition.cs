/*
 * Abstract IFC4 layer between property definitions and templates that holds no attributes and
 * forwards assignment with compression off.
 */
using Apex;
using ClassID = Apex.ClassID;

// ReSharper disable once CheckNamespace
namespace MiviVan.IFC4
{
    // ENTITY IfcPropertyTemplateDefinition
    public abstract class IfcPropertyTemplateDefinition
        :
        IfcPropertyDefinition
    {
        // ATTRIBUTES
        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            base.AssignAttributes( parent, context, false );
        }
    }
}
