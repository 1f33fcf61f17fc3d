/*
 * A trimmed curve is the part of a basis curve (circle, ellipse or line) between two trims, each
 * given as a point, a parameter or a reference. AssignAttributes reads the two trim selects at
 * attributes 1 and 2, then the sense agreement and the master representation. CurvePoints2D and
 * CurvePoints3D follow the same steps: turn each trim into a parameter (an angle for conics, a U
 * for lines), adjust the angles to the sweep direction set by senseAgreement, then sample the
 * conic or take the two line points. The 2D version keeps only X and Y. AddToMesh hands the 2D
 * points to the tessellator as one contour.
 */
using System;
using System.Linq;

namespace MiviVan.IFC2x3
{
    using Apex;

    [ApexResource(ClassID.IfcTrimmedCurve)]
    public class IfcTrimmedCurve : IfcBoundedCurve
    {
        public const string TypeName = "IFCTRIMMEDCURVE";

        private bool senseAgreement;
        /// <summary>
        /// Stored as an sbyte and cast to IfcTrimmingPreference by MasterRepresentation.
        /// </summary>
        private sbyte masterRepresentation;

        [ApexResource(310)]
        public IfcCurve BasisCurve
        {
            get {
                return GetChild<IfcCurve>();
            }
        }

        [ApexResource(311)]
        public INode[] Trim1
        {
            // Trim1 holds the flat children of node 1 that are not references; Trim2 does the same
            // for node 2.
            get { return (Nodes[1] as IfcNode).FlatChilds<IfcNode>().Where(n => !(n is IfcReference)).ToArray(); }
        }

        [ApexResource(312)]
        public INode[] Trim2
        {
            get { return (Nodes[2] as IfcNode).FlatChilds<IfcNode>().Where(n => !(n is IfcReference)).ToArray(); }
        }

        [ApexResource(313)]
        public bool SenseAgreement
        {
            get {
                return senseAgreement;
            }
        }
        [ApexResource(314)]
        public IfcTrimmingPreference MasterRepresentation
        {
            get { return (IfcTrimmingPreference)masterRepresentation; }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            IfcSelect.AssignAttributes<IfcTrimmingSelect>(this, 1, context, compress);
            IfcSelect.AssignAttributes<IfcTrimmingSelect>(this, 2, context, compress);
            senseAgreement = GetValue(this, 3, false);
            masterRepresentation = GetEnum<IfcTrimmingPreference>(this, 4);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // An archive older than version 6 being read has neither field, so they keep false and
            // 0. Storing always writes both.
            if (!ar.Storing && ar.Version < 6)
                return;
            ar.Serialize(ref senseAgreement);
            ar.Serialize(ref masterRepresentation);
        }

        public override int Dim
        {
            get
            {
                // Dim is 0 when there is no basis curve, otherwise the basis curve's Dim.
                if (BasisCurve == null)
                    return 0;
                else
                    return BasisCurve.Dim;
            }
        }

        internal override void AddToMesh(RenderContext context)
        {
            // Trimming is done without reversing (backwards is false), and the whole point array
            // becomes one contour.
            var points = CurvePoints2D(context, false);
            context.DDC.dc.AddTessContour2(points, (uint)points.Length);
        }

        // start/end points of the curves or the parameters may not match
        internal override WideVector2[] CurvePoints2D(RenderContext context, bool backwards)
        {
            var trim1 = Trim1;
            // Either trim being empty yields an empty point array, not a partial curve.
            if (trim1.Length == 0)
                return new WideVector2[] { };
            var trim2 = Trim2;
            if (trim2.Length == 0)
                return new WideVector2[] { };

            var radians = new double[2];
            var outIndex = 0;
            var trim = new INode[][] { trim1, trim2 };
            for (var t = 0; t < trim.Length; t++, outIndex++)
            {
                var comp = trim[t];
                var i = 0;
                IfcTrimmingSelect selectWrapper = comp[i] as IfcTrimmingSelect;
                // advance to second to better the chances of having two parameter values
                if (i < comp.Length - 1 && selectWrapper.Value is IfcCartesianPoint)
                {
                    // If the first entry is a point and a second exists, the second is used
                    // whatever it holds. Example: [point, parameter 90] uses 90; a lone point is
                    // used as the point.
                    i++;
                    selectWrapper = comp[i] as IfcTrimmingSelect;
                }
                var trimSelect = selectWrapper.Value;
                // A point becomes an angle on a circle or ellipse, or a U on a line.
                if (trimSelect is IfcCartesianPoint cartesianPoint)
                {
                    var translation = cartesianPoint.ToWideVector3();
                    var curve = BasisCurve;
                    switch (curve)
                    {
                        case IfcCircle circle:
                            radians[outIndex] = RadiansFromPoint(context, translation, circle);
                            break;
                        case IfcEllipse ellipse:
                            radians[outIndex] = RadiansFromPoint(context, translation, ellipse);
                            break;
                        case IfcLine line:
                            radians[outIndex] = line.PointToU(translation);
                            break;
                        default:
                            // For any other basis curve, continue still runs t++ and outIndex++,
                            // so this trim's parameter stays 0.
                            continue;
                    }
                }
                else if (trimSelect is IfcParameterValue)
                {
                    // Only conic parameters are scaled to radians. A factor of π/180 turns 90 into
                    // π/2, while a line U keeps its value.
                    radians[outIndex] = (trimSelect as IfcParameterValue).Value;
                    if (BasisCurve is IfcConic)
                        radians[outIndex] *= context.AngleUnitInRadians;
                }
                else // IfcReference
                {
                    // A reference trim holds its parameter as the first float attribute of the
                    // wrapper node, defaulting to 0.
                    IfcNode reference = selectWrapper;
                    // get out the parameter value
                    radians[outIndex] = GetFloat(reference, 0, 0f);
                    if (BasisCurve is IfcConic)
                        radians[outIndex] *= context.AngleUnitInRadians;
                }
            }
            // there is no ambiguity as to whether we want the positive sweep or the negative one
            // and the start angle might be specified as non-normalised
            if (BasisCurve is IfcConic conic)
            {
                // With sense agreement the sweep runs upward, so the end must exceed the start.
                // Example: start 3π/2, end π/2 makes end 5π/2, a sweep of π. Equal angles become a
                // full turn.
                if (senseAgreement)
                {
                    if (radians[0] >= radians[1])
                        radians[1] += 2.0 * Math.PI;
                }
                else
                {
                    // Against the sense the start must exceed the end. Example: start π/2, end
                    // 3π/2 makes start 5π/2, which sweeps down to 3π/2.
                    if (radians[0] <= radians[1])
                        radians[0] += 2.0 * Math.PI;
                }
                var conicPoints = conic.ConicPoints3D(context, backwards, radians[0], radians[1]);

                // Conic points are sampled in 3D and their Z is dropped.
                return conicPoints.Select(p => p.XY).ToArray();
            }
            // For a line the two U values and the sense flag go to PointWhereU, and the first two
            // returned points form the segment.
            var points = (BasisCurve as IfcLine).PointWhereU(radians, senseAgreement);
            return new WideVector2[] { points[0].XY, points[1].XY };
        }

        internal override WideVector3[] CurvePoints3D(RenderContext context, bool backwards, WideVector2? uRangeIgnored)
        {
            var trim1 = Trim1;
            if (trim1.Length == 0)
                return new WideVector3[] { };
            var trim2 = Trim2;
            if (trim2.Length == 0)
                return new WideVector3[] { };

            var radians = new double[2];
            var outIndex = 0;
            var trim = new INode[][] { trim1, trim2 };
            for (var t = 0; t < trim.Length; t++, outIndex++)
            {
                var comp = trim[t];
                var i = 0;
                IfcTrimmingSelect selectWrapper = comp[i] as IfcTrimmingSelect;
                // advance to second to better the chances of having two parameter values
                if (i < comp.Length - 1 && selectWrapper.Value is IfcCartesianPoint)
                {
                    i++;
                    selectWrapper = comp[i] as IfcTrimmingSelect;
                }
                var trimSelect = selectWrapper.Value;
                if (trimSelect is IfcCartesianPoint cartesianPoint)
                {
                    var translation = cartesianPoint.ToWideVector3();
                    var curve = BasisCurve;
                    switch (curve)
                    {
                        case IfcCircle circle:
                            radians[outIndex] = RadiansFromPoint(context, translation, circle);
                            break;
                        case IfcEllipse ellipse:
                            radians[outIndex] = RadiansFromPoint(context, translation, ellipse);
                            break;
                        case IfcLine line:
                            radians[outIndex] = line.PointToU(translation);
                            break;
                        default:
                            continue;
                    }
                }
                else if (trimSelect is IfcParameterValue)
                {
                    radians[outIndex] = (trimSelect as IfcParameterValue).Value;
                    if (BasisCurve is IfcConic)
                        radians[outIndex] *= context.AngleUnitInRadians;
                }
                else // IfcReference
                {
                    IfcNode reference = selectWrapper;
                    // get out the parameter value
                    radians[outIndex] = GetFloat(reference, 0, 0f);
                    if (BasisCurve is IfcConic)
                        radians[outIndex] *= context.AngleUnitInRadians;
                }
            }
            // there is no ambiguity as to whether we want the positive sweep or the negative one
            // and the start angle might be specified as non-normalised
            if (BasisCurve is IfcConic conic)
            {
                if (senseAgreement)
                {
                    if (radians[0] >= radians[1])
                        radians[1] += 2.0 * Math.PI;
                }
                else
                {
                    if (radians[0] <= radians[1])
                        radians[0] += 2.0 * Math.PI;
                }
                // The 3D path returns the sampled conic points as they are, Z included.
                return conic.ConicPoints3D(context, backwards, radians[0], radians[1]);

            }
            // The line case returns just the two end points, as in the 2D path.
            var points = (BasisCurve as IfcLine).PointWhereU(radians, senseAgreement);
            return new WideVector3[] { points[0], points[1] };
        }

        /// <summary>
        /// The point is moved into the conic's local frame by the inverse transform, and atan2 of
        /// its local X and Y gives the angle. Negative results are shifted into [0, 2π); local
        /// (0,-1) gives -π/2, which becomes 3π/2.
        /// </summary>
        private static double RadiansFromPoint(RenderContext context, in WideVector3 point, IfcConic circle)
        {
            var transform = circle.Transform(context);
            var relPoint = transform.Inverted.TransformCoordXY(point);
            var angle = relPoint.Atan2;
            if (angle < 0.0) angle += 2.0 * Math.PI;
            return angle;
        }
    }
}
