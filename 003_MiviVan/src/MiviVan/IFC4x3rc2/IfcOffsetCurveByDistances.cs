/*
 * Offset curve given by distance expressions along its basis curve, with an optional tag.
 * InterpretOffsetValues evaluates each expression against the basis curve into a point and keeps
 * the resulting array for later calls.
 */
namespace MiviVan.IFC4x3rc2;

[Apex.ApexResource(Apex.ClassID.IfcOffsetCurveByDistances_4x3rc2)]
public class IfcOffsetCurveByDistances : MiviVan.IFC4.IfcOffsetCurve, ITaggedCurve
{
    public const string TypeName = "IFCOFFSETCURVEBYDISTANCES";
    private IfcPointByDistanceExpression[] offsetValues;
    private string tag;
    /// <summary>
    /// Filled on the first call to InterpretOffsetValues and never written by Serialize.
    /// </summary>
    private Apex.WideVector3[]? cookedValues; // serialize nothing - render helper

    [Apex.ApexResource(320)]
    public IfcPointByDistanceExpression[] OffsetValues
    {
        get { return offsetValues; }
    }

    [Apex.ApexResource(322)]
    public string Tag
    {
        get { return tag; }
    }

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
        base.AssignAttributes(parent, context, false);
        offsetValues = IfcNode.GetList<IfcPointByDistanceExpression>(this, 1, false);
        tag = IfcNode.GetOptionalString(this, 2);
        if (compress)
            IfcNode.CompressSubNodes(this);
    }

    public override void Serialize(Apex.Archive ar)
    {
        base.Serialize(ar);
        ar.Serialize<IfcPointByDistanceExpression>(ref offsetValues);
        ar.Serialize(ref tag);
    }

    /// <summary>
    /// The offset curve's points: each offset value placed along the basis curve; worked out once.
    /// </summary>
    public Apex.WideVector3[] InterpretOffsetValues(Apex.RenderContext context)
    {
        // Later calls return the cached array even when they pass a different context. The points
        // keep the order of offsetValues.
        return cookedValues ??= System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(offsetValues, value => value.Evaluate(context, BasisCurve, out _, true)));
    }
}
