/*
 * Reads a representation's identifier and type and meshes its items, either each into its own
 * Geometry or all into one shared Geometry. Both meshing paths call BuildFaceList on every item
 * and can pass the result through the IFC2x3 FixNormals. They then add the faces with the given
 * transform. FindStyleItems gathers the style items of all items, and picks are handed to
 * ReactToPick.
 */
namespace MiviVan.IFC4
{
    using Apex;
    using System.Collections.Generic;
    using System.Linq;

    public abstract class IfcRepresentation : IfcEntity, IIfcRepresentation, INode, ISerialize
    {
        private string representationIdentifier;
        private string representationType;

        /// <summary>
        /// Adds one Geometry to geometries per item, in item order, so the list lines up with
        /// Items; each result is wrapped in a fresh Geometry, with transform passed to AddFaces.
        /// </summary>
        public void BuildFaceListPerItem(uint representationDiffuse, double scaleGuideline, IList<Geometry> geometries, RenderContext context, WideMatrix43? transform, bool fixNormals = false)
        {
            foreach (IfcRepresentationItem item in this.Items)
            {
                Geometry geometry = item.BuildFaceList(representationDiffuse, scaleGuideline, context);
                if (fixNormals)
                {
                    MiviVan.IFC2x3.IfcRepresentation.FixNormals(geometry);
                }
                Geometry item2 = new Geometry();
                item2.AddFaces(geometry, item, 1, transform);
                geometries.Add(item2);
            }
        }

        /// <summary>
        /// Ends the current smoothing group before each item so that each item's faces start a new
        /// group; an item giving null adds nothing. CheckMulticoloured runs once, after all items
        /// are in.
        /// </summary>
        public void BuildFaceList(uint representationDiffuse, double scaleGuideline, Geometry geom, RenderContext context, WideMatrix43? transform, bool fixNormals = false)
        {
            foreach (IfcRepresentationItem item in this.Items)
            {
                geom.EndSmoothingGroup();
                Geometry geometry = item.BuildFaceList(representationDiffuse, scaleGuideline, context);
                if (geometry != null)
                {
                    if (fixNormals)
                    {
                        MiviVan.IFC2x3.IfcRepresentation.FixNormals(geometry);
                    }
                    geom.AddFaces(geometry, item, 2, transform);
                }
            }
            geom.CheckMulticoloured();
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // Attributes 1 and 2 are optional and default to the empty string.
            representationIdentifier = GetOptionalValue<string>(this, 1, "");
            representationType = GetOptionalValue<string>(this, 2, "");
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref this.representationIdentifier);
            ar.Serialize(ref this.representationType);
        }

        public override string ToString()
        {
            return (base.ToString() + "=" + IfcNode.ToString(representationType, representationIdentifier));
        }

        /// <summary>
        /// Keeps item order; each item's list already includes nested styles, such as those of
        /// boolean operands.
        /// </summary>
        public List<IIfcStyledItem> FindStyleItems()
        {
            List<IIfcStyledItem> list = new List<IIfcStyledItem>();
            foreach (IfcRepresentationItem item in Items)
            {
                List<IIfcStyledItem> items = item.FindMaterialStyleItems();
                if (items.Any())
                {
                    list.AddRange(items);
                }
            }
            return list;
        }

        public override object OnMouse(Apex.PickInfo pick, MouseChord chord)
        {
            return ReactToPick(pick, chord);
        }

        [ApexResource(0x139)]
        public IfcRepresentationItem[] Items =>
            GetChilds<IfcRepresentationItem>(this);

        /// <summary>
        /// The same array, exposed as the interface type.
        /// </summary>
        public IIfcRepresentationItem[] IItems
        {
            get
            {
                IIfcRepresentationItem[] items = Items;
                return items;
            }
        }

        [ApexResource(0x136)]
        public IfcRepresentationContext ContextOfItems =>
            GetChild<IfcRepresentationContext>(this);

        [ApexResource(0x137)]
        public string RepresentationIdentifier =>
            representationIdentifier;

        [ApexResource(0x138)]
        public string RepresentationType =>
            representationType;


    }
}
