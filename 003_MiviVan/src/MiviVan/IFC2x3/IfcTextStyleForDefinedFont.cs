using Apex;
using MiviVan.IFC4;

// ReSharper disable InconsistentNaming
// ReSharper disable RedundantOverride
// ReSharper disable once CheckNamespace

/* From IFC schema (https://standards.buildingsmart.org/IFC/RELEASE/IFC2x3/TC1/HTML/ifcpresentationappearanceresource/content.htm). Not all of it is supported, and we have ignored the documentation.

ENTITY IfcTextStyleForDefinedFont
 SUBTYPE OF (IfcPresentationItem);
	Colour	:	IfcColour;
	BackgroundColour	:	OPTIONAL	IfcColour;
END_ENTITY;
*/

namespace MiviVan.IFC2x3 {
    /// <summary>
    /// A font style holding a required colour and an optional background colour.
    /// </summary>
    [ApexResource(ClassID.IfcTextStyleForDefinedFont)]
    public class IfcTextStyleForDefinedFont : IfcEntity {
        public const string TypeName = "IFCTEXTSTYLEFORDEFINEDFONT";
        [ApexResource(310)]
        public IfcColour Colour {
            // Both colours are children of the same type, the first and second IfcColour child in
            // slot order.
            get { return GetChild<IfcColour>(); }
        }

        [ApexResource(311)]
        public IfcColour BackgroundColour {
            get { return GetChild<IfcColour>(1); }
        }

        //----------------------------------------------------------------------------
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            base.AssignAttributes(parent, context, false);

            // Slot 0 holds the colour and slot 1 the optional background; both become child nodes.
            IfcSelect.AssignAttributes<IfcColour>(this, 0, context, compress);
            IfcSelect.AssignAttributes<IfcColour>(this, 1, context, compress);

            if (compress)
                CompressSubNodes();
        }

        //----------------------------------------------------------------------------
        public override void Serialize(Archive ar) {
            // Both colours are children, so nothing is added to the archive.
            base.Serialize(ar);
        }
    }
}
