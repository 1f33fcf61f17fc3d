/*
 * Groups vertex-based texture maps: the maps are the IfcVertexBasedTextureMap children, fetched on
 * each access, so this class reads and archives nothing of its own.
 */
using Apex;

namespace MiviVan.IFC2x3
{
	[ApexResource(ClassID.IfcTextureMap)]		
	public class IfcTextureMap : IfcTextureCoordinate
	{
		public const string TypeName = "IFCTEXTUREMAP";

		[ApexResource(310)]
		public IfcVertexBasedTextureMap[] TextureMaps
		{
			get
			{
				return GetChilds<IfcVertexBasedTextureMap>(this);
			}
		}

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // With no attribute of its own, compression can follow the base call directly.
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
