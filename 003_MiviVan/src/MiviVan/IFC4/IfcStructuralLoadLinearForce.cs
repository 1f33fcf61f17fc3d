/*
 * Maps the IFC4 linear force load: a static load with three optional force components and three
 * optional moment components. Each component is copied from slots 1 to 6 into a nullable double
 * during AssignAttributes. Serialize writes them in the same order. Slot order, field order and
 * archive order all run forces X, Y, Z and then moments X, Y, Z.
 */
using Apex;
using ClassID = Apex.ClassID;

// ReSharper disable once CheckNamespace
namespace MiviVan.IFC4
{
    // ENTITY IfcStructuralLoadLinearForce
    [ApexResource( ClassID.IfcStructuralLoadLinearForce4 )]
    public class IfcStructuralLoadLinearForce
        :
        IfcStructuralLoadStatic
    {
        public const string TypeName = "IFCSTRUCTURALLOADLINEARFORCE";

        /// <summary>
        /// A null field means no value was read for that slot, and nothing here turns it into zero.
        /// </summary>
        private double? linearForceX; // OPTIONAL IfcLinearForceMeasure;
        private double? linearForceY; // OPTIONAL IfcLinearForceMeasure;
        private double? linearForceZ; // OPTIONAL IfcLinearForceMeasure;

        /// <summary>
        /// The moment components follow the same null-when-absent rule as the forces.
        /// </summary>
        private double? linearMomentX; // OPTIONAL IfcTorqueMeasure;
        private double? linearMomentY; // OPTIONAL IfcTorqueMeasure;
        private double? linearMomentZ; // OPTIONAL IfcTorqueMeasure;

        // ATTRIBUTES

        [ApexResource( 310 )]
        public double? LinearForceX // LinearForceX : OPTIONAL IfcLinearForceMeasure
        {
            get
            {
                return linearForceX;
            }
        }

        [ApexResource( 311 )]
        public double? LinearForceY // LinearForceY : OPTIONAL IfcLinearForceMeasure
        {
            get
            {
                return linearForceY;
            }
        }

        [ApexResource( 312 )]
        public double? LinearForceZ // LinearForceZ : OPTIONAL IfcLinearForceMeasure
        {
            get
            {
                return linearForceZ;
            }
        }

        [ApexResource( 313 )]
        public double? LinearMomentX // LinearMomentX : OPTIONAL IfcTorqueMeasure
        {
            get
            {
                return linearMomentX;
            }
        }

        [ApexResource( 314 )]
        public double? LinearMomentY // LinearMomentY : OPTIONAL IfcTorqueMeasure
        {
            get
            {
                return linearMomentY;
            }
        }

        [ApexResource( 315 )]
        public double? LinearMomentZ // LinearMomentZ : OPTIONAL IfcTorqueMeasure
        {
            get
            {
                return linearMomentZ;
            }
        }

        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            // The base is told not to compress, so CompressSubNodes runs once, after all six slots
            // are read.
            base.AssignAttributes( parent, context, false );

            // Slots 1, 2 and 3 map to X, Y and Z. Shifting an index would silently move a value
            // onto the wrong axis.
            linearForceX = GetOptionalDouble( 1 );
            linearForceY = GetOptionalDouble( 2 );
            linearForceZ = GetOptionalDouble( 3 );

            // Slots 4 to 6 carry the moments in the same X, Y, Z order.
            linearMomentX = GetOptionalDouble( 4 );
            linearMomentY = GetOptionalDouble( 5 );
            linearMomentZ = GetOptionalDouble( 6 );

            if( compress ) {
                CompressSubNodes();
            }
        }

        public override void Serialize( Archive ar )
        {
            base.Serialize( ar );

            // Each nullable value goes through SerializeExFloat, and the six calls follow the
            // field order, forces and then moments. An archive written in one order has to be read
            // in the same order.
            ar.SerializeExFloat( ref linearForceX );
            ar.SerializeExFloat( ref linearForceY );
            ar.SerializeExFloat( ref linearForceZ );

            ar.SerializeExFloat( ref linearMomentX );
            ar.SerializeExFloat( ref linearMomentY );
            ar.SerializeExFloat( ref linearMomentZ );
        }
    }
}
