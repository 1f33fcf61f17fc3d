/*
 * Maps the IFC4 surface reinforcement area result: two optional lists of lengths and an optional
 * shear area, read from slots 1 to 3. The fields are declared in a different order from the slots.
 * AssignAttributes and Serialize both follow slot order: list 1, list 2, then shear.
 */
using Apex;
using ClassID = Apex.ClassID;

// ReSharper disable once CheckNamespace
namespace MiviVan.IFC4
{
    // ENTITY IfcSurfaceReinforcementArea
    [ApexResource( ClassID.IfcSurfaceReinforcementArea4 )]
    public class IfcSurfaceReinforcementArea
        :
        IfcStructuralLoadOrResult
    {
        public const string TypeName = "IFCSURFACEREINFORCEMENTAREA";

        /// <summary>
        /// Declared first, but it fills slot 3 and is archived last.
        /// </summary>
        private double? shearReinforcement; // OPTIONAL IfcAreaMeasure;
        /// <summary>
        /// The two lists fill slots 1 and 2 and are read with the list reader.
        /// </summary>
        private double [] surfaceReinforcement1; // : OPTIONAL LIST OF IfcPositiveLengthMeasure;
        private double [] surfaceReinforcement2; // : OPTIONAL LIST OF IfcPositiveLengthMeasure;

        // ATTRIBUTES

        [ApexResource( 310 )]
        public double [] SurfaceReinforcement1 // SurfaceReinforcement1 : OPTIONAL LIST[1:3] OF IfcPositiveLengthMeasure
        {
            get
            {
                return surfaceReinforcement1;
            }
        }

        [ApexResource( 311 )]
        public double [] SurfaceReinforcement2 // SurfaceReinforcement2 : OPTIONAL LIST[1:3] OF IfcPositiveLengthMeasure;
        {
            get
            {
                return surfaceReinforcement2;
            }
        }

        [ApexResource( 312 )]
        public double? ShearReinforcement // ShearReinforcement : OPTIONAL IfcAreaMeasure
        {
            get
            {
                return shearReinforcement;
            }
        }

        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            base.AssignAttributes( parent, context, false );

            // Slots 1 and 2 hold lists, while slot 3 is a single nullable value.
            surfaceReinforcement1 = GetOptionalDoubleList( 1 );
            surfaceReinforcement2 = GetOptionalDoubleList( 2 );
            // Null when slot 3 is absent.
            shearReinforcement = GetOptionalDouble( 3 );

            if( compress ) {
                CompressSubNodes();
            }
        }

        public override void Serialize( Archive ar )
        {
            base.Serialize( ar );

            // The arrays go through the array call and the shear value through the nullable call.
            // This order, list 1, list 2, shear, must match on reading.
            ar.SerializeUpgradedFloatArray( ref surfaceReinforcement1 );
            ar.SerializeUpgradedFloatArray( ref surfaceReinforcement2 );
            ar.SerializeExFloat( ref shearReinforcement );
        }
    }
}
