/*
 * Holds one facet of a classification notation as a single string, grouped in the Classification
 * bucket. AssignAttributes runs the base step, reads attribute 0, and then compresses the
 * sub-nodes. Serialize passes that string to the archive after the base data.
 */
using Apex;
using System;

namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcClassificationNotationFacet)]
    public class IfcClassificationNotationFacet : IfcEntity
    {
        public const string TypeName = "IFCCLASSIFICATIONNOTATIONFACET";

        internal override Bucket Bucket { get { return Bucket.Classification; } }

        public override Type[] ParentTypes { get { return new Type[] { typeof(IfcClassificationNotation) }; } }


        private string notationValue;		// OPTIONAL genlib-optional : FIXED
        [ApexResource(301)]
        public string NotationValue
        {
            get { return notationValue; }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);

            // GetValue with "" as the default means a missing value becomes the empty string, not
            // null.
            notationValue = GetValue(0, "");

            CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            // This is the only field this type adds, so it is the last entry of its archive
            // record.
            ar.Serialize(ref notationValue);
        }
    }
}
