///---------------------------
///DO NOT CHANGE THIS FILE
///The contents of this file are generated with IFC4_CSharp.rb
///---------------------------

using Apex;
using MiviVan.IFC2x3;

namespace MiviVan.IFC4
{
    /// <summary>
    /// IfcCostValue is the representation of an applied value where the impact is the cost or financial value of a policy, process, task, resource or product.
    /// </summary>
    [Apex.ApexResource(Apex.ClassID.IfcCostValue4)]
    public class IfcCostValue : IfcAppliedValue
    {
        public new const string TypeName = "IFCCOSTVALUE";
        /// <summary>
        /// No own attributes. It reparses only to control when compression runs.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // The base is called with compress false so that it compresses once. The call below
            // then compresses.
            base.AssignAttributes(parent, context, false);
            if (compress) CompressSubNodes();
        }
    }
}
