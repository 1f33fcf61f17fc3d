/*
 * References an entry in a classification and is grouped in the Classification bucket. Its source
 * is resolved from the children, preferring a nested classification reference over a
 * classification. Serialize sends archives older than version 6 through SerializeOld and uses the
 * base layout otherwise.
 */
using Apex;
using System;

namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcClassificationReference)]
    public class IfcClassificationReference : IfcExternalReference
    {
        public const string TypeName = "IFCCLASSIFICATIONREFERENCE";

        internal override Bucket Bucket { get { return Bucket.Classification; } }

        [ApexResource(310)]
        public IfcNode ReferencedSource
        {
            get
            {
                // A nested classification reference is checked first; only when none exists is an
                // IfcClassification child tried, and the result can still be null.
                var sourceRef = GetOptionalChild<IfcClassificationReference>();
                if (sourceRef == null)
                {
                    return GetOptionalChild<IfcClassification>();
                }
                return sourceRef;
            }
        }


        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);

            CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            // For archive versions 0 to 5, SerializeOld handles the whole record, and
            // base.Serialize is not called.
            if (ar.Version < 6)
            {
                SerializeOld(ar);
                return;
            }
            base.Serialize(ar);
        }
    }
}
