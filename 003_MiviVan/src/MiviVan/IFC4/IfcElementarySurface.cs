/*
 * Base for elementary surfaces. It holds the placement as the child Position and, when drawn,
 * produces one square face at local z=0 that the placement moves and the representation colour
 * fills.
 */
using Apex;
using System.Collections.Generic;

namespace MiviVan.IFC4
{
    //ENTITY IfcElementarySurface
    //SUBTYPE OF (IfcSurface)

    public abstract class IfcElementarySurface : IfcSurface
    {
        [ApexResource(310)]
        public IfcAxis2Placement3D Position { get { return IfcNode.GetChild<IfcAxis2Placement3D>(this); } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }
        public override Apex.Geometry BuildFaceList(uint representationDiffuse, double scaleGuideline, Apex.RenderContext context)
        {
            // The square runs from -100000 to 100000 in x and y, so it is centred on the placement
            // origin and is 200,000 units on a side.
            var result = new Apex.Geometry
            { new Apex.Geometry.LoopyFace(new List<Apex.WideVector3> {new Apex.WideVector3(-100000, -100000, 0), new Apex.WideVector3(100000, -100000, 0),
            new Apex.WideVector3(100000, 100000, 0), new Apex.WideVector3(-100000, 100000, 0)}, Position.Transform(context))
            {Colour = representationDiffuse } };
            return result;
        }
    }
}
