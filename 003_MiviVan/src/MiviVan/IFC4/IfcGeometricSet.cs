/*
 * Meshes a set of points, curves and surfaces by joining the face lists of its curves and
 * surfaces. The set's dimension is taken from its first element alone, and a set below three
 * dimensions produces no geometry.
 */
namespace MiviVan.IFC4
{
    using Apex;
    using System.Collections.Generic;
    using System.Linq;

    [ApexResource(ClassID.IfcGeometricSet4)]
    public class IfcGeometricSet : IfcGeometricRepresentationItem
    {
        /// <summary>
        /// Static, so shared by all sets; it turns true the first time any set is skipped for being
        /// below three dimensions.
        /// </summary>
        private static bool skipSkipMsg;
        public const string TypeName = "IFCGEOMETRICSET";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // Here compress is passed on to the select reading instead of being forced.
            IfcSelect.AssignAttributes<IfcGeometricSetSelect>(this, 0, context, compress);
            if (compress)
            {
                CompressSubNodes(this);
            }
        }

        public override Geometry BuildFaceList(uint representationDiffuse, double scaleGuideline, RenderContext context)
        {
            if (Dim < 3)
            {
                if (!skipSkipMsg)
                {
                    skipSkipMsg = true;
                }
                return null;
            }
            Geometry geometry = new Geometry();
            // Points add nothing; each curve or surface adds its own face list, and null lists or
            // other element types are passed over.
            foreach (IfcNode node2 in from el in Elements select el.Value)
            {
                List<FlatGeometry> list = null;
                if (!(node2 is IfcPoint))
                {
                    IfcCurve curve = node2 as IfcCurve;
                    if (curve != null)
                    {
                        list = curve.BuildFaceList(representationDiffuse, scaleGuideline, context);
                    }
                    else
                    {
                        IfcSurface surface = node2 as IfcSurface;
                        if (surface != null)
                        {
                            list = surface.BuildFaceList(representationDiffuse, scaleGuideline, context);
                        }
                    }
                }
                if (list != null)
                {
                    geometry.AddRange(list);
                }
            }
            return geometry;
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }

        [ApexResource(0x136)]
        public IfcGeometricSetSelect[] Elements =>
            GetChilds<IfcGeometricSetSelect>(this);

        /// <summary>
        /// Dimension of the first element, taken as the whole set's; an element that is neither a
        /// point nor a curve is read as a surface, and an empty set throws from First.
        /// </summary>
        public int Dim
        {
            get
            {
                IfcNode node = Elements.First().Value;
                if (node is IfcPoint)
                {
                    return (node as IfcPoint).Dim;
                }
                if (node is IfcCurve)
                {
                    return (node as IfcCurve).Dim;
                }
                return (node as IfcSurface).Dim;
            }
        }
    }
}
