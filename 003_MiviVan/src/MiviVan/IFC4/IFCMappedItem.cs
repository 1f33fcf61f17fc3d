/*
 * Places the geometry of a shared representation map at the location of the mapped item.
 * BuildFaceList first stores the combined origin-and-target transform on the render context. It
 * then asks each item of the mapped representation for its faces and gathers them into one
 * Geometry. Style lookup prefers the item's own styles and falls back to those of the mapped
 * representation.
 */
using System.Collections.Generic;
using Apex;
using System.Linq;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcMappedItem4)]
    public class IfcMappedItem : IfcRepresentationItem, IIfcMappedItem
    {
        public const string TypeName = "IFCMAPPEDITEM";

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            if (compress)
                CompressSubNodes();
		}
		public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
		}

        protected override void Render(RenderContext context)
        {
            //Render occurs through: IIfcShapeRepresentation [BuildFaceList]
        }
        /// <summary>
        /// The map's origin placement, then the target operator.
        /// </summary>
        public WideMatrix43 TargetSourceTransform(RenderContext context)
        {
        	// With no mapping origin the identity is used, so only the target operator takes
        	// effect.
        	var origin = MappingSource.MappingOrigin?.Transform(context) ?? WideMatrix43.Identity;
        	return origin.Then(MappingTarget.Transform);
        }

        public override object OnMouse(PickInfo pick, MouseChord chord)
        {
            return ReactToPick(pick, chord);
        }

        public override Geometry BuildFaceList(uint representationDiffuse, double scaleGuideline, RenderContext context)
        {
			// Set before the loop so that every source item's BuildFaceList sees the same
			// transform through the context.
			context.DelayedMappingTransform = TargetSourceTransform(context);
			Geometry geometry = new Geometry();
			foreach (IfcRepresentationItem item in MappingSource.MappedRepresentation.Items)
			{
				List<FlatGeometry> faceList = item.BuildFaceList(representationDiffuse, scaleGuideline, context);
				// Items that return null add nothing.
				if (faceList != null)
					geometry.AddRange(faceList);
			}
			return geometry;
        }

		internal override List<IIfcStyledItem> FindMaterialStyleItems()
		{
			List<IIfcStyledItem> items = base.FindMaterialStyleItems();
			// Own style items win even when the mapped representation has others.
			if (items.Any())
				return items;
			return MappingSource.MappedRepresentation.FindStyleItems();
		}

        [ApexResource(310)]
        public IfcRepresentationMap MappingSource { get { return GetChild<IfcRepresentationMap>(); } }
        [ApexResource(311)]
        public IfcCartesianTransformationOperator MappingTarget { get { return GetChild<IfcCartesianTransformationOperator>(); } }
    }
}
