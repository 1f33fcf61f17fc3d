/*
 * Abstract base for indexed texture maps that adds no stored fields. It exposes the mapped face
 * set and the texture vertex list by finding child nodes of those types.
 */
using Apex;

namespace MiviVan.IFC4
{
	public abstract class IfcIndexedTextureMap : IfcTextureCoordinate
    {
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
        }
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }

        [ApexResource(320)]
        public IfcTessellatedFaceSet MappedTo { get { return GetChild<IfcTessellatedFaceSet>(); } }
        [ApexResource(321)]
        public IfcTextureVertexList TexCoords { get { return GetChild<IfcTextureVertexList>(); } }
    }
}
