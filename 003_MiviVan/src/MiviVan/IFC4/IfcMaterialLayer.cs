/*
 * Describes one layer of a layered material. Thickness, name, description, category and priority
 * are read from attributes 1 and 3 to 6, while the material and the ventilation flag stay child
 * nodes. ProvideMaterial hands back the child material.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcMaterialLayer4)]
	public class IfcMaterialLayer : IfcMaterialDefinition
	{
		new public const string TypeName = "IFCMATERIALLAYER";

		private string description, category;
		private double? priority;
		/// <summary>
		/// GetDouble is passed 0 as its default, so a layer without a readable thickness reports 0
		/// rather than null.
		/// </summary>
		private double layerThickness;

		[ApexResource(310)]
		public IfcMaterial Material { get { return IfcNode.GetOptionalChild<IfcMaterial>(this); } }

		[ApexResource(311)]
		public double LayerThickness { get { return layerThickness; } }

		[ApexResource(312)]
		public IfcLogical IsVentilated { get { return IfcNode.GetOptionalChild<IfcLogical>(this); } }

		[ApexResource(313)]
		public override string Name
		{
			get { return base.Name; }
			set { base.Name = value; }
		}

		[ApexResource(314)]
		public string Description { get { return description; } }

		[ApexResource(315)]
		public string Category { get { return category; } }

		[ApexResource(316)]
		public double? Priority { get { return priority; } }

		#region IfcNode Interface

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			layerThickness = IfcNode.GetDouble(this, 1, 0);
			Name = IfcNode.GetOptionalValue(this, 3, "");
			description = IfcNode.GetOptionalValue(this, 4, "");
			category = IfcNode.GetOptionalValue(this, 5, "");
			priority = IfcNode.GetOptionalDouble(this, 6);

			if (compress) IfcNode.CompressSubNodes(this);
		}
		#endregion


		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// The write order thickness, description, category, priority is the stored layout;
			// IfcMaterialLayerWithOffsets appends its own fields after these.
			ar.SerializeExFloat(ref layerThickness);
			ar.Serialize(ref description);
			ar.Serialize(ref category);
			ar.SerializeExFloat(ref priority);
		}

		public override IfcMaterial ProvideMaterial()
		{
			return Material;
		}

		internal override Bucket Bucket { get { return Bucket.Material; } }
	}
}
