///---------------------------
///DO NOT CHANGE THIS FILE
///The contents of this file are generated with IFC4_CSharp.rb
///---------------------------

using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using Apex;
using MiviVan.IFC2x3;

namespace MiviVan.IFC4
{
    /// <summary>
    /// The geometric segments are the IfcLineIndex and IfcArcIndex. The use is restricted to 2D bounded curves to be used e.g. as directrix for the IfcSweptDiskSolid, to define an axis curve, or for bounding boxes of a footprint.
    /// </summary>
    [Apex.ApexResource(Apex.ClassID.IfcIndexedPolyCurve)]
    internal partial class IfcIndexedPolyCurve : IfcBoundedCurve
    {
        public new const string TypeName = "IFCINDEXEDPOLYCURVE";
        private IfcSegmentIndexSelect[] segments;
        private bool? selfIntersect;

        /// <summary>
        /// The dimension follows the point list, so a 2D coordinate list makes the whole curve 2D.
        /// </summary>
        public override int Dim { get { return Points.Dim; } }
        [Apex.ApexResource(310)]
        public IfcCartesianPointList Points { get { return GetChild<IfcCartesianPointList>(0); } }

        [Apex.ApexResource(311)]
        public IfcSegmentIndexSelect[] Segments { get { return segments; } }

        [Apex.ApexResource(312)]
        public bool? SelfIntersect { get { return selfIntersect; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // Node 1 holds the segment list; when it is absent, segments stays null and the point
            // getters return the raw coordinates as the curve.
            if (Nodes.Length > 1)
            {
                var segmentList = (Nodes[1] as IfcNode);
                var sn = segmentList.Nodes;
                // Each entry is assigned as a segment select in place, so the OfType filter below
                // picks up the converted nodes and drops any entry that did not become one.
                for (int i = 0; i < sn.Length; ++i) segmentList.AssignAttributes<IfcSegmentIndexSelect>(i, context, compress);

                this.segments = sn.OfType<IfcSegmentIndexSelect>().ToArray();
            }
            // Attribute 2 is optional, so the result is null when the file leaves it out.
            this.selfIntersect = GetOptionalBool(2);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // Segments and the flag are archived in the same order in which a read restores them.
            ar.Serialize(ref this.segments);
            ar.Serialize(ref this.selfIntersect);
        }

        /// <summary>
        /// Parameters are just the point indices, so four points give t = 0, 1, 2, 3;
        /// GetThePoints3D throws when the point list is not 3D.
        /// </summary>
        internal override WideVector3[] WholeCurvePoints3D(RenderContext context, bool backwards, out double[] t, WideVector2? receivedTConstraints)
        {
            var data = GetThePoints3D(context);
            t = new double[data.Length];
            for (int i = 0; i < data.Length; ++i) t[i] = i;
            return data;
        }

        internal override WideVector2[] CurvePoints2D(RenderContext context, bool backwards, double? start, double? length)
        {
            // Goes through GetThePoints2D, which throws when the point list is not 2D.
            return GetThePoints2D(context);
        }

        /// <summary>
        /// Hands on the points of the circular arc that starts at p0, passes p1 and ends at p2,
        /// both ends included; three points in a line give the line.
        /// </summary>
        private static void AddArcPoints(in Apex.WideVector3 p0, in Apex.WideVector3 p1, in Apex.WideVector3 p2, System.Action<Apex.WideVector3> add)
        {
            var u = p1 - p0;
            var v = p2 - p0;
            var w = Apex.WideVector3.Cross(u, v);
            // Compares the squared sine of the angle between u and v with 1e-18, so the test does
            // not depend on the scale of the coordinates; a nearly straight triple gives just its
            // two ends.
            if (w.LengthSquared < 1e-18 * u.LengthSquared * v.LengthSquared)
            {
                add(p0);
                add(p2);
                return;
            }
            // Circumcentre of the three points. For example p0 = (1,0,0), p1 = (0,1,0), p2 =
            // (-1,0,0) give w = (0,0,2) and centre = (0,0,0).
            var centre = p0 + (Apex.WideVector3.Cross(v, w) * u.LengthSquared + Apex.WideVector3.Cross(w, u) * v.LengthSquared) * (0.5 / w.LengthSquared);
            double radius = (p0 - centre).Length;
            var e1 = (p0 - centre) * (1 / radius);
            // e1 and e2 span the arc plane, with e2 turned 90° from e1 about w so that angles grow
            // from p0 towards p1; in the example e2 = (0,1,0).
            var e2 = Apex.WideVector3.Cross(w.Normalized, e1);
            var toEnd = p2 - centre;
            // Angle of p2 measured from p0 in that plane; in the example atan2(0, -1) = π.
            double sweep = System.Math.Atan2(toEnd.Dot(e2), toEnd.Dot(e1));
            // Moving the angle into (0, 2π] makes the sweep always run the way that passes p1,
            // even when the arc is longer than a half circle.
            if (sweep <= 0)
                sweep += 2 * System.Math.PI;
            // The sample count comes from the sweep and radius; the loop divides by count - 1, so
            // angle 0 gives p0 and the last sample lands on p2.
            int count = MiviVan.IFC2x3.IfcConic.PointCount(sweep, radius);
            for (int i = 0; i < count; i++)
            {
                double angle = sweep * i / (count - 1);
                add(centre + e1 * (radius * System.Math.Cos(angle)) + e2 * (radius * System.Math.Sin(angle)));
            }
        }

        private void AddPoint(List<Apex.WideVector3> list, in Apex.WideVector3 point)
        {
            // add point only if it is not near the last one, to eliminate zero-length segments
            if (list.Count > 0)
            {
                Apex.WideVector3 p = point;
                Apex.WideVector3 q = list.Last();
                // A squared distance under 1e-8 is a distance under 1e-4, so a segment that starts
                // where the previous one ended does not add its first point twice.
                if (p.DistanceSquared(in q) < 1e-8) return;
            }
            list.Add(point);
        }

        private void AddPoint(List<Apex.WideVector2> list, in Apex.WideVector2 point)
        {
            // add point only if it is not near the last one, to eliminate zero-length segments
            if (list.Count > 0)
            {
                Apex.WideVector2 p = point;
                Apex.WideVector2 q = list.Last();
                if (p.DistanceSquared(in q) < 1e-8) return;
            }
            list.Add(point);
        }

        internal override void AddToMesh(RenderContext context)
        {
            var points = this.Points;
            // Only 3D and 2D coordinate lists add a contour; any other point list adds nothing to
            // the mesh.
            if (points is IfcCartesianPointList3D)
            {
                var data = GetThePoints3D(context);
                context.DDC.dc.AddTessContour3(data, (uint)data.Length);
            }
            else if (points is IfcCartesianPointList2D)
            {
                var data = GetThePoints2D(context);
                var N = (uint)data.Length;
                context.DDC.dc.AddTessContour2(data, N);
            }
        }


        private WideVector3[] GetThePoints3D(RenderContext context)
        {
            var cList = this.Points as IfcCartesianPointList3D;
            if (cList != null)
            {
                var cData = cList.ToWideVector3Array();
                // With no segments, the coordinate list itself is the polyline.
                if (this.segments == null) return cData;
                else
                {
                    List<WideVector3> pointList = new List<WideVector3>();
                    // Segments are expanded in their stored order, and all of them feed one point
                    // list, so the output is a single chain.
                    foreach (var node in this.Segments.Select(seg => seg.Value))
                    {
                        {
                            var arc = node as IfcArcIndex;
                            if (arc != null)
                            {
                                var iList = arc.Value;
                                // An arc needs exactly three indices: start, a point on the arc
                                // and end; other lengths are skipped.
                                if (iList.Length != 3) continue;
                                // Indices are 1-based, so index 1 reads cData[0]; an index outside
                                // the list throws.
                                var p0 = cData[iList[0] - 1];
                                var p1 = cData[iList[1] - 1];
                                var p2 = cData[iList[2] - 1];
                                AddArcPoints(in p0, in p1, in p2, p => { AddPoint(pointList, in p); });
                                continue;
                            }
                        }
                        {
                            var line = node as IfcLineIndex;
                            if (line != null)
                            {
                                var iList = line.Value;
                                // A line needs at least two indices; shorter ones add no points.
                                if (iList.Length < 2) continue;
                                foreach (var z in iList) AddPoint(pointList, in cData[z - 1]);
                                continue;
                            }
                        }
                    }
                    return pointList.ToArray();
                }
            }
            // Reached only when the point list is not 3D.
            throw new Exception("expected 3d in indexed poly curve");
        }

        private WideVector2[] GetThePoints2D(RenderContext context)
        {
            var cList = this.Points as IfcCartesianPointList2D;
            if (cList != null)
            {
                var cData = cList.ToWideVector2Array();
                // Here an empty segment array also falls back to the raw coordinates.
                if (this.segments == null || this.segments.Length == 0) return cData;
                else
                {
                    List<WideVector2> pointList = new List<WideVector2>();
                    foreach (var node in this.Segments.Select(seg => seg.Value))
                    {
                        {
                            var arc = node as IfcArcIndex;
                            if (arc != null)
                            {
                                var iList = arc.Value;
                                if (iList.Length != 3) continue;
                                // The 2D points are lifted to z = 0 so that the 3D arc routine can
                                // be reused, and the sampled points are cut back to XY before they
                                // are stored.
                                var p0 = cData[iList[0] - 1].XY0;
                                var p1 = cData[iList[1] - 1].XY0;
                                var p2 = cData[iList[2] - 1].XY0;
                                AddArcPoints(in p0, in p1, in p2, p => { var xy = p.XY; AddPoint(pointList, in xy); });
                                continue;
                            }
                        }
                        {
                            var line = node as IfcLineIndex;
                            if (line != null)
                            {
                                var iList = line.Value;
                                // Two indices and longer index lists both add every listed point
                                // in order.
                                if (iList.Length == 2)
                                {
                                    foreach (var z in iList) AddPoint(pointList,in cData[z-1]);
                                }
                                else if (iList.Length > 2)
                                {
                                    foreach (var z in iList) AddPoint(pointList, in cData[z-1]);
                                }
                                continue;
                            }
                        }
                    }
                    return pointList.ToArray();
                }
            }
            // Reached only when the point list is not 2D.
            throw new Exception("expected 2d in indexed poly curve");
        }
    }
}
