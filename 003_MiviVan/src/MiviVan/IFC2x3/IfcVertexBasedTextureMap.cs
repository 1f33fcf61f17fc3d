/*
 * Pairs texture vertices with geometric points: both are child arrays, filtered by type on each
 * access, and nothing of this class's own is read or archived.
 */
using Apex;

namespace MiviVan.IFC2x3
{
	[ApexResource(ClassID.IfcVertexBasedTextureMap)]		
	public class IfcVertexBasedTextureMap : IfcEntity
	{
		public const string TypeName = "IFCVERTEXBASEDTEXTUREMAP";

		[ApexResource(310)]
		public IfcTextureVertex[] TextureVertices
		{
			get
			{
				return GetChilds<IfcTextureVertex>(this);
			}
		}

		[ApexResource(311)]
		public IfcCartesianPoint[] TexturePoints
		{
			get
			{
				// Filtered separately from TextureVertices, so the two arrays come from different
				// children of the same node.
				return GetChilds<IfcCartesianPoint>(this);
			}
		}

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // Compression follows the base call at once, because this class has no attribute of
            // its own to read.
            if (compress)
            {				
				CompressSubNodes(this);
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }
    }
}
