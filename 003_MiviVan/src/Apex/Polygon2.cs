using System;
namespace Apex
{
    /// <summary>
    /// Polygon in 2D
    /// </summary>
    public struct Polygon2
    {
        /// <summary>
        /// Vertices
        /// </summary>
        public Vector2[] Points;
        /// <summary>
        /// New, given vertices
        /// </summary>
        /// <param name="p"></param>
        public Polygon2(Vector2[] p)
        {
            // The array is stored as given, not copied, so later changes to it show through this
            // polygon.
            Points = p;
        }
        /// <summary>
        /// Is the given point inside the polygon, by ray crossing test? Doesn't work for points exactly on the boundary.
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public bool PointInPolygon(in Vector2 p)
        {
            // Even-odd rule: each edge that crosses the horizontal ray to the right of p flips the
            // result, so an odd count means inside.
            var result = false;
            int nvert = Points.Length; // vertex count

            //for each edge
            for (int i=0, j = nvert - 1; i < nvert; j = i++)
            {
                // Jordan curve theorem
                if ((Points[i].Y > p.Y != (Points[j].Y > p.Y)) &&
                    (p.X < (Points[j].X - Points[i].X) * (p.Y - Points[i].Y) / (Points[j].Y - Points[i].Y) + Points[i].X))
                {
                    result = !result;
                }
            }
            return result;
        }
        /// <summary>
        /// Approximate area
        /// </summary>
        /// <returns></returns>
        public double Area()
        {
            int n = Points.Length;
            if (n < 3)
                return 0;

            // Fan of triangles from the first vertex. Signed areas of parts outside a concave
            // outline cancel, and the absolute value at the end makes the result the same for
            // either winding. Example: unit square (0,0),(1,0),(1,1),(0,1) gives 0.5 + 0.5 = 1.
            // The sum is kept in float.
            float A = 0;
            var first = Points[0];
            for (int i = 2; i < n; i++)
            {
                var o = Points[i - 1];
                var p = Points[i];
                A = A + Area(in first, in o, in p);
            }

            return Math.Abs(A);
        }

        /// <summary>
        /// Signed area of triangle, half of the determinant of two edge vectors
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <param name="p3"></param>
        /// <returns></returns>
        static float Area(in Vector2 p1, in Vector2 p2, in Vector2 p3)
        {
            // Half the 2D cross product of the edges p1->p2 and p1->p3. It is positive for
            // counter-clockwise order. Example: (0,0),(1,0),(0,1) gives 0.5*(1*1 - 0*0) = 0.5.
            float a = p2.X - p1.X, b = p2.Y - p1.Y, c = p3.X - p1.X, d = p3.Y - p1.Y;
            return 0.5f * ((a * d) - (b * c));
        }
    }
}
