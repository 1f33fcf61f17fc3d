/*
 * Abstract base for alignment parameter segments. It reads the optional start and end tags at
 * attribute indices 0 and 1, so subclasses read their own attributes after these and serialize
 * their fields after base.Serialize.
 */
using Apex;

namespace MiviVan.IFC4x3rc2
{
    public abstract partial class IfcAlignmentParameterSegment : IfcNonFileNode
    {
        #region Attributes

        string startTag;
        [ApexResource(310)]
        public string StartTag
        {
            get { return startTag; }
        }

        string endTag;
        [ApexResource(311)]
        public string EndTag
        {
            get { return endTag; }
        }
        #endregion
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Passes false so compression, if asked for, runs only after both tags are read.
            base.AssignAttributes(parent, context, false);

            startTag = GetOptionalString(0);
            endTag = GetOptionalString(1);

            if (compress)
                CompressSubNodes();
        }
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref startTag);
            ar.Serialize(ref endTag);
        }
    }
}
