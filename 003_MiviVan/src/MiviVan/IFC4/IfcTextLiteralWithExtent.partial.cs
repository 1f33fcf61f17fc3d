/*
 * Adds a planar extent and a box alignment string to a text literal. The extent comes from the
 * children, while the alignment is read from attribute 4 and serialized.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcTextLiteralWithExtent4)]
    public class IfcTextLiteralWithExtent : IfcTextLiteral
    {
        public const string TypeName = "IFCTEXTLITERALWITHEXTENT";

        string boxAlignment;          // optional

        [ApexResource(320)]
        public IfcPlanarExtent Extent => this.GetChild<IfcPlanarExtent>();

        [ApexResource(321)]
        public string BoxAlignment => boxAlignment;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // An absent alignment falls back to an empty string rather than null.
            this.boxAlignment = this.GetValue(4, "");

            if (compress)
                CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref boxAlignment);
        }
    }
}
