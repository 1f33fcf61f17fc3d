/*
 * Base for solids swept along a directrix between two points given by distance expressions.
 * AssignAttributes takes the directrix curve and the first and second IfcPointByDistanceExpression
 * children as start and end. Serialize writes the same three fields in that order, and building
 * geometry is left to subclasses.
 */
namespace MiviVan.IFC4x3rc2;

[Apex.ApexResource(Apex.ClassID.IfcDirectrixDistanceSweptAreaSolid_4x3rc2)]
public abstract class IfcDirectrixDistanceSweptAreaSolid : MiviVan.IFC4.IfcSweptAreaSolid
{
    private MiviVan.IFC4.IfcCurve directrix;
    private IfcPointByDistanceExpression startDistance;
    private IfcPointByDistanceExpression endDistance;

    [Apex.ApexResource(320)]
    public MiviVan.IFC4.IfcCurve Directrix
    {
        get { return directrix; }
    }

    [Apex.ApexResource(322)]
    public IfcPointByDistanceExpression StartDistance
    {
        get { return startDistance; }
    }

    [Apex.ApexResource(324)]
    public IfcPointByDistanceExpression EndDistance
    {
        get { return endDistance; }
    }

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
        base.AssignAttributes(parent, context, false);
        directrix = IfcNode.GetChild<MiviVan.IFC4.IfcCurve>(this);
        // Start and end are told apart only by their order among the distance-expression children.
        startDistance = IfcNode.GetChild<IfcPointByDistanceExpression>(this, 0);
        endDistance = IfcNode.GetChild<IfcPointByDistanceExpression>(this, 1);
        if (compress)
            IfcNode.CompressSubNodes(this);
    }

    public override void Serialize(Apex.Archive ar)
    {
        base.Serialize(ar);
        ar.Serialize<MiviVan.IFC4.IfcCurve>(ref directrix);
        ar.Serialize<IfcPointByDistanceExpression>(ref startDistance);
        ar.Serialize<IfcPointByDistanceExpression>(ref endDistance);
    }
}
