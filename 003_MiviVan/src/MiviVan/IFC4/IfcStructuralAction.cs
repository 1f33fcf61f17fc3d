/*
 * Abstract base for structural actions. It adds the optional destabilizing-load flag at attribute
 * position 9 and archives it after the base fields.
 */
using Apex;

namespace MiviVan.IFC4
{
    public abstract class IfcStructuralAction : IfcStructuralActivity, IStructuralAnalysisDomain
    {
        private bool? destabilizingLoad;

        [ApexResource(350)]
        public bool? DestabilizingLoad { get { return destabilizingLoad; } }


        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // A nullable bool, so the flag stays null when the attribute is not given.
            destabilizingLoad = GetOptionalBool(9);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref destabilizingLoad);
        }
    }
}
