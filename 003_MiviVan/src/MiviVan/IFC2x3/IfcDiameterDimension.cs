/*
 * Reads a diameter dimension callout. All attribute reading is left to the base with compression
 * off, and sub-nodes are compressed afterwards only when asked.
 */
namespace MiviVan.IFC2x3
{
    [Apex.ApexResource(Apex.ClassID.IfcDiameterDimension)]
    public class IfcDiameterDimension : IfcDimensionCurveDirectedCallout
    {
        public const string TypeName = "IFCDIAMETERDIMENSION";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            if (compress)
                CompressSubNodes();
        }
    }
}
