/*
 * Maps the IFC4 property set. Its one attribute, the list of properties, lives as child nodes that
 * are gathered by type, so Serialize adds nothing of its own.
 */
using Apex;
using ClassID = Apex.ClassID;

// ReSharper disable once CheckNamespace
namespace MiviVan.IFC4
{
    // ENTITY IfcPropertySet
    [ApexResource( ClassID.IfcPropertySet4 )]
    public class IfcPropertySet
        :
        IfcPropertySetDefinition
    {
        public const string TypeName = "IFCPROPERTYSET";

        // ATTRIBUTES

        [ApexResource( 320 )]
        public IfcProperty [] HasProperties // HasProperties : SET[1:?] OF IfcProperty
        {
            get
            {
                // Built from the IfcProperty children rather than a stored field.
                return GetChilds <IfcProperty>();
            }
        }

        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            // The base does not compress here; this class compresses once, after assignment.
            base.AssignAttributes( parent, context, false );

            if( compress ) {
                CompressSubNodes();
            }
        }

        public override void Serialize( Archive ar )
        {
            base.Serialize( ar );
        }
    }
}
