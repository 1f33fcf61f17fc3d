/*
 * Describes a tiled fill. The tiling pattern and tile shapes are child nodes, and only the tiling
 * scale is a field. AssignAttributes builds tile children from attribute position 1, reads the
 * scale from position 2, then compresses sub-nodes if asked. Serialize writes the scale after the
 * base data.
 */
namespace MiviVan.IFC2x3
{
    [Apex.ApexResource(Apex.ClassID.IfcFillAreaStyleTiles)]
    public class IfcFillAreaStyleTiles : IfcGeometricRepresentationItem
    {
        public const string TypeName = "IFCFILLAREASTYLETILES";

        private double tilingScale;

        [Apex.ApexResource(310)]
        public IfcOneDirectionRepeatFactor TilingPattern
        {
            get
            {
                return GetChild<IfcOneDirectionRepeatFactor>();
            }
        }

        [Apex.ApexResource(311)]
        public IfcFillAreaStyleTileShapeSelect[] Tiles
        {
            get
            {
                return GetChilds<IfcFillAreaStyleTileShapeSelect>();
            }
        }

        [Apex.ApexResource(312)]
        public double TilingScale
        {
            get
            {
                return tilingScale;
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // The compress flag goes to the tile build here and is used again below for the final
            // CompressSubNodes call.
            AssignAttributes<IfcFillAreaStyleTileShapeSelect>(1, context, compress);
            tilingScale = GetDouble(2);

            if (compress)
                CompressSubNodes();
        }

        public override void Serialize(Apex.Archive ar)
        {
            base.Serialize(ar);
            ar.SerializeExFloat(ref tilingScale);
        }
    }
}
