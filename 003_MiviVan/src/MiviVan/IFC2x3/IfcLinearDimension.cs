/*
 * Reads a linear dimension callout. The base reads all attributes with compression off, and
 * CompressSubNodes runs here only if the caller asked for it.
 */
namespace MiviVan.IFC2x3
{
    [Apex.ApexResource(Apex.ClassID.IfcLinearDimension)]
    public class IfcLinearDimension : IfcDimensionCurveDirectedCallout
    {
        public const string TypeName = "IFCLINEARDIMENSION";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            if (compress)
                CompressSubNodes();
        }
    }
}
