/*
 * Element quantity set: attribute 4 is the method of measurement, and the physical quantities are
 * read back as child nodes.
 */
using System;
using Apex;


namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcElementQuantity)]
    public class IfcElementQuantity : IfcPropertySetDefinition, IIfcElementQuantity
    {
        public const string TypeName = "IFCELEMENTQUANTITY";

        private String methodOfMeasurement;

        [ApexResource(310)]
        public String MethodOfMeasurement => methodOfMeasurement;

        [ApexResource(311)]
        public IfcPhysicalQuantity[] Quantities => GetChilds<IfcPhysicalQuantity>();

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // The base gets false, and the compression below runs on every call once attribute 4
            // is read.
            base.AssignAttributes(parent, context, false);

            /* IFC2x3 */
            methodOfMeasurement = GetOptionalValue(4, "");
            CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            /* IFC2x3 */
            if (ar.Version >= 0x07)
                ar.Serialize(ref methodOfMeasurement);
        }
    }
}
