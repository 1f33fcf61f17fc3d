/*
 * A named set of material profiles with an optional composite profile. Name and description come
 * from slots 0 and 1, with empty text as the default. ProvideMaterial hands back the first
 * material that any of its profiles yields.
 */
using Apex;
using MiviVan;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcMaterialProfileSet4)]
	public class IfcMaterialProfileSet : IfcMaterialDefinition
	{
		public const string TypeName = "IFCMATERIALPROFILESET";

		private string description;

		[ApexResource(309)]
		public override string Name
		{
			get
			{
				return base.Name;
			}
			set
			{
				base.Name = value;
			}
		}

		[ApexResource(310)]
		public string Description => description;

		[ApexResource(311)]
		public IfcMaterialProfile[] MaterialProfiles => GetChilds<IfcMaterialProfile>();

		[ApexResource(312)]
		public IfcCompositeProfileDef CompositeProfile => GetOptionalChild<IfcCompositeProfileDef>();

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			// Name is stored through the base property; this class's Serialize writes only
			// description.
			Name = GetOptionalValue(0, "");
			description = GetOptionalValue(1, "");
			if (compress)
			{
				CompressSubNodes();
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref description);
		}

		public override IfcMaterial ProvideMaterial()
		{
			IfcMaterialProfile[] materialProfiles = MaterialProfiles;
			// Profiles are tried in order and the first non-null material wins; null comes back
			// when the list is empty or no profile provides one.
			foreach (IfcMaterialProfile ifcMaterialProfile in materialProfiles)
			{
				IfcMaterial ifcMaterial = ifcMaterialProfile.ProvideMaterial();
				if (ifcMaterial != null)
				{
					return ifcMaterial;
				}
			}
			return null;
		}

		internal override Bucket Bucket => Bucket.Material;
	}
}
