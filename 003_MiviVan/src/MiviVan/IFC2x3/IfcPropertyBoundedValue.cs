using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// A bounded property: the upper bound, lower bound and unit are all child nodes.
    /// </summary>
    [ApexResource(ClassID.IfcPropertyBoundedValue)]
    public class IfcPropertyBoundedValue : IfcSimpleProperty
    {
        public new const string TypeName = "IFCPROPERTYBOUNDEDVALUE";

        [ApexResource(310)]
        public IfcValue UpperBoundValue
        {
            // The upper bound is the first IfcValue child and the lower bound the second; each
            // slot keeps its select even when the bound is absent.
            get { return GetOptionalChild<IfcValue>(); }
        }

        [ApexResource(311)]
        public IfcValue LowerBoundValue
        {
            get { return GetChild<IfcValue>(1); }
        }

        [ApexResource(312)]
        public IfcUnit Unit
        {
            get { return GetOptionalChild<IfcUnit>(); }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // Slot 2 is the upper bound and slot 3 the lower bound; children are attached in that
            // order.
            AssignAttributes<IfcValue>(2, context, compress);
            AssignAttributes<IfcValue>(3, context, compress);
            AssignAttributes<IfcUnit>(4, context, compress);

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
