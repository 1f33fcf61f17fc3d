using Apex;
using MiviVan.IFC4;

// ReSharper disable InconsistentNaming
// ReSharper disable RedundantOverride
// ReSharper disable once CheckNamespace

/* From IFC schema (https://standards.buildingsmart.org/IFC/RELEASE/IFC2x3/TC1/HTML/ifcpresentationappearanceresource/content.htm). Not all of it is supported, and we have ignored the documentation.

ENTITY IfcTextStyleTextModel
 SUBTYPE OF (IfcPresentationItem);
	TextIndent	:	OPTIONAL	IfcSizeSelect;
	TextAlign		:	OPTIONAL	IfcTextAlignment;
	TextDecoration	:	OPTIONAL	IfcTextDecoration;
	LetterSpacing	:	OPTIONAL	IfcSizeSelect;
	WordSpacing	:	OPTIONAL	IfcSizeSelect;
	TextTransform	:	OPTIONAL	IfcTextTransformation;
	LineHeight	:	OPTIONAL	IfcSizeSelect;
END_ENTITY;
*/

namespace MiviVan.IFC2x3 {
    /// <summary>
    /// A text layout style: size selects become child nodes, and the alignment, decoration and
    /// transform labels are stored as strings.
    /// </summary>
    [ApexResource(ClassID.IfcTextStyleTextModel)]
    public class IfcTextStyleTextModel : IfcEntity {
        public const string TypeName = "IFCTEXTSTYLETEXTMODEL";
        string textAlign;
        string textDecoration;
        string textTransform;
        //----------------------------------------------------------------------------
        [ApexResource(310)]
        public IfcSizeSelect TextIndent {
            // The four size-select properties are the first to fourth IfcSizeSelect children, in
            // slot order.
            get { return GetOptionalChild<IfcSizeSelect>(); }
        }

        [ApexResource(311)]
        public string TextAlign {
            get { return textAlign; }
        }

        [ApexResource(312)]
        public string TextDecoration {
            get { return textDecoration; }
        }

        [ApexResource(313)]
        public IfcSizeSelect LetterSpacing {
            get { return GetChild<IfcSizeSelect>(1); }
        }

        [ApexResource(314)]
        public IfcSizeSelect WordSpacing {
            get { return GetChild<IfcSizeSelect>(2); }
        }

        [ApexResource(315)]
        public string TextTransform {
            get { return textTransform; }
        }

        [ApexResource(316)]
        public IfcSizeSelect LineHeight {
            get { return GetChild<IfcSizeSelect>(3); }
        }

        //----------------------------------------------------------------------------
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            base.AssignAttributes(parent, context, false);

            // Slots are read in schema order, so the size selects at 0, 3, 4 and 6 are interleaved
            // with the string labels.
            IfcSelect.AssignAttributes<IfcSizeSelect>(this, 0, context, compress);
            // An absent label becomes an empty string, so these fields are never null.
            textAlign = GetOptionalValue(1, "");
            textDecoration = GetOptionalValue(2, "");
            IfcSelect.AssignAttributes<IfcSizeSelect>(this, 3, context, compress);
            IfcSelect.AssignAttributes<IfcSizeSelect>(this, 4, context, compress);
            textTransform = GetOptionalValue(5, "");
            IfcSelect.AssignAttributes<IfcSizeSelect>(this, 6, context, compress);

            // Compression runs only after every select and label has been read.
            if (compress)
                CompressSubNodes();
        }

        //----------------------------------------------------------------------------
        public override void Serialize(Archive ar) {
            // Only the three labels are archived here, in this order; the size selects are child
            // nodes.
            base.Serialize(ar);
            ar.Serialize(ref textAlign);
            ar.Serialize(ref textDecoration);
            ar.Serialize(ref textTransform);
        }
    } // IfcTextStyleTextModel
} // MiviVan.IFC2x3
