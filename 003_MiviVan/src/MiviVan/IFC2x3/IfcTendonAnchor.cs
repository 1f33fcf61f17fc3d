/*
 * Reads a tendon anchor. It adds nothing beyond the reinforcing-element attributes, and it
 * compresses sub-nodes after the base read when asked.
 */
namespace MiviVan.IFC2x3
{
    [Apex.ApexResource(Apex.ClassID.IfcTendonAnchor)]
    public class IfcTendonAnchor : IfcReinforcingElement, IStructuralElementsDomain
    {
        public const string TypeName = "IFCTENDONANCHOR";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            if (compress)
                CompressSubNodes();
        }
    }
}
