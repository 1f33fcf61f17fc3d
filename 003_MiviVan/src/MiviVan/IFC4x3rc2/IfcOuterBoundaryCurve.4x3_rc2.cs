/*
 * Adds nothing to its boundary-curve base: the base reads attributes uncompressed, then sub-nodes
 * are compressed once if requested.
 */
using Apex;
using MiviVan.IFC4;

namespace MiviVan.IFC4x3rc2
{
    [ApexResource(ClassID.IfcOuterBoundaryCurve_4x3rc2)]
    public class IfcOuterBoundaryCurve : IfcBoundaryCurve
    {
        public const string TypeName = "IFCOUTERBOUNDARYCURVE";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            if (compress) CompressSubNodes(this);
        }
    }
}
