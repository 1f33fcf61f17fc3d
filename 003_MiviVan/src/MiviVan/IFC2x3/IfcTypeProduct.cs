/*
 * Type product that reads attribute 7 as Tag, exposes its representation maps as optional child
 * nodes and archives the tag after the base data.
 */
using System;
using Apex;


namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcTypeProduct)]
    public class IfcTypeProduct : IfcTypeObject
    {
        public const String TypeName = "IFCTYPEPRODUCT";

        String tag;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // The base gets false, and compression below runs only if requested; IfcElementType
            // and IfcWindowStyle pass false here, leaving compression until after their later
            // attributes.
            base.AssignAttributes(parent, context, false);
            tag = GetOptionalValue(7, "");
            /* IFC2x3 */
            if (compress)
                CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref tag);
        }

        [ApexResource(320)]
        public IfcRepresentationMap[] RepresentationMaps => GetOptionalChilds<IfcRepresentationMap>();

        [ApexResource(321)]
        public String Tag => tag;
    }
}
