/*
 * Abstract IFC4 layer for static loads that adds no attributes and passes assignment up with
 * compression off.
 */
using Apex;
using ClassID = Apex.ClassID;

// ReSharper disable once CheckNamespace
namespace MiviVan.IFC4
{
    // ENTITY IfcStructuralLoadStatic
    public abstract class IfcStructuralLoadStatic
        :
        IfcStructuralLoadOrResult
    {
        // ATTRIBUTES

        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            base.AssignAttributes( parent, context, false );
        }
    }
}
