/*
 * Represents a product through its IfcRepresentation children. AssignAttributes reads the name and
 * description from attributes 0 and 1, and rendering draws every representation.
 * VettedRepresentations leaves out those identified as "Box". SingleMappedItem detects a product
 * drawn by exactly one mapped item.
 */
using System;
using System.Linq;
using Newtonsoft.Json;

namespace MiviVan.IFC2x3
{
    using Apex;

    [ApexResource(ClassID.IfcProductRepresentation)]
    public class IfcProductRepresentation : IfcEntity
    {
        public const string TypeName = "IFCPRODUCTREPRESENTATION";

        public override Type[] ParentTypes
        {
            get { return new Type[] { typeof(IfcProduct) }; }
        }

        [ApexResource(300)]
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

        string description;

        [ApexResource(301)]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        [ApexResource(302)]
        public IfcRepresentation[] Representations
        {
            get { return FlatChilds<IfcRepresentation>().ToArray(); }
        }

        public IfcRepresentation[] VettedRepresentations
        {
            // The comparison ignores case, so "box" or "BOX" is dropped too.
            get { return FlatChilds<IfcRepresentation>().Where(rep => !rep.RepresentationIdentifier.Equals("Box", StringComparison.OrdinalIgnoreCase)).ToArray(); }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Missing name or description become empty strings, not null.
            Name = GetOptionalValue(this, 0, "");
            description = GetOptionalValue(this, 1, "");
            if (compress)
                CompressSubNodes(this);
        }

        /// <summary>
        /// Returns null unless there is exactly one representation holding exactly one item, and
        /// that item is an IfcMappedItem.
        /// </summary>
        public IfcMappedItem SingleMappedItem()
        {
            var reps = Representations;
            if (reps.Length != 1)
                return null;
            var items = reps[0].Items;
            if (items.Length != 1)
                return null;
            return items[0] as IfcMappedItem;
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // Only the description is archived here, after the base fields.
            ar.Serialize(ref description);
        }

        protected override void Render(RenderContext context)
        {
            Node.RenderNodes(context, Representations);
        }
    }
}
