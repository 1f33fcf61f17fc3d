/*
 * Adds an axis placement to a planar extent. The placement is assigned from attribute 2 as a
 * select value and is later fetched back from the node's children.
 */
using MiviVan.IFC4x3rc2;
using Apex;


namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcPlanarBox4)]
    public class IfcPlanarBox : IfcPlanarExtent
    {
        public const string TypeName = "IFCPLANARBOX";

        [ApexResource(320)]
        public IfcAxis2Placement Placement => this.GetChild<IfcAxis2Placement>();

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // The placement select gets the caller's compress flag, while this node's own
            // compression waits until the end.
            IfcSelect.AssignAttributes<IfcAxis2Placement>(this, 2, context, compress);

            if (compress)
                CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }
    }
}
