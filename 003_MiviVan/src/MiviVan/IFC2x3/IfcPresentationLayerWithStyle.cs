/*
 * Extends a presentation layer assignment with on, frozen and blocked flags, read from attribute
 * positions 4 to 6, each defaulting to false. The layer styles at position 7 go to the select
 * handler and are later read back from the child nodes.
 */
namespace MiviVan.IFC2x3
{
	using Apex;

	[ApexResource(ClassID.IfcPresentationLayerWithStyle)]
	public class IfcPresentationLayerWithStyle : IfcPresentationLayerAssignment
	{
		public const string TypeName = "IFCPRESENTATIONLAYERWITHSTYLE";

		#region Attributes

		private bool layerOn;
		private bool layerFrozen;
		private bool layerBlocked;

		[ApexResource((ushort)310)]
		public bool LayerOn
		{
			get
			{
				return this.layerOn;
			}
		}

		[ApexResource((ushort)311)]
		public bool LayerFrozen
		{
			get
			{
				return this.layerFrozen;
			}
		}

		[ApexResource((ushort)312)]
		public bool LayerBlocked
		{
			get
			{
				return this.layerBlocked;
			}
		}

		[ApexResource((ushort)313)]
		public IfcPresentationStyleSelect[] LayerStyles
		{
			get
			{
				return IfcNode.GetChilds<IfcPresentationStyleSelect>(this);
			}
		}

		#endregion

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			this.layerOn = IfcNode.GetValue(this, 4, false);
			this.layerFrozen = IfcNode.GetValue(this, 5, false);
			this.layerBlocked = IfcNode.GetValue(this, 6, false);
			// The compress flag is passed on to the select assignment, while this node's own
			// sub-nodes are compressed afterwards.
			IfcSelect.AssignAttributes<IfcPresentationStyleSelect>(this, 7, context, compress);
			if (compress)
				IfcNode.CompressSubNodes(this);
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// Only the three flags are archived, in the order they are read; the styles are not
			// stored by this class.
			ar.Serialize(ref this.layerOn);
			ar.Serialize(ref this.layerFrozen);
			ar.Serialize(ref this.layerBlocked);
		}
	}
}
