/*
 * Double-precision 4x4 matrices and axis-aligned 3D boxes for geometry work. Points are treated as
 * row vectors multiplied on the left of a matrix, so row 3 (M30..M32) carries the translation and
 * column 3 (M03..M33) carries the projective terms that the TransformCoord family divides by.
 * Matrices are built from the static factories, chained with *, and inverted by cofactor
 * expansion. WideRange3 boxes grow point by point through Include, and BoundsOfOBB pushes a box's
 * eight corners through a WideMatrix43 to get a new axis-aligned box. Matrices are saved either
 * through an Archive, which skips rows equal to the identity, or through packets as all sixteen
 * values.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Apex
{
    public static class WideMatrix43Extensions
    {
        /// <summary>
        /// A null matrix acts as the identity: the point comes back unchanged rather than throwing,
        /// so callers can pass an optional transform straight through.
        /// </summary>
        public static WideVector3 TransformCoord(this WideMatrix43? matrix, in WideVector3 p)
        {
            if (matrix != null) return matrix.Value.TransformCoord(p);
            return p;
        }
    }

    /// <summary>
    /// Mutable value type, so the property setters and Transpose change the copy they are called
    /// on; a default instance is all zeros, not the identity.
    /// </summary>
    public struct WideMatrix44:ISerialize, ISerializePacket
    {
        /// <summary>
        /// Row-major storage: Mrc is row r, column c, and rows 0..2 read back as XDirection,
        /// YDirection and ZDirection and row 3 as Translation.
        /// </summary>
        public double M00, M01, M02, M03;
        public double M10, M11, M12, M13;
        public double M20, M21, M22, M23;
        public double M30, M31, M32, M33;

        public WideMatrix44(in Matrix44 from)
        { 
            M00=from.M00;
            M01=from.M01;
            M02=from.M02;
            M03=from.M03;
            M10=from.M10;
            M11=from.M11;
            M12=from.M12;
            M13=from.M13;
            M20=from.M20;
            M21=from.M21;
            M22=from.M22;
            M23=from.M23;
            M30=from.M30;
            M31=from.M31;
            M32=from.M32;
            M33=from.M33;
        }
        /// <summary>
        /// Widens an affine 4x3 matrix by filling column 3 with 0,0,0,1, so TransformCoord on the
        /// result divides by exactly 1 and matches the affine transform.
        /// </summary>
        public WideMatrix44(in WideMatrix43 from)
        { 
            M00=from.M00;
            M01=from.M01;
            M02=from.M02;
            M03=0;
            M10=from.M10;
            M11=from.M11;
            M12=from.M12;
            M13=0;
            M20=from.M20;
            M21=from.M21;
            M22=from.M22;
            M23=0;
            M30=from.M30;
            M31=from.M31;
            M32=from.M32;
            M33=1;
        }

        public Matrix44 Narrow => new Matrix44(this);
        public WideMatrix44 Inverted => Invert();
        /// <summary>
        /// Each axis scale is the length of a row, so shear or non-orthogonal rows still give row
        /// lengths, not a true decomposition.
        /// </summary>
        public WideVector3 Scale => new WideVector3(XDirection.Length, YDirection.Length, ZDirection.Length);
        /// <summary>
        /// All-zero is exactly what Invert returns for a singular matrix, so this is the way to
        /// tell that an inversion failed.
        /// </summary>
        internal bool IsBlank =>
            M00 == 0 && M01 == 0 && M02 == 0 && M03 == 0 &&
            M10 == 0 && M11 == 0 && M12 == 0 && M13 == 0 &&
            M20 == 0 && M21 == 0 && M22 == 0 && M23 == 0 &&
            M30 == 0 && M31 == 0 && M32 == 0 && M33 == 0;
        /// <summary>
        /// True if any one of the sixteen entries is NaN.
        /// </summary>
        internal bool HasNaN =>
            Double.IsNaN(M00) || Double.IsNaN(M01) || Double.IsNaN(M02) || Double.IsNaN(M03) ||
            Double.IsNaN(M10) || Double.IsNaN(M11) || Double.IsNaN(M12) || Double.IsNaN(M13) ||
            Double.IsNaN(M20) || Double.IsNaN(M21) || Double.IsNaN(M22) || Double.IsNaN(M23) ||
            Double.IsNaN(M30) || Double.IsNaN(M31) || Double.IsNaN(M32) || Double.IsNaN(M33);
        
        /// <summary>
        /// Keeps only the directions of the first three rows, each scaled to unit length;
        /// translation and the projective column come from Identity and are reset. The rows are not
        /// made orthogonal, so a sheared input stays sheared.
        /// </summary>
        public WideMatrix44 RotationOnly
        {
            get
            {
                WideMatrix44 m = WideMatrix44.Identity();
                m.XDirection = XDirection.Normalized;
                m.YDirection = YDirection.Normalized;
                m.ZDirection = ZDirection.Normalized;
                return m;
            }
        }

        /// <summary>
        /// Returns a new matrix; Transpose below does the same swap in place.
        /// </summary>
        public WideMatrix44 Transposed =>
            new WideMatrix44
            {
                M00 = M00, M01=M10, M02 = M20, M03 = M30,
                M10 = M01, M11 = M11, M12 = M21, M13 = M31,
                M20 = M02, M21 = M12, M22 = M22, M23 = M32,
                M30 = M03, M31 = M13, M32 = M23, M33 = M33,
            };

        /// <summary>
        /// Only the six pairs above the diagonal need swapping; the diagonal stays where it is.
        /// </summary>
        public void Transpose()
        {
            double tmp;
            tmp = M01; M01 = M10; M10 = tmp;
            tmp = M02; M02 = M20; M20 = tmp;
            tmp = M03; M03 = M30; M30 = tmp;
            tmp = M12; M12 = M21; M21 = tmp;
            tmp = M13; M13 = M31; M31 = tmp;
            tmp = M23; M23 = M32; M32 = tmp;
        }

        /// <summary>
        /// Inverse by adjugate over determinant. The four cofactors for the first row are computed
        /// first, because the determinant is expanded along that row and the remaining twelve
        /// cofactors are skipped when it is zero.
        /// </summary>
        public WideMatrix44 Invert()
        {
            double[] result = new double[16];
            result[0] = M11 * M22 * M33 - M11 * M23 * M32 - M21 * M12 * M33 + M21 * M13 * M32 + M31 * M12 * M23 - M31 * M13 * M22;
            result[4] = -M10 * M22 * M33 + M10 * M23 * M32 + M20 * M12 * M33 - M20 * M13 * M32 - M30 * M12 * M23 + M30 * M13 * M22;
            result[8] = M10 * M21 * M33 - M10 * M23 * M31 - M20 * M11 * M33 + M20 * M13 * M31 + M30 * M11 * M23 - M30 * M13 * M21;
            result[12] = -M10 * M21 * M32 + M10 * M22 * M31 + M20 * M11 * M32 - M20 * M12 * M31 - M30 * M11 * M22 + M30 * M12 * M21;

            // Laplace expansion along row 0: each entry of that row times its cofactor.
            double det = M00 * result[0] + M01 * result[4] + M02 * result[8] + M03 * result[12];

            // Only an exactly zero determinant takes this path and yields the all-zero matrix (see
            // IsBlank); any other value, however small, is divided through below.
            if (det == 0)
                return new WideMatrix44();

            result[1] = -M01 * M22 * M33 + M01 * M23 * M32 + M21 * M02 * M33 - M21 * M03 * M32 - M31 * M02 * M23 + M31 * M03 * M22;
            result[5] = M00 * M22 * M33 - M00 * M23 * M32 - M20 * M02 * M33 + M20 * M03 * M32 + M30 * M02 * M23 - M30 * M03 * M22;
            result[9] = -M00 * M21 * M33 + M00 * M23 * M31 + M20 * M01 * M33 - M20 * M03 * M31 - M30 * M01 * M23 + M30 * M03 * M21;
            result[13] = M00 * M21 * M32 - M00 * M22 * M31 - M20 * M01 * M32 + M20 * M02 * M31 + M30 * M01 * M22 - M30 * M02 * M21;

            result[2] = M01 * M12 * M33 - M01 * M13 * M32 - M11 * M02 * M33 + M11 * M03 * M32 + M31 * M02 * M13 - M31 * M03 * M12;
            result[6] = -M00 * M12 * M33 + M00 * M13 * M32 + M10 * M02 * M33 - M10 * M03 * M32 - M30 * M02 * M13 + M30 * M03 * M12;
            result[10] = M00 * M11 * M33 - M00 * M13 * M31 - M10 * M01 * M33 + M10 * M03 * M31 + M30 * M01 * M13 - M30 * M03 * M11;
            result[14] = -M00 * M11 * M32 + M00 * M12 * M31 + M10 * M01 * M32 - M10 * M02 * M31 - M30 * M01 * M12 + M30 * M02 * M11;

            result[3] = -M01 * M12 * M23 + M01 * M13 * M22 + M11 * M02 * M23 - M11 * M03 * M22 - M21 * M02 * M13 + M21 * M03 * M12;
            result[7] = M00 * M12 * M23 - M00 * M13 * M22 - M10 * M02 * M23 + M10 * M03 * M22 + M20 * M02 * M13 - M20 * M03 * M12;
            result[11] = -M00 * M11 * M23 + M00 * M13 * M21 + M10 * M01 * M23 - M10 * M03 * M21 - M20 * M01 * M13 + M20 * M03 * M11;
            result[15] = M00 * M11 * M22 - M00 * M12 * M21 - M10 * M01 * M22 + M10 * M02 * M21 + M20 * M01 * M12 - M20 * M02 * M11;

            // Multiplying by one reciprocal replaces sixteen divisions.
            det = 1.0 / det;
            return new WideMatrix44
            {
                M00 = result[0] * det,
                M01 = result[1] * det,
                M02 = result[2] * det,
                M03 = result[3] * det,
                M10 = result[4] * det,
                M11 = result[5] * det,
                M12 = result[6] * det,
                M13 = result[7] * det,
                M20 = result[8] * det,
                M21 = result[9] * det,
                M22 = result[10] * det,
                M23 = result[11] * det,
                M30 = result[12] * det,
                M31 = result[13] * det,
                M32 = result[14] * det,
                M33 = result[15] * det,
            };
        }
        
        /// <summary>
        /// Formats through Narrow, with a leading tilde marking the wide type.
        /// </summary>
        public override string ToString() => "~"+Narrow.ToString();

        public WideVector3 XDirection { get => new WideVector3(M00, M01, M02); set { M00 = value.X; M01 = value.Y; M02 = value.Z; } }
        public WideVector3 YDirection { get => new WideVector3(M10, M11, M12); set { M10 = value.X; M11 = value.Y; M12 = value.Z; } }
        public WideVector3 ZDirection { get => new WideVector3(M20, M21, M22); set { M20 = value.X; M21 = value.Y; M22 = value.Z; } }
        public WideVector3 Translation { get => new WideVector3(M30, M31, M32); set { M30 = value.X; M31 = value.Y; M32 = value.Z; } }

        /// <summary>
        /// Row r has its 1 in column r, so every transform method returns its input unchanged.
        /// </summary>
        public static WideMatrix44 Identity() => new WideMatrix44() { M00 = 1, M01 = 0, M02 = 0, M03 = 0, M10 = 0, M11 = 1, M12 = 0, M13 = 0, M20 = 0, M21 = 0, M22 = 1, M23 = 0, M30 = 0, M31 = 0, M32 = 0, M33 = 1 };

        /// <summary>
        /// Only row 3 changes; with row vectors a point (x,y,z) maps to (x+tx, y+ty, z+tz) and
        /// directions passed to TransformNorm are unaffected.
        /// </summary>
        public static WideMatrix44 Translated(in WideVector3 translation) => new WideMatrix44() { M00 = 1, M01 = 0, M02 = 0, M03 = 0, M10 = 0, M11 = 1, M12 = 0, M13 = 0, M20 = 0, M21 = 0, M22 = 1, M23 = 0, M30 = translation.X, M31 = translation.Y, M32 = translation.Z, M33 = 1 };

        public static WideMatrix44 Scaled(in WideVector3 scale) => new WideMatrix44() { M00 = scale.X, M01 = 0, M02 = 0, M03 = 0, M10 = 0, M11 = scale.Y, M12 = 0, M13 = 0, M20 = 0, M21 = 0, M22 = scale.Z, M23 = 0, M30 = 0, M31 = 0, M32 = 0, M33 = 1 };

        public static WideMatrix44 Scaled(double scale) => new WideMatrix44() { M00 = scale, M01 = 0, M02 = 0, M03 = 0, M10 = 0, M11 = scale, M12 = 0, M13 = 0, M20 = 0, M21 = 0, M22 = scale, M23 = 0, M30 = 0, M31 = 0, M32 = 0, M33 = 1 };

        /// <summary>
        /// Rotations follow the row-vector layout, so the sine terms sit mirrored relative to the
        /// column-vector textbook form.
        /// </summary>
        public static WideMatrix44 RotatedX(double radians)
        {
            double sin = Math.Sin(radians);
            double cos = Math.Cos(radians);

            return new WideMatrix44() { M00 = 1, M01 = 0, M02 = 0, M03 = 0, M10 = 0, M11 = cos, M12 = sin, M13 = 0, M20 = 0, M21 = -sin, M22 = cos, M23 = 0, M30 = 0, M31 = 0, M32 = 0, M33 = 1 };
        }

        public static WideMatrix44 RotatedY(double radians)
        {
            double sin = Math.Sin(radians);
            double cos = Math.Cos(radians);

            return new WideMatrix44() { M00 = cos, M01 = 0, M02 = -sin, M03 = 0, M10 = 0, M11 = 1, M12 = 0, M13 = 0, M20 = sin, M21 = 0, M22 = cos, M23 = 0, M30 = 0, M31 = 0, M32 = 0, M33 = 1 };
        }

        /// <summary>
        /// Example: at pi/2 row X becomes (0,1,0), so TransformCoord sends (1,0,0) to (0,1,0),
        /// turning +X toward +Y.
        /// </summary>
        public static WideMatrix44 RotatedZ(double radians)
        {
            double sin = Math.Sin(radians);
            double cos = Math.Cos(radians);

            return new WideMatrix44() { M00 = cos, M01 = sin, M02 = 0, M03 = 0, M10 = -sin, M11 = cos, M12 = 0, M13 = 0, M20 = 0, M21 = 0, M22 = 1, M23 = 0, M30 = 0, M31 = 0, M32 = 0, M33 = 1 };
        }
        
        /// <summary>
        /// Row i of the result is row i of a multiplied by b, so for row vectors p*(a*b) equals
        /// (p*a)*b: a is applied first, then b. The order matters; a*b and b*a differ in general.
        /// </summary>
        public static WideMatrix44 operator *(in WideMatrix44 a, in WideMatrix44 b)
        {
            WideMatrix44 result=new WideMatrix44();
            // Row entries of a are cached in locals so each of the four output columns reuses
            // them.
            var x = a.M00; var y = a.M01; var z = a.M02; var w = a.M03;
            result.M00 = b.M00 * x + b.M10 * y + b.M20 * z + b.M30 * w;
            result.M01 = b.M01 * x + b.M11 * y + b.M21 * z + b.M31 * w;
            result.M02 = b.M02 * x + b.M12 * y + b.M22 * z + b.M32 * w;
            result.M03 = b.M03 * x + b.M13 * y + b.M23 * z + b.M33 * w;

            x = a.M10; y = a.M11; z = a.M12; w = a.M13;
            result.M10 = b.M00 * x + b.M10 * y + b.M20 * z + b.M30 * w;
            result.M11 = b.M01 * x + b.M11 * y + b.M21 * z + b.M31 * w;
            result.M12 = b.M02 * x + b.M12 * y + b.M22 * z + b.M32 * w;
            result.M13 = b.M03 * x + b.M13 * y + b.M23 * z + b.M33 * w;

            x = a.M20; y = a.M21; z = a.M22; w = a.M23;
            result.M20 = b.M00 * x + b.M10 * y + b.M20 * z + b.M30 * w;
            result.M21 = b.M01 * x + b.M11 * y + b.M21 * z + b.M31 * w;
            result.M22 = b.M02 * x + b.M12 * y + b.M22 * z + b.M32 * w;
            result.M23 = b.M03 * x + b.M13 * y + b.M23 * z + b.M33 * w;

            x = a.M30; y = a.M31; z = a.M32; w = a.M33;
            result.M30 = b.M00 * x + b.M10 * y + b.M20 * z + b.M30 * w;
            result.M31 = b.M01 * x + b.M11 * y + b.M21 * z + b.M31 * w;
            result.M32 = b.M02 * x + b.M12 * y + b.M22 * z + b.M32 * w;
            result.M33 = b.M03 * x + b.M13 * y + b.M23 * z + b.M33 * w;
            return result;
        }

        /// <summary>
        /// Lifts a 2D point onto a plane before the projective transform: by default it is taken as
        /// (x, y, 0, 1); with actuallyFar it is (x, y, 1, 1), which adds row 2 to both numerator
        /// and divisor.
        /// </summary>
        public WideVector3 TransformNearCoord(in WideVector2 p, bool actuallyFar = false)
        {
            double id;
            if (false || actuallyFar)
            {
                id = 1.0 / (p.X * M03 + p.Y * M13 + M23 + M33);
                return new WideVector3((p.X * M00 + p.Y * M10 + M20 + M30) * id, (p.X * M01 + p.Y * M11 + M21 + M31) * id, (p.X * M02 + p.Y * M12 + M22 + M32) * id);
            }
            else
            {
                id = 1.0 / (p.X * M03 + p.Y * M13 + M33);
                return new WideVector3((p.X * M00 + p.Y * M10 + M30) * id, (p.X * M01 + p.Y * M11 + M31) * id, (p.X * M02 + p.Y * M12 + M32) * id);
            }
        }

        /// <summary>
        /// Affine shortcut with no divide by w; it gives the same result as TransformCoord only
        /// when M03, M13 and M23 are 0 and M33 is 1.
        /// </summary>
        public WideVector3 TransformCoordNoDiv(in WideVector3 p) => new WideVector3((p.X * M00 + p.Y * M10 + p.Z * M20 + M30), (p.X * M01 + p.Y * M11 + p.Z * M21 + M31), (p.X * M02 + p.Y * M12 + p.Z * M22 + M32));

        /// <summary>
        /// Same as TransformCoord for 3D points but returns only x and y after the divide.
        /// </summary>
        public WideVector2 TransformCoordXY(in WideVector3 p)
        {
            // A point for which w comes out zero gives infinities or NaN, since the reciprocal is
            // taken without a check; this holds for every divide in this family.
            double id = 1.0 / (p.X * M03 + p.Y * M13 + p.Z * M23 + M33);
            return new WideVector2((p.X * M00 + p.Y * M10 + p.Z * M20 + M30) * id, (p.X * M01 + p.Y * M11 + p.Z * M21 + M31) * id);
        }
        /// <summary>
        /// Only the depth component after the divide, for callers that need z without x and y.
        /// </summary>
        public double TransformCoordZ(in WideVector3 p)
        {
            double id = 1.0 / (p.X * M03 + p.Y * M13 + p.Z * M23 + M33);
            return (p.X * M02 + p.Y * M12 + p.Z * M22 + M32) * id;
        }

        /// <summary>
        /// The 2D point is taken as (x, y, 0, 1), so row 2 never contributes.
        /// </summary>
        public WideVector2 TransformCoordXY(in WideVector2 p)
        {
            double id = 1.0 / (p.X * M03 + p.Y * M13 + M33);
            return new WideVector2(
                (p.X * M00 + p.Y * M10 + M30) * id,
                (p.X * M01 + p.Y * M11 + M31) * id);
        }
        public WideVector3 TransformCoord(in WideVector2 p)
        {
            double id = 1.0 / (p.X * M03 + p.Y * M13 + M33);
            return new WideVector3(
                (p.X * M00 + p.Y * M10 + M30) * id,
                (p.X * M01 + p.Y * M11 + M31) * id,
                (p.X * M02 + p.Y * M12 + M32) * id);
        }
        /// <summary>
        /// Full projective transform: (x, y, z, 1) times the matrix, then x, y and z divided by w.
        /// </summary>
        public WideVector3 TransformCoord(in WideVector3 p)
        {
            double id = 1.0 / (p.X * M03 + p.Y * M13 + p.Z * M23 + M33);
            return new WideVector3(
                (p.X * M00 + p.Y * M10 + p.Z * M20 + M30) * id,
                (p.X * M01 + p.Y * M11 + p.Z * M21 + M31) * id,
                (p.X * M02 + p.Y * M12 + p.Z * M22 + M32) * id);
        }
        /// <summary>
        /// No divide; w is returned so the caller can clip or divide later.
        /// </summary>
        public WideVector4 Transform(in WideVector4 p)
        {
            return new WideVector4((p.X * M00 + p.Y * M10 + p.Z * M20 + p.W * M30), (p.X * M01 + p.Y * M11 + p.Z * M21 + p.W * M31), (p.X * M02 + p.Y * M12 + p.Z * M22 + p.W * M32), (p.X * M03 + p.Y * M13 + p.Z * M23 + p.W * M33));
        }
        /// <summary>
        /// Each end is projected separately, so a segment that crosses w = 0 is not clipped.
        /// </summary>
        public WideLine2 TransformXY(in WideLine3 p)
        {
            var a = TransformCoordXY(p.Start);
            var b = TransformCoordXY(p.End);
            return new WideLine2(a, b);
        }
        public WideLine3 Transform(in WideLine3 p)
        {
            var a = TransformCoord(p.Start);
            var b = TransformCoord(p.End);
            return new WideLine3(a, b);
        }
        /// <summary>
        /// Directions only: the point is taken with w = 0, so translation and the projective column
        /// are ignored.
        /// </summary>
        public WideVector3 TransformNorm(in WideVector3 p) => new WideVector3((p.X * M00 + p.Y * M10 + p.Z * M20), (p.X * M01 + p.Y * M11 + p.Z * M21), (p.X * M02 + p.Y * M12 + p.Z * M22));
        /// <summary>
        /// Blends each entry on its own, so halfway between two rotations is generally not a
        /// rotation and its rows are not renormalised.
        /// </summary>
        public WideMatrix44 Lerp(in WideMatrix44 to, double t)
        {
            return new WideMatrix44
            {
                M00 = VecExtensions.Lerp(M00, to.M00, t),
                M01 = VecExtensions.Lerp(M01, to.M01, t),
                M02 = VecExtensions.Lerp(M02, to.M02, t),
                M03 = VecExtensions.Lerp(M03, to.M03, t),
                M10 = VecExtensions.Lerp(M10, to.M10, t),
                M11 = VecExtensions.Lerp(M11, to.M11, t),
                M12 = VecExtensions.Lerp(M12, to.M12, t),
                M13 = VecExtensions.Lerp(M13, to.M13, t),
                M20 = VecExtensions.Lerp(M20, to.M20, t),
                M21 = VecExtensions.Lerp(M21, to.M21, t),
                M22 = VecExtensions.Lerp(M22, to.M22, t),
                M23 = VecExtensions.Lerp(M23, to.M23, t),
                M30 = VecExtensions.Lerp(M30, to.M30, t),
                M31 = VecExtensions.Lerp(M31, to.M31, t),
                M32 = VecExtensions.Lerp(M32, to.M32, t),
                M33 = VecExtensions.Lerp(M33, to.M33, t),
            };
        }
        // serialization
        public void Serialize(Archive archive)
        {
            // Four bits, one per row, start all set; a row that equals the matching identity row
            // clears its bit and is not written. Example: a pure translation clears bits 1, 2 and
            // 4, leaving 8, so only row 3 goes to the archive.
            int ijk = 15;
            if (archive.Storing)
            {
                if (M00 == 1 && M01 == 0 && M02 == 0 && M03 == 0)
                    ijk ^= 1;
                if (M10 == 0 && M11 == 1 && M12 == 0 && M13 == 0)
                    ijk ^= 2;
                if (M20 == 0 && M21 == 0 && M22 == 1 && M23 == 0)
                    ijk ^= 4;
                if (M30 == 0 && M31 == 0 && M32 == 0 && M33 == 1)
                    ijk ^= 8;
                archive.WriteCount(ijk);
            }
            else
            {
                // Loading starts from the identity so the rows whose bits are clear come back as
                // identity rows.
                this = WideMatrix44.Identity();
                ijk = archive.ReadCount();
            }
            // Rows are read or written in order 0 to 3 with the same mask on both sides, so the
            // stored order must not change.
            if ((ijk & 1) > 0)
            {
                archive.Serialize(ref M00); archive.Serialize(ref M01); archive.Serialize(ref M02); archive.Serialize(ref M03);
            }
            if ((ijk & 2) > 0)
            {
                archive.Serialize(ref M10); archive.Serialize(ref M11); archive.Serialize(ref M12); archive.Serialize(ref M13);
            }
            if ((ijk & 4) > 0)
            {
                archive.Serialize(ref M20); archive.Serialize(ref M21); archive.Serialize(ref M22); archive.Serialize(ref M23);
            }
            if ((ijk & 8) > 0)
            {
                archive.Serialize(ref M30); archive.Serialize(ref M31); archive.Serialize(ref M32); archive.Serialize(ref M33);
            }
        }
        /// <summary>
        /// Packet form writes all sixteen values row by row with no mask; Read must consume them in
        /// this same order.
        /// </summary>
        public void Write(WritePacket packet)
        {
            packet.Write(M00).Write(M01).Write(M02).Write(M03);
            packet.Write(M10).Write(M11).Write(M12).Write(M13);
            packet.Write(M20).Write(M21).Write(M22).Write(M23);
            packet.Write(M30).Write(M31).Write(M32).Write(M33);
        }
        public void Read(ReadPacket packet)
        {
            packet.Read(out M00).Read(out M01).Read(out M02).Read(out M03);
            packet.Read(out M10).Read(out M11).Read(out M12).Read(out M13);
            packet.Read(out M20).Read(out M21).Read(out M22).Read(out M23);
            packet.Read(out M30).Read(out M31).Read(out M32).Read(out M33);
        }
    }

    /// <summary>
    /// Represents min..max bounds in 3 axes (x, y and z)
    /// </summary>
    public struct WideRange3 : IRange1<WideVector3, WideRange3>
    {
        /// <summary>
        /// MIN_* are zero and MAX_* are single bits, so OR-ing them gives a corner index:
        /// MAX_X|MAX_Y is 3, the corner (X.Max, Y.Max, Z.Min), matching BoundingBoxCorners.
        /// </summary>
        public const int MIN_X = 0b0_0000_0000;
        public const int MIN_Y = 0b0_0000_0000;
        public const int MIN_Z = 0b0_0000_0000;
        public const int MAX_X = 0b0_0000_0001;
        public const int MAX_Y = 0b0_0000_0010;
        public const int MAX_Z = 0b0_0000_0100;

        public WideRange1 X;
        public WideRange1 Y;
        public WideRange1 Z;
        
        /// <summary>
        /// Bounds are cast to float, so precision is lost; an empty range maps straight to
        /// Range3.Empty.
        /// </summary>
        public Range3 Narrow => IsEmpty ? Range3.Empty : new Range3() {X=new Range1(){ Min=(float)X.Min, Max=(float)X.Max }, Y=new Range1(){Min=(float)Y.Min, Max=(float)Y.Max}, Z=new Range1(){Min=(float)Z.Min, Max=(float)Z.Max} };
        
        /// <summary>
        /// Index bit 0 picks X.Max, bit 1 Y.Max and bit 2 Z.Max, so pp[0] is Min and pp[7] is Max.
        /// </summary>
        public WideVector3[] BoundingBoxCorners()
        {
            WideVector3[] pp = new WideVector3[8];
            pp[0] = this.Min;
            pp[1] = new WideVector3(X.Max, Y.Min, Z.Min);
            pp[4] = new WideVector3(X.Min, Y.Min, Z.Max);
            pp[5] = new WideVector3(X.Max, Y.Min, Z.Max);

            pp[2] = new WideVector3(X.Min, Y.Max, Z.Min);
            pp[3] = new WideVector3(X.Max, Y.Max, Z.Min);
            pp[6] = new WideVector3(X.Min, Y.Max, Z.Max);
            pp[7] = Max;
            return pp;
        }

        /// <summary>
        /// Transforms all eight corners and wraps them in a new axis-aligned box, which is usually
        /// larger than the rotated box itself.
        /// </summary>
        public WideRange3 BoundsOfOBB(in WideMatrix43 transform)
        {
            var result = Empty;
            foreach (var i in BoundingBoxCorners())
            {
                var p = transform.TransformCoord(i);
                result.Include(p);
            }
            return result;
        }


        public WideRange2 XY { get => new WideRange2() { X = X, Y = Y }; set { this.X = value.X; this.Y = value.Y; } }
        /// <summary>
        /// The Z axis sits in the Y slot of the 2D range, both when read and when assigned.
        /// </summary>
        public WideRange2 XZ { get => new WideRange2() { X = X, Y = Z }; set { this.X = value.X; this.Z = value.Y; } }

        public WideVector3 Min { get => new WideVector3(X.Min, Y.Min, Z.Min); }
        public WideVector3 Max { get => new WideVector3(X.Max, Y.Max, Z.Max); }

        /// <summary>
        /// Only X is checked, so a range whose X axis holds values counts as non-empty whatever Y
        /// and Z hold.
        /// </summary>
        public bool IsEmpty => X.IsEmpty;

        /// <summary>
        /// Range size
        /// </summary>
        public WideVector3 Size { get => IsEmpty ? default : new WideVector3(X.Max - X.Min, Y.Max - Y.Min, Z.Max - Z.Min); }
        
        /// <summary>
        /// Create empty at point
        /// </summary>
        public WideRange3(in WideVector3 point)
        {
            X = new WideRange1(point.X);
            Y = new WideRange1(point.Y);
            Z = new WideRange1(point.Z);
        }

        
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static WideRange3 FromTriangle(in WideVector3 v0,in WideVector3 v1,in WideVector3 v2)
        {
            // Seeding from v0 instead of Empty means two Includes are enough to cover all three
            // vertices.
            var result = new WideRange3(v0);
            result.Include(v1);
            result.Include(v2);
            return result;
        }
        

        /// <summary>
        /// Every axis grows by the same amount.
        /// </summary>
        public WideRange3 Inflated(double by) => new WideRange3 { X = X.Inflated(by), Y = Y.Inflated(by), Z = Z.Inflated(by) };
        public void Include(in WideVector3 value)
        {
            X.Include(value.X);
            Y.Include(value.Y);
            Z.Include(value.Z);
        }

        static public readonly WideRange3 Unit = new WideRange3 { X = WideRange1.Unit, Y = WideRange1.Unit, Z=WideRange1.Unit };
        static public readonly WideRange3 Empty = new WideRange3 { X = WideRange1.Empty, Y = WideRange1.Empty, Z=WideRange1.Empty };
        static public readonly WideRange3 Full = new WideRange3 { X = WideRange1.Full, Y = WideRange1.Full, Z=WideRange1.Full };

        /// <summary>
        /// Create range surrounding specified points
        /// </summary>
        public WideRange3(WideVector3[] verts)
        {
            // Built in a local and assigned to this at the end; an empty array gives Empty.
            var range = Empty;
            for (int i = 0, iEnd = verts.Length; i < iEnd; ++i)
                range.Include(verts[i]);
            this = range;
        }
        /// <summary>
        /// Create range surrounding specified points
        /// </summary>
        public WideRange3(List<WideVector3> values)
        {
            // A lambda inside a struct constructor cannot capture this, so the points are gathered
            // into a captured local and copied in afterwards.
            var range = Empty;
            values.ForEach(v =>
            {
                range.X.Include(v.X);
                range.Y.Include(v.Y);
                range.Z.Include(v.Z);
            });
            this = range;
        }
        /// <summary>
        /// Create range surrounding specified points
        /// </summary>
        public WideRange3(IGroup<WideVector3> values)
        {
            // Points come from the group's pos accessor in index order.
            var range = Empty;
            for (int i = 0, iEnd = values.Length; i < iEnd; ++i)
                range.Include(values.pos(i));
            this = range;
        }

        /// <summary>
        /// Grow range to include another
        /// </summary>
        public void Include(in WideRange3 other)
        {
            // An empty range adds nothing; non-empty ones are merged axis by axis through
            // IncludeNonEmpty.
            if (!other.IsEmpty)
            {
                X.IncludeNonEmpty(other.X);
                Y.IncludeNonEmpty(other.Y);
                Z.IncludeNonEmpty(other.Z);
            }
        }

        /// <summary>
        /// Linear interpolation: p=min*(1-t)+max*t
        /// </summary>
        public WideVector3 Lerp(double t=0.5)=>new WideVector3(
            X.Min * (1-t) + X.Max * t,
            Y.Min * (1-t) + Y.Max * t,
            Z.Min * (1-t) + Z.Max * t
        );
        /// <summary>
        /// Linear interpolation: p=min*(1-t)+max*t
        /// </summary>
        public WideVector3 Lerp(in WideVector3 t)=>new WideVector3(
            X.Min * (1-t.X) + X.Max * t.X,
            Y.Min * (1-t.Y) + Y.Max * t.Y,
            Z.Min * (1-t.Z) + Z.Max * t.Z
        );
        /// <summary>
        /// Centre of the box, the same point as Lerp(0.5). Example: X from 2 to 6 gives 4;
        /// Lerp(0.25) on the same axis gives 2*0.75 + 6*0.25 = 3, and values of t outside 0..1
        /// extrapolate past the bounds.
        /// </summary>
        public WideVector3 Mid => new WideVector3((X.Min + X.Max)*0.5, (Y.Min + Y.Max)*0.5, (Z.Min+Z.Max) * 0.5);
        /// <summary>
        /// Determines whether a given point is inside the range
        /// </summary>
        public bool Contains(in WideVector3 point) {
            // A point is inside only if every axis contains its coordinate.
            return X.Contains(point.X) &&
            Y.Contains(point.Y) &&
            Z.Contains(point.Z);
        }
        /// <summary>
        /// Determines whether a given range is inside the range
        /// </summary>
        public bool Contains(in WideRange3 other) {
            // Checked per axis; the other range must lie within all three.
            return X.Contains(other.X) &&
            Y.Contains(other.Y) &&
            Z.Contains(other.Z);
        }
        /// <summary>
        /// Number of non flat axes (0,1,2,3)
        /// </summary>
        public int Dimension => (X.Min < X.Max ? 1 : 0) + (Y.Min < Y.Max ? 1 : 0) + (Z.Min < Z.Max ? 1 : 0);

        /// <summary>
        /// Volume of range
        /// </summary>
        public double Volume => IsEmpty ? 0 : (X.Max - X.Min) * (Y.Max - Y.Min) * (Z.Max - Z.Min);
        
        public override string ToString()
        {
            // An empty range prints as "Empty"; otherwise both corners are printed.
            return IsEmpty ? "Empty" : string.Format("{0} -> {1}", Min, Max);
        }

        // impl IRange1
        void IRange1<WideVector3, WideRange3>.Include(in WideVector3 value) => Include(value);
        /// <summary>
        /// Explicit interface members forward to the public methods, so IRange1 callers get the
        /// same behaviour.
        /// </summary>
        void IRange1<WideVector3, WideRange3>.Include(in WideRange3 other) => Include(other);
        bool IRange1<WideVector3, WideRange3>.Contains(in WideVector3 x) => Contains(x);
    }
}
