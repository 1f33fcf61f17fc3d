using Apex;
using MiviVan.IFC4;

// ReSharper disable InconsistentNaming
// ReSharper disable RedundantOverride
// ReSharper disable once CheckNamespace
// ReSharper disable StringLiteralTypo

/* From IFC schema (https://standards.buildingsmart.org/IFC/RELEASE/IFC2x3/TC1/HTML/ifcpresentationappearanceresource/content.htm). Not all of it is supported, and we have ignored the documentation.

ENTITY IfcTextStyleWithBoxCharacteristics
 SUBTYPE OF (IfcPresentationItem);
	BoxHeight	:	OPTIONAL	IfcPositiveLengthMeasure;
	BoxWidth	:	OPTIONAL	IfcPositiveLengthMeasure;
	BoxSlantAngle	:	OPTIONAL	IfcPlaneAngleMeasure;
	BoxRotateAngle	:	OPTIONAL	IfcPlaneAngleMeasure;
	CharacterSpacing	:	OPTIONAL	IfcSizeSelect;
END_ENTITY;
*/

namespace MiviVan.IFC2x3 {
    /// <summary>
    /// Text box height, width and angles, plus an optional character spacing.
    /// </summary>
    [ApexResource(ClassID.IfcTextStyleWithBoxCharacteristics)]
    public class IfcTextStyleWithBoxCharacteristics : IfcEntity {
        public const string TypeName = "IFCTEXTSTYLEWITHBOXCHARACTERISTICS";

        // ReSharper disable InconsistentNaming
        double? boxHeight;
        double? boxWidth;
        double? boxSlantAngle;
        double? boxRotateAngle;
        // ReSharper restore InconsistentNaming

        //----------------------------------------------------------------------------
        [ApexResource(310)]
        public double? BoxHeight {
            get { return boxHeight; }
        }

        [ApexResource(311)]
        public double? BoxWidth {
            get { return boxWidth; }
        }

        [ApexResource(312)]
        public double? BoxSlantAngle {
            get { return boxSlantAngle; }
        }

        [ApexResource(313)]
        public double? BoxRotateAngle {
            get { return boxRotateAngle; }
        }

        [ApexResource(314)]
        public IfcSizeSelect CharacterSpacing {
            get { return GetOptionalChild<IfcSizeSelect>(); }
        }

        //----------------------------------------------------------------------------
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            // This entity has no base attribute slots to skip, so reads start at slot 0.
            base.AssignAttributes(parent, context, false);

            // Each dimension is optional; null means not given, not zero.
            boxHeight = GetOptionalDouble(0);
            boxWidth = GetOptionalDouble(1);
            // The angles are stored exactly as read, with no unit conversion.
            boxSlantAngle = GetOptionalDouble(2);
            boxRotateAngle = GetOptionalDouble(3);
            // Slot 4 becomes an optional size-select child rather than a field.
            IfcSelect.AssignAttributes<IfcSizeSelect>(this, 4, context, compress);

            // Compression runs once, after all the slots have been read.
            if (compress)
                CompressSubNodes();
        }

        //----------------------------------------------------------------------------
        public override void Serialize(Archive ar) {
            // The archive order is height, width, slant, then rotate, and it must match reads; the
            // spacing is a child node.
            base.Serialize(ar);
            ar.SerializeExFloat(ref boxHeight);
            ar.SerializeExFloat(ref boxWidth);
            ar.SerializeExFloat(ref boxSlantAngle);
            ar.SerializeExFloat(ref boxRotateAngle);
        }
    } // IfcTextStyleWithBoxCharacteristics
} // MiviVan.IFC2x3
