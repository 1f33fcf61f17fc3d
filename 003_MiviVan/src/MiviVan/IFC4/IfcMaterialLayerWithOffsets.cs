/*
 * Extends a material layer with an offset direction and offset values read from attributes 7 and
 * 8, directly after the layer's own attributes.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcMaterialLayerWithOffsets4)]
	public class IfcMaterialLayerWithOffsets : IfcMaterialLayer
	{
		new public const string TypeName = "IFCMATERIALLAYERWITHOFFSETS";

		private double[] offsetValues;
		private sbyte offsetDirection;

		[ApexResource(320)]
		public IfcLayerSetDirectionEnum OffsetDirection { get { return (IfcLayerSetDirectionEnum)offsetDirection; } }

		[ApexResource(321)]
		public double[] OffsetValues { get { return offsetValues; } }

		#region IfcNode Interface

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			offsetDirection = IfcNode.GetEnum<IfcLayerSetDirectionEnum>(this, 7);
			offsetValues = IfcNode.GetDoubleList(this, 8);

			if (compress)
				IfcNode.CompressSubNodes(this);
		}
		#endregion

		public override void Serialize(Archive ar)
		{
			// Base fields are written first, so these two follow the layer's priority in the
			// stored order.
			base.Serialize(ar);
			ar.Serialize(ref offsetDirection);
			ar.SerializeUpgradedFloatArray(ref offsetValues);
		}

		internal override Bucket Bucket { get { return Bucket.Material; } }
	}
}
