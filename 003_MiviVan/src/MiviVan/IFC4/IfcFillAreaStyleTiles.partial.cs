/*
 * Describes a tiled fill style. The tiling vectors and the styled tiles are looked up among the
 * children on every access, while the tiling scale is read from attribute 2 and serialized as an
 * extended float.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcFillAreaStyleTiles4)]
    public class IfcFillAreaStyleTiles : IfcGeometricRepresentationItem
    {
        public const string TypeName = "IFCFILLAREASTYLETILES";

        double tilingScale;

        [ApexResource(310)]
        public IfcVector[] TilingPattern  => this.GetChilds<IfcVector>();

        [ApexResource(311)]
        public IIfcStyledItem[] Tiles => this.GetChilds<IIfcStyledItem>();

        [ApexResource(312)]
        public double TilingScale => tilingScale;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Compression waits until the tiling scale has been read from this node's attributes.
            base.AssignAttributes(parent, context, false);

            tilingScale = this.GetDouble(2);

            if (compress)
                CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.SerializeExFloat(ref tilingScale);
        }
    }
}
