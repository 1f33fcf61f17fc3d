/*
 * Maps the IFC4 material profile set usage. The referenced profile set is a child node. The
 * cardinal point and the optional reference extent are copied from slots 1 and 2 into fields.
 * ProvideMaterial forwards material lookups to the referenced set, and Bucket files the entity
 * with materials. The tapering subclass runs this assignment and serialization first and then
 * appends its own slot and value.
 */
using Apex;
using ClassID = Apex.ClassID;

// ReSharper disable once CheckNamespace
using MiviVan;

namespace MiviVan.IFC4
{
    // ENTITY IfcMaterialProfileSetUsage
    [ApexResource( ClassID.IfcMaterialProfileSetUsage4 )]
    public class IfcMaterialProfileSetUsage
        :
        IfcMaterialUsageDefinition
    {
        public const string TypeName = "IFCMATERIALPROFILESETUSAGE";

        /// <summary>
        /// Read with a default of 0, so a stored 0 cannot be told apart from an absent slot 1.
        /// </summary>
        private int cardinalPoint; // : INTEGER;

        /// <summary>
        /// Null when slot 2 held nothing.
        /// </summary>
        private double? referenceExtent; // OPTIONAL IfcNonNegativeLengthMeasure;

        // ATTRIBUTES

        [ApexResource( 310 )]
        public IfcMaterialProfileSet ForProfileSet // ForProfileSet : IfcMaterialProfileSet;
        {
            get
            {
                // Fetches the first IfcMaterialProfileSet child; the tapering subclass takes the
                // second one as its end set.
                return GetChild <IfcMaterialProfileSet>();
            }
        }

        [ApexResource( 311 )]
        public int CardinalPoint // CardinalPoint : IfcCardinalPointReference
        {
            get
            {
                return cardinalPoint;
            }
        }

        [ApexResource( 312 )]
        public double? ReferenceExtent // ReferenceExtent : OPTIONAL IfcNonNegativeLengthMeasure
        {
            get
            {
                return referenceExtent;
            }
        }

        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            // Passing false keeps the base from compressing before slots 1 and 2 are read.
            base.AssignAttributes( parent, context, false );

            // Slot 1 falls back to 0 when it is absent.
            cardinalPoint = GetOptionalInt( 1, 0 );

            referenceExtent = GetOptionalDouble( 2 );

            if( compress ) {
                CompressSubNodes();
            }
        }

        public override void Serialize( Archive ar )
        {
            base.Serialize( ar );

            ar.Serialize( ref cardinalPoint );

            // The nullable extent goes through SerializeExFloat, unlike the plain int before it.
            ar.SerializeExFloat( ref referenceExtent );
        }

        // Overrides: IfcMaterialProfileSetUsage

        public override IfcMaterial ProvideMaterial()
        {
            // This entity holds no material of its own; the result comes entirely from the
            // referenced profile set.
            return ForProfileSet.ProvideMaterial();
        }

        // Overrides: IfcMaterialProfileSetUsage        
        internal override Bucket Bucket {
            get {
                // Places this entity in the Material bucket instead of whatever the base returns.
                return Bucket.Material;
            }
        }

    }
}
