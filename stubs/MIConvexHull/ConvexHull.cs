// Stands in for the MIConvexHull library: 2D and 3D convex hulls and the 2D Delaunay triangulation, by its own incremental hull, with only the members Apex calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace MIConvexHull
{
    public interface IVertex
    {
        double[] Position { get; }
    }

    public class DefaultVertex : IVertex
    {
        public double[] Position { get; set; }
    }

    /// <summary>
    /// A facet of a hull: an edge in 2D, a triangle in 3D. Vertices run counter-clockwise seen
    /// from outside, Normal points outward, and Adjacency[i] is the facet across from Vertices[i].
    /// </summary>
    public abstract class ConvexFace<TVertex, TFace>
        where TVertex : IVertex
        where TFace : ConvexFace<TVertex, TFace>
    {
        public TVertex[] Vertices { get; set; }
        public double[] Normal { get; set; }
        public TFace[] Adjacency { get; set; }
    }

    public abstract class TriangulationCell<TVertex, TCell> : ConvexFace<TVertex, TCell>
        where TVertex : IVertex
        where TCell : TriangulationCell<TVertex, TCell>
    {
    }

    public class DefaultTriangulationCell<TVertex> : TriangulationCell<TVertex, DefaultTriangulationCell<TVertex>>
        where TVertex : IVertex
    {
    }

    public class VoronoiEdge<TVertex, TCell>
        where TVertex : IVertex
        where TCell : TriangulationCell<TVertex, TCell>
    {
        public TCell Source { get; set; }
        public TCell Target { get; set; }
    }

    public class TriangulationComputationConfig
    {
    }

    public class ConvexHull<TVertex, TFace>
        where TVertex : IVertex
        where TFace : ConvexFace<TVertex, TFace>, new()
    {
        public IEnumerable<TVertex> Points { get; internal set; }
        public IEnumerable<TFace> Faces { get; internal set; }
    }

    public static class ConvexHull
    {
        /// <summary>
        /// The hull of 2D or 3D vertices (by the length of their Position). Throws
        /// ArgumentException when 3D vertices span no volume.
        /// </summary>
        public static ConvexHull<TVertex, TFace> Create<TVertex, TFace>(IList<TVertex> data)
            where TVertex : IVertex
            where TFace : ConvexFace<TVertex, TFace>, new()
        {
            var points = data.Select(v => v.Position).ToArray();
            var facets = points.Length == 0 ? new List<int[]>() : points[0].Length == 2 ? Hull.Hull2(points) : Hull.Hull3(points);
            return new ConvexHull<TVertex, TFace>
            {
                Points = facets.SelectMany(f => f).Distinct().Select(i => data[i]).ToList(),
                Faces = Hull.MakeFaces<TVertex, TFace>(data, points, facets, true),
            };
        }
    }

    public class DelaunayTriangulation<TVertex, TCell>
        where TVertex : IVertex
        where TCell : TriangulationCell<TVertex, TCell>, new()
    {
        public IEnumerable<TCell> Cells { get; private set; }

        /// <summary>
        /// The triangles of 2D vertices: the downward faces of the 3D hull of the points lifted
        /// onto the paraboloid z = x² + y² (taken about their centre, to keep precision).
        /// </summary>
        public static DelaunayTriangulation<TVertex, TCell> Create(IList<TVertex> data, TriangulationComputationConfig config)
        {
            var points = data.Select(v => v.Position).ToArray();
            if (points.Any(p => p.Length != 2)) throw new NotSupportedException("Only 2D triangulations are supported.");
            double cx = points.Average(p => p[0]), cy = points.Average(p => p[1]);
            double scale = points.Max(p => Math.Max(Math.Abs(p[0] - cx), Math.Abs(p[1] - cy)));
            var lifted = points.Select(p => new[] { (p[0] - cx) / scale, (p[1] - cy) / scale, 0.0 }).ToArray();
            foreach (var q in lifted) q[2] = q[0] * q[0] + q[1] * q[1];
            var lower = Hull.Hull3(lifted).Where(f => Hull.Normal(lifted, f)[2] < -1e-12).ToList();
            return new DelaunayTriangulation<TVertex, TCell> { Cells = Hull.MakeFaces<TVertex, TCell>(data, points, lower, false) };
        }
    }

    static class Hull
    {
        /// <summary>
        /// Monotone chain: the hull's edges counter-clockwise, collinear points left out.
        /// </summary>
        internal static List<int[]> Hull2(double[][] p)
        {
            var order = Enumerable.Range(0, p.Length).OrderBy(i => p[i][0]).ThenBy(i => p[i][1]).ToList();
            var chain = new List<int>();
            for (int pass = 0; pass < 2; pass++)
            {
                int start = chain.Count;
                foreach (var i in order)
                {
                    while (chain.Count >= start + 2 && Cross(p[chain[chain.Count - 2]], p[chain[chain.Count - 1]], p[i]) <= 0)
                        chain.RemoveAt(chain.Count - 1);
                    chain.Add(i);
                }
                if (chain.Count > 1) chain.RemoveAt(chain.Count - 1);
                order.Reverse();
            }
            return chain.Select((v, k) => new[] { v, chain[(k + 1) % chain.Count] }).ToList();
        }

        static double Cross(double[] o, double[] a, double[] b) =>
            (a[0] - o[0]) * (b[1] - o[1]) - (a[1] - o[1]) * (b[0] - o[0]);

        /// <summary>
        /// Incremental hull: a tetrahedron of far-apart points, then each point outside the hull
        /// replaces the faces it sees by faces joining it to their horizon.
        /// </summary>
        internal static List<int[]> Hull3(double[][] p)
        {
            double size = 0;
            for (int d = 0; d < 3; d++)
                size = Math.Max(size, p.Max(q => q[d]) - p.Min(q => q[d]));
            double eps = 1e-10 * size;

            int a = Enumerable.Range(0, p.Length).OrderBy(i => p[i][0]).First();
            int b = Farthest(p, i => Length(Sub(p[i], p[a])));
            int c = Farthest(p, i => Length(CrossProduct(Sub(p[b], p[a]), Sub(p[i], p[a]))));
            int d0 = Farthest(p, i => Math.Abs(Distance(p, new[] { a, b, c }, i)));
            if (!(Math.Abs(Distance(p, new[] { a, b, c }, d0)) > eps))
                throw new ArgumentException("The points span no volume.");
            if (Distance(p, new[] { a, b, c }, d0) > 0) { var t = b; b = c; c = t; }
            var faces = new[] { new[] { a, b, c }, new[] { a, d0, b }, new[] { b, d0, c }, new[] { c, d0, a } }
                .Select(f => new Face(p, f)).ToList();

            // Far points first, so that points on a face of the final hull are seldom taken as corners.
            var centre = Enumerable.Range(0, 3).Select(k => (p[a][k] + p[b][k] + p[c][k] + p[d0][k]) / 4).ToArray();
            foreach (int i in Enumerable.Range(0, p.Length).OrderByDescending(k => Length(Sub(p[k], centre))))
            {
                var edges = new HashSet<(int, int)>();
                foreach (var face in faces)
                {
                    face.Seen = Dot(face.N, p[i]) - face.D > eps;
                    if (face.Seen)
                        for (int k = 0; k < 3; k++)
                            edges.Add((face.V[k], face.V[(k + 1) % 3]));
                }
                if (edges.Count == 0) continue;
                faces.RemoveAll(face => face.Seen);
                foreach (var (u, v) in edges)
                    if (!edges.Contains((v, u)))
                        faces.Add(new Face(p, new[] { u, v, i }));
            }
            return faces.Select(face => face.V).ToList();
        }

        /// <summary>
        /// A hull triangle with its outward unit normal N and offset D (N·x = D on its plane).
        /// </summary>
        class Face
        {
            public readonly int[] V;
            public readonly double[] N;
            public readonly double D;
            public bool Seen;

            public Face(double[][] p, int[] v)
            {
                V = v;
                N = Normal(p, v);
                D = Dot(N, p[v[0]]);
            }
        }

        static int Farthest(double[][] p, Func<int, double> distance) =>
            Enumerable.Range(0, p.Length).OrderByDescending(distance).First();

        /// <summary>
        /// Signed distance of point i from the plane of triangle f, positive on its outer side.
        /// </summary>
        static double Distance(double[][] p, int[] f, int i) => Dot(Normal(p, f), Sub(p[i], p[f[0]]));

        static double Dot(double[] x, double[] y) => x[0] * y[0] + x[1] * y[1] + x[2] * y[2];

        /// <summary>
        /// The outward unit normal of a hull facet (an edge in 2D, a triangle in 3D).
        /// </summary>
        internal static double[] Normal(double[][] p, int[] f)
        {
            var e = Sub(p[f[1]], p[f[0]]);
            var n = f.Length == 2 ? new[] { e[1], -e[0] } : CrossProduct(e, Sub(p[f[2]], p[f[0]]));
            var length = Length(n);
            return n.Select(x => x / length).ToArray();
        }

        static double[] Sub(double[] x, double[] y) => x.Select((v, k) => v - y[k]).ToArray();

        static double[] CrossProduct(double[] x, double[] y) =>
            new[] { x[1] * y[2] - x[2] * y[1], x[2] * y[0] - x[0] * y[2], x[0] * y[1] - x[1] * y[0] };

        static double Length(double[] x) => Math.Sqrt(x.Sum(v => v * v));

        /// <summary>
        /// Builds the caller's facet objects and links each to its neighbours: facets that share
        /// all vertices but one.
        /// </summary>
        internal static List<TFace> MakeFaces<TVertex, TFace>(IList<TVertex> data, double[][] p, List<int[]> facets, bool withNormals)
            where TVertex : IVertex
            where TFace : ConvexFace<TVertex, TFace>, new()
        {
            var faces = facets.Select(f => new TFace
            {
                Vertices = f.Select(i => data[i]).ToArray(),
                Normal = withNormals ? Normal(p, f) : null,
                Adjacency = new TFace[f.Length],
            }).ToList();
            var byRidge = new Dictionary<(int, int), List<int>>();
            for (int k = 0; k < facets.Count; k++)
                for (int i = 0; i < facets[k].Length; i++)
                {
                    var ridge = Ridge(facets[k], i);
                    if (!byRidge.TryGetValue(ridge, out var list)) byRidge[ridge] = list = new List<int>();
                    list.Add(k);
                }
            for (int k = 0; k < facets.Count; k++)
                for (int i = 0; i < facets[k].Length; i++)
                {
                    var other = byRidge[Ridge(facets[k], i)].Where(j => j != k).ToList();
                    if (other.Count > 0) faces[k].Adjacency[i] = faces[other[0]];
                }
            return faces;
        }

        /// <summary>
        /// The vertices of facet f other than its i-th, as an ordered pair (-1 for a missing
        /// second one).
        /// </summary>
        static (int, int) Ridge(int[] f, int i)
        {
            var rest = f.Where((v, k) => k != i).OrderBy(v => v).ToArray();
            return (rest[0], rest.Length > 1 ? rest[1] : -1);
        }
    }
}
