/*
 * Models one segment of a curve: a stretch of a parent curve, picked out by a start and a length,
 * then turned and positioned by the segment's own placement. The start and the length are each
 * either a curve parameter or an arc-length distance. AssignAttributes pulls the placement, the
 * parent curve and the measure selects out of the parsed child nodes. Start and length are not
 * kept in fields; they are re-read from those children on every access. The distance and
 * parameter-space methods convert between the two kinds of measure through ArcLengthToAbsoluteU
 * and the IfcPointByDistanceExpression helpers.
 */
using System;
using System.Linq;

namespace MiviVan.IFC4x3rc2;

[Apex.ApexResource(Apex.ClassID.IfcCurveSegment_4x3rc2)]
public partial class IfcCurveSegment : IfcSegment
{
    public const string TypeName = "IFCCURVESEGMENT";
    public const int PowerUToArcLengthRatios = 1;
    private MiviVan.IFC4.IfcPlacement placement;
    private MiviVan.IFC4.IfcCurve parentCurve;
    public const bool ClothRadius = false;
    public static bool verticalHack = false;

    [Apex.ApexResource(330)]
    public MiviVan.IFC4.IfcPlacement Placement
    {
        get { return placement; }
    }

    [Apex.ApexResource(332, MinSchema = IfcFileSchema.gs.IFC4x3_RC2Update)]
    public IfcNode SegmentStart
    {
        get
        {
            // With fewer than two measure selects only the length is present, so the start counts
            // as absent; otherwise the first select is the start and the last is the length.
            IfcCurveMeasureSelect[] measures = this.FlatChilds<IfcCurveMeasureSelect>().ToArray();
            if (measures.Length < 2)
                return null;
            return measures.First().Value;
        }
    }

    [Apex.ApexResource(336)]
    public IfcNode SegmentLength
    {
        // The last measure select is the length whether or not a start was given; with no measure
        // selects at all, Last throws.
        get { return this.FlatChilds<IfcCurveMeasureSelect>().Last().Value; }
    }

    internal bool Sense
    {
        get
        {
            // Only a parameter-valued length can reverse the direction: a parameter length of -3
            // or 0 gives false, while a distance length gives true.
            IfcParameterValue lengthParam = SegmentLength as IfcParameterValue;
            return lengthParam == null || lengthParam.Value > 0d;
        }
    }

    [Apex.ApexResource(338)]
    public MiviVan.IFC4.IfcCurve ParentCurve
    {
        get { return parentCurve; }
    }

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
        // The base class runs without compression, and compressing happens once at the end, after
        // every child below has been looked up.
        base.AssignAttributes(parent, context, false);
        placement = IfcNode.GetChild<MiviVan.IFC4.IfcPlacement>(this);
        // Attribute 3 is read only from the RC2 update schema onward, so older files carry a
        // single measure, which then serves as the length.
        IfcSelect.AssignAttributes<IfcCurveMeasureSelect>(this, 2, context, compress);
        if (context.Schema >= IfcFileSchema.gs.IFC4x3_RC2Update)
            IfcSelect.AssignAttributes<IfcCurveMeasureSelect>(this, 3, context, compress);
        parentCurve = IfcNode.GetChild<MiviVan.IFC4.IfcCurve>(this);
        if (compress)
            IfcNode.CompressSubNodes(this);
    }

    public override void Serialize(Apex.Archive ar)
    {
        base.Serialize(ar);
        // Start and length have no fields here and are taken from the child nodes whenever they
        // are asked for.
        ar.Serialize<MiviVan.IFC4.IfcPlacement>(ref placement);
        ar.Serialize<MiviVan.IFC4.IfcCurve>(ref parentCurve);
    }

    public double SegmentStartDistance(Apex.RenderContext context)
    {
        return ValueAsDistanceFromWholeParentCurveStart(context, SegmentStart);
    }

    public double SegmentEndDistance(Apex.RenderContext context)
    {
        // Start and length are combined according to their kinds. A parameter start of 2 with a
        // parameter length of -3 ends at UToDistance(5). A start distance of 10 with a length
        // distance of 4 ends at 14. The absolute value keeps a reversed segment's end beyond its
        // start. A pairing not listed, such as a missing length, matches no arm, and the switch
        // expression throws.
        return (SegmentStart, SegmentLength) switch
        {
            (IfcParameterValue startParam, IfcParameterValue lengthParam) =>
                IfcPointByDistanceExpression.UToDistance(context, startParam.Value + Math.Abs(lengthParam.Value), parentCurve),
            (IfcParameterValue startParam, IfcNonNegativeLengthMeasure lengthDist) =>
                IfcPointByDistanceExpression.UToDistance(context, startParam.Value, parentCurve) + lengthDist.Value,
            (IfcNonNegativeLengthMeasure startDist, IfcParameterValue lengthParam) =>
                IfcPointByDistanceExpression.UToDistance(context, ArcLengthToAbsoluteU(context, startDist.Value) + Math.Abs(lengthParam.Value), parentCurve),
            (IfcNonNegativeLengthMeasure startDist, IfcNonNegativeLengthMeasure lengthDist) =>
                startDist.Value + lengthDist.Value,
            (null, IfcParameterValue lengthParam) =>
                IfcPointByDistanceExpression.UToDistance(context, Math.Abs(lengthParam.Value), parentCurve),
            (null, IfcNonNegativeLengthMeasure lengthDist) =>
                lengthDist.Value,
        };
    }

    public double SegmentStartParamSpace(Apex.RenderContext context)
    {
        return ValueAsAbsoluteParameter(context, SegmentStart);
    }

    public double SegmentEndParamSpace(Apex.RenderContext context)
    {
        // This mirrors SegmentEndDistance in parameter space: a parameter start of 2 with a
        // parameter length of -3 ends at 5. Two distances are summed first and converted once
        // through ArcLengthToAbsoluteU.
        return (SegmentStart, SegmentLength) switch
        {
            (IfcParameterValue startParam, IfcParameterValue lengthParam) =>
                startParam.Value + Math.Abs(lengthParam.Value),
            (IfcParameterValue startParam, IfcNonNegativeLengthMeasure lengthDist) =>
                ArcLengthToAbsoluteU(context, IfcPointByDistanceExpression.UToDistance(context, startParam.Value, parentCurve) + lengthDist.Value),
            (IfcNonNegativeLengthMeasure startDist, IfcParameterValue lengthParam) =>
                ArcLengthToAbsoluteU(context, startDist.Value) + Math.Abs(lengthParam.Value),
            (IfcNonNegativeLengthMeasure startDist, IfcNonNegativeLengthMeasure lengthDist) =>
                ArcLengthToAbsoluteU(context, startDist.Value + lengthDist.Value),
            (null, IfcParameterValue lengthParam) =>
                Math.Abs(lengthParam.Value),
            (null, IfcNonNegativeLengthMeasure lengthDist) =>
                ArcLengthToAbsoluteU(context, lengthDist.Value),
        };
    }

    public double EndToEndDistance(Apex.RenderContext context)
    {
        return SegmentEndDistance(context) - SegmentStartDistance(context);
    }

    public double ParameterRangeWidth(Apex.RenderContext context)
    {
        return SegmentEndParamSpace(context) - SegmentStartParamSpace(context);
    }

    private double ValueAsDistanceFromWholeParentCurveStart(Apex.RenderContext context, IfcNode node)
    {
        // A missing start counts as the start of the whole parent curve, distance 0.
        return node switch
        {
            IfcParameterValue param => IfcPointByDistanceExpression.ParamValueToDistance(context, param, parentCurve),
            IfcNonNegativeLengthMeasure dist => dist.Value,
            _ => 0d,
        };
    }

    private double ValueAsAbsoluteParameter(Apex.RenderContext context, IfcNode node)
    {
        // A missing start maps to parameter 0; a distance becomes the parent curve's parameter at
        // that arc length.
        return node switch
        {
            IfcParameterValue param => param.Value,
            IfcNonNegativeLengthMeasure dist => DistanceToParamValue(context, dist),
            _ => 0d,
        };
    }

    private double DistanceToParamValue(Apex.RenderContext context, IfcNonNegativeLengthMeasure nnlm)
    {
        return ArcLengthToAbsoluteU(context, nnlm.Value);
    }

    public int Steps
    {
        get { return ParentCurve is MiviVan.IFC4.IfcLine ? 2 : 30; }
    }

    public override string ToString()
    {
        string start = SegmentStart switch
        {
            IfcParameterValue param => string.Format("start pv {0}", param.Value),
            IfcNonNegativeLengthMeasure dist => string.Format("start nnlm {0}", dist.Value),
            _ => "",
        };
        string length = SegmentLength switch
        {
            IfcParameterValue param => string.Format("len pv {0}", param.Value),
            IfcNonNegativeLengthMeasure dist => string.Format("len nnlm {0}", dist.Value),
            _ => "",
        };
        return base.ToString() + string.Format(" {0}, {1} {2}", start, length, parentCurve);
    }

    internal double RangeRelativeUToDist(Apex.RenderContext context, double u)
    {
        // u is counted from the segment's start and is clamped only at the top. With start 2 and
        // width 3, u = 4 becomes 6 and is cut back to 5, while a negative u passes through
        // unchanged.
        double startU = SegmentStartParamSpace(context);
        double endU = startU + ParameterRangeWidth(context);
        u += startU;
        if (u > endU)
            u = endU;
        return AbsoluteUToDist(context, u);
    }

    internal double AbsoluteUToDist(Apex.RenderContext context, double u)
    {
        // Dispatches on the parent curve's concrete type; the first matching arm wins, and any
        // other curve type throws NotImplementedException.
        return ParentCurve switch
        {
            MiviVan.IFC4.IfcLine line => line.UToArcLength(context, u),
            IfcClothoid clothoid => clothoid.UToArcLength(context, u),
            MiviVan.IFC4x3rc3.IfcSpiral spiral => spiral.UToArcLength(context, u),
            MiviVan.IFC4.IfcCircle circle => circle.UToArcLength(context, u),
            MiviVan.IFC4x3rc3.IfcPolynomialCurve polynomial => polynomial.UToArcLength(context, u),
            _ => throw new NotImplementedException(string.Format("curve segment AbsoluteUToDist {0}", ParentCurve)),
        };
    }

    /// <summary>
    /// The point at parameter u counted from the segment's start: the parent curve from its point
    /// at the segment's start, turned so that its tangent there runs along X, then placed by the
    /// segment's placement.
    /// </summary>
    internal Apex.WideVector3 UToPoint(Apex.RenderContext context, double u)
    {
        double start = SegmentStartParamSpace(context);
        var startPoint = parentCurve.UToPoint(context, start);
        var along = parentCurve.UToTangent(context, start);
        // When Sense is false the parent curve is walked backwards from the start, so the offset
        // is taken at start - u.
        var offset = parentCurve.UToPoint(context, start + (Sense ? u : -u)) - startPoint;
        // Rotates the offset so that along maps onto +X, taking along as a unit vector in the XY
        // plane: with along (0,1), an offset of (0,1) becomes (1,0). Z is carried over unchanged.
        var local = new Apex.WideVector3(offset.X * along.X + offset.Y * along.Y, offset.Y * along.X - offset.X * along.Y, offset.Z);
        // Without a placement the point stays in the segment's local frame.
        return placement == null ? local : placement.Transform(context).TransformCoord(local);
    }

    internal Apex.WideVector3 DistToPoint(Apex.RenderContext context, double dist)
    {
        double u = DistToU(context, dist);
        return UToPoint(context, u);
    }

    internal double DistToU(Apex.RenderContext context, double dist)
    {
        // dist is counted from the segment's start, so the segment's start distance on the parent
        // curve is added before converting.
        double startDistance = SegmentStartDistance(context);
        return ArcLengthToAbsoluteU(context, dist + startDistance);
    }

    internal double ArcLengthToAbsoluteU(Apex.RenderContext context, double dist)
    {
        // Uses the same type dispatch as AbsoluteUToDist, in the opposite direction.
        return ParentCurve switch
        {
            MiviVan.IFC4.IfcLine line => line.ArcLengthToU(context, dist),
            IfcClothoid clothoid => clothoid.ArcLengthToU(context, dist),
            MiviVan.IFC4x3rc3.IfcSpiral spiral => spiral.ArcLengthToU(context, dist),
            MiviVan.IFC4.IfcCircle circle => circle.ArcLengthToU(context, dist),
            MiviVan.IFC4x3rc3.IfcPolynomialCurve polynomial => polynomial.ArcLengthToU(context, dist),
            _ => throw new NotImplementedException(string.Format("curve segment DistToAbsoluteU {0}", ParentCurve)),
        };
    }
}
