/*
 * One vertical alignment segment: start distance, horizontal length, start height, start and end
 * gradient, optional radius and type. GetYAtT01 gives the height at a fraction of the segment for
 * constant gradient, circular arc, parabolic arc and clothoid segments. For both arc types, which
 * way the curve bends is decided on first use by testing both choices against EndGradient. That
 * choice is cached in crest.
 */
using System;
using Apex;
using MiviVan.IFC4;
using static System.Math;

namespace MiviVan.IFC4x3rc2
{
    [ApexResource(ClassID.IfcAlignmentVerticalSegment_4x3rc2)]
    public partial class IfcAlignmentVerticalSegment : IfcAlignmentParameterSegment
    {
        public new const string TypeName = "IFCALIGNMENTVERTICALSEGMENT";

        #region Attributes

        double startDistAlong;
        [ApexResource(320)]
        public double StartDistAlong
        {
            get { return startDistAlong; }
        }

        double horizontalLength;
        [ApexResource(322)]
        public double HorizontalLength
        {
            get { return horizontalLength; }
        }

        double startHeight;
        [ApexResource(323)]
        public double StartHeight
        {
            get { return startHeight; }
        }

        double startGradient;
        [ApexResource(324)]
        public double StartGradient
        {
            get { return startGradient; }
        }

        double endGradient;
        [ApexResource(326)]
        public double EndGradient
        {
            get { return endGradient; }
        }

        double? radiusOfCurvature;
        [ApexResource(328)]
        public double? RadiusOfCurvature
        {
            get { return radiusOfCurvature; }
        }

        sbyte predefinedType;
        [ApexResource(329)]
        public IfcAlignmentVerticalSegmentTypeEnum PredefinedType
        {
            get { return (IfcAlignmentVerticalSegmentTypeEnum)predefinedType; }
        }
        #endregion

        /// <summary>
        /// Null until the first arc evaluation, then kept for the life of the object.
        /// </summary>
        bool? crest;

        public override string ToString()
        {
            return $"avseg h {startDistAlong} - {startDistAlong + horizontalLength}, hlen {horizontalLength}";
        }
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            startDistAlong = GetDouble(2);
            horizontalLength = GetDouble(3);
            startHeight = GetDouble(4);
            startGradient = GetDouble(5);
            endGradient = GetDouble(6);
            radiusOfCurvature = GetOptionalDouble(7);
            predefinedType = GetEnum<IfcAlignmentVerticalSegmentTypeEnum>(8);

            if (compress)
                CompressSubNodes();
        }
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref startDistAlong);
            ar.Serialize(ref horizontalLength);
            ar.Serialize(ref startHeight);
            ar.Serialize(ref startGradient);
            ar.Serialize(ref endGradient);
            ar.Serialize(ref radiusOfCurvature);
            ar.Serialize(ref predefinedType);
        }

        /// <summary>
        /// A constant gradient is straight and needs only 2 samples; every other type gets 30.
        /// </summary>
        public int Steps
        {
            get
            {
                var type = PredefinedType;
                switch (type)
                {
                    case IfcAlignmentVerticalSegmentTypeEnum.CONSTANTGRADIENT:
                        return 2;
                }
                return 30;
            }
        }

        /// <summary>
        /// The curve is a circle of radius R through (0, StartHeight) with slope StartGradient
        /// there. offs is R/√(1+g²). crest true takes the lower half of a circle centred at
        /// (−g·offs, H+offs), and false takes the upper half of one centred at (g·offs, H−offs).
        /// Example: g 0, R 1000, H 10, L 100 gives 15.013 for true and 4.987 for false. The result
        /// stays real only while the squared term is at most R². radiusOfCurvature must have a
        /// value.
        /// </summary>
        public double EvalCircularArc(double t01, bool crest)
        {
            var L = t01 * HorizontalLength;
            var R = radiusOfCurvature.Value;
            var offs = R / Sqrt(1 + StartGradient * StartGradient);
            return crest ? StartHeight - Sqrt(R * R - Pow(L + StartGradient * offs, 2)) + offs :
                 StartHeight + Sqrt(R * R - Pow(L - StartGradient * offs, 2)) - offs;
        }

        public double GetYAtT01(RenderContext context, double t01)
        {
            var type = PredefinedType;
            switch (type)
            {
                case IfcAlignmentVerticalSegmentTypeEnum.CIRCULARARC:
                    if (!crest.HasValue)
                    {
                        // Approximates the slope over the last 1% of the length for each choice
                        // and keeps the one closer to endGradient. Example: with g 0, R 1000 and
                        // length 100 the slopes are about +0.1005 and -0.1005, so an endGradient
                        // of 0.1 selects true.
                        var dt = 0.01;
                        var error = dt * HorizontalLength;
                        var p0 = EvalCircularArc(1, true);
                        var p1 = EvalCircularArc(1 - dt, true);
                        var cr = (p0 - p1) / error;
                        var p2 = EvalCircularArc(1, false);
                        var p3 = EvalCircularArc(1 - dt, false);
                        var cr2 = (p2 - p3) / error;
                        crest = Abs(cr - endGradient) < Abs(cr2 - endGradient);
                    }
                    return EvalCircularArc(t01, crest.Value);
                case IfcAlignmentVerticalSegmentTypeEnum.PARABOLICARC:
                    {
                        var R = radiusOfCurvature.Value;
                        double y0, gradient;
                        if (!crest.HasValue)
                        {
                            // L/R ± StartGradient are the end gradients for a positive or negative
                            // radius, and the closer one decides crest. Tracing the example: H 10,
                            // g 0.02, length 200, R 5000 and endGradient 0.06 give GD = 0.06 and
                            // GA = -0.02, so crest is true.
                            var GD = HorizontalLength / R + StartGradient;
                            var GA = HorizontalLength / -R + StartGradient;
                            crest = Abs(GD - endGradient) < Abs(GA - endGradient);
                        }
                        if (!crest.Value)
                            R = -R;

                        y0 = StartHeight;
                        gradient = StartGradient;

                        var l = HorizontalLength * t01;
                        var g = l / R + gradient;
                        // This is y0 + g·l + l²/(2R). Continuing the example at t01 = 1: g = 0.06,
                        // so y = 200 · 0.08 · 0.5 + 10 = 18.
                        var y = l * (g + gradient) * 0.5 + y0;
                        return y;
                    }
                case IfcAlignmentVerticalSegmentTypeEnum.CONSTANTGRADIENT:
                    // Height grows linearly with t01 from StartHeight.
                    return StartHeight + HorizontalLength * StartGradient * t01;
                case IfcAlignmentVerticalSegmentTypeEnum.CLOTHOID:
                    // The clothoid offset is added to the start tangent line, and the second
                    // argument is the product of length and radius.
                    return StartHeight + HorizontalLength * StartGradient * t01 +
                        MiviVan.IFC4.IfcTransitionCurveSegment2D.RawClothoidY(t01, HorizontalLength * radiusOfCurvature.Value);
                default:
                    break;
            }
            // Types not handled in the switch throw.
            throw new NotSupportedException();
        }

    }
}
