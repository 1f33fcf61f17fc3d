/*
 * Reads a radius dimension callout. The base handles every attribute with compression off, then
 * sub-nodes are compressed here only on request.
 */
namespace MiviVan.IFC2x3
{
    [Apex.ApexResource(Apex.ClassID.IfcRadiusDimension)]
    public class IfcRadiusDimension : IfcDimensionCurveDirectedCallout
    {
        public const string TypeName = "IFCRADIUSDIMENSION";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            if (compress)
                CompressSubNodes();
        }
    }
}
