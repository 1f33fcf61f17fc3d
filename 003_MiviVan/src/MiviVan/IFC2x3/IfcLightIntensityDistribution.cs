/*
 * Describes a light intensity distribution: the curve kind is an enum at attribute index 0 held as
 * a signed byte, and the data sets are the IfcLightDistributionData children, fetched on each
 * access. Only the curve byte is archived here.
 */
using Apex;

namespace MiviVan.IFC2x3
{
	[ApexResource(ClassID.IfcLightIntensityDistribution)]		
	public class IfcLightIntensityDistribution : IfcEntity
	{
		public const string TypeName = "IFCLIGHTINTENSITYDISTRIBUTION";
		
		private sbyte lightDistributionCurve;

		[ApexResource(310)]
		public IfcLightDistributionCurveEnum LightDistributionCurve
		{
			get
			{
				return (IfcLightDistributionCurveEnum)lightDistributionCurve;
			}
		}

		[ApexResource(311)]
		public IfcLightDistributionData[] DistributionData
		{
			get
			{
				// Built from the child nodes on each call, so the data sets are not stored or
				// archived by this class.
				return GetChilds<IfcLightDistributionData>(this);
			}
		}

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
			// Read before compression so the value at index 0 is still available.
			this.lightDistributionCurve = GetEnum<IfcLightDistributionCurveEnum>(this, 0);
            if (compress)
            {				
				CompressSubNodes(this);
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
			// Just the curve byte is archived, after the base fields.
			ar.Serialize(ref this.lightDistributionCurve );
        }
    }
}
