/*
 * Extends the profile set usage with an end profile set and an end cardinal point. The base class
 * reads the start values from slots 1 and 2, and this class then reads slot 4. Serialize appends
 * the end point after the base's fields.
 */
using Apex;
using ClassID = Apex.ClassID;

// ReSharper disable once CheckNamespace
using MiviVan;

namespace MiviVan.IFC4
{
    // ENTITY IfcMaterialProfileSetUsageTapering
    [ApexResource( ClassID.IfcMaterialProfileSetUsageTapering4 )]
    public class IfcMaterialProfileSetUsageTapering
        :
        IfcMaterialProfileSetUsage
    {
        public const string TypeName = "IFCMATERIALPROFILESETUSAGETAPERING";

        /// <summary>
        /// Falls back to 0 when slot 4 is absent, the same as the base's start point.
        /// </summary>
        private int cardinalEndPoint; // : IfcCardinalPointReference;

        // ATTRIBUTES

        [ApexResource( 320 )]
        public IfcMaterialProfileSet ForProfileEndSet // ForProfileEndSet : IfcMaterialProfileSet;
        {
            get
            {
                // Takes the second IfcMaterialProfileSet child; the first is ForProfileSet of the
                // base class.
                return GetChild <IfcMaterialProfileSet>( 1 );
            }
        }

        [ApexResource( 321 )]
        public int CardinalEndPoint // CardinalEndPoint : IfcCardinalPointReference;
        {
            get
            {
                return cardinalEndPoint;
            }
        }

        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            // The base still reads its cardinal point and extent here; only compression waits
            // until slot 4 has been read.
            base.AssignAttributes( parent, context, false );

            // Slots 1 and 2 belong to the base; a missing slot 4 gives 0.
            cardinalEndPoint = GetOptionalInt( 4, 0 );

            if( compress ) {
                CompressSubNodes();
            }
        }

        public override void Serialize( Archive ar )
        {
            base.Serialize( ar );

            // Appended after the base's cardinal point and extent, so the archive layout is base
            // fields first and then this value.
            ar.Serialize( ref cardinalEndPoint );
        }

        // Overrides: IfcMaterialProfileSetUsageTapering        
        internal override Bucket Bucket {
            get {
                // Gives the same Material bucket as the base class.
                return Bucket.Material;
            }
        }

    }
}
