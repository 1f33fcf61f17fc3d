/*
 * Abstract base for texture coordinates that stores nothing itself and exposes the textures it
 * maps as child nodes of type IfcSurfaceTexture.
 */
using Apex;

namespace MiviVan.IFC4
{
    public abstract class IfcTextureCoordinate : IfcPresentationItem
    {
        [ApexResource(310)]
        public IfcSurfaceTexture[] Maps { get { return GetChilds<IfcSurfaceTexture>(); } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
        }
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }
    }
}
