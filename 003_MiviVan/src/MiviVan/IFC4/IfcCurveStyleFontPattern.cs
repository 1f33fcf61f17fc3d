using Apex;

namespace MiviVan.IFC4
{
    /// <summary>
    /// <para>The IfcCurveStyleFontPattern defines the visible and inivisible segments of one start-space pattern that is repeated at every possible position along the curve. A sequence of visible and invisible start-space definitions provides a font style for rendering a object on the basis of a curve. The way how to form or concatenate visible and invisible segments of consecutive font patterns must be agreed in the context of specific font definitions.</para>
    /// <para>-------------------------------------------------------------------------------</para>
    /// <para>HISTORY New entity in IFC Release 2x</para>
    /// <para>-------------------------------------------------------------------------------</para>
    /// </summary>
    [ApexResource(ClassID.IfcCurveStyleFontPattern4)]
    public class IfcCurveStyleFontPattern : IfcPresentationItem
    {

        /// <summary>
        /// Always reads "IFCCURVESTYLEFONTPATTERN". Useful for type identification in scripts.
        /// </summary>
        public const string TypeName = "IFCCURVESTYLEFONTPATTERN";
        
        /// <summary>
        /// Both lengths are plain doubles with no optional state, so an absent value cannot be told
        /// apart from 0.
        /// </summary>
        private double visibleSegmentLength;
        
        private double invisibleSegmentLength;
        
        /// <summary>
        /// <para>The length of the visible segment of the font pattern.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: New attribute in IFC Release 2x.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>ATTRIBUTE NAME: VisibleSegmentLength</para>
        /// </summary>
        [ApexResource(310)]
        public double VisibleSegmentLength
        {
            get
            {
                return this.visibleSegmentLength;
            }
        }

        /// <summary>
        /// <para>The length of the invisible segment of the font pattern.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: New attribute in IFC Release 2x.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>ATTRIBUTE NAME: InvisibleSegmentLength</para>
        /// </summary>
        [ApexResource(311)]
        public double InvisibleSegmentLength
        {
            get
            {
                return this.invisibleSegmentLength;
            }
        }
        
        /// <summary>
        /// Reads VisibleSegmentLength from index 0 and InvisibleSegmentLength from index 1. A
        /// missing value becomes 0.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false); // Contains no sub-entities. No need for compression.
            this.visibleSegmentLength = IfcNode.GetDouble(this, 0, 0);
            this.invisibleSegmentLength = IfcNode.GetDouble(this, 1, 0);
            if (compress)
            {
                IfcNode.CompressSubNodes(this);
            }
        }
        
        /// <summary>
        /// The visible length is written before the invisible one. Swapping the two lines would
        /// swap the values when an archive is read back.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.SerializeExFloat(ref this.visibleSegmentLength);
            ar.SerializeExFloat(ref this.invisibleSegmentLength);
        }
    }
}
