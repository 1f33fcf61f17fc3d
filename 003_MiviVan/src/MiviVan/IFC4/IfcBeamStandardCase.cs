/*
 * Declares an IFC4 beam standard-case entity that adds no attributes of its own; AssignAttributes
 * runs the base population uncompressed and then compresses sub nodes when asked.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(Apex.ClassID.IfcBeamStandardCase4)]
    public class IfcBeamStandardCase : IfcBeam, IBuildingElementsDomain
    {
        public new const string TypeName = "IFCBEAMSTANDARDCASE";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            if (compress)
                CompressSubNodes();
        }
    }
}
