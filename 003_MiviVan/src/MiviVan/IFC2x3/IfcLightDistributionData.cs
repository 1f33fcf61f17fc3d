/*
 * Holds one light distribution sample set: a main plane angle read from attribute index 0, then
 * two lists of doubles read from indices 1 and 2. These three values are archived in that same
 * order after the base fields.
 */
using Apex;

namespace MiviVan.IFC2x3
{
	[ApexResource(ClassID.IfcLightDistributionData)]		
	public class IfcLightDistributionData : IfcEntity
	{
		public const string TypeName = "IFCLIGHTDISTRIBUTIONDATA";
		
		private double mainPlaneAngle;
		private double[] secondaryPlaneAngle;
		private double[] luminousIntensity;

		[ApexResource(310)]
		public double MainPlaneAngle
		{
			get
			{
				return mainPlaneAngle;
			}
		}

		[ApexResource(311)]
		public double[] SecondaryPlaneAngle
		{
			get
			{
				return secondaryPlaneAngle;
			}
		}

		[ApexResource(312)]
		public double[] LuminousIntensity
		{
			get
			{
				return luminousIntensity;
			}
		}

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
			// Indices 0, 1 and 2 follow the attribute order, and the archive writes the three
			// values in that same order.
			this.mainPlaneAngle = GetDouble(this, 0);
			this.secondaryPlaneAngle = GetDoubleList(this, 1);
			this.luminousIntensity = GetDoubleList(this, 2);
            // Compression runs only after all three values have been read.
            if (compress)
            {				
				CompressSubNodes(this);
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
			// The scalar and the two arrays use separate archive calls, so changing the order or
			// the call used for any one of them changes the archive layout.
			ar.SerializeExFloat(ref this.mainPlaneAngle  );
			ar.SerializeUpgradedFloatArray( ref this.secondaryPlaneAngle  );
			ar.SerializeUpgradedFloatArray( ref this.luminousIntensity  );
        }
    }
}
