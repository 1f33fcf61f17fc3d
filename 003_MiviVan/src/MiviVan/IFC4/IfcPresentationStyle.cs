using Apex;

namespace MiviVan.IFC4
{
    
    
    /// <summary>
    /// <para>The IfcPresentationStyle collects a number of presentation properties attributed to a geometric element (that is for the whole model, a single layer or a single item). Its subtypes are:</para>
    /// <para>IfcCurveStyle: Carrier for curve appreance attributes</para>
    /// <para>IfcFillAreaStyle: Carrier for fill area attributes</para>
    /// <para>IfcSurfaceStyle: Carrier of surface differentiated attributes</para>
    /// <para>IfcTextStyle: Placeholder for textual specifications.</para>
    /// </summary>
    public abstract class IfcPresentationStyle : IfcEntity
    {
        
        /// <summary>
        /// <para>A word, phrase, or sentence that is used to identify the object.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY IAI implementer agreement 30-Nov-2000. Entity definition introduced in IAI Implementers Meeting within Extension 1.1.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// </summary>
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
        
        /// <summary>
        /// Every presentation style subtype is filed in the Styles bucket through this override.
        /// </summary>
        internal override MiviVan.Bucket Bucket
        {
            get
            {
                return MiviVan.Bucket.Styles;
            }
        }
        
        /// <summary>
        /// Reads only Name at index 0. Each subtype reads its own attributes from index 1 onward.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false); // Not compressing because of this.CompressSubNodes() call at the bottom of the overridden method.
            this.Name = IfcNode.GetOptionalValue(this, 0, "");
        }
        
        /// <summary>
        /// Adds no data of its own, so subtype archive data follows the base entity data directly.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }
    }
}
