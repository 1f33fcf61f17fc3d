/*
 * Holds an applied value that describes an environmental impact. It adds an impact type, a
 * category enum and an optional user-defined category, which AssignAttributes reads from attribute
 * positions 6, 7 and 8 after the base type's attributes are assigned.
 */
using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// TypeID: 199<br></br>
	/// Usage: concrete<br></br>
	/// </summary>
	[ApexResource(ClassID.IfcEnvironmentalImpactValue)]
	public class IfcEnvironmentalImpactValue : IfcAppliedValue
	{
		/// <summary>
		/// The type name code as defined in ISO 10303-21.
		/// </summary>
		public const string TypeName = "IFCENVIRONMENTALIMPACTVALUE";

		// Fields
		private string impactType;
		private string userDefinedCategory;
		/// <summary>
		/// The category is stored as a signed byte so that Serialize can archive it directly, and
		/// the Category property casts it back to the enum.
		/// </summary>
		private sbyte category;


		// Properties
		[ApexResource(320)]
		public string ImpactType
		{
			get
			{
				return this.impactType;
			}
		}
		[ApexResource(321)]
		public IfcEnvironmentalImpactCategoryEnum Category
		{
			get
			{
				return (IfcEnvironmentalImpactCategoryEnum)this.category;
			}
		}
		[ApexResource(322)]
		public string UserDefinedCategory
		{
			get
			{
				return this.userDefinedCategory;
			}
		}


		// Methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			this.impactType = GetValue(6, "");
			this.category = GetEnum<IfcEnvironmentalImpactCategoryEnum>(7);
			this.userDefinedCategory = GetOptionalValue(8, "");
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
			ar.Serialize(ref this.impactType);
			// These fields go through the archive in this fixed order after the base data, so
			// reordering them changes the archived layout.
			ar.Serialize(ref this.category);
			ar.Serialize(ref this.userDefinedCategory);
		}
	}
}
