using System;
using Apex;

namespace MiviVan.IFC4
{
    /// <summary>
    /// Full definition of class IfcConstructionResourceType
    /// </summary>
    [Serializable]
    public abstract class IfcConstructionResourceType : IfcTypeResource, IConstructionManagementDomain
    {
        /// <summary>
        /// Definition from IAI: Contained set of applied values which may capture a smallest division of cost.
        /// </summary>
        [ApexResource(340)]
        public IfcAppliedValue[] BaseCosts
        {
            // Base costs and base quantity are optional child nodes; both may be absent.
            get { return GetOptionalChilds<IfcAppliedValue>(this); }
        }

        [ApexResource(341)]
        public IfcPhysicalQuantity BaseQuantity
        {
            get { return GetOptionalChild<IfcPhysicalQuantity>(this); }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // The base is passed false so subclasses can read further attributes before they
            // compress.
            base.AssignAttributes(parent, context, false);
        }

        public override void Serialize(Archive ar)
        {
            // Nothing extra is archived at this level.
            base.Serialize(ar);
        }
    }
}
