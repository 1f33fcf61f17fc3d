/*
 * A texture-based surface style with no fields of its own. The textures are the child nodes of
 * type IfcSurfaceTexture, returned as an array each time Textures is read, and nothing is archived
 * beyond the base.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcSurfaceStyleWithTextures4)]
    public class IfcSurfaceStyleWithTextures : IfcPresentationItem
    {
        public const string TypeName = "IFCSURFACESTYLEWITHTEXTURES";
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            if (compress)
                CompressSubNodes();
		}
		public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
		}
        [ApexResource(310)]
        public IfcSurfaceTexture[] Textures
        {
            get { return GetChilds<IfcSurfaceTexture>(); }
        }
    }
}
