/*
 * Represents a simple property whose list members and optional unit are child nodes built from
 * attributes 2 and 3, so ListValues returns every IfcValue child and Unit returns the IfcUnit
 * child. It archives no fields of its own, and Serialize writes only the base data.
 */
using Apex;

namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcPropertyListValue)]
    public class IfcPropertyListValue : IfcSimpleProperty
    {
        public new const string TypeName = "IFCPROPERTYLISTVALUE";

        [ApexResource(310)]
        public IfcValue[] ListValues
        {
            get { return GetChilds<IfcValue>(); }
        }

        [ApexResource(311)]
        public IfcUnit Unit
        {
            get { return GetOptionalChild<IfcUnit>(); }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            AssignAttributes<IfcValue>(2, context, compress);
            AssignAttributes<IfcUnit>(3, context, compress);

            if (compress)
            {
                CompressSubNodes();
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }
    }
}
