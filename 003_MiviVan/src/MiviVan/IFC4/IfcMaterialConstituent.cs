/*
 * Reads one part of a constituent set. The name, description, fraction and category come from
 * attributes 0, 1, 3 and 4. The material itself stays a child node, and ProvideMaterial passes it
 * on.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcMaterialConstituent4)]
	public class IfcMaterialConstituent : IfcMaterialDefinition
	{
		new public const string TypeName = "IFCMATERIALCONSTITUENT";

		private string description, category;
		/// <summary>
		/// Null when attribute 3 is absent, so a missing fraction stays distinct from a fraction of
		/// zero.
		/// </summary>
		private double? fraction;

		[ApexResource(309)]
		public override string Name
		{
			get { return base.Name; }
			set { base.Name = value; }
		}

		[ApexResource(310)]
		public string Description { get { return description; } }

		[ApexResource(311)]
		public IfcMaterial Material { get { return IfcNode.GetChild<IfcMaterial>(this); } }

		[ApexResource(312)]
		public double? Fraction { get { return fraction; } }

		[ApexResource(313)]
		public string Category { get { return category; } }

		#region IfcNode Interface

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			Name = IfcNode.GetOptionalValue(this, 0, "");
			description = IfcNode.GetOptionalValue(this, 1, "");
			// Attribute 2 is not read here because the material is reached through the child node
			// instead.
			fraction = IfcNode.GetOptionalDouble(this, 3);
			category = IfcNode.GetOptionalValue(this, 4, "");

			if (compress)  IfcNode.CompressSubNodes(this);
		}
		#endregion


		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref description);
			ar.SerializeExFloat(ref fraction);
			ar.Serialize(ref category);
		}

		public override IfcMaterial ProvideMaterial()
		{
			return Material;
		}

		internal override Bucket Bucket { get { return Bucket.Material; } }
	}
}
