/*
 * Represents a 3D curve built from a horizontal base curve and a list of vertical segments. A
 * point at parameter u or distance dist takes X and Y from the base curve and height from the
 * inherited bounded-curve evaluation. CombineHorizAndVert merges the two. UToDist walks the
 * segments to find the one holding a parameter and asks that segment for the distance.
 */
using System;
using System.Linq;

namespace MiviVan.IFC4x3rc2;

[Apex.ApexResource(Apex.ClassID.IfcGradientCurve_4x3rc2)]
public class IfcGradientCurve : MiviVan.IFC4.IfcBoundedCurve
{
    public const string TypeName = "IFCGRADIENTCURVE";
    private MiviVan.IFC4.IfcBoundedCurve baseCurve;
    private IfcCurveSegment[] segments;
    private MiviVan.IFC4.IfcCartesianPoint endPoint;

    [Apex.ApexResource(320)]
    public MiviVan.IFC4.IfcBoundedCurve BaseCurve
    {
        get { return baseCurve; }
    }

    [Apex.ApexResource(322)]
    public IfcCurveSegment[] Segments
    {
        get { return segments; }
    }

    [Apex.ApexResource(324)]
    public MiviVan.IFC4.IfcCartesianPoint EndPoint
    {
        get { return endPoint; }
    }

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
        base.AssignAttributes(parent, context, false);
        baseCurve = IfcNode.GetChild<MiviVan.IFC4.IfcBoundedCurve>(this);
        segments = IfcNode.GetList<IfcCurveSegment>(this, 1, false);
        endPoint = IfcNode.GetChild<MiviVan.IFC4.IfcCartesianPoint>(this);
        if (compress)
            IfcNode.CompressSubNodes(this);
    }

    public override void Serialize(Apex.Archive ar)
    {
        base.Serialize(ar);
        ar.Serialize<MiviVan.IFC4.IfcBoundedCurve>(ref baseCurve);
        ar.Serialize<IfcCurveSegment>(ref segments);
        ar.Serialize<MiviVan.IFC4.IfcCartesianPoint>(ref endPoint);
    }

    public override int Dim
    {
        get { return baseCurve.Dim; }
    }

    internal double UToDist(Apex.RenderContext context, double u)
    {
        // u is spent segment by segment. With widths 3 and 4, u = 5 passes the first segment (5 >
        // 3), leaves 2, and is resolved as 2 within the second. The last segment takes any
        // remainder, and RangeRelativeUToDist clamps it to that segment's end.
        foreach (IfcSegment segment in segments)
        {
            if (segment is IfcCurveSegment curveSegment)
            {
                double width = curveSegment.ParameterRangeWidth(context);
                if (u <= width || ReferenceEquals(segment, segments.Last()))
                    return curveSegment.RangeRelativeUToDist(context, u);
                u -= width;
            }
            else
            {
                // Only curve segments carry a parameter range, so any other segment kind throws.
                throw new NotImplementedException(string.Format("UToDist {0}", segment));
            }
        }
        // Reached only when the segment list is empty.
        throw new NotImplementedException("UToDist without segments");
    }

    internal Apex.WideVector3 CombineHorizAndVert(in Apex.WideVector3 horizPos, in Apex.WideVector3 vertPos)
    {
        // X and Y come from the horizontal point and Z takes the vertical point's Y; the vertical
        // X and Z are not used.
        return new Apex.WideVector3(horizPos.X, horizPos.Y, vertPos.Y);
    }

    internal override Apex.WideVector3 UToPoint(Apex.RenderContext context, double u)
    {
        Apex.WideVector3 horizPos = BaseCurve.UToPoint(context, u);
        // The same u is passed to both evaluations.
        Apex.WideVector3 vertPos = base.UToPoint(context, u);
        return CombineHorizAndVert(in horizPos, in vertPos);
    }

    internal override Apex.WideVector3 DistToPoint(Apex.RenderContext context, double dist)
    {
        Apex.WideVector3 horizPos = BaseCurve.DistToPoint(context, dist);
        Apex.WideVector3 vertPos = base.DistToPoint(context, dist);
        return CombineHorizAndVert(in horizPos, in vertPos);
    }
}
