/*
 * Base loop whose GetLoopPoints returns null, so a loop type that has points supplies them by
 * overriding; errCalc is the callback type that receives a position list.
 */
namespace MiviVan.IFC4
{
    using Apex;

    [ApexResource(ClassID.IfcLoop4)]
    public class IfcLoop : IfcTopologicalRepresentationItem
    {
        public const string TypeName = "IFCLOOP";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            if (compress)
            {
                CompressSubNodes(this);
            }
        }

        public virtual WideVector3[] GetLoopPoints(RenderContext context, bool orientation, errCalc errCalcFn = default(errCalc))
        {
            return null;
        }

        public delegate void errCalc(WideVector3[] posList);
    }
}
