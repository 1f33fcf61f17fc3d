/*
 * Places an object at a position along a curve. Files up to the RC2 update schema give the curve
 * and a distance expression directly. For later schemas only the relative linear placement and the
 * Cartesian position are read, and the curve and distance stay null. EffectiveDistanceExpression
 * is the hook subclasses override to change where along the curve the placement lands.
 */
namespace MiviVan.IFC4x3rc2;

[Apex.ApexResource(Apex.ClassID.IfcLinearPlacement_4x3rc2)]
public class IfcLinearPlacement : MiviVan.IFC4.IfcObjectPlacement
{
    public const string TypeName = "IFCLINEARPLACEMENT";
    private MiviVan.IFC4.IfcCurve placementMeasuredAlong;
    private IfcPointByDistanceExpression distance;
    private IfcAxis2PlacementLinear relativePlacement;
    private MiviVan.IFC4.IfcAxis2Placement3D cartesianPosition;
    /// <summary>
    /// This flag and the matrix below are render-time state: Serialize does not write them, and
    /// they start out at their default values.
    /// </summary>
    [Apex.DontSerializeTest]
    private bool transformCalculated; // serialize nothing - render helper
    [Apex.DontSerializeTest]
    private Apex.WideMatrix43 cumulativeTransform; // serialize nothing - render helper

    [Apex.ApexResource(320, MaxSchema = IfcFileSchema.gs.IFC4x3_RC2Update)]
    public MiviVan.IFC4.IfcCurve PlacementMeasuredAlong
    {
        get { return placementMeasuredAlong; }
    }

    [Apex.ApexResource(322, MaxSchema = IfcFileSchema.gs.IFC4x3_RC2Update)]
    public IfcPointByDistanceExpression Distance
    {
        get { return distance; }
    }

    [Apex.ApexResource(324)]
    public IfcAxis2PlacementLinear RelativePlacement
    {
        get { return relativePlacement; }
    }

    [Apex.ApexResource(326)]
    public MiviVan.IFC4.IfcAxis2Placement3D CartesianPosition
    {
        get { return cartesianPosition; }
    }

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
        base.AssignAttributes(parent, context, false);
        // The curve and distance attributes are read only up to the RC2 update, matching the
        // MaxSchema on their properties.
        if (context.Schema <= IfcFileSchema.gs.IFC4x3_RC2Update)
        {
            placementMeasuredAlong = IfcNode.GetChild<MiviVan.IFC4.IfcCurve>(this);
            distance = IfcNode.GetChild<IfcPointByDistanceExpression>(this);
        }
        relativePlacement = this.GetChild<IfcAxis2PlacementLinear>();
        cartesianPosition = this.GetChild<MiviVan.IFC4.IfcAxis2Placement3D>();
        if (compress)
            IfcNode.CompressSubNodes(this);
    }

    public override void Serialize(Apex.Archive ar)
    {
        base.Serialize(ar);
        // Both are written whatever the schema; for later files they are null.
        ar.Serialize<MiviVan.IFC4.IfcCurve>(ref placementMeasuredAlong);
        ar.Serialize<IfcPointByDistanceExpression>(ref distance);
        ar.Serialize<IfcAxis2PlacementLinear>(ref relativePlacement);
        ar.Serialize<MiviVan.IFC4.IfcAxis2Placement3D>(ref cartesianPosition);
    }

    public virtual IfcPointByDistanceExpression EffectiveDistanceExpression(Apex.RenderContext context)
    {
        // Returns the stored distance unchanged, which is null for schemas after the RC2 update.
        return distance;
    }
}
