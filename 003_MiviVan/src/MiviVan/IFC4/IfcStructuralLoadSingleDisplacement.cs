/*
 * Maps the IFC4 single displacement load: three optional translations and three optional
 * rotations. They are read from slots 1 to 6 and kept as nullable doubles. The distortion subclass
 * calls this AssignAttributes and then reads slot 7. It also appends its value after this
 * Serialize. These six slots and six archive calls therefore form the fixed prefix that the
 * subclass depends on.
 */
using Apex;
using ClassID = Apex.ClassID;

// ReSharper disable once CheckNamespace
namespace MiviVan.IFC4
{
    // ENTITY IfcStructuralLoadSingleDisplacement
    [ApexResource( ClassID.IfcStructuralLoadSingleDisplacement4 )]
    public class IfcStructuralLoadSingleDisplacement
        :
        IfcStructuralLoadStatic
    {
        public const string TypeName = "IFCSTRUCTURALLOADSINGLEDISPLACEMENT";

        /// <summary>
        /// Translations along each axis, each null when its slot is absent.
        /// </summary>
        private double? displacementX; // : OPTIONAL IfcLengthMeasure;
        private double? displacementY; // : OPTIONAL IfcLengthMeasure;
        private double? displacementZ; // : OPTIONAL IfcLengthMeasure;

        /// <summary>
        /// Rotations about each axis. Like the translations, any subset of them may be null.
        /// </summary>
        private double? rotationalDisplacementRX; // : OPTIONAL IfcPlaneAngleMeasure;
        private double? rotationalDisplacementRY; // : OPTIONAL IfcPlaneAngleMeasure;
        private double? rotationalDisplacementRZ; // : OPTIONAL IfcPlaneAngleMeasure;

        // ATTRIBUTES

        [ApexResource( 310 )]
        public double? DisplacementX // : OPTIONAL IfcLengthMeasure;
        {
            get
            {
                return displacementX;
            }
        }

        [ApexResource( 311 )]
        public double? DisplacementY // : OPTIONAL IfcLengthMeasure;
        {
            get
            {
                return displacementY;
            }
        }

        [ApexResource( 312 )]
        public double? DisplacementZ // : OPTIONAL IfcLengthMeasure;
        {
            get
            {
                return displacementZ;
            }
        }

        [ApexResource( 313 )]
        public double? RotationalDisplacementRX // : OPTIONAL IfcPlaneAngleMeasure;
        {
            get
            {
                return rotationalDisplacementRX;
            }
        }

        [ApexResource( 314 )]
        public double? RotationalDisplacementRY // : OPTIONAL IfcPlaneAngleMeasure;
        {
            get
            {
                return rotationalDisplacementRY;
            }
        }

        [ApexResource( 315 )]
        public double? RotationalDisplacementRZ // : OPTIONAL IfcPlaneAngleMeasure;
        {
            get
            {
                return rotationalDisplacementRZ;
            }
        }

        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            // Compression is deferred here. The distortion subclass also calls this method with
            // false, so for such an object only the subclass compresses, once, after slot 7.
            base.AssignAttributes( parent, context, false );


            // Slots 1 to 3 map to the X, Y and Z translations.
            displacementX = GetOptionalDouble( 1 );
            displacementY = GetOptionalDouble( 2 );
            displacementZ = GetOptionalDouble( 3 );

            // Slots 4 to 6 map to the RX, RY and RZ rotations.
            rotationalDisplacementRX = GetOptionalDouble( 4 );
            rotationalDisplacementRY = GetOptionalDouble( 5 );
            rotationalDisplacementRZ = GetOptionalDouble( 6 );

            if( compress ) {
                CompressSubNodes();
            }
        }

        public override void Serialize( Archive ar )
        {
            base.Serialize( ar );

            // Six values in field order. The distortion subclass writes its value right after the
            // last rotation.
            ar.SerializeExFloat( ref displacementX );
            ar.SerializeExFloat( ref displacementY );
            ar.SerializeExFloat( ref displacementZ );

            ar.SerializeExFloat( ref rotationalDisplacementRX );
            ar.SerializeExFloat( ref rotationalDisplacementRY );
            ar.SerializeExFloat( ref rotationalDisplacementRZ );
        }
    }
}
