/*
 * Represents a named material that acts as its own material provider and belongs to the Material
 * bucket. The name comes from attribute 0. Diffuse works out a packed colour from the style items
 * of the representations in HasRepresentation, and falls back to white when none yields one.
 */
using Apex;
using System;
using System.Drawing;
using System.Linq;

namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcMaterial)]
    public class IfcMaterial : IfcEntity, IIfcMaterialProvider
    {
        public const string TypeName = "IFCMATERIAL";

        public override Type[] ParentTypes { get { return new Type[] { typeof(IfcMaterialList), typeof(IfcMaterialLayer) }; } }

        /// <summary>
        /// Nothing in this type fills this property; Diffuse relies on it having been set from
        /// outside.
        /// </summary>
        [ApexResource(277)]
        public IfcRepresentation[] HasRepresentation { get; set; }

        [ApexResource(310)]
        public override string Name { get => base.Name; set => base.Name = value; }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);

            Name = GetValue(0, "");

            CompressSubNodes();
        }

        public IfcMaterial ProvideMaterial()
        {
            return this;
        }

        internal override Bucket Bucket
        {
            get { return Bucket.Material; }
        }

        public uint Diffuse()
        {
            var reps = HasRepresentation;
            // With no representations at all, the result is the ARGB value of white.
            if (reps == null || reps.Length == 0)
            {
                return Color.White.ARGB();
            }

            // Style items are gathered from every representation in order, so the first style of
            // the first representation that has one wins.
            var styles = new System.Collections.Generic.List<IIfcStyledItem>();
            foreach (var rep in reps)
            {
                styles.AddRange(rep.FindStyleItems());
            }

            var style = styles.FirstOrDefault();
            // When there is no style, or the style gives no diffuse value, the result also falls
            // back to white.
            var diffuse = style?.Diffuse();
            return diffuse ?? Color.White.ARGB();
        }
    }
}
