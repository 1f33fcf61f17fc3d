/*
 * Abstract IFC4 base for property definitions. It adds no attributes and passes assignment up with
 * compression off. It files every subclass under the Properties bucket unless a subclass overrides
 * that.
 */
using Apex;
using ClassID = Apex.ClassID;

// ReSharper disable once CheckNamespace
using MiviVan;

namespace MiviVan.IFC4
{
    // ENTITY IfcPropertyDefinition
    public abstract class IfcPropertyDefinition
        :
        IfcRoot,
        IIfcPropertyDefinition
    {
        // ATTRIBUTES
        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            base.AssignAttributes( parent, context, false );
        }

        // Overrides: IfcPropertyDefinition        
        internal override Bucket Bucket {
            get {
                return Bucket.Properties;
            }
        }

    }
}
