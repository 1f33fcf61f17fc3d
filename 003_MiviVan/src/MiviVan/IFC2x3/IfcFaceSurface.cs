using System.Linq;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// IfcFaceSurface defines the topological structure of a simple face, being defined based on a face surface (possibly trimmed).
    /// </summary>
    /// <remarks>
    /// NOTE Informative text from the EXPRESS definition
    ///    IfcFaceSurface defines the topological structure of a simple face, being defined based on a face surface (possibly trimmed). The IfcFaceSurface extends the topological representation item IfcFace introducing the FaceSurface attribute with the inverse SameSense attribute.
    ///   The FaceSurface is a surface representation item limiting the face boundary, with a sense of orientation of the basis surface within the face surface. The closed subset of the face surface described through the bounds of the associated face surface represent the face boundary.
    /// </remarks>
    [Apex.ApexResource(Apex.ClassID.IfcFaceSurface)]
    public class IfcFaceSurface : IfcFace
    {
        public new const string TypeName = "IFCFACESURFACE";
        private bool sameSense;

        [Apex.ApexResource(310)]
        public IfcSurface FaceSurface
        {
            get
            {
                return GetChild<IfcSurface>();
            }
        }

        [Apex.ApexResource(311)]
        public bool SameSense
        {
            get
            {
                return sameSense;
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress = false) {
            base.AssignAttributes(parent, context, false);

            // Attribute 2 is read after the base has loaded the bounds; a missing value means
            // false.
            sameSense = GetValue(2, false);

            // Compresses always, whatever the compress argument.
            CompressSubNodes();
        }

        public override void Serialize(Apex.Archive ar) {
            base.Serialize(ar);
            // Written after the base data; readers must take the same order.
            ar.Serialize(ref sameSense);
        }
    }
}
