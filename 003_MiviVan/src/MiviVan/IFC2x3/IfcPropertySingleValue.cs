/*
 * Single-value property: attribute 2 is read as an IfcValue select and attribute 3 as an IfcUnit
 * select, both exposed through GetOptionalChild.
 */
using Apex;


namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcPropertySingleValue)]
    public class IfcPropertySingleValue : IfcSimpleProperty
    {
        public const string TypeName = "IFCPROPERTYSINGLEVALUE";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);

            // Both selects are attached before the compression that follows, which runs on every
            // call.
            IfcSelect.AssignAttributes<IfcValue>(this, 2, context, compress);
            IfcSelect.AssignAttributes<IfcUnit>(this, 3, context, compress);
            CompressSubNodes();
        }

        [ApexResource(310)]
        public IfcValue NominalValue => GetOptionalChild<IfcValue>();

        [ApexResource(311)]
        public IfcUnit Unit => GetOptionalChild<IfcUnit>();
    }
}
