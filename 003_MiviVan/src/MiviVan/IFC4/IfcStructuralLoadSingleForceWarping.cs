/*
 * Adds an optional warping moment to the single force load. It is read from slot 7, after the
 * base's six force and moment slots, and archived after them.
 */
using Apex;
using ClassID = Apex.ClassID;

// ReSharper disable once CheckNamespace
namespace MiviVan.IFC4
{
    // ENTITY IfcStructuralLoadSingleForceWarping
    [ApexResource( ClassID.IfcStructuralLoadSingleForceWarping4 )]
    public class IfcStructuralLoadSingleForceWarping
        :
        IfcStructuralLoadSingleForce
    {
        public const string TypeName = "IFCSTRUCTURALLOADSINGLEFORCEWARPING";

        private double? warpingMoment; //  OPTIONAL IfcWarpingMomentMeasure;

        // ATTRIBUTES

        [ApexResource( 320 )]
        public double? WarpingMoment // WarpingMoment : OPTIONAL IfcWarpingMomentMeasure
        {
            get
            {
                return warpingMoment;
            }
        }

        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            // The base reads slots 1 to 6 without compressing, so compression runs once, after
            // slot 7.
            base.AssignAttributes( parent, context, false );

            // Null when slot 7 is absent.
            warpingMoment = GetOptionalDouble( 7 );

            if( compress ) {
                CompressSubNodes();
            }
        }

        public override void Serialize( Archive ar )
        {
            base.Serialize( ar );

            // Written last, after the six base values.
            ar.SerializeExFloat( ref warpingMoment );
        }
    }
}
