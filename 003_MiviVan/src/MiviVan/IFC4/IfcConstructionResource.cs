/*
 * Abstract base for construction resources: usage, base costs and base quantity are not stored in
 * fields but are looked up among child nodes on each get, so Serialize archives only the base
 * class's data.
 */
using System;
using Apex;

namespace MiviVan.IFC4
{
    [Serializable]
    public abstract class IfcConstructionResource : IfcResource, IConstructionManagementDomain
    {
        [ApexResource(340)]
        public IfcResourceTime Usage
        {
            get { return GetOptionalChild<IfcResourceTime>(this); }
        }

        [ApexResource(341)]
        public IfcAppliedValue[] BaseCosts
        {
            get { return GetOptionalChilds<IfcAppliedValue>(this); }
        }

        [ApexResource(342)]
        public IfcPhysicalQuantity BaseQuantity
        {
            get { return GetOptionalChild<IfcPhysicalQuantity>(this); }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Passes false so subclasses can read their own attributes before anything is
            // compressed.
            base.AssignAttributes(parent, context, false);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }
    }
}
