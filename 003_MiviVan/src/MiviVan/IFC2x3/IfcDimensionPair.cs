using System.Linq;
using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// An <see cref="IfcDimensionPair"/> relationship exists between two and only two dimension curves. The relationship between dimension curves is defined as a cross reference of the two pair members, by the associations to the <see cref="IfcDimensionCurve"/> and by a pair defining curve. The <see cref="IfcPresentationItem"/> obtained indirectly from the cross referenced <see cref="IfcDimensionCurve"/> is the same presentation item as that obtained from the defining curve.
    /// </summary>
    [ApexResource(ClassID.IfcDimensionPair)]
    public class IfcDimensionPair : IfcDraughtingCalloutRelationship
    { // ENTITY
        public new const string TypeName = "IFCDIMENSIONPAIR";

        /// <exclude/>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            if (compress)
                this.CompressSubNodes();

        }
    }
}
