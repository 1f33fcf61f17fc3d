/*
 * Reads an alignment's optional predefined type and renders the alignment in one of two ways.
 * Attribute 8 is read after the base attributes and kept as a nullable sbyte so the archive can
 * store it. Rendering runs inside a stacked transform. An alignment with a product representation
 * is drawn through that representation. Otherwise its axis is sampled into points, and when there
 * are at least two, a late record is written to the grid serialization instead of being drawn.
 */
namespace MiviVan.IFC4
{
    using Apex;
    
    [ApexResource(ClassID.IfcAlignment)] public class IfcAlignment : IfcLinearPositioningElement
    {
        public new const string TypeName = "IFCALIGNMENT";                
    
        /// <summary>
        /// Null means attribute 8 was absent; the property casts the stored sbyte back to the enum.
        /// </summary>
        private sbyte? predefinedType;
        [ApexResource(360)]public IfcAlignmentTypeEnum? PredefinedType => predefinedType != null ? (IfcAlignmentTypeEnum)predefinedType : default(IfcAlignmentTypeEnum?);
        
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // The base gets false so sub-nodes stay uncompressed until attribute 8 has been read;
            // compression then happens once, below.
            base.AssignAttributes(parent, context, false);
            this.predefinedType = GetOptionalEnum<IfcAlignmentTypeEnum>(this, 8);
            if (compress)
                IfcNode.CompressSubNodes(this);
        }
        
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref this.predefinedType);
        }
        protected override void Render(RenderContext context)
        {
            var ddc = context.DDC;
            var dc = ddc.dc;
            ddc.StackTransform(delegate ()
            {
                var t = this.SpecifiedTransform(context, true) ?? context.RootTransform;
                dc.Transform = t.Narrow;
                if (this.Representation is IfcProductRepresentation rep)
                {
                    Node.RenderNode(context, rep);
                }
                else
                {
                    var mp = Axis.GetAlignmentPoints(context);
                    // A single point cannot form a line, so fewer than two points writes nothing.
                    if (mp != null && mp.Length > 1)
                    {
                        t = SpecifiedTransform(context, true) ?? context.RootTransform;
                        var invTrs = t.Inverted;
                        // Both transforms are passed by reference, so whatever t holds afterwards
                        // is what the record stores as o2w.
                        Geometry.BringObjCoordsNearOrigin(mp, context, ref invTrs, ref t, false);
                        var latero = new LateAlignment()
                        {
                            id = this.GlobalId,
                            version = 1,
                            o2w = t,
                            points = mp,
                            projectExampleSolarPos = context.ProjectExampleSolarPos
                        };
                        context.GridSerialization.WriteLate(latero);
                    }
                }
                return;
            });
        }
    }
}
