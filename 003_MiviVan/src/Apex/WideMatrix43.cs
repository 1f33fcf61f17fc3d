/*
 * Defines a double-precision affine transform stored as four rows: the images of the X, Y and Z
 * unit vectors plus a translation, with an implied fourth column of (0,0,0,1). Points are row
 * vectors, so TransformCoord computes p.X·XDirection + p.Y·YDirection + p.Z·ZDirection +
 * Translation, and TransformNorm does the same without the translation. Builders such as RotatedX,
 * Scaled and Translated create elementary matrices, and the chained forms (RotateX, Scale,
 * Translate) combine them through Then, which applies this matrix first. Decompose splits a matrix
 * into scale, rotation quaternion and translation. GetOpaque uses it to pack a matrix into three
 * Guids, and the Guid[] constructor rebuilds one from them; both fall back to the Matrix44 form
 * for uncompressed data. Serialize, Write and Read move the four rows through archives and
 * packets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Text;
using Newtonsoft.Json;
using System.Reflection;
using Apex;





namespace Apex
{
   /// <summary>
    /// Affine transform matrix where last column is omitted (assumed to be (0,0,0,1)),
    /// with x, y, z basis groups and translation stored as 3-component groups.
    /// </summary>
    public partial struct WideMatrix43 : ISerialize, ISerializePacket, IEquatable<WideMatrix43>
    {
        /// <summary>X direction</summary>
        public WideVector3 XDirection;

        /// <summary>Y direction</summary>
        public WideVector3 YDirection;

        /// <summary>Z direction</summary>
        public WideVector3 ZDirection;

        /// <summary>Translation column</summary>
        public WideVector3 Translation;

        /// <summary>
        /// Axis length below which Decompose treats a row as collapsed and substitutes a direction
        /// built from the longer rows or from the identity.
        /// </summary>
        private const double XM3_DECOMP_EPSILON = 1e-07;

        // bit widths for opaque math representation
        const int angleBitWidth = 21;
        /// <summary>
        /// Equals 2^21 - 1, the largest value angleBitWidth bits can hold; GetOpaque packs three
        /// such fields at bit offsets 42, 21 and 0 of one 64-bit word, leaving bit 63 for the sign
        /// of W.
        /// </summary>
        const int angleBitMask = 2097151;

        #region Slow row accessor in the spirit of .Net's SIMD Matrix4X4
        /// <summary>
        /// Like .Net's Matrix4X4, except four row/column vector accessed as row index only
        /// </summary>
        public WideVector3 this[int r]
        {
            get
            {
                // Indices 0–2 are the basis rows and 3 is the translation; any other index reads
                // XDirection rather than throwing.
                switch (r)
                {
                    case 0: return XDirection;
                    case 1: return YDirection;
                    case 2: return ZDirection;
                    case 3: return Translation;
                    default: return XDirection;
                }
            }

            set
            {
                // Writes follow the same mapping, so any other index overwrites XDirection;
                // Decompose addresses rows here only with the 0–2 indices that XM3RANKDECOMPOSE
                // returns.
                switch (r)
                {
                    case 0: XDirection = value; break;
                    case 1: YDirection = value; break;
                    case 2: ZDirection = value; break;
                    case 3: Translation = value; break;
                    default: XDirection = value; break;
                }
            }
        }
        #endregion

        #region Quick accessor to matrix cells
        /// <summary>
        /// Cell Mrc is row r, column c: rows 0–2 are the basis directions and row 3 the
        /// translation, matching the row-vector products in TransformCoord.
        /// </summary>
        internal double M00 { get => XDirection.X; set => XDirection.X = value; }
        internal double M01 { get => XDirection.Y; set => XDirection.Y = value; }
        internal double M02 { get => XDirection.Z; set => XDirection.Z = value; }
        internal double M10 { get => YDirection.X; set => YDirection.X = value; }
        internal double M11 { get => YDirection.Y; set => YDirection.Y = value; }
        internal double M12 { get => YDirection.Z; set => YDirection.Z = value; }
        internal double M20 { get => ZDirection.X; set => ZDirection.X = value; }
        internal double M21 { get => ZDirection.Y; set => ZDirection.Y = value; }
        internal double M22 { get => ZDirection.Z; set => ZDirection.Z = value; }
        internal double M30 { get => Translation.X; set => Translation.X = value; }
        internal double M31 { get => Translation.Y; set => Translation.Y = value; }
        internal double M32 { get => Translation.Z; set => Translation.Z = value; }
        #endregion

        #region Construction
        /// <summary>
        /// Copies the first three columns of the source's four rows; the source's fourth column,
        /// including any projection terms, is dropped.
        /// </summary>
        public WideMatrix43(in Matrix44 from)
        {
            XDirection.X = from.M00;
            XDirection.Y = from.M01;
            XDirection.Z = from.M02;

            YDirection.X = from.M10;
            YDirection.Y = from.M11;
            YDirection.Z = from.M12;

            ZDirection.X = from.M20;
            ZDirection.Y = from.M21;
            ZDirection.Z = from.M22;

            Translation.X = from.M30;
            Translation.Y = from.M31;
            Translation.Z = from.M32;
        }

        /// <summary>
        /// Construct the affine part from a wide 4x4 matrix
        /// </summary>
        public WideMatrix43(in WideMatrix44 from)
        {
            XDirection.X = from.M00;
            XDirection.Y = from.M01;
            XDirection.Z = from.M02;

            YDirection.X = from.M10;
            YDirection.Y = from.M11;
            YDirection.Z = from.M12;

            ZDirection.X = from.M20;
            ZDirection.Y = from.M21;
            ZDirection.Z = from.M22;

            Translation.X = from.M30;
            Translation.Y = from.M31;
            Translation.Z = from.M32;
        }
        #endregion

        #region Reporting extremes
        /// <summary>
        /// True only when all twelve cells are exactly zero, which is also what
        /// default(WideMatrix43) holds and what Inverted returns for a singular matrix.
        /// </summary>
        internal bool IsBlank =>
            M00 == 0 && M01 == 0 && M02 == 0
            && M10 == 0 && M11 == 0 && M12 == 0
            && M20 == 0 && M21 == 0 && M22 == 0
            && M30 == 0 && M31 == 0 && M32 == 0;

        /// <summary>
        /// Query whether x, y, z or translation groups contain a NaN value.
        /// </summary>
        public bool HasNaN => XDirection.HasNaN || YDirection.HasNaN || ZDirection.HasNaN || Translation.HasNaN;

        /// <summary>
        /// Requires all four rows to pass their own IsNarrowable test; a single failing row makes
        /// the whole matrix fail.
        /// </summary>
        public bool IsNarrowable =>
            XDirection.IsNarrowable
            && YDirection.IsNarrowable
            && ZDirection.IsNarrowable
            && Translation.IsNarrowable;

        /// <summary>Is the transform interpreting forwards as –Z right-handed?</summary>
        public bool WrongHanded => ZDirection.Dot(XDirection.Cross(YDirection)) < 0.0;
        #endregion

        #region Projections
        /// <summary>
        /// Extract just the linear part, without translation
        /// </summary>
        public WideMatrix43 Untranslated => new WideMatrix43
        {
            XDirection = this.XDirection,
            YDirection = this.YDirection,
            ZDirection = this.ZDirection
        };

        /// <summary>
        /// Rounds all twelve cells, translation included; SimpleDirectionsString uses three digits
        /// so that values such as cos(π/2) ≈ 6e-17 compare equal to zero.
        /// </summary>
        public WideMatrix43 Rounded(int digits) => new WideMatrix43
        {
            XDirection = XDirection.Round(digits),
            YDirection = YDirection.Round(digits),
            ZDirection = ZDirection.Round(digits),
            Translation = Translation.Round(digits)
        };

        /// <summary>
        /// Exact comparison, so a matrix that is off only by rounding error fails here;
        /// IsRoughlyIdentity tolerates up to 0.0001 per cell instead.
        /// </summary>
        internal bool IsIdentity =>
            M00 == 1f && M01 == 0f && M02 == 0f
            && M10 == 0f && M11 == 1f && M12 == 0f
            && M20 == 0f && M21 == 0f && M22 == 1f
            && Translation.AllZero;

            /// <summary>
            /// Only the diagonal is set; the object initializer leaves every other cell, including
            /// the translation, at zero. Decompose and Serialize read default axes and groups from
            /// this.
            /// </summary>
            static readonly public WideMatrix43 Identity = new WideMatrix43 { M00 = 1f, M11 = 1f, M22 = 1f };

        /// <summary>
        /// Test with close-enough to identity.  N.B. for an important fast-path in other methods.
        /// </summary>
        internal bool IsRoughlyIdentity =>
            Math.Abs(M00 - 1f) <= 0.0001 && Math.Abs(M01) <= 0.0001 && Math.Abs(M02) <= 0.0001
            && Math.Abs(M10) <= 0.0001 && Math.Abs(M11 - 1f) <= 0.0001 && Math.Abs(M12) <= 0.0001
            && Math.Abs(M20) <= 0.0001 && Math.Abs(M21) <= 0.0001 && Math.Abs(M22 - 1f) <= 0.0001
            && Math.Abs(M30) <= 0.0001 && Math.Abs(M31) <= 0.0001 && Math.Abs(M32) <= 0.0001;

        /// <summary>
        /// Simplest representation as floats.
        /// </summary>
        public Matrix44 Narrow
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => new Matrix44(this);
        }

        /// <summary>
        /// Just the scaling component, if there is any scaling.
        /// </summary>
        /// <remarks>
        /// This is expensive because it needs to take the roots of three squares.
        /// See also .Decompose().
        /// </remarks>
        public WideVector3 PositiveScale => new WideVector3(XDirection.Length, YDirection.Length, ZDirection.Length);

        /// <summary>
        /// Same as M with the scaling invalidated, only the rotation.
        /// </summary>
        public WideMatrix43 RotationAndReflectionOnly => new WideMatrix43
        {
            XDirection = XDirection.Normalized,
            YDirection = YDirection.Normalized,
            ZDirection = ZDirection.Normalized
        };
        #endregion

        #region Construct from rotation/directional components
        /// <summary>
        /// Create a matrix from an axis/angle quaternion
        /// </summary>
        public static WideMatrix43 FromQuaternion(in Vector4 quat)
        {
            // The quaternion is used as given, not normalised, and a non-unit input does not give
            // a pure rotation. Example: (0,0,sin(θ/2),cos(θ/2)) yields XDirection (cos θ, sin θ,
            // 0), the same as RotatedZ(θ), and (0,0,0,1) yields Identity.
            double x = quat.X;
            double y = quat.Y;
            double z = quat.Z;
            double w = quat.W;

            double xx = x * x;
            double xy = x * y;
            double xz = x * z;
            double xw = x * w;

            double yy = y * y;
            double yz = y * z;
            double yw = y * w;

            double zz = z * z;
            double zw = z * w;

            // Translation is left at zero, so the result is purely linear.
            return new WideMatrix43
            {
                XDirection = new WideVector3(1f - 2f * (yy + zz), 2f * (xy + zw), 2f * (xz - yw)),
                YDirection = new WideVector3(2f * (xy - zw), 1f - 2f * (xx + zz), 2f * (yz + xw)),
                ZDirection = new WideVector3(2f * (xz + yw), 2f * (yz - xw), 1f - 2f * (xx + yy))
            };
        }

        /// <summary>
        /// Builds the camera-to-world transform and inverts it, so the result maps world points
        /// into camera space. The camera-to-world transform applies roll about Z first, then pitch
        /// about X, then yaw about Y, then moves to the eye, each step after the previous one
        /// through Then.
        /// </summary>
        public static WideMatrix43 WorldToCameraFor(in WideVector3 eyeInWorld, in WideVector3 anglesRadians) =>
            RotatedZ(anglesRadians.Roll)
            .RotateX(anglesRadians.Pitch)
            .RotateY(anglesRadians.Yaw)
            .Translate(eyeInWorld).Inverted;
        #endregion

        #region Inverse, supporting affine transforms
        /// <summary>
        /// Transposes only the 3×3 linear part, and the translation row of the result is zero. For
        /// a rotation this is its inverse: RotatedZ(θ).Transposed equals RotatedZ(-θ).
        /// </summary>
        public WideMatrix43 Transposed => new WideMatrix43
        {
            M00 = M00,
            M01 = M10,
            M02 = M20,
            M10 = M01,
            M11 = M11,
            M12 = M21,
            M20 = M02,
            M21 = M12,
            M22 = M22
        };

        /// <summary>
        /// In-place, more efficient than generic .Net MatrixInvert.
        /// Fastest for non-scaling matrices.
        /// </summary>
        public void Transpose()
        {
            // Swaps the three off-diagonal pairs in place; unlike Transposed, the Translation row
            // is left as it is.
            double tmp;
            tmp = M01; M01 = M10; M10 = tmp;
            tmp = M02; M02 = M20; M20 = tmp;
            tmp = M12; M12 = M21; M21 = tmp;
        }

        /// <summary>
        /// Cofactor inverse of the full 4×4 with the implied last column (0,0,0,1) written in
        /// explicitly; every term multiplied by 0f vanishes and every factor 1f drops out.
        /// InversionTest runs this alongside Inverted on the same input.
        /// </summary>
        private WideMatrix43 InvertUnoptimized()
        {
            // Only indices 0–2, 4–6, 8–10 and 12–14 are filled; the fourth-column slots stay
            // unused because that column of an affine inverse is again (0,0,0,1).
            double[] inv = new double[16];

            inv[0] = M11 * M22 * 1f - M11 * 0f * M32 - M21 * M12 * 1f + M21 * 0f * M32 + M31 * M12 * 0f - M31 * 0f * M22;
            inv[4] = -M10 * M22 * 1f + M10 * 0f * M32 + M20 * M12 * 1f - M20 * 0f * M32 - M30 * M12 * 0f + M30 * 0f * M22;
            inv[8] = M10 * M21 * 1f - M10 * 0f * M31 - M20 * M11 * 1f + M20 * 0f * M31 + M30 * M11 * 0f - M30 * 0f * M21;
            inv[12] = -M10 * M21 * M32 + M10 * M22 * M31 + M20 * M11 * M32 - M20 * M12 * M31 - M30 * M11 * M22 + M30 * M12 * M21;

            // The first-column cofactors give the determinant by expansion along row 0; the fourth
            // term is multiplied by zero, so det equals the 3×3 determinant of the linear part.
            double det = M00 * inv[0] + M01 * inv[4] + M02 * inv[8] + 0f * inv[12];

            // Only an exact zero is caught: a singular linear part returns the all-zero default
            // matrix (IsBlank true), while a nearly singular one goes on to produce very large
            // cells.
            if (det == 0f)
            {
                return default;
            }

            inv[1] = -M01 * M22 * 1f + M01 * 0f * M32 + M21 * M02 * 1f - M21 * 0f * M32 - M31 * M02 * 0f + M31 * 0f * M22;
            inv[5] = M00 * M22 * 1f - M00 * 0f * M32 - M20 * M02 * 1f + M20 * 0f * M32 + M30 * M02 * 0f - M30 * 0f * M22;
            inv[9] = -M00 * M21 * 1f + M00 * 0f * M31 + M20 * M01 * 1f - M20 * 0f * M31 - M30 * M01 * 0f + M30 * 0f * M21;
            inv[13] = M00 * M21 * M32 - M00 * M22 * M31 - M20 * M01 * M32 + M20 * M02 * M31 + M30 * M01 * M22 - M30 * M02 * M21;

            inv[2] = M01 * M12 * 1f - M01 * 0f * M32 - M11 * M02 * 1f + M11 * 0f * M32 + M31 * M02 * 0f - M31 * 0f * M12;
            inv[6] = -M00 * M12 * 1f + M00 * 0f * M32 + M10 * M02 * 1f - M10 * 0f * M32 - M30 * M02 * 0f + M30 * 0f * M12;
            inv[10] = M00 * M11 * 1f - M00 * 0f * M31 - M10 * M01 * 1f + M10 * 0f * M31 + M30 * M01 * 0f - M30 * 0f * M11;
            inv[14] = -M00 * M11 * M32 + M00 * M12 * M31 + M10 * M01 * M32 - M10 * M02 * M31 - M30 * M01 * M12 + M30 * M02 * M11;

            // The reciprocal is taken once so the twelve cells below use multiplication. Example:
            // Scaled(2) gives inv[0] = 4 and det = 8, so M00 becomes 4/8 = 0.5.
            det = 1f / det;

            return new WideMatrix43
            {
                M00 = inv[0] * det,
                M01 = inv[1] * det,
                M02 = inv[2] * det,
                M10 = inv[4] * det,
                M11 = inv[5] * det,
                M12 = inv[6] * det,
                M20 = inv[8] * det,
                M21 = inv[9] * det,
                M22 = inv[10] * det,
                M30 = inv[12] * det,
                M31 = inv[13] * det,
                M32 = inv[14] * det
            };
        }

        /// <summary>
        /// Rule-of-Sarrus form of the linear part's determinant; Determinant below gives the same
        /// value by cofactor expansion.
        /// </summary>
        public double Determinant33 => M00 * M11 * M22 + M10 * M21 * M02 + M20 * M01 * M12 - M20 * M11 * M02 - M10 * M01 * M22 - M00 * M21 * M12;

        /// <summary>
        /// Expansion along row 0 with the implied fourth column; every term with 0 vanishes, so
        /// this equals Determinant33. Mirror and Decompose use its sign.
        /// </summary>
        public double Determinant => M00 * (M11 * M22 * 1 - M11 * 0 * M32 - M21 * M12 * 1 + M21 * 0 * M32 + M31 * M12 * 0 - M31 * 0 * M22)
            + M01 * (-M10 * M22 * 1 + M10 * 0 * M32 + M20 * M12 * 1 - M20 * 0 * M32 - M30 * M12 * 0 + M30 * 0 * M22)
            + M02 * (M10 * M21 * 1 - M10 * 0 * M31 - M20 * M11 * 1 + M20 * 0 * M31 + M30 * M11 * 0 - M30 * 0 * M21);

        /// <summary>
        /// Same cofactor computation as InvertUnoptimized, and a determinant of exactly zero again
        /// returns default. The result's translation row is minus the input translation carried
        /// through the inverse linear part. For example, Translated(t).Inverted has identity rows
        /// and Translation -t, because inv[12] reduces to -M30.
        /// </summary>
        public WideMatrix43 Inverted
        {
            get
            {
                double[] inv = new double[16];

                inv[0] = M11 * M22 * 1f - M11 * 0f * M32 - M21 * M12 * 1f + M21 * 0f * M32 + M31 * M12 * 0f - M31 * 0f * M22;
                inv[4] = -M10 * M22 * 1f + M10 * 0f * M32 + M20 * M12 * 1f - M20 * 0f * M32 - M30 * M12 * 0f + M30 * 0f * M22;
                inv[8] = M10 * M21 * 1f - M10 * 0f * M31 - M20 * M11 * 1f + M20 * 0f * M31 + M30 * M11 * 0f - M30 * 0f * M21;
                inv[12] = -M10 * M21 * M32 + M10 * M22 * M31 + M20 * M11 * M32 - M20 * M12 * M31 - M30 * M11 * M22 + M30 * M12 * M21;

                double det = M00 * inv[0] + M01 * inv[4] + M02 * inv[8] + 0f * inv[12];

                if (det == 0f)
                {
                    return default;
                }

                inv[1] = -M01 * M22 * 1f + M01 * 0f * M32 + M21 * M02 * 1f - M21 * 0f * M32 - M31 * M02 * 0f + M31 * 0f * M22;
                inv[5] = M00 * M22 * 1f - M00 * 0f * M32 - M20 * M02 * 1f + M20 * 0f * M32 + M30 * M02 * 0f - M30 * 0f * M22;
                inv[9] = -M00 * M21 * 1f + M00 * 0f * M31 + M20 * M01 * 1f - M20 * 0f * M31 - M30 * M01 * 0f + M30 * 0f * M21;
                inv[13] = M00 * M21 * M32 - M00 * M22 * M31 - M20 * M01 * M32 + M20 * M02 * M31 + M30 * M01 * M22 - M30 * M02 * M21;

                inv[2] = M01 * M12 * 1f - M01 * 0f * M32 - M11 * M02 * 1f + M11 * 0f * M32 + M31 * M02 * 0f - M31 * 0f * M12;
                inv[6] = -M00 * M12 * 1f + M00 * 0f * M32 + M10 * M02 * 1f - M10 * 0f * M32 - M30 * M02 * 0f + M30 * 0f * M12;
                inv[10] = M00 * M11 * 1f - M00 * 0f * M31 - M10 * M01 * 1f + M10 * 0f * M31 + M30 * M01 * 0f - M30 * 0f * M11;
                inv[14] = -M00 * M11 * M32 + M00 * M12 * M31 + M10 * M01 * M32 - M10 * M02 * M31 - M30 * M01 * M12 + M30 * M02 * M11;

                det = 1f / det;

                return new WideMatrix43
                {
                    M00 = inv[0] * det,
                    M01 = inv[1] * det,
                    M02 = inv[2] * det,
                    M10 = inv[4] * det,
                    M11 = inv[5] * det,
                    M12 = inv[6] * det,
                    M20 = inv[8] * det,
                    M21 = inv[9] * det,
                    M22 = inv[10] * det,
                    M30 = inv[12] * det,
                    M31 = inv[13] * det,
                    M32 = inv[14] * det
                };
            }
        }
        #endregion

        #region Easy string forms
        /// <summary>
        /// Describes each basis row as a signed axis letter, or "0" for an all-zero row, and
        /// returns null as soon as a row has fewer than two zero components; Translation is not
        /// included. Example: Identity gives "XYZ", and RotatedZ(π/2) gives "Y-XZ" because its rows
        /// round to (0,1,0), (-1,0,0) and (0,0,1).
        /// </summary>
        public string SimpleDirectionsString ()
        {
            StringBuilder sb = new StringBuilder ();
            WideMatrix43 rounded = Rounded (3);
            for (int basis = 0; basis < 3; basis++)
            {
                WideVector3 b = rounded[basis];
                int zeros = 0;
                if (b.X == 0) zeros++;
                if (b.Y == 0) zeros++;
                if (b.Z == 0) zeros++;
                if (zeros == 3)
                {
                    sb.Append ("0");
                }
                else if (zeros >= 2)
                {
                    // Exactly two components are zero here; if the remaining one is not ±1, for
                    // example a scale of 2, nothing is appended for this row.
                    if (b.X == 1) sb.Append ("X");
                    else if (b.X == -1) sb.Append ("-X");
                    else if (b.Y == 1) sb.Append ("Y");
                    else if (b.Y == -1) sb.Append ("-Y");
                    else if (b.Z == 1) sb.Append ("Z");
                    else if (b.Z == -1) sb.Append ("-Z");
                }
                else return null;   // cannot be expressed in this fashion
            }

            return sb.ToString ();
        }
        #endregion

        #region Display
        public override string ToString ()
        {
            // A null result means some row is not axis-aligned, which is flagged with a leading
            // "~" before the raw rows.
            string simpleDirections = SimpleDirectionsString ();
            if (simpleDirections == null) return "~" + AsString ();
            else return simpleDirections + " " + AsString ();
        }

        public string ToStringFull ()
        {
            return $"x {M00}, {M01}, {M02}\ny {M10}, {M11}, {M12}\nz {M20}, {M21}, {M22}\nt {M30}, {M31}, {M32}";
        }

        /// <summary>
        /// Prints each cell's IEEE 754 bit pattern in hexadecimal, which separates values that
        /// print alike, such as 0.0 and -0.0.
        /// </summary>
        public string Hex => $"xh {BitConverter.DoubleToInt64Bits (M00):x}, {BitConverter.DoubleToInt64Bits (M01):x}, {BitConverter.DoubleToInt64Bits (M02):x}" +
            $"\nyh {BitConverter.DoubleToInt64Bits (M10):x}, {BitConverter.DoubleToInt64Bits (M11):x}, {BitConverter.DoubleToInt64Bits (M12):x}" +
            $"\nzh {BitConverter.DoubleToInt64Bits (M20):x}, {BitConverter.DoubleToInt64Bits (M21):x}, {BitConverter.DoubleToInt64Bits (M22):x}" +
            $"\nth {BitConverter.DoubleToInt64Bits (M30):x}, {BitConverter.DoubleToInt64Bits (M31):x}, {BitConverter.DoubleToInt64Bits (M32):x}";
        #endregion

        #region Start from scratch: Creating simple rotate/translate/scale components
        /// <summary>
        /// Create translation matrix
        /// </summary>
        /// <param name="translation">Translation amount</param>
        public static WideMatrix43 Translated(in WideVector3 translation)
        {
            // Identity linear part with the given offset; this matches
            // Identity.Translate(translation).
            return new WideMatrix43
            {
                M00 = 1f,
                M11 = 1f,
                M22 = 1f,
                Translation = translation
            };
        }

        /// <summary>
        /// Create a scaling matrix
        /// </summary>
        /// <param name="scale">Scale amount</param>
        public static WideMatrix43 Scaled(in WideVector3 scale)
        {
            // Off-diagonal cells and translation stay zero; a negative component makes the matrix
            // a reflection, so Mirror is true.
            return new WideMatrix43
            {
                M00 = scale.X,
                M11 = scale.Y,
                M22 = scale.Z
            };
        }

        /// <summary>
        /// Create a scaling matrix
        /// </summary>
        public static WideMatrix43 Scaled(double x, double y, double z)
        {
            return new WideMatrix43
            {
                M00 = x,
                M11 = y,
                M22 = z
            };
        }

        /// <summary>
        /// Create a scaling matrix
        /// </summary>
        public static WideMatrix43 Scaled(double scale)
        {
            return new WideMatrix43
            {
                M00 = scale,
                M11 = scale,
                M22 = scale
            };
        }

        /// <summary>
        /// Create a rotation matrix about X-axis by <paramref name="radians"/>
        /// </summary>
        /// <param name="radians">Amount to rotate</param>
        public static WideMatrix43 RotatedX(double radians)
        {
            // Row-vector sense: Y maps to (0, cos, sin) and Z to (0, -sin, cos), so at π/2 Y
            // becomes Z and Z becomes -Y.
            double sin = (double)Math.Sin(radians);
            double cos = (double)Math.Cos(radians);

            return new WideMatrix43
            {
                M00 = 1f,
                M11 = cos,
                M12 = sin,
                M21 = -sin,
                M22 = cos,
            };
        }

        /// <summary>
        /// Create a rotation matrix about Y-axis by <paramref name="radians"/>
        /// </summary>
        /// <param name="radians">Amount to rotate</param>
        public static WideMatrix43 RotatedY(double radians)
        {
            // X maps to (cos, 0, -sin) and Z to (sin, 0, cos); at π/2 X becomes -Z and Z becomes
            // X.
            double sin = Math.Sin(radians);
            double cos = Math.Cos(radians);

            return new WideMatrix43
            {
                M00 = cos,
                M02 = -sin,
                M11 = 1f,
                M20 = sin,
                M22 = cos
            };
        }

        /// <summary>
        /// Create a rotation matrix about Z-axis by <paramref name="radians"/>
        /// </summary>
        /// <param name="radians">Amount to rotate</param>
        public static WideMatrix43 RotatedZ(double radians)
        {
            // X maps to (cos, sin, 0) and Y to (-sin, cos, 0); at π/2 X becomes Y.
            double sin = Math.Sin(radians);
            double cos = Math.Cos(radians);

            return new WideMatrix43
            {
                M00 = cos,
                M01 = sin,
                M10 = -sin,
                M11 = cos,
                M22 = 1f
            };
        }

        /// <summary>
        /// Picks a random unit Z, takes a tangent from GetExampleTangent and spins it about Z by an
        /// angle drawn from [0, 2π), using the axis as given. X is then y × z, so it is
        /// perpendicular to both; the translation stays zero.
        /// </summary>
        public static WideMatrix43 RandomRotation(Random r) {
            WideVector3 z = WideVector3.RandomUnitNormal(r);
            z.GetExampleTangent(out WideVector3 y, true);
            var quatRotate = WideMatrix43.Rotated(r.NextDouble() * Math.PI * 2, z, false);
            y = quatRotate.TransformNorm(y);
            WideVector3 x = y.Cross(z);
            return new WideMatrix43 {
                XDirection = x,
                YDirection = y,
                ZDirection = z
            };
        }
        #endregion




        #region Other Matrix transforms

        #region Reflections (or just any mirror connotations)
        /// <summary>
        /// Left-handed and right-handed bases compare this way.
        /// </summary>
        public bool PreservesHandedness => XDirection.Cross(YDirection).Dot(ZDirection) > 0;

        /// <summary>
        /// The determinant indicates the resulting space is a mirrored image.
        /// </summary>
        public bool Mirror => Determinant < 0;
        #endregion

        #region Transform a sphere
        /// <summary>
        /// Moves only the centre; the radius is copied as it is, whatever scaling the matrix holds.
        /// </summary>
        public WideSphere Transform(in WideSphere sphere) => new WideSphere { Centre = TransformCoord(sphere.Centre), Radius = sphere.Radius };
        #endregion

        #region Transform an indexed 3D point list
        /// <summary>
        /// Appends to the caller's list without clearing it; each float point is widened before it
        /// is transformed.
        /// </summary>
        public void AppendTransformedNarrowCoords (Vector3[] points, List<WideVector3> list)
        {
            for (int i = 0, stop = points.Length; i < stop; i++)
                list.Add (TransformCoord (points[i].Wide));
        }
        #endregion

        #region Transform a 3D point list 2D
        /// <summary>
        /// Keeps only the transformed X and Z, computed separately with TransformCoordX and
        /// TransformCoordZ; the transformed Y is never computed.
        /// </summary>
        public List<WideVector2> TransformNarrowCoordsXZ (Vector3[] points)
        {
            int count = points.Length;
            List<WideVector2> transformed = new List<WideVector2> (count);
            for (int i = 0; i < count; i++)
                transformed.Add (new WideVector2 (TransformCoordX (points[i].Wide), TransformCoordZ (points[i].Wide)));

            return transformed;
        }
        #endregion

        #region Transform a 3D point list
        /// <summary>
        /// Transform a list of points by this matrix.
        /// </summary>
        public List<WideVector3> TransformNarrowCoords (Vector3[] points)
        {
            int count = points.Length;
            List<WideVector3> transformed = new List<WideVector3> (count);
            for (int i = 0; i < count; i++)
                transformed.Add (TransformCoord (points[i].Wide));

            return transformed;
        }
        public List<WideVector3> TransformNarrowCoords (List<Vector3> points)
        {
            int count = points.Count;
            List<WideVector3> transformed = new List<WideVector3> (count);
            for (int i = 0; i < count; i++)
                transformed.Add (TransformCoord (points[i].Wide));

            return transformed;
        }

        /// <summary>
        /// Computes in double precision, then narrows each result back to Vector3.
        /// </summary>
        public List<Vector3> TransformCoordsKeepingNarrow (List<Vector3> points)
        {
            int count = points.Count;
            List<Vector3> transformed = new List<Vector3> (count);
            for (int i = 0; i < count; i++)
                transformed.Add (TransformCoord (points[i].Wide).Narrow);

            return transformed;
        }

        public List<WideVector3> TransformCoords (List<WideVector3> points)
        {
            int count = points.Count;
            List<WideVector3> transformed = new List<WideVector3> (count);
            for (int i = 0; i < count; i++)
                transformed.Add (TransformCoord (points[i]));

            return transformed;
        }

        public List<WideVector3> TransformCoords (IGroup <WideVector3> points)
        {
            int count = points.Length;
            List<WideVector3> transformed = new List<WideVector3> (count);
            for (int i = 0; i < count; i++)
                transformed.Add (TransformCoord (points.pos (i)));

            return transformed;
        }
        #endregion

        #region Transform a single 2D point as an affine location
        /// <summary>
        /// Transform a 2D homogenous coodinate location by the current matrix
        /// </summary>
        public WideVector2 TransformCoordXY(in WideVector2 p)
        {
            // The 2D point is treated as having Z = 0, and the third output component is dropped.
            return new WideVector2(
                p.X * M00 + p.Y * M10 + M30,
                p.X * M01 + p.Y * M11 + M31);
        }

        /// <summary>
        /// Transform a 3D homogenous coodinate 2D location by the current matrix
        /// </summary>
        public WideVector2 TransformCoordXY(in WideVector3 p)
        {
            return new WideVector2(
                p.X * M00 + p.Y * M10 + p.Z * M20 + M30,
                p.X * M01 + p.Y * M11 + p.Z * M21 + M31);
        }

        /// <summary>
        /// Each single-axis method computes one column of TransformCoord, for callers that need
        /// only one coordinate.
        /// </summary>
        public double TransformCoordX(in WideVector3 p)
        {
            return p.X * M00 + p.Y * M10 + p.Z * M20 + M30;
        }

        public double TransformCoordY(in WideVector3 p)
        {
            return p.X * M01 + p.Y * M11 + p.Z * M21 + M31;
        }

        public double TransformCoordZ(in WideVector3 p)
        {
            return p.X * M02 + p.Y * M12 + p.Z * M22 + M32;
        }
        #endregion

        #region Transform a single 3D point as an affine location into a 2D XZ floor plan

        /// <summary>
        /// Do the same as TransformCoord but it projects away any support for perspective
        /// by referencing the x and z coordinates only.  Useful for 2D floorplan work.
        /// </summary>
        public WideVector2 TransformCoordXZ(in WideVector3 p)
        {
            return new WideVector2(
                p.X * M00 + p.Y * M10 + p.Z * M20 + M30,
                p.X * M02 + p.Y * M12 + p.Z * M22 + M32);
        }

        /// <summary>
        /// Do the same as TransformCoord but it projects away any support for perspective
        /// by referencing the x and z coordinates only.  Useful for 2D floorplan work.
        /// </summary>
        public WideVector2 TransformCoordXZ(in Vector3 p)
        {
            // The arithmetic runs in double because each float component is promoted when
            // multiplied by a double cell.
            return new WideVector2(
                p.X * M00 + p.Y * M10 + p.Z * M20 + M30,
                p.X * M02 + p.Y * M12 + p.Z * M22 + M32);
        }
        #endregion

        #region Transform a 3D point as a normal, so invariant to translation

        /// <summary>
        /// Transform a vector compatible with homogenous coodinates (the opposite basis to
        /// the one used by TransformCoordXZ) coordinate space, discounting any "translation".
        /// </summary>
        public WideVector3 TransformNorm(in WideVector2 p)
        {
            // Only the first two rows of the linear part contribute, as if the input Z were zero;
            // the translation is ignored.
            return new WideVector3(
                p.X * M00 + p.Y * M10,
                p.X * M01 + p.Y * M11,
                p.X * M02 + p.Y * M12);
        }

        /// <summary>
        /// Transform a vector compatible with homogenous coodinates (the opposite basis to
        /// the one used by TransformCoordXZ) coordinate space, discounting any "translation".
        /// </summary>
        public WideVector3 TransformNorm(in WideVector3 p)
        {
            // The translation row is skipped, so directions come out independent of position; Then
            // uses this for the basis rows.
            return new WideVector3(
                p.X * M00 + p.Y * M10 + p.Z * M20,
                p.X * M01 + p.Y * M11 + p.Z * M21,
                p.X * M02 + p.Y * M12 + p.Z * M22);
        }


        /// <summary>
        /// Transform a normal or plane into XY affint coordinates,
        /// ignoring translation (because a 3D normal is not a location and has no support
        /// for the fourth row).
        /// </summary>
        public WideVector2 TransformNormXY(in WideVector3 p)
        {
            return new WideVector2(
                p.X * M00 + p.Y * M10 + p.Z * M20,
                p.X * M01 + p.Y * M11 + p.Z * M21);
        }

        /// <summary>
        /// Transform a normal or plane into Z affint coordinate,
        /// ignoring translation (because a 3D normal is not a location and has no support
        /// for the fourth row).
        /// </summary>
        public double TransformNormZ(in WideVector3 p)
        {
            return p.X * M02 + p.Y * M12 + p.Z * M22;
        }
        #endregion

        #region Transform a 3D point as a line (a pair of end points)
        /// <summary>
        /// Each end point goes through TransformCoord on its own, which keeps lines straight under
        /// any affine matrix.
        /// </summary>
        public WideLine3 Transform(in WideLine3 line)
        {
            WideVector3 start = TransformCoord(line.Start);
            WideVector3 end = TransformCoord(line.End);
            return new WideLine3(start, end);
        }
        #endregion

        #region Transform a 3D point as a plane normal

        /// <summary>
        /// Transform the normal of a plane by the current matrix.
        /// </summary>
        public WideVector3 TransformPlaneNormal(in WideVector3 planeNormal, bool normalise)
        {
            // Plane normals need the inverse-transpose of the linear part: Inverted computes the
            // inverse including translation, and Untranslated then drops it. A singular matrix
            // makes Inverted return all zeros, so the result is then a zero vector.
            WideMatrix43 nonTranslatedInverted = Inverted.Untranslated;
            WideMatrix43 transposedNoTranslate = nonTranslatedInverted.Transposed;
            // Example: for Scaled(2,1,1) the inverse-transpose is diag(0.5,1,1), so normal (1,1,0)
            // becomes (0.5,1,0), still perpendicular to the stretched in-plane direction (2,-1,0);
            // TransformNorm alone would give (2,1,0), which is not.
            WideVector3 p = transposedNoTranslate.TransformNorm(planeNormal);

            // Without normalising, non-uniform scale changes the normal's length, as in the
            // example above.
            if (normalise)
                p = p.Normalized;

            return p;
        }
        #endregion

        #region Re-normalize to reorthogonalise a matrix

        /// <summary>
        /// Re-calculate the YDirection and ZDirection vectors so that
        /// X and Z are orthogonal, Y & Z are orthogonal and the directions do not
        /// change.  Doing this stops the problems arising from near perfect
        /// orthogonal transforms slowly becoming non-orthogonal due to combinations
        /// of lots of small non-optimal transforms.
        /// This is pretty much useful only for active camera control and similar.
        /// </summary>
        public WideMatrix43 RenormalizedFromXZ()
        {
            // X keeps its direction and Z only supplies the plane. Y = Z × X is normalised, and Z
            // = X × Y is then already unit length because X and Y are unit and perpendicular. All
            // three rows come out unit length, so any scale is removed, while the translation is
            // kept.
            WideVector3 xDirection = XDirection.Normalized;
            WideVector3 zDirection = ZDirection;
            WideVector3 yDirection = WideVector3.Cross(zDirection, xDirection).Normalized;
            zDirection = WideVector3.Cross(xDirection, yDirection);

            return new WideMatrix43
            {
                XDirection = xDirection,
                YDirection = yDirection,
                ZDirection = zDirection,
                Translation = Translation
            };
        }

        /// <summary>
        /// Re-calculate the YDirection and XDirection vectors so that
        /// Z and X are orthogonal, Y & X are orthogonal and the directions do not
        /// change.  Doing this stops the problems arising from near perfect
        /// orthogonal transforms slowly becoming non-orthogonal due to combinations
        /// of lots of small non-optimal transforms.
        /// This is pretty much useful only for active camera control and similar.
        /// </summary>
        public WideMatrix43 RenormalizedFromZX()
        {
            // Same pattern with Z held: Y = Z × X is normalised, then X = Y × Z, which is unit
            // length as the cross of two perpendicular unit vectors.
            WideVector3 zDirection = ZDirection.Normalized;
            WideVector3 xDirection = XDirection;
            WideVector3 yDirection = WideVector3.Cross(zDirection, xDirection).Normalized;
            xDirection = WideVector3.Cross(yDirection, zDirection);

            return new WideMatrix43
            {
                XDirection = xDirection,
                YDirection = yDirection,
                ZDirection = zDirection,
                Translation = Translation
            };
        }

        /// <summary>
        /// Re-calculate the ZDirection and YDirection vectors so that
        /// X and Y are orthogonal, Z & Y are orthogonal and the directions do not
        /// change.  Doing this stops the problems arising from near perfect
        /// orthogonal transforms slowly becoming non-orthogonal due to combinations
        /// of lots of small non-optimal transforms.
        /// </summary>
        public WideMatrix43 RenormalizedFromXY()
        {
            // X is held and Y supplies the plane: Z = X × Y is normalised, then Y = Z × X.
            WideVector3 xDirection = XDirection.Normalized;
            WideVector3 yDirection = YDirection;
            WideVector3 zDirection = WideVector3.Cross(xDirection, yDirection).Normalized;
            yDirection = WideVector3.Cross(zDirection, xDirection);

            return new WideMatrix43
            {
                XDirection = xDirection,
                YDirection = yDirection,
                ZDirection = zDirection,
                Translation = Translation
            };
        }
        #endregion
        #endregion

        #region Simple check for correct affine inverse operation
        public static void InversionTest()
        {
            WideMatrix43 direct, fromGeneric;
            var trans = WideMatrix43
                .RotatedX(2.0)
                .Scale(2.5)
                .Translate(new WideVector3(100.0, 200.0, 300.0))
                .RotateY(1.0);

            direct = fromGeneric = trans;
            for (int i = 0; i < 1000; i++)
            {
                fromGeneric = fromGeneric.InvertUnoptimized();
                direct = direct.Inverted;
            }
        }

        public static void TestSuite()
        {
            Matrix44 mnarrow = (Matrix44)Matrix.RenormalizeFromXZ (Matrix.IdTranslate (10f, 5f, 2f)
                .RotateX (0.717f)
            .RotateY (0.38f)
            .Translate (10f, 5f, 2f)
            .RotateZ (0.513f)
            .Scale (4f, 2f, -1.18f)
            );
            WideVector3 p = new WideVector3 (7.6, -2.56, -15.00);
            Matrix.TransformCoordNoDiv (p, mnarrow);

            WideVector3 trans = new WideVector3 (10, 5, 2);
            WideVector3 s = new WideVector3 (4, 2, -1.18);
            WideMatrix43 w = WideMatrix43.Translated (trans)
                .RotateX (0.717)
            .RotateY (0.38)
            .Translate (trans)
            .RotateZ (0.513);
            WideMatrix43 m = w.Scale (s).RenormalizedFromXZ ();

            p = new WideVector3 (7.6, -2.56, -15.00);
            _ = m.TransformCoord (p);

            _ = m.Inverted;
        }
        #endregion



        /// <summary>
        /// Which of twelve components are non-zero?
        /// (Used to establish simple combined shaders, a lot slower than a whole matrix multiply.)
        /// </summary>
        public int Category
        {
            get
            {
                // Builds a 12-bit mask with one bit per non-zero cell, grouped by output
                // coordinate: bits 0–3 are M00, M10, M20 and M30 (the terms of the new X), bits
                // 4–7 the new Y and bits 8–11 the new Z. Example: Identity gives 1 + 32 + 1024 =
                // 1057, and Translated((5,0,0)) adds 8 for 1065.
                int category = 0;
                if (M00 != 0f) category += 1;
                if (M10 != 0f) category += 2;
                if (M20 != 0f) category += 4;
                if (M30 != 0f) category += 8;
                if (M01 != 0f) category += 16;
                if (M11 != 0f) category += 32;
                if (M21 != 0f) category += 64;
                if (M31 != 0f) category += 128;
                if (M02 != 0f) category += 256;
                if (M12 != 0f) category += 512;
                if (M22 != 0f) category += 1024;
                if (M32 != 0f) category += 2048;

                return category;
            }
        }

        /// <summary>
        /// Compile a delegate that transforms a coordinate by this matrix, skipping zero cells.
        /// </summary>
        public Func<double, double, double, WideVector3> CompileTransformCoord ()
        {
            // Builds one expression per output coordinate from the current cell values and
            // compiles them. The cells are baked in as constants, so later changes to this matrix
            // do not affect the returned delegate.
            ParameterExpression px = Expression.Parameter(typeof(double)),
                py = Expression.Parameter(typeof(double)),
                pz = Expression.Parameter(typeof(double));

            // One list is shared by the three _Summer calls and cleared at the start of each; this
            // works because Aggregate builds its expression immediately, before the next call
            // clears the list.
            List <Expression> parts = new List<Expression>(4);

            Action <Expression, double> _AddPart = (coord, cell) =>
            {
                // A coefficient of 1 uses the coordinate directly, -1 negates it and 0 drops the
                // term, so only the cells that matter cost work when the delegate runs.
                if (cell == 1f) parts.Add(coord);
                else if (cell == -1f) parts.Add(Expression.Negate(coord));
                else if (cell == 0f)
                {
                    // no-op
                }
                else parts.Add(Expression.Multiply(Expression.Constant(cell), coord));
            };

            Func <double, double, double, double, Expression> _Summer = (m0, m1, m2, m3) =>
            {
                parts.Clear();
                _AddPart(px, m0);
                _AddPart(py, m1);
                _AddPart(pz, m2);
                // Translation is added as a constant only when it is non-zero.
                if (m3 != 0f) parts.Add(Expression.Constant(m3));

                // Terms are chained left to right with Add, and an output with no terms becomes
                // the constant 0. Example: Identity compiles to new WideVector3(x, y, z), and
                // Scaled(2) to (2·x, 2·y, 2·z).
                if (parts.Count > 0) return parts.Aggregate((acc, item) => Expression.Add(acc, item));
                return Expression.Constant(0.0);
            };

            Expression newX = _Summer(M00, M10, M20, M30);
            Expression newY = _Summer(M01, M11, M21, M31);
            Expression newZ = _Summer(M02, M12, M22, M32);

            // Finds WideVector3's (double, double, double) constructor by reflection and passes
            // the three sums as its arguments.
            return Expression.Lambda(Expression.New(typeof(WideVector3).GetConstructor(new Type[] { typeof(double), typeof(double), typeof(double) }), newX, newY, newZ), px, py, pz)
                .Compile() as Func<double, double, double, WideVector3>;
        }



        #region Decompose supporting methods
        /// <summary>
        /// Creates a quat from a 3x3 rotation matrix portion of this affine 4x4.
        /// </summary>
        private WideVector4 XMQuaternionRotationMatrix()
        {
            // Converts the 3×3 part, taken to be a pure rotation, to (x, y, z, w). The branches
            // pick whichever of the four components has the largest magnitude and take the square
            // root from it, which keeps the divisor away from zero.
            double zr22 = M22;

            if (zr22 <= 0f)
            {
                // With M22 ≤ 0 the Z-related terms are not dominant, so x or y is the largest; the
                // sign of M11 - M00 decides which.
                double diaDif = M11 - M00;
                double diaSum = 1.0 - zr22;

                if (diaDif <= 0f)
                {
                    // xPart = 1 - M22 - M11 + M00 = 4x² and xs = 1/(4|x|), so xPart·xs recovers x,
                    // and the off-diagonal sums and differences give y, z and w. Example:
                    // diag(1,-1,-1) gives xPart 4, xs 0.25 and the quaternion (1,0,0,0), a half
                    // turn about X.
                    double xPart = diaSum - diaDif;
                    double xs = 0.5 / Math.Sqrt(xPart);

                    return new WideVector4 (
                        xPart * xs,
                        (M01 + M10) * xs,
                        (M02 + M20) * xs,
                        (M12 - M21) * xs);
                }

                // yPart = 1 - M22 + M11 - M00 = 4y².
                double yPart = diaSum + diaDif;
                double ys = 0.5 / Math.Sqrt(yPart);

                return new WideVector4 (
                    (M01 + M10) * ys,
                    yPart * ys,
                    (M12 + M21) * ys,
                    (M20 - M02) * ys);
            }


            // M22 > 0 here, so either z or w dominates, depending on the sign of M00 + M11.
            double fTrace = M11 + M00;
            double s = 1.0 + zr22;

            if (fTrace <= 0f)
            {
                // zPart = 1 + M22 - M00 - M11 = 4z².
                double zPart = s - fTrace;
                double zs = 0.5 / Math.Sqrt(zPart);

                return new WideVector4 (
                    (M02 + M20) * zs,
                    (M12 + M21) * zs,
                    zPart * zs,
                    (M01 - M10) * zs);
            }


            // wPart = 1 + trace = 4w². Example: Identity gives wPart 4, ws 0.25 and (0,0,0,1).
            // This branch inverts FromQuaternion: RotatedX(θ) yields x = sin(θ/2) and w =
            // cos(θ/2).
            double wPart = s + fTrace;
            double ws = 0.5 / Math.Sqrt(wPart);

            return new WideVector4 (
                (M12 - M21) * ws,
                (M20 - M02) * ws,
                (M01 - M10) * ws,
                wPart * ws);
        }


        /// <summary>
        /// Ranks the three components by value and returns the indices of the largest (a), middle
        /// (b) and smallest (c). Because the comparisons are strict, ties keep X before Y before Z.
        /// Example: (1,3,2) gives a=1, b=2, c=0, and (2,2,2) gives 0, 1, 2.
        /// </summary>
        private void XM3RANKDECOMPOSE(
            out int a,
            out int b,
            out int c,
            in WideVector3 v)
        {
            if (v.X < v.Y)
            {
                if (v.Y < v.Z)
                {
                    a = 2;
                    b = 1;
                    c = 0;
                }
                else
                {
                    a = 1;
                    if (v.X < v.Z)
                    {
                        b = 2;
                        c = 0;
                    }
                    else
                    {
                        b = 0;
                        c = 2;
                    }
                }
            }
            else if (v.X < v.Z)
            {
                a = 2;
                b = 0;
                c = 1;
            }
            else
            {
                a = 0;
                if (v.Y < v.Z)
                {
                    b = 2;
                    c = 1;
                }
                else
                {
                    b = 1;
                    c = 2;
                }
            }
        }


        #endregion

        #region Decompose - and another good reference source
        /// <summary>
        /// Splits the matrix into scale, rotation quaternion and translation. The row lengths
        /// become the scale, and the rows are then normalised. Collapsed rows are rebuilt in order
        /// of decreasing length, so a rotation comes out even for zero scale. It returns true in
        /// every case.
        /// </summary>
        public bool Decompose(
            out WideVector3 outScale,
            out WideVector4 outRotQuat,
            out WideVector3 outTrans)
        {
            outTrans = Translation;
            // A copy without the translation; rows are replaced in v, never in this matrix.
            WideMatrix43 v = Untranslated;

            outScale = new WideVector3
            {
                X = XDirection.Length,
                Y = YDirection.Length,
                Z = ZDirection.Length
            };

            // uA, uB and uC index the longest, middle and shortest rows; collapsed axes are
            // rebuilt from longer ones, which needs this order.
            XM3RANKDECOMPOSE(out int uA, out int uB, out int uC, outScale);

            // If even the longest row is under the epsilon, all three are collapsed, and that axis
            // falls back to the matching identity row.
            if (outScale[uA] < (double)XM3_DECOMP_EPSILON)
            {
                v[uA] = Identity[uA];
            }
            else
            {
                v[uA] = v[uA].Normalized;
            }

            if (outScale[uB] < (double)XM3_DECOMP_EPSILON)
            {
                // The middle row is collapsed, so pick the identity axis in which the longest row
                // has its smallest absolute component, the one closest to perpendicular. Crossing
                // with it gives a direction perpendicular to the longest row.
                XM3RANKDECOMPOSE(out _, out _, out int uLeast, v[uA].Abs);

                v[uB] = WideVector3.Cross(v[uA], Identity[uLeast]);
            }

            // Normalised in both cases, covering the original row and the substitute cross
            // product, which is not unit length in general.
            v[uB] = v[uB].Normalized;

            if (outScale[uC] < (double)XM3_DECOMP_EPSILON)
            {
                // The shortest row is collapsed; the cross product of the other two is
                // perpendicular to both.
                v[uC] = WideVector3.Cross(v[uA], v[uB]);
            }

            v[uC] = v[uC].Normalized;

            // The determinant is taken from the normalised basis, including any substitute axes,
            // because only its sign matters here.
            double det = v.Determinant;

            // use Kramer's rule to check for handedness of coordinate system
            if (det < 0f)
            {
                // A negative determinant means a reflection, which a quaternion cannot hold, so it
                // moves into the scale by negating the longest axis and its row. Example:
                // Scaled(2,3,-1) ranks Y longest, so the output scale is (2,-3,1) and the rotation
                // is a half turn about X, quaternion (1,0,0,0).
                outScale[uA] = -outScale[uA];
                v[uA] = -v[uA];
            }

            // The quaternion comes from v, the normalised and sign-corrected rows, not from this
            // matrix's cells.
            outRotQuat = v.XMQuaternionRotationMatrix();

            return true;
        }
        #endregion





        #region Storage, most general case
        /// <summary>
        /// Compresses the storage of the rotation axes as defaults, and translation equal to zero.
        /// </summary>
        /// <remarks>
        /// From version 23 onwards, a set bit marks a group that differs from identity
        /// and is therefore stored.
        /// </remarks>
        public void Serialize(Archive archive)
        {
            // Storing writes a 4-bit mask, with bit 0 for XDirection through bit 3 for
            // Translation, then each group whose bit is set. From version 23 the mask starts at
            // 15, and each group equal to its identity row clears its bit, so only groups that
            // differ are written. Example: Translated((5,0,0)) writes mask 8 and then only the
            // translation.
            int samenessBits;
            if (archive.Storing)
            {
                // For versions before 23 the mask starts at zero, so the same XOR sets rather than
                // clears the bit of each identity group.
                samenessBits = archive.Version < 23 ? 0 : 15;
                if (M00 == 1f && M01 == 0f && M02 == 0f) samenessBits ^= 0b0001;
                if (M10 == 0f && M11 == 1f && M12 == 0f) samenessBits ^= 0b0010;
                if (M20 == 0f && M21 == 0f && M22 == 1f) samenessBits ^= 0b0100;
                if (M30 == 0f && M31 == 0f && M32 == 0f) samenessBits ^= 0b1000;
                archive.WriteCount(samenessBits);
            }
            else
            {
                // Loading starts from Identity, so any group whose bit is clear keeps its identity
                // row; the read side applies the mask as stored, without checking the version.
                this = Identity;
                samenessBits = archive.ReadCount();
            }

            // Groups go in the fixed order X, Y, Z, translation on both sides, so the reader
            // consumes exactly what the writer produced.
            if ((samenessBits & 0b0001) > 0) XDirection.Serialize(archive);
            if ((samenessBits & 0b0010) > 0) YDirection.Serialize(archive);
            if ((samenessBits & 0b0100) > 0) ZDirection.Serialize(archive);
            if ((samenessBits & 0b1000) > 0) Translation.Serialize(archive);
        }
        #endregion

        #region Read/write packet, the general case again
        /// <summary>
        /// Writes all four rows every time, without the mask that Serialize uses; Read must consume
        /// them in the same order.
        /// </summary>
        public void Write(WritePacket packet)
        {
            packet
                .Write(XDirection)
                .Write(YDirection)
                .Write(ZDirection)
                .Write(Translation)
                ;
        }

        /// <summary>
        /// Overwrites all four rows through out parameters, in Write's order.
        /// </summary>
        public void Read(ReadPacket packet)
        {
            packet
                .Read(out XDirection)
                .Read(out YDirection)
                .Read(out ZDirection)
                .Read(out Translation)
                ;
        }
        #endregion
        #region Opaque (hash), implementing the anticipated ISerialize.GetOpaque
        /// <summary>
        /// Reads the first four bytes of the first Guid as a float, where GetOpaque's compressed
        /// form writes positive infinity. NaN also counts as compressed and selects the angle-based
        /// decoding in the Guid[] constructor. An empty array throws IndexOutOfRangeException.
        /// </summary>
        public static bool IsOpaqueCompressed(Guid[] opaque)
        {
            float comparedAsFloat = BitConverter.ToSingle(opaque[0].ToByteArray(), 0);
            return (float.IsPositiveInfinity(comparedAsFloat) || float.IsNaN(comparedAsFloat));
        }

        /// <summary>
        /// Compressed output is three Guids. [0] holds the +∞ marker in bytes 0–3, the packed
        /// quaternion in bytes 4–11 and scale.X as a float in bytes 12–15. [1] holds scale.Y and
        /// scale.Z as floats and Translation.X as a double, and [2] holds Translation.Y and
        /// Translation.Z as doubles.
        /// </summary>
        public Guid[] GetOpaque(bool compressed)
        {
            // 16 bytes is the size of a Guid for hash storage
            byte[] opaque = new byte[16];

            if (compressed)
            {
                // One special case is worth compressing, a decomposable TRS matrix
                Guid[] massaged = new Guid[3];
                // This marker is what IsOpaqueCompressed tests.
                BitConverter.GetBytes(float.PositiveInfinity).CopyTo(opaque, 0);

                // Only scale and rotation are taken from Decompose; the translation is read
                // straight from the Translation field below, at full double precision.
                Decompose(out WideVector3 scale, out WideVector4 quaternion, out WideVector3 _);

                WideVector4 normalizedQuaternion = quaternion.Normalized;
                // Each component of the unit quaternion lies in [-1, 1], is shifted to [0, 2] and
                // is scaled by 2^20 - 1, giving 0 to 2097150, which fits a 21-bit field. Example:
                // a component of 0 encodes as 1048575, and 1 as 2097150.
                ulong encXRot = (ulong)((normalizedQuaternion.X + 1) * 1048575 /* 2²⁰ - 1 narrow */);
                ulong encYRot = (ulong)((normalizedQuaternion.Y + 1) * 1048575 /* 2²⁰ - 1 narrow */);
                ulong encZRot = (ulong)((normalizedQuaternion.Z + 1) * 1048575 /* 2²⁰ - 1 narrow */);
                // X sits in bits 42–62, Y in bits 21–41 and Z in bits 0–20.
                ulong sColl = encXRot << 42 | encYRot << angleBitWidth | encZRot;
                // W itself is not stored, only its sign in bit 63; the reader rebuilds |W| from
                // the unit-length condition.
                BitConverter.GetBytes((normalizedQuaternion.W < 0 ? 1ul : 0ul) << 63 | sColl).CopyTo(opaque, 4);
                BitConverter.GetBytes((float)scale.X).CopyTo(opaque, 12);
                massaged[0] = new Guid(opaque);

                // The 16-byte buffer is reused, and each Guid overwrites all 16 bytes before it is
                // built, so nothing carries over from the previous one.
                BitConverter.GetBytes((float)scale.Y).CopyTo(opaque, 0);
                BitConverter.GetBytes((float)scale.Z).CopyTo(opaque, 4);
                BitConverter.GetBytes(Translation.X).CopyTo(opaque, 8);
                massaged[1] = new Guid(opaque);

                BitConverter.GetBytes(Translation.Y).CopyTo(opaque, 0);
                BitConverter.GetBytes(Translation.Z).CopyTo(opaque, 8);
                massaged[2] = new Guid(opaque);

                return massaged;
            }

            // General case just needs the elements to be arranged.
            return new Matrix44(this).GetOpaque43();
        }

        public WideMatrix43(Guid[] opaque)
        {
            // Compressed input goes through the quaternion-and-scale decoding; anything else is
            // handed to the Matrix44 opaque constructor and widened.
            if (IsOpaqueCompressed (opaque))
            {
                byte[] opaqueRaw = opaque[0].ToByteArray();
                // True for the +∞ marker GetOpaque writes; a NaN marker passes IsOpaqueCompressed
                // but takes the angle branch below.
                bool qW = float.IsPositiveInfinity(BitConverter.ToSingle(opaqueRaw, 0));
                Vector4 quaternion;
                // In both branches, the 8 bytes after the marker hold the packed rotation.
                ulong encRot = BitConverter.ToUInt64 (opaqueRaw, 4);
                Vector3 locScale;
                if (qW)
                {
                    uint encX = (uint)((encRot >> 42) & angleBitMask);
                    uint encY = (uint)((encRot >> angleBitWidth) & angleBitMask);
                    uint encZ = (uint)(encRot & angleBitMask);


                    // Decoding multiplies by 2/(2^21 - 1), while encoding used 2^20 - 1, so values
                    // come back within about 5e-7 of what was stored; for example, 1048575 decodes
                    // to about -4.8e-7.
                    quaternion = new Vector4 (
                        x: encX * (2f / angleBitMask) - 1,
                        y: encY * (2f / angleBitMask) - 1,
                        z: encZ * (2f / angleBitMask) - 1,
                        w: 0f);

                    // |W| = sqrt(1 - x² - y² - z²); rounding can push the radicand below zero and
                    // give NaN, which is replaced by 0.
                    quaternion.W = (float)Math.Sqrt((double)(1f - quaternion.X * quaternion.X - quaternion.Y * quaternion.Y - quaternion.Z * quaternion.Z));
                    if (float.IsNaN(quaternion.W))
                    {
                        quaternion.W = 0f;
                    }
                    // Bit 63 carries W's sign from GetOpaque.
                    if ((encRot >> 63) > 0)
                    {
                        quaternion.W = -quaternion.W;
                    }
                }
                else
                {
                    // Here the X field takes every bit from 42 upward, without the mask applied to
                    // Y and Z. Each field is scaled by 2π/(2^21 - 1), so a field of 2097151 means
                    // 2π radians.
                    uint encX = (uint)(encRot >> 42);
                    uint encY = (uint)((encRot >> angleBitWidth) & angleBitMask);
                    uint encZ = (uint)(encRot & angleBitMask);
                    const double ENC_CONV = (double)1 / angleBitMask /* narrowing constant*/ * (Math.PI * 2);
                    double xR = encX * ENC_CONV, yR = encY * ENC_CONV, zR = encZ * ENC_CONV;

                    quaternion = Vector4.toQuaternionFromWikipedia(xR, yR, zR);
                }

                // The scale components are floats in both Guids; only the translation keeps double
                // precision.
                locScale.X = BitConverter.ToSingle(opaqueRaw, 12);
                byte[] scale = opaque[1].ToByteArray();
                locScale.Y = BitConverter.ToSingle(scale, 0);
                locScale.Z = BitConverter.ToSingle(scale, 4);

                // Matrix.Recompose builds the scale-and-rotation part. The translation is set
                // afterwards from the doubles in Guids [1] and [2], replacing whatever Recompose
                // left there.
                this = Matrix.Recompose(locScale, quaternion);
                Translation.X = BitConverter.ToDouble(scale, 8);
                byte[] xlate = opaque[2].ToByteArray();
                Translation.Y = BitConverter.ToDouble(xlate, 0);
                Translation.Z = BitConverter.ToDouble(xlate, 8);

                return;
            }


            this = new Matrix44 (opaque).Wide;
        }
        #endregion

        #region Lerp
        /// <summary>
        /// Interpolates each of the four rows separately with WideVector3.Lerp; fraction defaults
        /// to 0.5.
        /// </summary>
        public WideMatrix43 Lerp (in WideMatrix43 other, double fraction = 0.5) => new WideMatrix43
        {
            XDirection = XDirection.Lerp (other.XDirection, fraction),
            YDirection = YDirection.Lerp (other.YDirection, fraction),
            ZDirection = ZDirection.Lerp (other.ZDirection, fraction),
            Translation = Translation.Lerp (other.Translation, fraction)
        };

        /// <summary>
        /// The result is built from a Slerp of the two decomposed rotation quaternions, narrowed
        /// for Matrix.FromQuaternion, with the translation interpolated directly between the two
        /// Translation fields.
        /// </summary>
        public WideMatrix43 LerpTowardsNoProjection (in WideMatrix43 target, float t)
        {
            // Not a general usage, but for the common case when there is no projection
            // and we can recompose from parts
            WideVector3 scale,
                trans;

            WideVector4 quat;
            Decompose (out scale, out quat, out trans);
            target.Decompose (out scale, out WideVector4 other, out trans);
            var nQuat = quat.Slerp (other, t);
            
            
            
            WideMatrix43 m = Matrix.FromQuaternion (nQuat.Narrow);
            m.Translation = Translation.Lerp (target.Translation, t);

            return m;
        }
        #endregion


        #region Transform a single 3D point as an affine location
        /// <summary>
        /// Row-vector convention: p' = p.X·XDirection + p.Y·YDirection + p.Z·ZDirection +
        /// Translation. Example: Translated((1,2,3)) maps the origin to (1,2,3), and RotatedZ(π/2)
        /// maps (1,0,0) to (0,1,0).
        /// </summary>
        public WideVector3 TransformCoord(in WideVector3 p) => new WideVector3(
            p.X * M00 + p.Y * M10 + p.Z * M20 + M30,
            p.X * M01 + p.Y * M11 + p.Z * M21 + M31,
            p.X * M02 + p.Y * M12 + p.Z * M22 + M32);

        /// <summary>
        /// A 2D point is treated as having Z = 0, so ZDirection does not contribute.
        /// </summary>
        public WideVector3 TransformCoord(in WideVector2 p) => new WideVector3(
            p.X * M00 + p.Y * M10 + M30,
            p.X * M01 + p.Y * M11 + M31,
            p.X * M02 + p.Y * M12 + M32);
        #endregion

        #region Chained transforms (this first, then the named step)
        /// <summary>
        /// The transform that applies this matrix first and then <paramref name="next"/>.
        /// </summary>
        public WideMatrix43 Then(in WideMatrix43 next) => new WideMatrix43
        {
            XDirection = next.TransformNorm(XDirection),
            YDirection = next.TransformNorm(YDirection),
            ZDirection = next.TransformNorm(ZDirection),
            Translation = next.TransformCoord(Translation)
        };

        /// <summary>
        /// Adds offset to the translation only, which equals Then(Translated(offset)) because a
        /// pure translation leaves the basis rows unchanged. The method works on a copy, so the
        /// receiver is unchanged.
        /// </summary>
        public WideMatrix43 Translate(in WideVector3 offset)
        {
            WideMatrix43 m = this;
            m.Translation += offset;
            return m;
        }

        public WideMatrix43 Translate(double x, double y, double z) => Translate(new WideVector3(x, y, z));

        /// <summary>
        /// The chained forms apply this matrix first and the named step after it, through Then.
        /// Example: Translated((1,0,0)).Scale(2) has Translation (2,0,0), because the scale also
        /// acts on the earlier offset.
        /// </summary>
        public WideMatrix43 RotateX(double radians) => Then(RotatedX(radians));

        public WideMatrix43 RotateY(double radians) => Then(RotatedY(radians));

        public WideMatrix43 RotateZ(double radians) => Then(RotatedZ(radians));

        public WideMatrix43 Scale(double scale) => Then(Scaled(scale));

        public WideMatrix43 Scale(in WideVector3 scale) => Then(Scaled(scale));

        public WideMatrix43 Scale(double x, double y, double z) => Then(Scaled(x, y, z));

        /// <summary>
        /// Rotation by <paramref name="radians"/> about <paramref name="axis"/> through the origin, in the
        /// same sense as RotatedX/Y/Z for the principal axes.
        /// </summary>
        public static WideMatrix43 Rotated(double radians, in WideVector3 axis, bool normalizeAxis)
        {
            // Rodrigues' rotation formula in the row-vector layout. With normalizeAxis false, the
            // axis must already be unit length for the result to be a pure rotation. With axis
            // (1,0,0) the cells reduce exactly to RotatedX, and likewise for Y and Z.
            WideVector3 a = normalizeAxis ? axis.Normalized : axis;
            double c = Math.Cos(radians), s = Math.Sin(radians), t = 1 - c;
            return new WideMatrix43
            {
                M00 = c + t * a.X * a.X,
                M01 = t * a.X * a.Y + s * a.Z,
                M02 = t * a.X * a.Z - s * a.Y,
                M10 = t * a.X * a.Y - s * a.Z,
                M11 = c + t * a.Y * a.Y,
                M12 = t * a.Y * a.Z + s * a.X,
                M20 = t * a.X * a.Z + s * a.Y,
                M21 = t * a.Y * a.Z - s * a.X,
                M22 = c + t * a.Z * a.Z
            };
        }
        #endregion

        /// <summary>
        /// The plane holding this transform's X and Y directions, through its origin.
        /// </summary>
        public Plane XYPlane => new Plane(ZDirection, Translation, true);

        public string AsString() => $"[{XDirection}] [{YDirection}] [{ZDirection}] [{Translation}]";

        /// <summary>
        /// Exact equality of all twelve cells via WideVector3.Equals; unlike IsRoughlyIdentity,
        /// there is no tolerance.
        /// </summary>
        public bool Equals(WideMatrix43 other) => XDirection.Equals(other.XDirection) && YDirection.Equals(other.YDirection)
            && ZDirection.Equals(other.ZDirection) && Translation.Equals(other.Translation);

        public override bool Equals(object obj) => obj is WideMatrix43 other && Equals(other);

        public override int GetHashCode() => XDirection.GetHashCode()
            ^ ((YDirection.GetHashCode().RotL(5)
                ^ ZDirection.GetHashCode()).RotL(5)
                ^ Translation.GetHashCode()).RotL(5);
    }
}
