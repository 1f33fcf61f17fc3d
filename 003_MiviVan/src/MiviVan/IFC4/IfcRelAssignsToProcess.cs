/*
 * Assigns objects to a process. The relating process is read as a child from attribute position 6,
 * and an optional quantity is looked up among the children.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcRelAssignsToProcess4)]
    public class IfcRelAssignsToProcess : IfcRelAssigns
    {
        public new const string TypeName = "IFCRELASSIGNSTOPROCESS";

        [ApexResource(330)]
        public IfcProcessSelect RelatingProcess { get { return GetChild<IfcProcessSelect>(); } }

        [ApexResource(331)]
        public IfcMeasureWithUnit QuantityInProcess { get { return GetOptionalChild<IfcMeasureWithUnit>(); } }


        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // Reads the relating process at position 6 as a child node; the earlier positions are
            // read by the base class.
            AssignAttributes<IfcProcessSelect>(6, context, compress);


            if (compress) CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }
    }
}
