/*
 * Reads a section's type enum from attribute slot 0 and exposes the start and end profiles as its
 * first and second IfcProfileDef children. The enum is the only value this class archives. The
 * profiles are looked up among the children on each property read.
 */
using Apex;
using MiviVan.IFC4;

// ReSharper disable InconsistentNaming
// ReSharper disable RedundantOverride
// ReSharper disable once CheckNamespace
// ReSharper disable once StringLiteralTypo

namespace MiviVan.IFC2x3 {
    [ApexResource(ClassID.IfcSectionProperties)]
    public class IfcSectionProperties : IfcEntity {
        public const string TypeName = "IFCSECTIONPROPERTIES";

        // ReSharper disable InconsistentNaming
        sbyte sectionType;
        // ReSharper restore InconsistentNaming

        //----------------------------------------------------------------------------
        [ApexResource(310)]
        public IfcSectionTypeEnum SectionType {
            get { return (IfcSectionTypeEnum) sectionType; }
        }

        //----------------------------------------------------------------------------
        [ApexResource(311)]
        public IfcProfileDef StartProfile {
            get { return GetChild<IfcProfileDef>(0); }
        }

        //----------------------------------------------------------------------------
        [ApexResource(312)]
        public IfcProfileDef EndProfile {
            get {
                var c = GetChilds<IfcProfileDef>();
                // When fewer than two profiles are present there is no end profile, and null comes
                // back instead of an out-of-range index.
                return c.Length > 1 ? c[1] : null;
            }
        }

        //----------------------------------------------------------------------------
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            // Compression is held back here and applied once at the end, after the slot has been
            // read.
            base.AssignAttributes(parent, context, false);
            // Stored as an sbyte and cast to IfcSectionTypeEnum in the SectionType getter.
            sectionType = GetEnum<IfcSectionTypeEnum>(0);

            if (compress)
                CompressSubNodes();
        }

        //----------------------------------------------------------------------------
        public override void Serialize(Archive ar) {
            base.Serialize(ar);
            ar.Serialize(ref sectionType);
        }
    }
}
