/*
 * Gives curves a shared base for turning parameters into points, tangents and sample lists. Each
 * operation a subclass must supply has a default here that throws, traces or returns null.
 * PointToU, UToTangent and the trimming helpers are built on UToPoint, WholeCurvePoints3D and
 * CurvePoints3D, so a subclass that overrides those gets the rest. The static distance methods
 * integrate the travel of a horizontal and a vertical curve over a parameter range, after
 * InitPolynomials prepares each curve. The file also holds the abstract IfcConnectionGeometry and
 * IfcDirection, which reads its ratios lazily from its IfcReal children and caches the unit
 * vector.
 */
namespace MiviVan.IFC4
{
    using Apex;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public abstract class IfcConnectionGeometry : IfcEntity
    {
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
        }
    }

    public abstract partial class IfcCurve : IfcGeometricRepresentationItem
    {
        /// <summary>
        /// One trace state shared by all curve types, used by both NYI traces below.
        /// </summary>
        static TraceOnce nyi;
        /// <summary>
        /// A parameter interval, the segment of positions it spans, and the straight-line distance
        /// from a target point to that segment, worked out once in the constructor.
        /// </summary>
        private struct SearchRange1
        {
            public WideRange1 URange;
            public WideLine3 Positions;
            public double DistanceToFlatSegment;
            public SearchRange1(in WideRange1 u, in WideLine3 xyz, in WideVector3 target)
            {
                this.URange = u;
                this.Positions = xyz;
                this.DistanceToFlatSegment = Math.Sqrt(target.DistanceSquaredToLineSegment(xyz));
            }
        }
        /// <summary>
        /// Two-parameter form: a UV range, the triangle of positions over it, and the distance from
        /// the target to the nearest point on that triangle.
        /// </summary>
        private struct SearchRange2
        {
            public WideRange2 UVRange;
            public IGroup<WideVector3> Positions;
            public double DistanceToTri;
            public SearchRange2(in WideRange2 uv, IGroup<WideVector3> xyz, in WideVector3 target)
            {
                this.UVRange = uv;
                this.Positions = xyz;
                WideVector3 a = target.NearestPointOnTriangle(this.Positions);
                this.DistanceToTri = Math.Sqrt(target.DistanceSquared(in a));
            }
        }
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
        }

        public abstract int Dim { get; }

        /// <summary>
        /// One basis surface for a pcurve, one per associated geometry for a surface curve, and for
        /// a composite curve on a surface only the surfaces shared by every segment; any other
        /// curve gives an empty array. For example, segment 0 on {A, B} and segment 1 on {B} give
        /// {B}, and LINQ Intersect also drops repeats.
        /// </summary>
        public IfcSurface[] IfcGetBasisSurface()
        {
            // Result is probably intersected over all the segments
            var result = new List<IfcSurface>();

            var curve = this;
            if (curve is IfcPcurve p)
            {
                result.Add(p.BasisSurface);
            }
            else if (curve is IfcSurfaceCurve s)
            {
                result.AddRange(s.AssociatedGeometry.Select(ag => ag.BasisSurface));
            }
            else if (curve is IfcCompositeCurveOnSurface c)
            {
                var segments = c.Segments;
                var count = segments.Count();
                if (count > 0)
                {
                    result = segments[0].ParentCurve.IfcGetBasisSurface().ToList();
                    for (var i = 1; i < count; i++)
                    {
                        result = result.Intersect(segments[i].ParentCurve.IfcGetBasisSurface()).ToList();
                    }
                }
            }

            return result.ToArray();
        }

        internal virtual bool SupportsSampleUValues => false;

        /// <summary>
        /// Both lists are null unless a subclass overrides this, matching SupportsSampleUValues
        /// being false by default.
        /// </summary>
        internal virtual List<double> GetSampleUValues(RenderContext context, out List<double> colourChangeUValues)
        {
            colourChangeUValues = null;
            return null;
        }


        internal virtual List<double> GetSampleDistValues(RenderContext context, out List<double> colourChangeDistValues)
        {
            colourChangeDistValues = null;
            return null;
        }

        /// <summary>
        /// One point per parameter, in the same order, through UToPoint, so this throws for a curve
        /// that does not override UToPoint.
        /// </summary>
        internal void GetPositionsFromSampleUs(RenderContext context, List<double> uValues, out WideVector3[] positions)
        {
            int count = uValues.Count;
            positions = new WideVector3[count];
            for (int i = 0; i < count; i++)
            {
                positions[i] = UToPoint(context, uValues[i]);
            }
        }

        internal void GetPositionsAndTangentsFromSampleUs(RenderContext context, List<double> uValues, out WideVector3[] positions, out WideVector3[] tangents)
        {
            GetPositionsFromSampleUs(context, uValues, out positions);
            tangents = uValues.Select(u => UToTangent(context, u)).ToArray();
        }

        /// <summary>
        /// Keeps the parameters strictly between startU and endU and pins the two ends: {0, 0.2,
        /// 0.5, 0.9, 1} with 0.1 and 0.6 gives {0.1, 0.2, 0.5, 0.6}. The strict comparisons stop a
        /// value equal to a bound from appearing twice, and the inner values keep their input
        /// order.
        /// </summary>
        internal static List<double> TrimmedUValues(List<double> uValues, double startU, double endU)
        {
            var before = new List<double>() { startU };
            var middle = uValues.Where(u => u > startU && u < endU);
            var after = new List<double>() { endU };

            return before.Concat(middle).Concat(after).ToList();
        }

        internal virtual WideVector2[] CurvePoints2D(RenderContext context, bool backwards, double? start = null, double? length = null)
        {
            TraceOnce.Trace(ref nyi, this.GetType().Name + " Append NYI");
            return null;
        }

        /// <summary>
        /// Maps each non-empty curve tag to its curve by scanning the groups of tagged curves under
        /// the first shared node's first representation-items node; First throws if either node is
        /// missing. A repeated tag keeps the last curve seen, and a tagged item that is not an
        /// IfcCurve is stored as null.
        /// </summary>
        public static Dictionary<string, IfcCurve> CacheCurveTags(IfcFileData fileData)
        {
            var cachedCurveDefinitions = new Dictionary<string, IfcCurve>();

            var curveDefs = fileData.Nodes.OfType<IfcFileShared>().First().Nodes.OfType<IfcFileRepresentationItems>().First().Nodes.OfType<IfcFileGroupingByClass>()
                .Where(group => group.Contains(typeof(ITaggedCurve)));

            foreach (IfcFileGroupingByClass curveGroup in curveDefs)
            {
                foreach (ITaggedCurve curve in curveGroup.Nodes)
                {
                    string tag = curve.Tag;
                    if (!String.IsNullOrEmpty(tag))
                    {
                        cachedCurveDefinitions[tag] = curve as IfcCurve;
                    }
                }
            }

            return cachedCurveDefinitions;
        }


        internal virtual void AddToMesh(RenderContext context)
        {
            throw new Exception("Don't know how to add curve of type " + this.GetType());
        }

        internal virtual double ArcLengthToU(RenderContext context, double dist)
        {
            throw new Exception(String.Format("Don't know how to {0}.ArcLengthToU()", this.GetType()));
        }

        internal virtual WideVector3[] WholeCurvePoints3D(RenderContext context, bool backwards, out double[] t, WideVector2? receivedTConstraints = null)
        {
            TraceOnce.Trace(ref nyi, this.GetType().Name + " WholeCurvePoints3D NYI");
            t = null;
            return null;
        }

        /// <summary>
        /// Default ignores tStart and tEnd and returns the whole curve.
        /// </summary>
        internal virtual WideVector3[] CurvePoints3D(RenderContext context, bool backwards, double tStart, double tEnd, out double[] t)
        {
            return WholeCurvePoints3D(context, backwards, out t);
        }

        /// <summary>
        /// Unit range, unless a curve samples over another parameter interval.
        /// </summary>
        internal virtual WideRange1 USampleRange(RenderContext context)
        {
            return WideRange1.Unit;
        }

        internal virtual WideVector3 UToPoint(RenderContext context, double t)
        {
            throw new Exception(String.Format("UToPoint NYI {0}", this));
        }

        /// <summary>
        /// The parameter of the curve's sample point nearest to point; curves that know their
        /// parameter exactly override this.
        /// </summary>
        internal virtual double PointToU(RenderContext context, in WideVector3 point)
        {
            var points = WholeCurvePoints3D(context, false, out double[] t);
            if (points == null || t == null || points.Length == 0)
                throw new Exception(String.Format("PointToU NYI {0}", this));
            // Linear scan where, on equal distances, the earlier sample wins; the answer is only
            // as fine as the sampling.
            int nearest = 0;
            for (int i = 1; i < points.Length; i++)
                if ((points[i] - point).LengthSquared < (points[nearest] - point).LengthSquared)
                    nearest = i;
            return t[nearest];
        }

        /// <summary>
        /// The unit direction of the curve at parameter u, from the points just before and after it.
        /// </summary>
        public virtual WideVector3 UToTangent(RenderContext context, double u)
        {
            // Central difference: at u = 0.5 it compares the points at 0.499999 and 0.500001, so
            // at an end of the curve it evaluates just outside the range.
            const double step = 1e-6;
            return (UToPoint(context, u + step) - UToPoint(context, u - step)).Normalized;
        }

        /// <summary>
        /// Edge ends must be IfcVertexPoint or the casts throw; when sameSense is false the points
        /// are taken backwards.
        /// </summary>
        internal virtual WideVector3[] CurvePoints3DTrimToEdgeCurve(RenderContext context, IfcEdgeCurve edgeCurve, bool sameSense)
        {
            var edgeStart = ((IfcVertexPoint)edgeCurve.EdgeStart).Position;
            var edgeEnd = ((IfcVertexPoint)edgeCurve.EdgeEnd).Position;
            // Get the parameters of the edge start and end points.
            var t1 = PointToU(context, edgeStart);
            var t2 = PointToU(context, edgeEnd);

            double[] tDummy;
            return CurvePoints3D(context, !sameSense, t1, t2, out tDummy);
        }

        internal virtual WideVector3 DistToPoint(RenderContext context, double dist)
        {
            throw new NotImplementedException();
        }

        internal virtual void InitPolynomials(RenderContext a)
        { }

        // travel in both horizontal and vertical dirs = length of horiz/vert vector
        internal virtual double BothTravelContributions(double s)
        {
            return new WideVector2(HorizontalTravelContribution(s), VerticalTravelContribution(s)).Length;
        }
        internal virtual double HorizontalTravelContribution(double s)
        {
            //  dXYZ/ds length contributed by horiz 
            throw new NotImplementedException(this.GetType().Name + " HorizontalTravelContribution NYI");
        }
        internal virtual double VerticalTravelContribution(double s)
        {
            throw new NotImplementedException(this.GetType().Name + " VerticalTravelContribution NYI");
        }

        /// <summary>
        /// Length of a path driven by a horizontal and a vertical curve over sRange, found by
        /// adaptive Runge-Kutta with step at most 0.01 and tolerance 1e-6. With both curves the
        /// integrand is the hypotenuse of the two contributions, so 3 and 4 give 5. With one curve
        /// it is that contribution's absolute value, and with none the length is 0. vertSOffset
        /// shifts only the parameter passed to the vertical curve.
        /// </summary>
        public static double XCurveAndYCurveToDist3D(RenderContext context, IfcCurve horizCurve, IfcCurve vertCurve, in WideRange1 sRange, double vertSOffset = 0)
        {
            odeFunction1D stepFunction;

            if (vertCurve != null)
            {
                // Each curve's polynomials are set up before the integrand first calls it.
                vertCurve.InitPolynomials(context);

                if (horizCurve != null)
                {
                    horizCurve.InitPolynomials(context);
                    // Contribution of both horiz & vert
                    stepFunction = s => new WideVector2(horizCurve.HorizontalTravelContribution(s), vertCurve.VerticalTravelContribution(s + vertSOffset)).Length;
                }
                else
                {
                    // vert only
                    stepFunction = s => Math.Abs(vertCurve.VerticalTravelContribution(s + vertSOffset));
                }
            }
            else if (horizCurve != null)
            {
                horizCurve.InitPolynomials(context);
                // horiz only
                stepFunction = s => Math.Abs(horizCurve.HorizontalTravelContribution(s));
            }
            else
            {
                // neither!
                return 0;
            }

            return Apex.DirectX.General.AdaptiveRungeKutta1D(sRange.Min, sRange.Max, stepFunction, 0.01/*maxStep*/, 0.000001/*DINFEPS*/);
        }

        /// <summary>
        /// Like XCurveAndYCurveToDist3D, but the horizontal curve contributes
        /// BothTravelContributions, its own horizontal and vertical travel combined, before the
        /// vertical curve's travel is added in quadrature.
        /// </summary>
        public static double XYCurveAndYCurveToDist3D(RenderContext context, IfcCurve horizCurve, IfcCurve vertCurve, in WideRange1 sRange, double vertSOffset = 0)
        {
            odeFunction1D stepFunction;

            if (vertCurve != null)
            {
                vertCurve.InitPolynomials(context);

                if (horizCurve != null)
                {
                    horizCurve.InitPolynomials(context);
                    // Contribution of both horiz & vert
                    stepFunction = s => new WideVector2(horizCurve.BothTravelContributions(s), vertCurve.VerticalTravelContribution(s + vertSOffset)).Length;
                }
                else
                {
                    // vert only
                    stepFunction = s => Math.Abs(vertCurve.VerticalTravelContribution(s + vertSOffset));
                }
            }
            else if (horizCurve != null)
            {
                horizCurve.InitPolynomials(context);
                // horiz only
                stepFunction = s => Math.Abs(horizCurve.BothTravelContributions(s));
            }
            else
            {
                // neither!
                return 0;
            }

            return Apex.DirectX.General.AdaptiveRungeKutta1D(sRange.Min, sRange.Max, stepFunction, 0.01/*maxStep*/, 0.000001/*DINFEPS*/);
        }

        /// <summary>
        /// Uses this curve as horizontal, as vertical and as both over s from 10 to 25; uHor
        /// combines the two single lengths by Pythagoras to set beside uFUSE.
        /// </summary>
        public void TestFuseXY(RenderContext context)
        {
            var sRange = new WideRange1(10, 25);
            var s = sRange.Size;

            // horiz or vert only
            var u1 = XCurveAndYCurveToDist3D(context, this, null, sRange);
            var u2 = XCurveAndYCurveToDist3D(context, null, this, sRange);
            var uHor = Math.Sqrt(u1 * u1 + u2 * u2);
            var uFUSE = XCurveAndYCurveToDist3D(context, this, this, sRange);
        }

        /// <summary>
        /// An alignment curve samples its horizontal part against its vertical one, offset curves
        /// of either schema interpret their offsets, and a polyline returns its points; any other
        /// curve throws InvalidCastException.
        /// </summary>
        public WideVector3[] GetAlignmentPoints(RenderContext context)
        {
            var curve = this;
            if (curve is IfcAlignmentCurve c1)
            {
                return c1.Horizontal.GetPoints(context, c1.Vertical);
            }
            else if (curve is IfcOffsetCurveByDistances c2)
            {
                return c2.InterpretOffsetValues(context);
            }
            else if (curve is MiviVan.IFC4x3rc2.IfcOffsetCurveByDistances c3)
            {
                return c3.InterpretOffsetValues(context);
            }
            else if (curve is IfcPolyline c4)
            {
                return c4.PointsAsWideVector3;
            }
            else
            {
                throw new System.InvalidCastException();
            }
        }
    }

    [ApexResource(ClassID.IfcDirection4)]
    public class IfcDirection : IfcGeometricRepresentationItem
    {
        public const string TypeName = "IFCDIRECTION";
        /// <summary>
        /// Zero means the ratios have not been read yet; AssignValues fills this and both vectors
        /// on first use.
        /// </summary>
        private byte dimension;
        private WideVector3 directionRatios;
        private WideVector3 unit;

        /// <summary>
        /// Reads up to three IfcReal children once, and components past the count stay 0. For
        /// example, ratios (3, 4) give dimension 2 and unit (0.6, 0.8, 0).
        /// </summary>
        private void AssignValues()
        {
            if (dimension <= 0)
            {
                IfcReal[] reals = FlatChilds<IfcReal>().ToArray();
                dimension = (byte)reals.Length;
                if (dimension >= 1)
                {
                    directionRatios.X = reals[0].Value;
                }
                if (dimension >= 2)
                {
                    directionRatios.Y = reals[1].Value;
                }
                if (dimension >= 3)
                {
                    directionRatios.Z = reals[2].Value;
                }
                unit = directionRatios.Normalized;
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            AssignValues();
            base.AssignAttributes(parent, context, false);
        }

        /// <summary>
        /// Archives from version 0x10 store the wide vector, and older ones a narrow Vector3
        /// widened on load. unit is not stored and is rebuilt from the ratios when loading, and a
        /// loaded non-zero dimension stops AssignValues from reading the children again.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            if (ar.Version >= 0x10)
            {
                directionRatios.Serialize(ar);
            }
            else
            {
                Vector3 vector = directionRatios.Narrow;
                vector.Serialize(ar);
                if (!ar.Storing)
                {
                    directionRatios = vector.Wide;
                }
            }
            if (!ar.Storing)
            {
                unit = directionRatios.Normalized;
            }
            ar.Serialize(ref dimension);
        }

        public override string ToString()
        {
            // Two components for one or two dimensions, the full vector for three.
            return (base.ToString() + "=" + ((dimension > 2) ? directionRatios.ToString() : string.Format("{0}; {1}", directionRatios.X, directionRatios.Y)));
        }

        /// <summary>
        /// Read from the children on every call, unlike the cached vector properties.
        /// </summary>
        [ApexResource(0x12d)]
        public IfcReal[] DirectionRatios =>
            this.FlatChilds<IfcReal>().ToArray();

        [ApexResource(0x123)]
        public WideVector3 DirectionRatiosAsWideVector3
        {
            get
            {
                AssignValues();
                return directionRatios;
            }
        }

        public int Dim
        {
            get
            {
                AssignValues();
                return dimension;
            }
        }

        [ApexResource(0x1f6)]
        public WideVector3 UnitDirection
        {
            get
            {
                AssignValues();
                return unit;
            }
        }
    }
}
