/*
 * Linear placement that also carries a lateral inclination, read as a child after the base
 * placement's attributes and serialized after the base fields.
 */
namespace MiviVan.IFC4x3rc2;

[Apex.ApexResource(Apex.ClassID.IfcLinearPlacementWithInclination_4x3rc2)]
public class IfcLinearPlacementWithInclination : IfcLinearPlacement
{
    public const string TypeName = "IFCLINEARPLACEMENTWITHINCLINATION";
    private IfcAxisLateralInclination inclinating;

    [Apex.ApexResource(330)]
    public IfcAxisLateralInclination Inclinating
    {
        get { return inclinating; }
    }

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
        base.AssignAttributes(parent, context, false);
        // Found by type among the children, and compression waits until after this lookup.
        inclinating = IfcNode.GetChild<IfcAxisLateralInclination>(this);
        if (compress)
            IfcNode.CompressSubNodes(this);
    }

    public override void Serialize(Apex.Archive ar)
    {
        base.Serialize(ar);
        ar.Serialize<IfcAxisLateralInclination>(ref inclinating);
    }
}
