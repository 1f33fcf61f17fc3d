using System;
using System.Linq;

namespace MiviVan.IFC2x3
{
    using Apex;

    /// <summary>
    /// A face set renders only as part of its parent's face list, never on its own.
    /// </summary>
    [ApexResource(ClassID.IfcConnectedFaceSet)]
    public class IfcConnectedFaceSet : IfcTopologicalRepresentationItem
    {
        public const string TypeName = "IFCCONNECTEDFACESET";

        [ApexResource(310)]
        public IfcFace[] CfsFaces
        {
            get { return FlatChilds<IfcFace>().ToArray(); }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // note that we might end up the only child of a mapped item
            // in this case the parent's parent linking has been screwed up
            // but because there's nobody else using our parent, we can do a parent jump
            CompressSubNodes(this);
        }
        public override string ToString()
        {
            return base.ToString() + " (" + CfsFaces.Length + " faces)";
        }
        /// <summary>
        /// Face sets must be reached through BuildFaceList; a direct render call throws.
        /// </summary>
        protected override void Render(RenderContext context)
        {
            throw new Exception("connected face set being rendered individually");
        }

        public override object OnMouse(PickInfo pick, MouseChord chord)
        {
            return base.OnMouse(pick, chord);
        }

        public override Geometry BuildFaceList(uint representationDiffuse, RenderContext context)
        {
            var geom = new Geometry();

            // Colour falls back in order: the face style, then the set style, then the
            // representation colour.
            var diffuse = DiffuseOr(representationDiffuse);
            foreach (var face in CfsFaces)
            {
                var faceDiffuse = face.DiffuseOr(diffuse);
                face.AppendPointsTo(context, geom, faceDiffuse);
            }
            return geom;
        }
    }
}
