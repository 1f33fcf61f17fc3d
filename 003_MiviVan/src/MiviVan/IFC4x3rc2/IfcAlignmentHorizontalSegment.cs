/*
 * One horizontal alignment segment: start point, start direction, start and end radius, length and
 * type. GetXZAtT01 maps a fraction of the segment to a plan point. Lines and circular arcs are
 * worked out directly. Other types take a local curve from the IfcTransitionCurveSegment2D
 * routines chosen in RawCurve, which is then turned onto the start direction and mirrored by the
 * radius sign. Steps says how many samples a caller should take.
 */
using System;
using Apex;
using static System.Math;

namespace MiviVan.IFC4x3rc2
{
    [ApexResource(ClassID.IfcAlignmentHorizontalSegment_4x3rc2)]
    public partial class IfcAlignmentHorizontalSegment : IfcAlignmentParameterSegment
    {
        public new const string TypeName = "IFCALIGNMENTHORIZONTALSEGMENT";

        #region Attributes

        /// <summary>
        /// Taken from a child node, not from an indexed attribute.
        /// </summary>
        MiviVan.IFC4.IfcCartesianPoint startPoint;
        [ApexResource(320)]
        public MiviVan.IFC4.IfcCartesianPoint StartPoint
        {
            get { return startPoint; }
        }

        double startDirection;
        [ApexResource(322)]
        public double StartDirection
        {
            get { return startDirection; }
        }

        double startRadiusOfCurvature;
        [ApexResource(324)]
        public double StartRadiusOfCurvature
        {
            get { return startRadiusOfCurvature; }
        }

        double endRadiusOfCurvature;
        [ApexResource(326)]
        public double EndRadiusOfCurvature
        {
            get { return endRadiusOfCurvature; }
        }

        double segmentLength;
        [ApexResource(328)]
        public double SegmentLength
        {
            get { return segmentLength; }
        }

        double? gravityCenterLineHeight;
        [ApexResource(330)]
        public double? GravityCenterLineHeight
        {
            get { return gravityCenterLineHeight; }
        }

        sbyte predefinedType;
        [ApexResource(332)]
        public MiviVan.IFC4.IfcAlignmentHorizontalSegmentTypeEnum PredefinedType
        {
            get { return (MiviVan.IFC4.IfcAlignmentHorizontalSegmentTypeEnum)predefinedType; }
        }

        #endregion

        WideMatrix43 reflection;
        double bearing;
        bool cachedAlready;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            startPoint = GetChild<MiviVan.IFC4.IfcCartesianPoint>();
            startDirection = GetDouble(3);
            startRadiusOfCurvature = GetDouble(4);
            endRadiusOfCurvature = GetDouble(5);
            segmentLength = GetDouble(6);
            gravityCenterLineHeight = GetOptionalDouble(7);
            predefinedType = GetEnum<MiviVan.IFC4.IfcAlignmentHorizontalSegmentTypeEnum>(8);

            if (compress)
                CompressSubNodes();
        }
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref startPoint);
            ar.Serialize(ref startDirection);
            ar.Serialize(ref startRadiusOfCurvature);
            ar.Serialize(ref endRadiusOfCurvature);
            ar.Serialize(ref segmentLength);
            ar.Serialize(ref gravityCenterLineHeight);
            ar.Serialize(ref predefinedType);
        }

        public WideVector2 StartXY => StartPoint.ToWideVector3().XY;
        /// <summary>
        /// Converts StartDirection to radians with the context factor and subtracts bearing, giving
        /// a unit vector. Example: 90 with a degree factor of π/180 and bearing 0 gives about (0,
        /// 1).
        /// </summary>
        public WideVector2 StartVector(RenderContext context) =>
            new WideVector2(Cos(context.AngleUnitInRadians * StartDirection - bearing), Sin(context.AngleUnitInRadians * StartDirection - bearing));

        /// <summary>
        /// Ignores both arguments and negates the end radius, or the start radius when the end
        /// radius is 0. Example: start 200 and end 0 give -200, while start 0 and end 300 give
        /// -300.
        /// </summary>
        double GetR(MiviVan.IFC4.IfcAlignmentHorizontalSegmentTypeEnum type, double t01)
        {
            return -(EndRadiusOfCurvature != 0 ? EndRadiusOfCurvature : StartRadiusOfCurvature);
        }
        /// <summary>
        /// A line needs only its two ends, so it gets 2 steps. Every curved type gets 40.
        /// </summary>
        public int Steps
        {
            get
            {
                switch (PredefinedType)
                {
                    case MiviVan.IFC4.IfcAlignmentHorizontalSegmentTypeEnum.LINE:
                        return 2;

                    default:
                        return 40;
                }

            }
        }

        /// <summary>
        /// The point at the fraction t01 of the segment, laid along its start direction: straight
        /// for a line, round the circle for an arc (a positive radius turns left), else the
        /// transition curve towards the radius of GetR.
        /// </summary>
        public WideVector2 GetXZAtT01(RenderContext context, double t01)
        {
            // Arc length walked from the start point.
            double el = t01 * SegmentLength;
            var dir = StartVector(context);
            switch (PredefinedType)
            {
                case MiviVan.IFC4.IfcAlignmentHorizontalSegmentTypeEnum.LINE:
                    return StartXY + dir * el;
                case MiviVan.IFC4.IfcAlignmentHorizontalSegmentTypeEnum.CIRCULARARC:
                {
                    double radius = StartRadiusOfCurvature;
                    // toCentre is the unit vector from the start point to the circle's centre, on
                    // the side chosen by the radius sign.
                    var toCentre = dir.Perp * -Sign(radius);
                    var fromCentre = toCentre * -Abs(radius);
                    // Signed angle, so the sign of the radius sets the direction of rotation.
                    // Example: radius 100 and el 50 give 0.5 rad.
                    double swept = el / radius;
                    // The centre is StartXY + toCentre·|radius|, and fromCentre rotated by swept
                    // is added to it. At el = 0 there is no rotation, so toCentre·|radius| +
                    // fromCentre cancels and the result is the start point.
                    return StartXY + toCentre * Abs(radius)
                        + new WideVector2(fromCentre.X * Cos(swept) - fromCentre.Y * Sin(swept), fromCentre.X * Sin(swept) + fromCentre.Y * Cos(swept));
                }
                default:
                {
                    // RawCurve gets |r| and returns X along the start direction and Y across it. Y
                    // is negated when r is negative, which a positive stored radius gives because
                    // GetR negates it.
                    double r = GetR(PredefinedType, t01);
                    var local = RawCurve(PredefinedType, el, SegmentLength, Abs(r));
                    return StartXY + dir * local.X + dir.Perp * (r < 0 ? -local.Y : local.Y);
                }
            }
        }

        /// <summary>
        /// GetXZAtT01 handles LINE and CIRCULARARC before this is reached. Any type not listed
        /// here, those two included, throws ArgumentException. HELMERTCURVE uses the biquadratic
        /// parabola routine.
        /// </summary>
        internal static WideVector2 RawCurve(MiviVan.IFC4.IfcAlignmentHorizontalSegmentTypeEnum type, double el, double L, double R)
        {
            switch (type)
            {
                 case MiviVan.IFC4.IfcAlignmentHorizontalSegmentTypeEnum.HELMERTCURVE:
                   return MiviVan.IFC4.IfcTransitionCurveSegment2D.RawBiquadraticParabola(el, L, R);
                case MiviVan.IFC4.IfcAlignmentHorizontalSegmentTypeEnum.BLOSSCURVE:
                    return MiviVan.IFC4.IfcTransitionCurveSegment2D.RawBloss(el, L, R);
                case MiviVan.IFC4.IfcAlignmentHorizontalSegmentTypeEnum.CLOTHOID:
                   return MiviVan.IFC4.IfcTransitionCurveSegment2D.RawClothoid(el, L, R);
                case MiviVan.IFC4.IfcAlignmentHorizontalSegmentTypeEnum.COSINECURVE:
                    return MiviVan.IFC4.IfcTransitionCurveSegment2D.RawCosine(el, L, R);
                case MiviVan.IFC4.IfcAlignmentHorizontalSegmentTypeEnum.SINECURVE:
                    return MiviVan.IFC4.IfcTransitionCurveSegment2D.RawSine(el, L, R);
                case MiviVan.IFC4.IfcAlignmentHorizontalSegmentTypeEnum.CUBIC:
                    return MiviVan.IFC4.IfcTransitionCurveSegment2D.RawCubicParabola(el, L, R);
                default:
                    throw new ArgumentException($"unimplemented curve type {type}");
            }
        }
    }
}
