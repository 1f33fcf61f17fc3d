/*
 * Maps the IFC4 temperature load, a static load holding a constant temperature change and two
 * further values named for Y and Z. Each value is optional and is copied from slots 1 to 3.
 * Serialize writes them in that order after the base data.
 */
using Apex;
using ClassID = Apex.ClassID;

// ReSharper disable once CheckNamespace
namespace MiviVan.IFC4
{
    // ENTITY IfcStructuralLoadTemperature
    [ApexResource( ClassID.IfcStructuralLoadTemperature4 )]
    public class IfcStructuralLoadTemperature
        :
        IfcStructuralLoadStatic
    {
        public const string TypeName = "IFCSTRUCTURALLOADTEMPERATURE";

        /// <summary>
        /// Each of the three values is null when its slot is absent.
        /// </summary>
        private double? deltaTConstant; // OPTIONAL IfcThermodynamicTemperatureMeasure;
        private double? deltaTY; // OPTIONAL IfcThermodynamicTemperatureMeasure;
        private double? deltaTZ; // OPTIONAL IfcThermodynamicTemperatureMeasure;

        // ATTRIBUTES

        [ApexResource( 310 )]
        public double? DeltaTConstant // DeltaTConstant : OPTIONAL IfcThermodynamicTemperatureMeasure
        {
            get
            {
                return deltaTConstant;
            }
        }

        [ApexResource( 311 )]
        public double? DeltaTY // DeltaTY : OPTIONAL IfcThermodynamicTemperatureMeasure
        {
            get
            {
                return deltaTY;
            }
        }

        [ApexResource( 312 )]
        public double? DeltaTZ // DeltaTZ : OPTIONAL IfcThermodynamicTemperatureMeasure
        {
            get
            {
                return deltaTZ;
            }
        }

        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            // Compression is deferred until after slots 1 to 3 are read.
            base.AssignAttributes( parent, context, false );

            // Index 1 gives the constant term, 2 the Y term and 3 the Z term.
            deltaTConstant = GetOptionalDouble( 1 );
            deltaTY = GetOptionalDouble( 2 );
            deltaTZ = GetOptionalDouble( 3 );

            if( compress ) {
                CompressSubNodes();
            }
        }

        public override void Serialize( Archive ar )
        {
            base.Serialize( ar );

            // Same order as the slots, and a reader must keep it.
            ar.SerializeExFloat( ref deltaTConstant );
            ar.SerializeExFloat( ref deltaTY );
            ar.SerializeExFloat( ref deltaTZ );
        }
    }
}
