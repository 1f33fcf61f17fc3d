/*
 * Maps the IFC4 planar force load, a static load with up to three optional force components. They
 * are copied from slots 1 to 3 into nullable doubles, and Serialize writes them in the same X, Y,
 * Z order.
 */
using Apex;
using ClassID = Apex.ClassID;

// ReSharper disable once CheckNamespace
namespace MiviVan.IFC4
{
    // ENTITY IfcStructuralLoadPlanarForce
    [ApexResource( ClassID.IfcStructuralLoadPlanarForce4 )]
    public class IfcStructuralLoadPlanarForce
        :
        IfcStructuralLoadStatic
    {
        public const string TypeName = "IFCSTRUCTURALLOADPLANARFORCE";

        /// <summary>
        /// Each component is null when its slot held nothing.
        /// </summary>
        private double? planarForceX; // OPTIONAL IfcPlanarForceMeasure;
        private double? planarForceY; // OPTIONAL IfcPlanarForceMeasure;
        private double? planarForceZ; //  OPTIONAL IfcPlanarForceMeasure;

        // ATTRIBUTES

        [ApexResource( 310 )]
        public double? PlanarForceX // PlanarForceX : OPTIONAL IfcPlanarForceMeasure
        {
            get
            {
                return planarForceX;
            }
        }

        [ApexResource( 311 )]
        public double? PlanarForceY // PlanarForceY : OPTIONAL IfcPlanarForceMeasure
        {
            get
            {
                return planarForceY;
            }
        }

        [ApexResource( 312 )]
        public double? PlanarForceZ // PlanarForceZ : OPTIONAL IfcPlanarForceMeasure
        {
            get
            {
                return planarForceZ;
            }
        }

        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            // Compression is held back in the base so that it runs once, below.
            base.AssignAttributes( parent, context, false );
            
            // Index 1 maps to X, 2 to Y and 3 to Z.
            planarForceX = GetOptionalDouble( 1 );
            planarForceY = GetOptionalDouble( 2 );
            planarForceZ = GetOptionalDouble( 3 );

            if( compress ) {
                CompressSubNodes();
            }
        }

        public override void Serialize( Archive ar )
        {
            base.Serialize( ar );

            // Written after the base data in field order, and a reader must follow the same
            // sequence.
            ar.SerializeExFloat( ref planarForceX );
            ar.SerializeExFloat( ref planarForceY );
            ar.SerializeExFloat( ref planarForceZ );
        }
    }
}
