/*
 * Describes how a material layer set is applied. The layer set is a child node, direction and
 * sense come from attributes 1 and 2, and the offset and optional extent come from 3 and 4.
 * ProvideMaterial walks from the usage to the layer set, then to its first layer's material.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcMaterialLayerSetUsage4)]
	public class IfcMaterialLayerSetUsage : IfcMaterialUsageDefinition
	{
		new public const string TypeName = "IFCMATERIALLAYERSETUSAGE";

		private double? referenceExtent;
		private double offsetFromReferenceLine;
		/// <summary>
		/// Both enums are kept as sbyte and cast back to their enum types by the properties; a
		/// value outside the enum still casts without error.
		/// </summary>
		private sbyte layerSetDirection;
		private sbyte directionSense;

		[ApexResource(310)]
		public IfcMaterialLayerSet ForLayerSet { get { return IfcNode.GetChild<IfcMaterialLayerSet>(this); } }

		[ApexResource(311)]
		public IfcLayerSetDirectionEnum LayerSetDirection { get { return (IfcLayerSetDirectionEnum)layerSetDirection; } }

		[ApexResource(312)]
		public IfcDirectionSenseEnum DirectionSense { get { return (IfcDirectionSenseEnum)directionSense; } }

		[ApexResource(313)]
		public double OffsetFromReferenceLine { get { return offsetFromReferenceLine; } }
		
		[ApexResource(314)]
		public double? ReferenceExtent { get { return referenceExtent; } }

		#region IfcNode Interface

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			layerSetDirection = IfcNode.GetEnum<IfcLayerSetDirectionEnum>(this, 1);
			directionSense = IfcNode.GetEnum<IfcDirectionSenseEnum>(this, 2);
			offsetFromReferenceLine = IfcNode.GetDouble(this, 3, 0);
			// Null when attribute 4 is absent, unlike the offset above, which is not nullable and
			// defaults to 0.
			referenceExtent = IfcNode.GetOptionalDouble(this, 4);

			if (compress)
				IfcNode.CompressSubNodes(this);
		}
		#endregion


		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref layerSetDirection);
			ar.Serialize(ref directionSense);
			ar.SerializeExFloat(ref offsetFromReferenceLine);
			ar.SerializeExFloat(ref referenceExtent);
		}

		public override IfcMaterial ProvideMaterial()
		{
			return ForLayerSet.ProvideMaterial();
		}

		internal override Bucket Bucket { get { return Bucket.Material; } }
	}
}
