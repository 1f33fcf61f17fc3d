using Apex;
using MiviVan.IFC4;

// ReSharper disable InconsistentNaming
// ReSharper disable RedundantOverride
// ReSharper disable once CheckNamespace

/* From IFC schema (https://standards.buildingsmart.org/IFC/RELEASE/IFC2x3/TC1/HTML/ifcpresentationappearanceresource/content.htm). Not all of it is supported, and we have ignored the documentation.

ENTITY IfcSurfaceStyleWithTextures
  SUBTYPE OF (IfcPresentationItem);
  Textures	:	LIST [1:?] OF IfcSurfaceTexture;
END_ENTITY;
*/

namespace MiviVan.IFC2x3 {
    /// <summary>
    /// A surface style holding a list of textures as child nodes.
    /// </summary>
    [ApexResource(ClassID.IfcSurfaceStyleWithTextures)]
    public class IfcSurfaceStyleWithTextures : IfcEntity {
        public const string TypeName = "IFCSURFACESTYLEWITHTEXTURES";
        [ApexResource(310)]
        public IfcSurfaceTexture[] Textures {
            // Returns the texture children of this node.
            get { return GetChilds<IfcSurfaceTexture>(); }
        }

        //----------------------------------------------------------------------------
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            // There are no scalar fields; only sub-node compression is applied.
            base.AssignAttributes(parent, context, false);

            if (compress)
                CompressSubNodes();
        }

        //----------------------------------------------------------------------------
        public override void Serialize(Archive ar) {
            // The textures are child nodes, so nothing is added to the archive.
            base.Serialize(ar);
        }
    } // IfcSurfaceStyleWithTextures
} // MiviVan.IFC2x3
