/*
 * Adds an optional distortion value to the single displacement load. It is read from slot 7, right
 * after the base's six displacement slots, and appended after those six values in the archive.
 */
using Apex;
using ClassID = Apex.ClassID;

// ReSharper disable once CheckNamespace
namespace MiviVan.IFC4
{
    // ENTITY IfcStructuralLoadSingleDisplacementDistortion
    [ApexResource( ClassID.IfcStructuralLoadSingleDisplacementDistortion4 )]
    public class IfcStructuralLoadSingleDisplacementDistortion
        :
        IfcStructuralLoadSingleDisplacement
    {
        public const string TypeName = "IFCSTRUCTURALLOADSINGLEDISPLACEMENTDISTORTION";

        private double? distortion; // : OPTIONAL IfcCurvatureMeasure;

        // ATTRIBUTES

        [ApexResource( 320 )]
        public double? Distortion // Distortion : OPTIONAL IfcCurvatureMeasure
        {
            get
            {
                return distortion;
            }
        }

        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            // The base reads slots 1 to 6 with compression off, so CompressSubNodes below runs
            // once for the whole object.
            base.AssignAttributes( parent, context, false );

            // Null when slot 7 is absent.
            distortion = GetOptionalDouble( 7 );

            if( compress ) {
                CompressSubNodes();
            }
        }

        public override void Serialize( Archive ar )
        {
            base.Serialize( ar );

            // Comes last, after the base's six values.
            ar.SerializeExFloat( ref distortion );
        }
    }
}
