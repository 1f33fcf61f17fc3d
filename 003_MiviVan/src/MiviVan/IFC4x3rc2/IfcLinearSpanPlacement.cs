/*
 * Linear placement across a span, whose EffectiveDistanceExpression moves the point to the middle
 * of the span.
 */
namespace MiviVan.IFC4x3rc2;

[Apex.ApexResource(Apex.ClassID.IfcLinearSpanPlacement_4x3rc2)]
public class IfcLinearSpanPlacement : IfcLinearPlacement
{
    public const string TypeName = "IFCLINEARSPANPLACEMENT";
    private double span;

    [Apex.ApexResource(330)]
    public double Span
    {
        get { return span; }
    }

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
        base.AssignAttributes(parent, context, false);
        // The span is attribute 4 and falls back to 0 when absent, which leaves the placement at
        // the plain distance.
        span = IfcNode.GetDouble(this, 4, 0d);
        if (compress)
            IfcNode.CompressSubNodes(this);
    }

    public override void Serialize(Apex.Archive ar)
    {
        base.Serialize(ar);
        ar.Serialize(ref span);
    }

    public override IfcPointByDistanceExpression EffectiveDistanceExpression(Apex.RenderContext context)
    {
        // A clone of the distance expression gets its measure replaced by one length value. With a
        // distance along of 100 and a span of 20, the clone measures 110.
        IfcPointByDistanceExpression expression = (IfcPointByDistanceExpression)Distance.Clone();
        double midSpan = Distance.EvalDistanceAlong(context) + span * 0.5;
        IfcNonNegativeLengthMeasure measure = new IfcNonNegativeLengthMeasure { Value = midSpan };
        Apex.INode[] nodes = new IfcNonNegativeLengthMeasure[] { measure };
        expression.GetChild<IfcCurveMeasureSelect>().Nodes = nodes;
        return expression;
    }
}
