/*
 * Evaluates a rational B-spline surface with the GShark NURBS library. Weights are read as a grid
 * from attribute 12. Knots are expanded from distinct values and multiplicities into full lists.
 * The sample context combines control points, weights and knots into one GShark NurbsSurface
 * covering the unit square. UVToPoint and GetNormalAt evaluate that surface, and PointToUV
 * searches its regions for the closest parameters. Every evaluation method casts its context to
 * the local type, so it needs a context made by GetSampleContext.
 */
using Apex;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using GShark.Core;
using GShark.Geometry;


namespace MiviVan.IFC4
{
    //ENTITY IfcRationalBSplineSurfaceWithKnots

    [ApexResource(ClassID.IfcRationalBSplineSurfaceWithKnots4)]
    public class IfcRationalBSplineSurfaceWithKnots : IfcBSplineSurfaceWithKnots
    {
        public const string TypeName = "IFCRATIONALBSPLINESURFACEWITHKNOTS";

        /// <summary>
        /// These are full knot lists, with each knot repeated by its multiplicity, built on first
        /// use by ExpandKnots and then kept.
        /// </summary>
        double[] longhandUKnotArray;
        double[] longhandVKnotArray;

        double[][] weightsData2D;

        [ApexResource(330)]
        public double[][] WeightsData { get { return weightsData2D; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // Position 12 follows the knotted surface's twelve attributes; the grid is indexed
            // [row][column] like the control grid, and the sample context relies on that.
            this.weightsData2D = IfcNode.GetJaggedArray<double>((IfcNode)this, 12, required: false);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // Version 53 and versions 60 onwards hold the grid directly; every other version goes
            // through the older flat layout below.
            if (ar.Version == 53 || ar.Version >= 60)
            {
                {
                    ar.Serialize(ref weightsData2D);
                }
                return;
            }

            // old Apex1 structure

            if (ar.Version >= ApexVersion.V11)
            {
                double[] weightsData = null;
                // The flat array must hold at least rows times columns values for the reshaping
                // below.
                ar.SerializeUpgradedFloatArray(ref weightsData);

                // The old flat layout is reshaped into a grid the same size as the control grid,
                // at flat index i * columns + j. Example: a 4 by 3 control grid gives 4 rows of 3.
                var (rows, columns) = (ControlPointsList.Length, ControlPointsList[0].Length);

                this.weightsData2D = new double[rows][];

                for (var i = 0; i < rows; i++)
                {
                    var rowValues = new double[columns];
                    this.weightsData2D[i] = rowValues;

                    for (var j = 0; j < columns; j++)
                    {
                        rowValues[j] = weightsData[i * columns + j];
                    }
                }
            }
            else
            {
                // Archives before V11 hold a single float here, passed through dummy to keep the
                // later fields aligned.
                float dummy = 0;
                ar.Serialize(ref dummy);
            }
        }

        /// <summary>
        /// Fills the cache on the first call only, writing each knot out as many times as its
        /// multiplicity. Example: knots 0, 0.5, 1 with multiplicities 3, 1, 3 give 0, 0, 0, 0.5, 1,
        /// 1, 1. Multiplicities is read once for each knot, so it needs at least as many entries as
        /// knots.
        /// </summary>
        private double[] ExpandKnots(ref double[] longhandKnotArray, double[] knots, int[] multiplicities)
        {
            if (longhandKnotArray == null)
            {
                int lK = multiplicities.Sum();
                longhandKnotArray = new double[lK];
                int l = 0;
                for (var j = 0; j < knots.Length; j++)
                {
                    var m = multiplicities[j];
                    for (var i = 0; i < m; i++)
                    {
                        longhandKnotArray[l++] = knots[j];
                    }
                }
            }
            return longhandKnotArray;
        }

        protected double[] LonghandUKnots
        {
            get
            {
                return ExpandKnots(ref longhandUKnotArray, UKnots, UMultiplicities);
            }
        }
        protected double[] LonghandVKnots
        {
            get
            {
                return ExpandKnots(ref longhandVKnotArray, VKnots, VMultiplicities);
            }
        }

        /// <summary>
        /// Each call builds a new context, including a new GShark surface; the other overrides here
        /// expect this type.
        /// </summary>
        public override SampleContext GetSampleContext(RenderContext context)
        {
            return new LocalSampleContext(this, context);
        }

        /// <summary>
        /// One NURBS piece and the part of the surface's uv square it covers; PointToUV passes over
        /// regions marked isDodgy.
        /// </summary>
        class Region
        {
            public NurbsSurface nurbs;
            public WideRange2 uvRange;
            public bool isDodgy;
        }

        class LocalSampleContext : SampleContext
        {
            public List<Region> regions;
            public NurbsSurface GSharkSurface;

            /// <summary>
            /// Pairs each control point with its weight as a Point4 (x, y, z, w), row by row, so
            /// the weight grid needs a value for every control point.
            /// </summary>
            public LocalSampleContext(IfcRationalBSplineSurfaceWithKnots surf, RenderContext renderContext)
            {
               var ifcPoints = surf.ControlPointsAs2DArray();
                //init beziers
                var controlPoint4Array = new List<List<Point4>>();
                for (var i = 0; i < ifcPoints.Length; i++)
                {
                    var pl = ifcPoints[i];
                    var point4Row = new List<Point4>(pl.Length);
                    controlPoint4Array.Add(point4Row);
                    for (var j = 0; j < pl.Length; j++)
                    {
                        var pt = new Point4(pl[j].X, pl[j].Y, pl[j].Z, surf.weightsData2D[i][j]);
                        point4Row.Add(pt);
                    }
                }

                var uknots=new KnotVector(surf.LonghandUKnots);
                var vknots=new KnotVector(surf.LonghandVKnots);

                // The package builds a surface with given knots only through its own (internal)
                // constructor.
                GSharkSurface = (NurbsSurface)Activator.CreateInstance(typeof(NurbsSurface), BindingFlags.Instance | BindingFlags.NonPublic, null,
                    new object[] { surf.UDegree, surf.VDegree, uknots, vknots, controlPoint4Array }, null);

                // The knots span 0..1, so the whole surface is one region over the unit square.
                regions = new List<Region> { new Region { nurbs = GSharkSurface, uvRange = WideRange2.Unit } };
            }
            public static DisplayList debugDList;
        }


        /// <summary>
        /// uv goes to GShark unchanged, so it must lie in the parameter range of the context's
        /// surface.
        /// </summary>
        public override WideVector3 UVToPoint(in WideVector2 uv, SampleContext sampleContext)
        {
            var context = (LocalSampleContext)sampleContext;
            var p4 = context.GSharkSurface.PointAt(uv.U,uv.V);
            return new WideVector3(p4.X, p4.Y, p4.Z);
        }

        /// <summary>
        /// The normal is not looked up by point: the point is first mapped to uv through PointToUV,
        /// and GShark then evaluates the normal there. The normal is therefore that of the nearest
        /// surface point found.
        /// </summary>
        public override WideVector3 GetNormalAt(in WideVector3 point, SampleContext sampleContext)
        {
            var context = (LocalSampleContext)sampleContext;
            var surface = context.GSharkSurface;
            var uv = PointToUV(point, sampleContext);
            var p4 = surface.EvaluateAt(uv.X, uv.Y, GShark.Enumerations.EvaluateSurfaceDirection.Normal);
            return new WideVector3(p4.X, p4.Y, p4.Z);
        }

        /// <summary>
        /// For each region not marked isDodgy, GShark gives the closest parameter. That value is
        /// mapped into the region's uv range, clamped to 0..1, and kept if its surface point lies
        /// nearest the query by squared distance. With the single region built here, this is the
        /// closest parameter clamped to the unit square. If every region is skipped, the result is
        /// (0, 0).
        /// </summary>
        public override WideVector2 PointToUV(in WideVector3 point, SampleContext sampleContext)
        {
            var context = (LocalSampleContext)sampleContext;
            var surface = context.GSharkSurface;
            var targetPoint = new GShark.Geometry.Point3(point.X, point.Y, point.Z);
            try
            {
                var dis2 = double.MaxValue;
                var res = default(WideVector2);
                var rs = context.regions;

                for(var i=0;i<rs.Count;i++)
                {
                    if (rs[i].isDodgy) continue;
                    var surf = rs[i].nurbs;
                    var uv = (WideVector2)surf.ClosestParameter(targetPoint);
                    var abs = rs[i].uvRange.Lerp(uv);
                    var clampedUV = abs.Clamp01;
                    var np = UVToPoint(clampedUV, sampleContext);
                    var dis = np.DistanceSquared(point);
                    if(dis<dis2)
                    {
                        dis2 = dis;
                        res = clampedUV;
                    }
                }
                // worstDistErr is static, so it records the largest miss seen across all surfaces
                // so far.
                if (dis2 > worstDistErr * worstDistErr)
                {
                    worstDistErr = Math.Sqrt(dis2);
                }
                return res;
            }
            // Can not make a match it would seem
            catch
            {
                // Any exception thrown during the search falls back to the base class's mapping.
                return base.PointToUV(point, sampleContext);
            }
        }

        static double worstDistErr;

        /// <summary>
        /// Every context gets the unit square, the same range PointToUV clamps to.
        /// </summary>
        public override WideRange2 UVSampleRange(SampleContext context)
        {
            // Shouldn't this just be unit space in the regions? Given we've to go through the range transformations anyway it's 
            // probably not an issue... but then the nurbs uvs in the regions will be scrambled relative to the face space i.e.
            // The full surface i.e. untrimmed!!
            return WideRange2.Unit;
        }

        public override System.Drawing.Point UVSampleSteps { get { return base.UVSampleSteps;} }

        /// <summary>
        /// Wrapping in u follows the UClosed flag read from attribute 4.
        /// </summary>
        public override bool WrapsInU { get { return this.UClosed; } }
    }
}
