/*
 * Base for tessellated face sets. BuildFaceList turns the coordinate list into triangles, three
 * consecutive points per face, and colours each face from an attached indexed colour map or else
 * the diffuse colour. CacheIndexedColourMaps links each colour map in a file to the face set it
 * maps to, so it has to run before BuildFaceList for per-face colours to appear.
 */
using MiviVan.IFC4x3rc2;
using Apex;
using System.Linq;


namespace MiviVan.IFC4
{
    public abstract class IfcTessellatedFaceSet : IfcTessellatedItem
    {
        [ApexResource(310)]
        public IfcCartesianPointList3D Coordinates => this.GetChild<IfcCartesianPointList3D>();
        

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

        }

        public IfcIndexedColourMap IndexedColourMap { get; set; }
        public override Geometry BuildFaceList(uint representationDiffuse, double scaleGuideline, RenderContext context)
        {
            Geometry faces = new Geometry();

            IfcCartesianPointList3D coords = Coordinates;
            uint diffuse = DiffuseOr(representationDiffuse);

            if (coords != null)
            {
                var cache = context.DDC.dc;
                WideVector3[] vertices = coords.ToWideVector3Array();

                {
                    int faceIndex = 0;
                    // Points left over that do not fill a triple are skipped, so seven points give
                    // two faces.
                    for (int index = 0; index + 2 < vertices.Length; index += 3)
                    {
                        // The face index counts emitted triangles, so the map is looked up in
                        // triangle order.
                        uint colour = IndexedColourMap?.Colour(faceIndex) ?? diffuse;
                        faces.Add(new Geometry.LoopyFace(in vertices[index], in vertices[index + 1], in vertices[index + 2],
                            colour));
                        faceIndex++;
                    }
                }
            }

            return faces;
        }

        public static void CacheIndexedColourMaps(IfcFileData fileData)
        {
            // First throws if the file has no shared node. The first grouping that holds colour
            // maps is used, and nothing happens when there is none.
            IfcFileGroupingByClass byClass = fileData.Nodes.OfType<IfcFileShared>().First().Nodes.
                OfType<IfcFileGroupingByClass>().
                Where(group => typeof(IfcIndexedColourMap).IsAssignableFrom(group.ContainsType)).
                FirstOrDefault();
            if (byClass != null)
                foreach (IfcIndexedColourMap map in byClass.Nodes)
                    map.MappedTo.IndexedColourMap = map;
        }
    }

}
