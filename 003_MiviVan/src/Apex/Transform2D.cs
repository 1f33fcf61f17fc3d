using System;
using System.Runtime.CompilerServices;


namespace Apex
{
    /// <summary>
    /// Transform in 2D with fixed scale of 1
    /// </summary>
    public struct Transform2D 
    {
        /// <summary>
        /// Location in 2D
        /// </summary>
        public Vector2 Location;

        /// <summary>
        /// Angle in radians
        /// </summary>
        public float Angle;

        /// <summary>
        /// Scale value is fixed at 1
        /// </summary>
        public const float Scale = 1;
        /// <summary>
        /// Convert to full 3D matrix
        /// </summary>
        /// <param name="p"></param>
        public static implicit operator Matrix(in Transform2D p)
        {
            if (p.Angle != 0)
            {
                // Rotate about Z at the origin first, then translate, so Location is not rotated.
                return Matrix.IdRotateZ(p.Angle).Translate(p.Location);
            }
            return Matrix.IdTranslate(p.Location);
        }
        /// <summary>
        /// Convert from full 3D matrix
        /// </summary>
        /// <param name="m"></param>
        public static implicit operator Transform2D(Matrix m)
        {
            var v = (m.Values);
            // Only the X translation is checked for NaN.
            if (float.IsNaN(v.M30))
                throw new Exception("NAN in Transform2D constructor");
            // The translation is read from row 3. The angle comes from atan2 of the first row, and
            // is taken as 0 when M01 is zero.
            return new Transform2D
            {
                Location = new Vector2 { X = v.M30, Y = v.M31 },
                Angle = v.M01 != 0 ? (float)(Math.Atan2(v.M01, v.M00)) : 0
            };
        }

        /// <summary>
        /// Return a new matrix that inverts this matrix.
        /// </summary>
        /// <returns></returns>
        public Matrix InverseMatrix()
        {
            if (Angle == 0)
                return Matrix.IdTranslate(-Location);
            // Undoes the parts in reverse order: translate by -Location, then rotate by -Angle.
            return Matrix.IdTranslate(-Location).RotateZ(-Angle);
        }

        /// <summary>
        /// Given a 2D coord return a new tranfsormed coord
        /// </summary>
        /// <param name="coord"></param>
        /// <returns></returns>
        public Vector2 TransformCoord(Vector2 coord)
        {
            // Goes through the 3D matrix and keeps only XY.
            return Matrix.TransformCoord(coord, this).XY;
        }
    }
}
