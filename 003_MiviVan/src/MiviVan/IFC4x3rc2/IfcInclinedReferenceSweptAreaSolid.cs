/*
 * Swept solid along a directrix between distance expressions, adding an optional
 * vertical-fixed-axis flag and a lateral inclination. Both are read after the base attributes and
 * written after the base fields, in the same order.
 */
namespace MiviVan.IFC4x3rc2;

[Apex.ApexResource(Apex.ClassID.IfcInclinedReferenceSweptAreaSolid_4x3rc2)]
public class IfcInclinedReferenceSweptAreaSolid : IfcDirectrixDistanceSweptAreaSolid
{
    public const string TypeName = "IFCINCLINEDREFERENCESWEPTAREASOLID";
    private bool? fixedAxisVertical;
    private MiviVan.IFC4.IfcAxisLateralInclination inclinating;

    [Apex.ApexResource(330)]
    public bool? FixedAxisVertical
    {
        get { return fixedAxisVertical; }
    }

    [Apex.ApexResource(332)]
    public MiviVan.IFC4.IfcAxisLateralInclination Inclinating
    {
        get { return inclinating; }
    }

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
        base.AssignAttributes(parent, context, false);
        // Attribute 5 is optional, so null means the file left it unset.
        fixedAxisVertical = IfcNode.GetOptionalBool(this, 5);
        // The inclination is found among the children by type, not by attribute position.
        inclinating = IfcNode.GetChild<MiviVan.IFC4.IfcAxisLateralInclination>(this);
        if (compress)
            IfcNode.CompressSubNodes(this);
    }

    public override void Serialize(Apex.Archive ar)
    {
        base.Serialize(ar);
        ar.Serialize(ref fixedAxisVertical);
        ar.Serialize<MiviVan.IFC4.IfcAxisLateralInclination>(ref inclinating);
    }
}
