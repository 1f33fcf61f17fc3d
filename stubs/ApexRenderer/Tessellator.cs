// Stands in for the polygon tessellator of the native graphics library: contours (outer ones and holes) in a plane are cut into triangles by ear clipping.
using System;
using System.Collections.Generic;
using System.Linq;
using Apex;

namespace ApexRenderer
{
    /// <summary>
    /// Collects the contours between StartTess and EndTess. Contours turning the same way as the
    /// largest are outlines, the others holes, joined to the outline around them by a bridge.
    /// Each triangle goes to the receiver as three vertices; a vertex starts an external edge
    /// when the triangle's edge from it lies on a contour.
    /// </summary>
    class Tessellator
    {
        readonly List<List<WideVector3>> contours = new List<List<WideVector3>>();
        WideVector3? normal;
        readonly int winding;

        public Tessellator(WideVector3? normal, int winding)
        {
            this.normal = normal;
            this.winding = winding;
        }

        public void Add(IEnumerable<WideVector3> points)
        {
            var contour = points.ToList();
            if (contour.Count > 2)
                contours.Add(contour);
        }

        static double Area(List<double[]> poly)
        {
            double a = 0;
            for (int i = 0; i < poly.Count; i++)
            {
                var p = poly[i];
                var q = poly[(i + 1) % poly.Count];
                a += p[0] * q[1] - q[0] * p[1];
            }
            return a / 2;
        }

        static bool Inside(double[] p, List<double[]> poly)
        {
            bool inside = false;
            for (int i = 0, j = poly.Count - 1; i < poly.Count; j = i++)
                if ((poly[i][1] > p[1]) != (poly[j][1] > p[1]) && p[0] < (poly[j][0] - poly[i][0]) * (p[1] - poly[i][1]) / (poly[j][1] - poly[i][1]) + poly[i][0])
                    inside = !inside;
            return inside;
        }

        public void Emit(IVertexReceiver receiver)
        {
            if (contours.Count == 0)
                return;
            // Newell's normal when none was given, then two axes in the plane.
            double nx = 0, ny = 0, nz = 0;
            if (normal.HasValue)
            {
                nx = normal.Value.X; ny = normal.Value.Y; nz = normal.Value.Z;
            }
            else
                foreach (var c in contours)
                    for (int i = 0; i < c.Count; i++)
                    {
                        var p = c[i];
                        var q = c[(i + 1) % c.Count];
                        nx += (p.Y - q.Y) * (p.Z + q.Z);
                        ny += (p.Z - q.Z) * (p.X + q.X);
                        nz += (p.X - q.X) * (p.Y + q.Y);
                    }
            if (nx == 0 && ny == 0 && nz == 0)
                nz = 1;
            double[] u = Math.Abs(nx) < 0.9 * Math.Sqrt(nx * nx + ny * ny + nz * nz) ? new[] { 0.0, nz, -ny } : new[] { -nz, 0.0, nx };
            double[] v = { ny * u[2] - nz * u[1], nz * u[0] - nx * u[2], nx * u[1] - ny * u[0] };

            var points = new List<WideVector3>();
            var edges = new HashSet<long>();
            var flat = new List<List<double[]>>();
            void AddContour(List<WideVector3> c)
            {
                var poly = new List<double[]>();
                for (int i = 0; i < c.Count; i++)
                {
                    var p = c[i];
                    edges.Add((long)(points.Count + i) << 32 | (uint)(points.Count + (i + 1) % c.Count));
                    poly.Add(new[] { p.X * u[0] + p.Y * u[1] + p.Z * u[2], p.X * v[0] + p.Y * v[1] + p.Z * v[2], points.Count + i });
                }
                points.AddRange(c);
                flat.Add(poly);
            }
            foreach (var c in contours)
                AddContour(c);

            // Positive (2) and negative (3) winding keep only the area that the contours wind round
            // that way (where they cancel out nothing is left) and tessellate its outlines, which
            // turn positively round the normal. A corner that was given keeps its place; a new one
            // (where edges cross) lies at the level of the given corner nearest to it.
            if (winding == 2 || winding == 3)
            {
                var paths = new Clipper2Lib.PathsD(flat.Select(f => new Clipper2Lib.PathD(f.Select(q => new Clipper2Lib.PointD(q[0], q[1])))));
                var kept = Clipper2Lib.Clipper.Union(paths, new Clipper2Lib.PathsD(), winding == 2 ? Clipper2Lib.FillRule.Positive : Clipper2Lib.FillRule.Negative, 6);
                double uu = u[0] * u[0] + u[1] * u[1] + u[2] * u[2], vv = v[0] * v[0] + v[1] * v[1] + v[2] * v[2], nn = nx * nx + ny * ny + nz * nz;
                var given = flat.SelectMany(f => f).ToList();
                var corners = points.ToList();
                WideVector3 Lift(Clipper2Lib.PointD q)
                {
                    var near = given.OrderBy(f => (f[0] - q.x) * (f[0] - q.x) + (f[1] - q.y) * (f[1] - q.y)).First();
                    var p = corners[(int)near[2]];
                    if ((near[0] - q.x) * (near[0] - q.x) + (near[1] - q.y) * (near[1] - q.y) < 1e-10)
                        return p;
                    double level = (p.X * nx + p.Y * ny + p.Z * nz) / nn;
                    return new WideVector3(q.x * u[0] / uu + q.y * v[0] / vv + level * nx, q.x * u[1] / uu + q.y * v[1] / vv + level * ny, q.x * u[2] / uu + q.y * v[2] / vv + level * nz);
                }
                points.Clear();
                edges.Clear();
                flat.Clear();
                foreach (var path in kept.Where(k => k.Count > 2))
                    AddContour(path.Select(Lift).ToList());
                if (flat.Count == 0)
                    return;
            }

            var largest = flat.OrderByDescending(p => Math.Abs(Area(p))).First();
            var sign = Math.Sign(Area(largest));
            var outlines = flat.Where(p => Math.Sign(Area(p)) == sign).ToList();
            foreach (var hole in flat.Where(p => Math.Sign(Area(p)) != sign))
            {
                var outline = outlines.FirstOrDefault(o => Inside(hole[0], o)) ?? largest;
                // Bridge from the hole's rightmost point to the nearest outline point.
                int h = Enumerable.Range(0, hole.Count).OrderByDescending(i => hole[i][0]).First();
                int o2 = Enumerable.Range(0, outline.Count).OrderBy(i => Math.Pow(outline[i][0] - hole[h][0], 2) + Math.Pow(outline[i][1] - hole[h][1], 2)).First();
                var merged = outline.Take(o2 + 1).Concat(hole.Skip(h)).Concat(hole.Take(h + 1)).Concat(outline.Skip(o2)).ToList();
                outline.Clear();
                outline.AddRange(merged);
            }

            foreach (var outline in outlines)
                Clip(outline, sign, (a, b, c) =>
                {
                    foreach (var pair in new[] { (a, b), (b, c), (c, a) })
                    {
                        var p = points[pair.Item1];
                        bool external = edges.Contains((long)pair.Item1 << 32 | (uint)pair.Item2) || edges.Contains((long)pair.Item2 << 32 | (uint)pair.Item1);
                        receiver.OnTessellateVertex(p.X, p.Y, p.Z, external, external);
                    }
                });
        }

        /// <summary>Ear clipping: cuts off a convex corner holding no other point, until three are left.</summary>
        static void Clip(List<double[]> poly, int sign, Action<int, int, int> triangle)
        {
            var ring = new List<double[]>(poly);
            int guard = ring.Count * ring.Count;
            while (ring.Count > 3 && guard-- > 0)
            {
                bool cut = false;
                for (int i = 0; i < ring.Count && !cut; i++)
                {
                    var a = ring[(i + ring.Count - 1) % ring.Count];
                    var b = ring[i];
                    var c = ring[(i + 1) % ring.Count];
                    var turn = (b[0] - a[0]) * (c[1] - a[1]) - (c[0] - a[0]) * (b[1] - a[1]);
                    if (turn * sign <= 0)
                        continue;
                    var ear = new List<double[]> { a, b, c };
                    if (ring.Any(p => p != a && p != b && p != c && p[2] != a[2] && p[2] != b[2] && p[2] != c[2] && Inside(p, ear)))
                        continue;
                    triangle((int)a[2], (int)b[2], (int)c[2]);
                    ring.RemoveAt(i);
                    cut = true;
                }
                if (!cut)
                    break;
            }
            if (ring.Count == 3)
                triangle((int)ring[0][2], (int)ring[1][2], (int)ring[2][2]);
        }
    }
}
