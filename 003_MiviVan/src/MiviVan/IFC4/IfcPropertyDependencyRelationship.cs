/*
 * Maps the IFC4 property dependency relationship. The depending property and the dependant
 * property are the first and second IfcProperty children. Only the optional expression text is
 * copied into a field and serialized.
 */
using Apex;
using ClassID = Apex.ClassID;

// ReSharper disable once CheckNamespace
namespace MiviVan.IFC4
{
    // ENTITY IfcPropertyDependencyRelationship
    [ApexResource( ClassID.IfcPropertyDependencyRelationship4 )]
    public class IfcPropertyDependencyRelationship
        :
        IfcResourceLevelRelationship
    {
        public const string TypeName = "IFCPROPERTYDEPENDENCYRELATIONSHIP";

        private string expression; // (ptCString)

        // ATTRIBUTES

        [ApexResource( 320 )]
        public IfcProperty DependingProperty // DependingProperty : IfcProperty
        {
            get
            {
                // The roles come only from child order, so swapping the first two IfcProperty
                // children swaps the two properties.
                return GetChild <IfcProperty>( 0 );
            }
        }

        [ApexResource( 321 )]
        public IfcProperty DependantProperty // DependantProperty : IfcProperty
        {
            get
            {
                // The second IfcProperty child.
                return GetChild <IfcProperty>( 1 );
            }
        }

        [ApexResource( 322 )]
        public string Expression // Expression : OPTIONAL IfcText
        {
            get
            {
                return expression;
            }
        }

        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            // The base skips compression so that it can run once, after slot 4.
            base.AssignAttributes( parent, context, false );

            // An absent slot 4 yields "".
            expression = GetOptionalValue( 4, "" );

            if( compress ) {
                CompressSubNodes();
            }
        }

        public override void Serialize( Archive ar )
        {
            base.Serialize( ar );

            // Written last, after the base data.
            ar.Serialize( ref expression );
        }
    }
}
