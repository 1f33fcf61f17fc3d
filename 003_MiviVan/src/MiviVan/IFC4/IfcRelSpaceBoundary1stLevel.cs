using System;
using Apex;

namespace MiviVan.IFC4
{
    /// <summary>
    /// First-level space boundary; a parent boundary is optional.
    /// </summary>
    [ApexResource(ClassID.IfcRelSpaceBoundary1stLevel4)]
    [Serializable]
    public class IfcRelSpaceBoundary1stLevel : IfcRelSpaceBoundary
    {
        /// <summary>
        /// IFCRELSPACEBOUNDARY1STLEVEL
        /// </summary>
        public const string TypeName = "IFCRELSPACEBOUNDARY1STLEVEL";

        // Whether attribute 9 held a parent. Compression drops an absent one, so a corresponding
        // boundary would otherwise be read as the parent. Unknown (null) in archives before 61.
        protected bool? hasParentBoundary;

        [ApexResource(330)]
        public IfcRelSpaceBoundary1stLevel ParentBoundary
        {
            // Returns null when the optional parent is absent.
            get { return hasParentBoundary == false ? null : GetOptionalChild<IfcRelSpaceBoundary1stLevel>(this); }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // The base is passed false so compression runs here once.
            base.AssignAttributes(parent, context, false);
            hasParentBoundary = SetOptionalValueAsNull<IfcRelSpaceBoundary1stLevel>(9) is IfcRelSpaceBoundary1stLevel;

            if (compress)
                CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            if (ar.Version > 60)
                ar.Serialize(ref hasParentBoundary);
        }
    }
}
