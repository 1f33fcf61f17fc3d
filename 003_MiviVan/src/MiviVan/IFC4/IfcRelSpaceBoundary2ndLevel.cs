/*
 * Reads one 2nd-level space boundary: it adds no fields, reads no attributes of its own, and
 * resolves the corresponding boundary from child nodes using the parent flag kept by its 1st-level
 * base.
 */
using System;
using Apex;

namespace MiviVan.IFC4
{
    [Serializable]
    [ApexResource(ClassID.IfcRelSpaceBoundary2ndLevel4)]
    public class IfcRelSpaceBoundary2ndLevel : IfcRelSpaceBoundary1stLevel
    {
        /// <summary>
        /// IFCRELSPACEBOUNDARY2NDLEVEL
        /// </summary>
        public const string TypeName = "IFCRELSPACEBOUNDARY2NDLEVEL";

        /// <summary>
        /// With a recorded 2nd-level parent the index is 1; with a 1st-level parent, no parent, or
        /// a flag unknown from an older archive, it is 0.
        /// </summary>
        [ApexResource(340)]
        public IfcRelSpaceBoundary2ndLevel CorrespondingBoundary
        {
            // Returns null when no corresponding boundary is present. A 2nd-level parent comes first.
            get { return GetChild<IfcRelSpaceBoundary2ndLevel>(this, hasParentBoundary == true && ParentBoundary is IfcRelSpaceBoundary2ndLevel ? 1 : 0); }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            if (compress)
                CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }
    }
}
