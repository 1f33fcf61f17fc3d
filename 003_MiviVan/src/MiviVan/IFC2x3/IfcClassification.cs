/*
 * Describes a classification system, grouped in the Classification bucket. After the base
 * assignment it reads the source, edition and name from attributes 0, 1 and 3. The edition date is
 * not stored and is looked up as an optional child. Only source and edition are passed to the
 * archive here, after the base data.
 */
using Apex;
using System;

namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcClassification)]
    public class IfcClassification : IfcEntity
    {
        public const string TypeName = "IFCCLASSIFICATION";

        internal override Bucket Bucket { get { return Bucket.Classification; } }

        public override Type[] ParentTypes { get { return new Type[] { typeof(IfcClassificationReference) }; } }


        private string source;		// OPTIONAL genlib-optional : FIXED
        [ApexResource(305)]
        public string Source
        {
            get { return source; }
            set { source = value; }
        }
        private string edition;		// OPTIONAL genlib-optional : FIXED
        [ApexResource(306)]
        public string Edition
        {
            get { return edition; }
            set { edition = value; }
        }

        /// <summary>
        /// This can be null when no calendar date child exists.
        /// </summary>
        [ApexResource(307)]
        public IfcCalendarDate EditionDate
        {
            get { return GetOptionalChild<IfcCalendarDate>(); }
        }

        /// <summary>
        /// Get and set go straight to the base Name; the override only tags it with resource id
        /// 310.
        /// </summary>
        [ApexResource(310)]
        public override string Name { get => base.Name; set => base.Name = value; }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);

            source = GetValue(0, "");
            edition = GetValue(1, "");
            // Index 2 is skipped because it holds the edition date, which EditionDate reads from
            // the children; the name goes through the base setter.
            Name = GetValue(3, "");

            CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref source);
            ar.Serialize(ref edition);
        }
    }
}
