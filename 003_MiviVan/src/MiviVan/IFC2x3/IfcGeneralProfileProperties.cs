using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// TypeID: 241<br></br>
	/// Usage: concrete<br></br>
	/// </summary>
	[ApexResource(ClassID.IfcGeneralProfileProperties)]
	public class IfcGeneralProfileProperties : IfcProfileProperties
	{
		/// <summary>
		/// The type name code as defined in ISO 10303-21.
		/// </summary>
		public const string TypeName = "IFCGENERALPROFILEPROPERTIES";

		// Fields
		private double? physicalWeight;
		private double? perimeter;
		private double? minimumPlateThickness;
		private double? maximumPlateThickness;
		private double? crossSectionArea;


		// Properties
		/// <summary>
		/// Weight per length of the profile. It represents stl:kgPerMeter.
		/// </summary>
		[ApexResource(320)]
		public double? PhysicalWeight
		{
			get
			{
				return this.physicalWeight;
			}
		}
		/// <summary>
		/// Perimeter of the profile outline, if it was cut every where and completely spread out. Sometimes represents stl:mm.
		/// </summary>
		[ApexResource(321)]
		public double? Perimeter
		{
			get
			{
				return this.perimeter;
			}
		}
		/// <summary>
		/// Minimum plate thickness, where the plate thickness is the thinnest part of the overall cross-section of a profile. Sometimes
		/// represents stl:mm.
		/// </summary>
		[ApexResource(322)]
		public double? MinimumPlateThickness
		{
			get
			{
				return this.minimumPlateThickness;
			}
		}
		/// <summary>
		/// Maximum plate thickness, where the plate thickness is the thickest part of the overall cross-section of a profile. Sometimes
		/// represents stl:mm.
		/// </summary>
		[ApexResource(323)]
		public double? MaximumPlateThickness
		{
			get
			{
				return this.maximumPlateThickness;
			}
		}
		/// <summary>
		/// Cross section area of a profile. It represents stl:cm2.
		/// </summary>
		[ApexResource(324)]
		public double? CrossSectionArea
		{
			get
			{
				return this.crossSectionArea;
			}
		}


		// Methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// Attributes 0 and 1 are read by the profile properties base, so the measured values
			// start at index 2.
			this.physicalWeight = GetOptionalDouble(2);
			this.perimeter = GetOptionalDouble(3);
			this.minimumPlateThickness = GetOptionalDouble(4);
			this.maximumPlateThickness = GetOptionalDouble(5);
			this.crossSectionArea = GetOptionalDouble(6);
			if (compress)
			{
				CompressSubNodes();
			}
		}
		/// <summary>
		/// implements Serialize for topology navigation
		/// </summary>
		/// <param name="ar"></param>
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// Nullable values keep the difference between a missing value and zero. The order has
			// to follow the order in which they are read.
			ar.SerializeExFloat(ref this.physicalWeight);
			ar.SerializeExFloat(ref this.perimeter);
			ar.SerializeExFloat(ref this.minimumPlateThickness);
			ar.SerializeExFloat(ref this.maximumPlateThickness);
			ar.SerializeExFloat(ref this.crossSectionArea);
		}
	}
}
