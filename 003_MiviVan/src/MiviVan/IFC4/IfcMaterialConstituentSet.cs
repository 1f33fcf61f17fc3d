/*
 * Groups material constituents under an optional name and description. The constituents stay child
 * nodes, and the set's material is resolved through its first constituent.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcMaterialConstituentSet4)]
	public class IfcMaterialConstituentSet : IfcMaterialDefinition
	{
		new public const string TypeName = "IFCMATERIALCONSTITUENTSET";

		private string description;

		[ApexResource(309)]
		public override string Name
		{
			get { return base.Name; }
			set { base.Name = value; }
		}

		[ApexResource(310)]
		public string Description { get { return description; } }

		[ApexResource(311)]
		public IfcMaterialConstituent[] MaterialConstituents { get { return IfcNode.GetOptionalChilds<IfcMaterialConstituent>(this); } }

		#region IfcNode Interface

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			Name = IfcNode.GetOptionalValue(this, 0, "");
			description = IfcNode.GetOptionalValue(this, 1, "");

			if (compress)  IfcNode.CompressSubNodes(this);
		}
		#endregion


		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref description);
		}

		public override IfcMaterial ProvideMaterial()
		{
			// Only the first constituent counts. The set must hold at least one, since an empty
			// array makes the index throw, and the result is whatever that constituent's own
			// ProvideMaterial returns.
			return MaterialConstituents[0].ProvideMaterial();
		}

		internal override Bucket Bucket { get { return Bucket.Material; } }
	}
}
