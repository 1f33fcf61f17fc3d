/*
 * Holds a segment's transition code. It is read as a required enum from attribute 0 after the base
 * attributes, kept as an sbyte, and written after the base's fields.
 */
using Apex;
using MiviVan.IFC4;
using MiviVan.IFC4x3rc3;

namespace MiviVan.IFC4x3rc2
{
    [ApexResource(ClassID.IfcSegment_4x3rc2)]
    public class IfcSegment : IfcGeometricRepresentationItem, IGradientSegment
    {
        public const string TypeName = "IFCSEGMENT";

        /// <summary>
        /// The property casts the stored sbyte back to IfcTransitionCode.
        /// </summary>
        private sbyte transition;
        [ApexResource(320)]
        public IfcTransitionCode Transition => (IfcTransitionCode)transition;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            transition = GetEnum<IfcTransitionCode>(this, 0);
            if (compress) CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref transition);
        }
    }
}
