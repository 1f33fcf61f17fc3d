/*
 * Maps the IFC4 single force load: three optional forces and three optional moments. They are read
 * from slots 1 to 6 into nullable doubles and archived in the same order. The warping subclass
 * extends it with slot 7 and appends its value after these six, relying on this order.
 */
using Apex;
using ClassID = Apex.ClassID;

// ReSharper disable once CheckNamespace
namespace MiviVan.IFC4
{
    // ENTITY IfcStructuralLoadSingleForce
    [ApexResource( ClassID.IfcStructuralLoadSingleForce4 )]
    public class IfcStructuralLoadSingleForce
        :
        IfcStructuralLoadStatic
    {
        public const string TypeName = "IFCSTRUCTURALLOADSINGLEFORCE";

        /// <summary>
        /// The force components, each null when its slot is absent.
        /// </summary>
        private double? forceX; // : OPTIONAL IfcForceMeasure;
        private double? forceY; // : OPTIONAL IfcForceMeasure;
        private double? forceZ; // : OPTIONAL IfcForceMeasure;

        /// <summary>
        /// The moment components, with the same null-when-absent rule.
        /// </summary>
        private double? momentX; // : OPTIONAL IfcTorqueMeasure;
        private double? momentY; // : OPTIONAL IfcTorqueMeasure;
        private double? momentZ; // : OPTIONAL IfcTorqueMeasure;

        // ATTRIBUTES

        [ApexResource( 310 )]
        public double? ForceX // ForceX : OPTIONAL IfcForceMeasure
        {
            get
            {
                return forceX;
            }
        }

        [ApexResource( 311 )]
        public double? ForceY // ForceY : OPTIONAL IfcForceMeasure;
        {
            get
            {
                return forceY;
            }
        }

        [ApexResource( 312 )]
        public double? ForceZ // ForceZ : OPTIONAL IfcForceMeasure;
        {
            get
            {
                return forceZ;
            }
        }

        [ApexResource( 313 )]
        public double? MomentX // MomentX : OPTIONAL IfcTorqueMeasure;
        {
            get
            {
                return momentX;
            }
        }

        [ApexResource( 314 )]
        public double? MomentY // MomentY : OPTIONAL IfcTorqueMeasure;
        {
            get
            {
                return momentY;
            }
        }

        [ApexResource( 315 )]
        public double? MomentZ // MomentZ : OPTIONAL IfcTorqueMeasure;
        {
            get
            {
                return momentZ;
            }
        }

        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            // Compression is off in the base. The warping subclass also passes false here, so for
            // such an object compression happens only after slot 7.
            base.AssignAttributes( parent, context, false );

            // Slots 1 to 3 map to the force components X, Y and Z.
            forceX = GetOptionalDouble( 1 );
            forceY = GetOptionalDouble( 2 );
            forceZ = GetOptionalDouble( 3 );

            // Slots 4 to 6 map to the moment components X, Y and Z.
            momentX = GetOptionalDouble( 4 );
            momentY = GetOptionalDouble( 5 );
            momentZ = GetOptionalDouble( 6 );

            if( compress ) {
                CompressSubNodes();
            }
        }

        public override void Serialize( Archive ar )
        {
            base.Serialize( ar );

            // Forces and then moments, in field order. The warping value follows directly in the
            // subclass.
            ar.SerializeExFloat( ref forceX );
            ar.SerializeExFloat( ref forceY );
            ar.SerializeExFloat( ref forceZ );

            ar.SerializeExFloat( ref momentX );
            ar.SerializeExFloat( ref momentY );
            ar.SerializeExFloat( ref momentZ );
        }
    }
}
