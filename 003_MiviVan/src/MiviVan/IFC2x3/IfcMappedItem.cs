/*
 * Draws a mapped item by building the faces of the mapped representation's items under a combined
 * transform. BuildFaceList stores that transform on the render context before asking each item for
 * geometry. Style lookup falls back to the mapped representation when the item has no styles of
 * its own.
 */
namespace MiviVan.IFC2x3
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Apex;
	using static Apex.DirectX;

	[ApexResource(ClassID.IfcMappedItem)]
	public partial class IfcMappedItem : IfcRepresentationItem, IIfcMappedItem
	{
		public new const string TypeName = "IFCMAPPEDITEM";

		public override Type[] ParentTypes { get { return new Type[] { typeof(IfcRepresentation) }; } }
		[ApexResource(301)] public IfcRepresentationMap MappingSource { get { return this.GetChild<IfcRepresentationMap>(); } }
		[ApexResource(302)] public IfcCartesianTransformationOperator MappingTarget { get { return this.GetChild<IfcCartesianTransformationOperator>(); } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			IfcNode.CompressSubNodes(this);
		}

		private MappedItemReuse Reuse { get; set; }

		/// <summary>
		/// The map's origin placement, then the target operator.
		/// </summary>
		public WideMatrix43 TargetSourceTransform(RenderContext context)
		{
			// A map with no MappingOrigin uses the identity, so only the target operator applies.
			var origin = MappingSource.MappingOrigin?.Transform(context) ?? WideMatrix43.Identity;
			return origin.Then(MappingTarget.Transform);
		}

		public override object OnMouse(PickInfo pick, MouseChord chord)
		{
			return this.ReactToPick(pick, chord);
		}

        public override Geometry BuildFaceList(uint representationDiffuse, RenderContext context)
        {
            // Set before the loop so that every item built below sees the mapping transform; items
            // that return null are skipped.
            context.DelayedMappingTransform = this.TargetSourceTransform(context);
            var result = new Geometry();
            foreach (IfcRepresentationItem item in this.MappingSource.MappedRepresentation.Items)
            {
                var other = item.BuildFaceList(representationDiffuse, context);
                if (other != null)
                {
                    result.AddRange(other);
                }
            }
            return result;
        }

		internal override List<IIfcStyledItem> FindStyleItems()
		{
			var styledItems = base.FindStyleItems();
			// The item's own styles win, and an empty list sends the lookup on to the mapped
			// representation.
			if (styledItems.Any()) return styledItems;
			return this.MappingSource.MappedRepresentation.FindStyleItems();
		}
	}
}
