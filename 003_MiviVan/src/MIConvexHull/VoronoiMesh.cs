using System;
using System.Collections.Generic;
using System.Linq;

namespace MIConvexHull
{
    /// <summary>
    /// Class containing factory methods for creating <see cref="VoronoiMesh{TVertex, TCell, TEdge}"/> instances.
    /// </summary>
    public static class VoronoiMesh
    {
        /// <summary>
        /// Creates a new instance of the <see cref="VoronoiMesh{TVertex, TCell, TEdge}"/> class.
        /// </summary>
        /// <param name="data">The data or sites of the voronoi mesh.</param>
        /// <param name="config">Configuration of the triangulation computation.</param>
        /// <returns>The voronoi mesh consisting of <see cref="DefaultTriangulationCell{TVertex}"/> and <see cref="VoronoiEdge{TVertex, DefaultTriangulationCell{TVertex}}"/> instances.</returns>
        public static VoronoiMesh<TVertex, TCell, TEdge> Create<TVertex, TCell, TEdge>(
            IList<TVertex> data,
            TriangulationComputationConfig config = null)
            where TVertex : IVertex
            where TCell : TriangulationCell<TVertex, TCell>, new()
            where TEdge : VoronoiEdge<TVertex, TCell>, new()
        {
            return VoronoiMesh<TVertex, TCell, TEdge>.Create(data, config);
        }

        /// <summary>
        /// Creates a new instance of the <see cref="VoronoiMesh{TVertex, TCell, TEdge}"/> class.
        /// </summary>
        /// <param name="data">The data or sites of the voronoi mesh.</param>
        /// <param name="config">Configuration of the triangulation computation.</param>
        /// <returns>The voronoi mesh consisting of <see cref="DefaultTriangulationCell{TVertex}"/> and <see cref="VoronoiEdge{TVertex, DefaultTriangulationCell{TVertex}}"/> instances.</returns>
        public static VoronoiMesh<TVertex, DefaultTriangulationCell<TVertex>, VoronoiEdge<TVertex, DefaultTriangulationCell<TVertex>>> Create<TVertex>(
            IList<TVertex> data,
            TriangulationComputationConfig config = null)
            where TVertex : IVertex
        {
            return VoronoiMesh<TVertex, DefaultTriangulationCell<TVertex>, VoronoiEdge<TVertex, DefaultTriangulationCell<TVertex>>>.Create(data, config);
        }

        /// <summary>
        /// Creates a new instance of the <see cref="VoronoiMesh{TVertex, TCell, TEdge}"/> class.
        /// </summary>
        /// <param name="data">The data or sites of the voronoi mesh.</param>
        /// <param name="config">Configuration of the triangulation computation.</param>
        /// <returns>The voronoi mesh consisting of <see cref="DefaultTriangulationCell{TVertex}"/> and <see cref="VoronoiEdge{TVertex, DefaultTriangulationCell{TVertex}}"/> instances.</returns>
        public static VoronoiMesh<DefaultVertex, DefaultTriangulationCell<DefaultVertex>, VoronoiEdge<DefaultVertex, DefaultTriangulationCell<DefaultVertex>>> Create(
            IList<double[]> data,
            TriangulationComputationConfig config = null)
        {
            // The raw coordinate arrays are copied with ToArray, so later changes to the caller's
            // arrays do not move the vertices of the built mesh.
            return VoronoiMesh<DefaultVertex, DefaultTriangulationCell<DefaultVertex>, VoronoiEdge<DefaultVertex, DefaultTriangulationCell<DefaultVertex>>>.Create(
                data.Select(p => new DefaultVertex { Position = p.ToArray() }).ToList(), config);
        }

        /// <summary>
        /// Creates a new instance of the <see cref="VoronoiMesh{TVertex, TCell, TEdge}"/> class.
        /// </summary>
        /// <param name="data">The data or sites of the voronoi mesh.</param>
        /// <param name="config">Configuration of the triangulation computation.</param>
        /// <returns>The voronoi mesh consisting of <see cref="DefaultTriangulationCell{TVertex}"/> and <see cref="VoronoiEdge{TVertex, DefaultTriangulationCell{TVertex}}"/> instances.</returns>
        public static VoronoiMesh<TVertex, TCell, VoronoiEdge<TVertex, TCell>> Create<TVertex, TCell>(
            IList<TVertex> data,
            TriangulationComputationConfig config = null)
            where TVertex : IVertex
            where TCell : TriangulationCell<TVertex, TCell>, new()
        {
            return VoronoiMesh<TVertex, TCell, VoronoiEdge<TVertex, TCell>>.Create(data, config);
        }
    }

    /// <summary>
    /// A generic voronoi mesh class.
    /// </summary>
    /// <typeparam name="TVertex">The vertex type of the <see cref="VoronoiMesh{TVertex, TCell, TEdge}.Vertices"/> references.</typeparam>
    /// <typeparam name="TEdge">The edge type.</typeparam>
    /// <typeparam name="TCell">The type of the cells.</typeparam>
    public class VoronoiMesh<TVertex, TCell, TEdge>
        where TVertex : IVertex
        where TCell : TriangulationCell<TVertex, TCell>, new()
        where TEdge : VoronoiEdge<TVertex, TCell>, new()
    {
        /// <summary>
        /// Gets the collection of vertexes in the trianglation.
        /// </summary>
        public IEnumerable<TCell> Vertices { get; private set; }

        /// <summary>
        /// Gts a collection of all unqiue edges in the voronoi mesh.
        /// </summary>
        public IEnumerable<TEdge> Edges { get; private set; }

        /// <summary>
        /// Creates a new instance of the <see cref="VoronoiMesh{TVertex,TCell}"/> class.
        /// Generates a Voronoi <see cref="Edges"/> graph, skipping duplicated edges, for a the delaunay <see cref="DelaunayTriangulation{TVertex,TCell}.Cells"/>.
        /// </summary>
        /// <param name="data">The sites of the mesh.</param>
        /// <param name="config">Configuration of the triangulation computation.</param>
        /// <returns></returns>
        public static VoronoiMesh<TVertex, TCell, TEdge> Create(IList<TVertex> data, TriangulationComputationConfig config)
        {
            // Null data is rejected here, before the triangulation is attempted.
            if (data == null) { throw new ArgumentNullException("data"); }

            var delaunay = DelaunayTriangulation<TVertex, TCell>.Create(data, config);
            // Each pair of neighbouring cells is visited once from each side; the direction-blind
            // comparer keeps only the first of the two edges.
            var faces = new HashSet<TEdge>(new EdgeComparer());
            foreach (var cell in delaunay.Cells)
            {
                for (int k = 0; k < cell.Adjacency.Length; k++)
                {
                    TCell adjacentCell = cell.Adjacency[k];
                    // A null entry marks a face on the convex hull with no cell beyond it, so hull
                    // faces give no Voronoi edge.
                    if (adjacentCell != null)
                    {
                        faces.Add(new TEdge { Source = cell, Target = adjacentCell });
                    }
                }
            }

            // Each Delaunay cell stands as one Voronoi vertex, and its neighbours across shared
            // faces give the edges.
            var vm = new VoronoiMesh<TVertex, TCell, TEdge>
            {
                Vertices = delaunay.Cells,
                Edges = faces.ToList()
            };
            return vm;
        }

        /// <summary>
        /// The constructor is private so that instances come only from Create.
        /// </summary>
        private VoronoiMesh()
        {
        }

        private class EdgeComparer : IEqualityComparer<TEdge>
        {
            public bool Equals(TEdge x, TEdge y)
            {
                // Edges count as equal in either direction, so (a,b) and (b,a) match.
                return
                    (x.Source == y.Source && x.Target == y.Target) ||
                    (x.Source == y.Target && x.Target == y.Source);
            }

            public int GetHashCode(TEdge obj)
            {
                // XOR is symmetric, which keeps the hash equal for both directions as Equals
                // needs; the hash of an edge from a cell to itself is always zero.
                return obj.Source.GetHashCode() ^ obj.Target.GetHashCode();
            }
        }
    }
}
