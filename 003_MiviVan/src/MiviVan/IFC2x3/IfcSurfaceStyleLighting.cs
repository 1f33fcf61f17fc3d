using Apex;
using MiviVan.IFC4;

// ReSharper disable InconsistentNaming
// ReSharper disable RedundantOverride
// ReSharper disable once CheckNamespace

/* From IFC schema (https://standards.buildingsmart.org/IFC/RELEASE/IFC2x3/TC1/HTML/ifcpresentationappearanceresource/content.htm). Not all of it is supported, and we have ignored the documentation.

ENTITY IfcSurfaceStyleLighting
  SUBTYPE OF (IfcPresentationItem);
  DiffuseTransmissionColour	:	IfcColourRgb;
  DiffuseReflectionColour	:	IfcColourRgb;
  TransmissionColour			:	IfcColourRgb;
  ReflectanceColour			:	IfcColourRgb;
END_ENTITY;
*/

namespace MiviVan.IFC2x3 {
    /// <summary>
    /// Four lighting colours kept only as child nodes, located by position from 0 to 3.
    /// </summary>
    [ApexResource(ClassID.IfcSurfaceStyleLighting)]
    public class IfcSurfaceStyleLighting : IfcEntity {
        public const string TypeName = "IFCSURFACESTYLELIGHTING";
        [ApexResource(310)]
        public IfcColourRgb DiffuseTransmissionColour {
            // These getters depend on the colour children being stored in slot order.
            get { return GetChild<IfcColourRgb>(0); }
        }

        [ApexResource(311)]
        public IfcColourRgb DiffuseReflectionColour {
            get { return GetChild<IfcColourRgb>(1); }
        }

        [ApexResource(312)]
        public IfcColourRgb TransmissionColour {
            get { return GetChild<IfcColourRgb>(2); }
        }

        [ApexResource(313)]
        public IfcColourRgb ReflectanceColour {
            get { return GetChild<IfcColourRgb>(3); }
        }

        //----------------------------------------------------------------------------
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            // There are no scalar fields; colours reach the node through the base.
            base.AssignAttributes(parent, context, false);

            if (compress)
                CompressSubNodes();
        }

        //----------------------------------------------------------------------------
        public override void Serialize(Archive ar) {
            // Nothing is added to the archive beyond the base state.
            base.Serialize(ar);
        }
    } // IfcSurfaceStyleLighting
} // MiviVan.IFC2x3
