/*
 * Base for solids swept along a directrix curve between a start and an end. Each of the two is a
 * curve parameter, an arc-length distance, or left out. StartU and EndU turn those into parameter
 * values on the directrix. GetDirectrixPositionsAndTangents then samples the directrix between
 * them for subclasses that build the swept geometry.
 */
using System.Collections.Generic;

namespace MiviVan.IFC4x3rc2;

public abstract class IfcDirectrixCurveSweptAreaSolid : MiviVan.IFC4.IfcSweptAreaSolid
{
    private MiviVan.IFC4.IfcCurve directrix;

    [Apex.ApexResource(320)]
    public MiviVan.IFC4.IfcCurve Directrix
    {
        get { return directrix; }
    }

    [Apex.ApexResource(321)]
    public IfcNode StartParam
    {
        get { return IfcNode.GetChild<IfcCurveMeasureSelect>(this, 0).Value; }
    }

    [Apex.ApexResource(322)]
    public IfcNode EndParam
    {
        get { return IfcNode.GetChild<IfcCurveMeasureSelect>(this, 1).Value; }
    }

    public double StartU(Apex.RenderContext context)
    {
        // A distance is converted through the directrix. A missing start falls back to the lowest
        // parameter of the directrix's sample range, and EndU likewise falls back to the highest.
        return StartParam switch
        {
            IfcParameterValue param => param.Value,
            IfcNonNegativeLengthMeasure dist => Directrix.ArcLengthToU(context, dist.Value),
            _ => Directrix.USampleRange(context).Min,
        };
    }

    public double EndU(Apex.RenderContext context)
    {
        return EndParam switch
        {
            IfcParameterValue param => param.Value,
            IfcNonNegativeLengthMeasure dist => Directrix.ArcLengthToU(context, dist.Value),
            _ => Directrix.USampleRange(context).Max,
        };
    }

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
        base.AssignAttributes(parent, context, false);
        directrix = IfcNode.GetChild<MiviVan.IFC4.IfcCurve>(this);
        // Attributes 3 and 4 hold the start and end measures, which StartParam and EndParam read
        // back as child selects 0 and 1.
        IfcSelect.AssignAttributes<IfcCurveMeasureSelect>(this, 3, context, compress);
        IfcSelect.AssignAttributes<IfcCurveMeasureSelect>(this, 4, context, compress);
        if (compress)
            IfcNode.CompressSubNodes(this);
    }

    public override void Serialize(Apex.Archive ar)
    {
        base.Serialize(ar);
        ar.Serialize<MiviVan.IFC4.IfcCurve>(ref directrix);
    }

    protected void GetDirectrixPositionsAndTangents(Apex.RenderContext context, out Apex.WideVector3[] positions, out Apex.WideVector3[] tangents)
    {
        double startU = StartU(context);
        double endU = EndU(context);
        tangents = null;
        // Only a directrix that can list sample parameters supplies tangents. The other path fills
        // positions alone and leaves tangents null, which callers must accept.
        if (Directrix.SupportsSampleUValues)
        {
            List<double> sampleUs = Directrix.GetSampleUValues(context, out List<double> _);
            sampleUs = MiviVan.IFC4.IfcCurve.TrimmedUValues(sampleUs, startU, endU);
            Directrix.GetPositionsAndTangentsFromSampleUs(context, sampleUs, out positions, out tangents);
            return;
        }
        positions = Directrix.CurvePoints3D(context, false, startU, endU, out double[] _);
    }
}
