/*
 * Maps the IFC4 structural load configuration. The load values are child nodes gathered by type.
 * The optional list of locations is copied from slot 2 into a double array, and Serialize writes
 * only that array after the base data.
 */
using Apex;
using ClassID = Apex.ClassID;

// ReSharper disable once CheckNamespace
namespace MiviVan.IFC4
{
    // ENTITY IfcStructuralLoadConfiguration
    [ApexResource( ClassID.IfcStructuralLoadConfiguration4 )]
    public class IfcStructuralLoadConfiguration
        :
        IfcStructuralLoad
    {
        public const string TypeName = "IFCSTRUCTURALLOADCONFIGURATION";

        private double [] locations; // : OPTIONAL LIST OF IfcLengthMeasure;

        // ATTRIBUTES

        [ApexResource( 310 )]
        public IfcStructuralLoadOrResult [] Values // Values : LIST[1:?] OF IfcStructuralLoadOrResult;
        {
            get
            {
                // Comes from the child nodes rather than a field, which is why Serialize leaves it
                // out.
                return GetChilds <IfcStructuralLoadOrResult>();
            }
        }

        [ApexResource( 311 )]
        public double [] Locations // Locations : OPTIONAL LIST[1:?] OF IfcLengthMeasure;
        {
            get
            {
                return locations;
            }
        }

        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            base.AssignAttributes( parent, context, false );

            // Slot 2 holds a list, so it is read with the list reader rather than a single-value
            // call.
            locations = GetOptionalDoubleList( 2 );

            if( compress ) {
                CompressSubNodes();
            }
        }

        public override void Serialize( Archive ar )
        {
            base.Serialize( ar );

            // Uses the array form of the archive call because locations is a list of doubles, not
            // one nullable value.
            ar.SerializeUpgradedFloatArray( ref locations );
        }
    }
}
