/*
 * Holds a 4x4 single-precision transform with the translation in the fourth row (M30..M32) and,
 * for affine use, a last column of 0, 0, 0, 1, and moves it between forms: narrowing from the
 * double-precision wide matrices, packing its 4x3 part into three GUIDs, and reading or writing it
 * through archives and packets. Most geometric work (inversion, coordinate transforms,
 * decomposition, rotation) is handed to Matrix or WideMatrix44 by conversion, and the result is
 * converted back. Multiplication, the element tests, rounding and lerping work on the sixteen
 * fields here. Archive storage writes an identity as a zero count with no elements, so readers
 * must go through Serialize rather than reading raw floats.
 */
namespace Apex
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Represents a 4x4 matrix of single-precision values that can be serialized in archives and packets.
    /// </summary>
    /// <seealso cref="Matrix"/>
    public struct Matrix44 : ISerialize, ISerializePacket
    {
        /// <summary>
        /// Element names are row then column; rows 0 to 2 are the X, Y and Z axes and row 3 is the
        /// translation, as the direction and Translation properties read them.
        /// </summary>
        public float M00;
        public float M01;
        public float M02;
        public float M03;
        public float M10;
        public float M11;
        public float M12;
        public float M13;
        public float M20;
        public float M21;
        public float M22;
        public float M23;
        public float M30;
        public float M31;
        public float M32;
        public float M33;


        /// <summary>
        /// An identity (no-op) 4x4 matrix
        /// </summary>
        public static readonly Matrix44 Identity = new Matrix44
        {
            M00 = 1,
            M11 = 1,
            M22 = 1,
            M33 = 1
        };


        /// <summary>
        /// Creates from a wide matrix, dropping a little precision into storage.
        /// </summary>
        public Matrix44(in WideMatrix43 wide)
        {
            // Casting each double to float rounds it to the nearest float and turns values beyond
            // float range into infinities. The fourth column, absent in the wide 4x3 source, is
            // filled with 0, 0, 0, 1, so the result passes both Is4x3 and M43Squashable.
            M00 = (float)wide.M00;
            M01 = (float)wide.M01;
            M02 = (float)wide.M02;
            M03 = 0;
            M10 = (float)wide.M10;
            M11 = (float)wide.M11;
            M12 = (float)wide.M12;
            M13 = 0;
            M20 = (float)wide.M20;
            M21 = (float)wide.M21;
            M22 = (float)wide.M22;
            M23 = 0;
            M30 = (float)wide.M30;
            M31 = (float)wide.M31;
            M32 = (float)wide.M32;
            M33 = 1;
        }

        public Matrix44(in WideMatrix44 wide)
        {
            // Copies all sixteen elements with the same float narrowing, so a projective last
            // column is kept rather than reset.
            M00 = (float)wide.M00;
            M01 = (float)wide.M01;
            M02 = (float)wide.M02;
            M03 = (float)wide.M03;
            M10 = (float)wide.M10;
            M11 = (float)wide.M11;
            M12 = (float)wide.M12;
            M13 = (float)wide.M13;
            M20 = (float)wide.M20;
            M21 = (float)wide.M21;
            M22 = (float)wide.M22;
            M23 = (float)wide.M23;
            M30 = (float)wide.M30;
            M31 = (float)wide.M31;
            M32 = (float)wide.M32;
            M33 = (float)wide.M33;
        }


        public bool Is4x3
        {
            get
            {
                // Unlike M43Squashable, M33 only needs to lie within 0.0001 of 1, so M33 = 1.00005
                // passes here but not there; the other three entries of the last column must be
                // exactly zero.
                return 0 == M03 && 0 == M13 && 0 == M23 && System.Math.Abs(M33 - 1f) < 0.0001;
            }
        }


        public bool IsSane4x3
        {
            get
            {
                // Checks the twelve 4x3 elements for NaN only; infinities still pass, so combine
                // this with HasInfinity when finite values are needed.
                return Is4x3 &&
                    !float.IsNaN(M00) && !float.IsNaN(M01) && !float.IsNaN(M02) &&
                    !float.IsNaN(M10) && !float.IsNaN(M11) && !float.IsNaN(M12) &&
                    !float.IsNaN(M20) && !float.IsNaN(M21) && !float.IsNaN(M22) &&
                    !float.IsNaN(M30) && !float.IsNaN(M31) && !float.IsNaN(M32);
            }
        }


        public bool HasNaN
        {
            get
            {
                return
                    float.IsNaN(M00) || float.IsNaN(M01) || float.IsNaN(M02) || float.IsNaN(M03) ||
                    float.IsNaN(M10) || float.IsNaN(M11) || float.IsNaN(M12) || float.IsNaN(M13) ||
                    float.IsNaN(M20) || float.IsNaN(M21) || float.IsNaN(M22) || float.IsNaN(M23) ||
                    float.IsNaN(M30) || float.IsNaN(M31) || float.IsNaN(M32) || float.IsNaN(M33);
            }
        }


        public bool HasInfinity
        {
            get
            {
                return
                    float.IsInfinity(M00) || float.IsInfinity(M01) || float.IsInfinity(M02) || float.IsInfinity(M03) ||
                    float.IsInfinity(M10) || float.IsInfinity(M11) || float.IsInfinity(M12) || float.IsInfinity(M13) ||
                    float.IsInfinity(M20) || float.IsInfinity(M21) || float.IsInfinity(M22) || float.IsInfinity(M23) ||
                    float.IsInfinity(M30) || float.IsInfinity(M31) || float.IsInfinity(M32) || float.IsInfinity(M33);
            }
        }


        /// <summary>
        /// Does the same as Translation = Vector3.Zero.  M30, M31 and M32 will be zero.
        /// </summary>
        public Matrix44 Untranslated
        {
            get
            {
                // Starting from default zeros, copies the three axis rows and M03..M23, then sets
                // the translation row to 0, 0, 0 and M33 to 1, so an M33 of 2 also comes back as
                // 1.
                Matrix44 ret = new Matrix44();
                ret.M00 = M00;
                ret.M01 = M01;
                ret.M02 = M02;
                ret.M03 = M03;
                ret.M10 = M10;
                ret.M11 = M11;
                ret.M12 = M12;
                ret.M13 = M13;
                ret.M20 = M20;
                ret.M21 = M21;
                ret.M22 = M22;
                ret.M23 = M23;
                ret.M30 = 0;
                ret.M31 = 0;
                ret.M32 = 0;
                ret.M33 = 1;
                return ret;
            }
        }


        public override bool Equals(object obj)
        {
            if (!(obj is Matrix44 other)) return false;
            return M00 == other.M00 && M01 == other.M01 && M02 == other.M02 && M03 == other.M03 &&
                M10 == other.M10 && M11 == other.M11 && M12 == other.M12 && M13 == other.M13 &&
                M20 == other.M20 && M21 == other.M21 && M22 == other.M22 && M23 == other.M23 &&
                M30 == other.M30 && M31 == other.M31 && M32 == other.M32 && M33 == other.M33;
        }


        /// <summary>
        /// Combines the hash codes of all sixteen elements.
        /// </summary>
        public override int GetHashCode()
        {
            // Each element's hash goes through RotL with its own amount, 2 to 30 in steps of 2,
            // with M00 left unrotated, before all sixteen are combined by XOR.
            return M00.GetHashCode() ^
                M01.GetHashCode().RotL(2) ^ M02.GetHashCode().RotL(4) ^ M03.GetHashCode().RotL(6) ^
                M10.GetHashCode().RotL(8) ^ M11.GetHashCode().RotL(10) ^ M12.GetHashCode().RotL(12) ^ M13.GetHashCode().RotL(14) ^
                M20.GetHashCode().RotL(16) ^ M21.GetHashCode().RotL(18) ^ M22.GetHashCode().RotL(20) ^ M23.GetHashCode().RotL(22) ^
                M30.GetHashCode().RotL(24) ^ M31.GetHashCode().RotL(26) ^ M32.GetHashCode().RotL(28) ^ M33.GetHashCode().RotL(30);
        }


        public Matrix44 Rounded(int digits)
        {
            Matrix44 ret = new Matrix44();
            // Each float is widened to double for Math.Round, which rounds midpoints to even and
            // throws for digits outside 0..15, and is then narrowed back. For example, Rounded(2)
            // turns 0.125 into 0.12, and the stored value is the float nearest that decimal rather
            // than the decimal itself.
            ret.M00 = (float)System.Math.Round(M00, digits);
            ret.M01 = (float)System.Math.Round(M01, digits);
            ret.M02 = (float)System.Math.Round(M02, digits);
            ret.M03 = (float)System.Math.Round(M03, digits);
            ret.M10 = (float)System.Math.Round(M10, digits);
            ret.M11 = (float)System.Math.Round(M11, digits);
            ret.M12 = (float)System.Math.Round(M12, digits);
            ret.M13 = (float)System.Math.Round(M13, digits);
            ret.M20 = (float)System.Math.Round(M20, digits);
            ret.M21 = (float)System.Math.Round(M21, digits);
            ret.M22 = (float)System.Math.Round(M22, digits);
            ret.M23 = (float)System.Math.Round(M23, digits);
            ret.M30 = (float)System.Math.Round(M30, digits);
            ret.M31 = (float)System.Math.Round(M31, digits);
            ret.M32 = (float)System.Math.Round(M32, digits);
            ret.M33 = (float)System.Math.Round(M33, digits);
            return ret;
        }


        /// <summary>
        /// Packs the 4x3 part of this matrix into three GUIDs, one per column.
        /// </summary>
        public Guid[] GetOpaque43()
        {
            // One 16-byte buffer is reused for all three GUIDs, which works because each Guid
            // copies the bytes when it is built. Each GUID holds one column read top to bottom
            // (for example M00, M10, M20, M30) as four floats in the byte order BitConverter uses
            // on the running machine. The fourth column is not stored.
            var storage = new byte[16];
            Guid[] ret = new Guid[3];
            BitConverter.GetBytes(M00).CopyTo(storage, 0x0);
            BitConverter.GetBytes(M10).CopyTo(storage, 0x4);
            BitConverter.GetBytes(M20).CopyTo(storage, 0x8);
            BitConverter.GetBytes(M30).CopyTo(storage, 0xC);
            ret[0] = new Guid(storage);
            BitConverter.GetBytes(M01).CopyTo(storage, 0x0);
            BitConverter.GetBytes(M11).CopyTo(storage, 0x4);
            BitConverter.GetBytes(M21).CopyTo(storage, 0x8);
            BitConverter.GetBytes(M31).CopyTo(storage, 0xC);
            ret[1] = new Guid(storage);
            BitConverter.GetBytes(M02).CopyTo(storage, 0x0);
            BitConverter.GetBytes(M12).CopyTo(storage, 0x4);
            BitConverter.GetBytes(M22).CopyTo(storage, 0x8);
            BitConverter.GetBytes(M32).CopyTo(storage, 0xC);
            ret[2] = new Guid(storage);
            return ret;
        }


        /// <summary>
        /// Creates a 4x3 matrix from three GUIDs packed by <see cref="GetOpaque43"/>.
        /// </summary>
        public Matrix44(Guid[] opaque43)
        {
            // Reads the columns in the same order GetOpaque43 wrote them; ToByteArray returns the
            // bytes the Guid was built from, so each float comes back bit for bit. The array needs
            // at least three entries, and any extra entries are ignored.
            byte[] storage = opaque43[0].ToByteArray();
            M00 = BitConverter.ToSingle(storage, 0x0);
            M10 = BitConverter.ToSingle(storage, 0x4);
            M20 = BitConverter.ToSingle(storage, 0x8);
            M30 = BitConverter.ToSingle(storage, 0xC);
            storage = opaque43[1].ToByteArray();
            M01 = BitConverter.ToSingle(storage, 0x0);
            M11 = BitConverter.ToSingle(storage, 0x4);
            M21 = BitConverter.ToSingle(storage, 0x8);
            M31 = BitConverter.ToSingle(storage, 0xC);
            storage = opaque43[2].ToByteArray();
            M02 = BitConverter.ToSingle(storage, 0x0);
            M12 = BitConverter.ToSingle(storage, 0x4);
            M22 = BitConverter.ToSingle(storage, 0x8);
            M32 = BitConverter.ToSingle(storage, 0xC);
            // The fourth column was never packed, so it is rebuilt as 0, 0, 0, 1, and a source
            // with any other last column comes back changed.
            M03 = 0;
            M13 = 0;
            M23 = 0;
            M33 = 1;
        }


        public WideMatrix43 Wide
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => new WideMatrix43(this);
        }


        public static Matrix44 operator *(in Matrix44 a, in Matrix44 b)
        {
            Matrix44 result = new Matrix44();
            // Each element is row i of a dotted with column j of b, with the current row of a
            // cached in w, x, y, z. For example, if a translates by (1,0,0) and b by (0,2,0) and
            // both are otherwise identity, the result's translation row is (1,2,0).
            float w = a.M00, x = a.M01, y = a.M02, z = a.M03;
            result.M00 = w * b.M00 + x * b.M10 + y * b.M20 + z * b.M30;
            result.M01 = w * b.M01 + x * b.M11 + y * b.M21 + z * b.M31;
            result.M02 = w * b.M02 + x * b.M12 + y * b.M22 + z * b.M32;
            result.M03 = w * b.M03 + x * b.M13 + y * b.M23 + z * b.M33;

            w = a.M10; x = a.M11; y = a.M12; z = a.M13;
            result.M10 = w * b.M00 + x * b.M10 + y * b.M20 + z * b.M30;
            result.M11 = w * b.M01 + x * b.M11 + y * b.M21 + z * b.M31;
            result.M12 = w * b.M02 + x * b.M12 + y * b.M22 + z * b.M32;
            result.M13 = w * b.M03 + x * b.M13 + y * b.M23 + z * b.M33;

            w = a.M20; x = a.M21; y = a.M22; z = a.M23;
            result.M20 = w * b.M00 + x * b.M10 + y * b.M20 + z * b.M30;
            result.M21 = w * b.M01 + x * b.M11 + y * b.M21 + z * b.M31;
            result.M22 = w * b.M02 + x * b.M12 + y * b.M22 + z * b.M32;
            result.M23 = w * b.M03 + x * b.M13 + y * b.M23 + z * b.M33;

            // The result's translation row is a's translation run through b's upper 3x3, plus
            // a.M33 times b's translation row.
            w = a.M30; x = a.M31; y = a.M32; z = a.M33;
            result.M30 = w * b.M00 + x * b.M10 + y * b.M20 + z * b.M30;
            result.M31 = w * b.M01 + x * b.M11 + y * b.M21 + z * b.M31;
            result.M32 = w * b.M02 + x * b.M12 + y * b.M22 + z * b.M32;
            result.M33 = w * b.M03 + x * b.M13 + y * b.M23 + z * b.M33;

            return result;
        }


        public Matrix44 Inverted
        {
            get
            {
                // Inversion is done in double precision on a wide copy and then narrowed back, so
                // only the final result carries float rounding.
                WideMatrix44 wm = new WideMatrix44(this);
                wm = wm.Inverted;
                return wm.Narrow;
            }
        }


        public bool WrongHanded
        {
            get
            {
                // Tests the sign of the scalar triple product z · (x × y). Identity gives x × y =
                // (0,0,1) and a dot of 1, so the result is false. Negating the X row gives
                // (0,0,-1) and a dot of -1, so the result is true. A positive scale on any axis
                // does not change the sign.
                Vector3 z = ZDirection;
                Vector3 x = XDirection;
                Vector3 y = YDirection;

                x = x.Cross(y);
                return z.Dot(x) < 0;
            }
        }


        public Vector3 TransformNearCoord(in Vector2 pos, bool actuallyFar = false)
        {
            // XOR with false leaves actuallyFar unchanged, so true sends the XY1 form of pos
            // through the matrix and false sends the XY0 form.
            if (false ^ actuallyFar)
            {
                return Matrix.TransformCoord(pos.XY1, (Matrix)this);
            }
            else
            {
                return Matrix.TransformCoord(pos.XY0, (Matrix)this);
            }
        }


        public Vector3 TransformCoord(in Vector3 pos)
        {
            return Matrix.TransformCoord(pos, (Matrix)this);
        }


        /// <summary>
        /// A point (with translation) or a direction (without) through this matrix.
        /// </summary>
        public Vector3 ApplyToVector(in Vector3 v, bool isPoint) => isPoint ? TransformCoord(v) : TransformNorm(v);


        public Vector3 TransformNorm(in Vector3 normal)
        {
            return Matrix.TransformNorm(normal, (Matrix)this);
        }


        public Matrix44 RotationOnly
        {
            get
            {
                // Starts from Matrix.Identity, so the translation row and the last column come
                // from it, and then replaces each axis row with its unit-length version. Axes are
                // normalised one by one, so any skew between them is kept.
                Matrix44 ret = (Matrix44)Matrix.Identity;
                ret.XDirection = XDirection.Normalized;
                ret.YDirection = YDirection.Normalized;
                ret.ZDirection = ZDirection.Normalized;
                return ret;
            }
        }


        public float LargestScale
        {
            get
            {
                Matrix.Decompose((Matrix)this, out var _, out var __, out var ___);
                // Returns the longest of the three axis rows, measured on each row's first three
                // elements; rows of length 2, 3 and 0.5 give 3.
                var a = XDirection.Length;
                var b = YDirection.Length;
                if (b > a)
                {
                    a = b;
                }
                var c = ZDirection.Length;
                if (c > a)
                {
                    a = c;
                }
                return (float)a;
            }
        }

        /// <summary>
        /// Realigns the orientation of the XY pair within the affine transformation
        /// to avoid roll, ie. minimizes the tilt sideways of the XY product.
        /// </summary>
        public Matrix44 WithoutRoll
        {
            get
            {
                // Only the rotation from Decompose is used: its YXZ angles supply the roll, and
                // the matrix is then rotated about Z by minus that roll through Matrix.RotateZ.
                Matrix.Decompose((Matrix)this, out _, out var quat, out var _);
                var ypr = quat.GetQuaternionAnglesYXZ();
                return (Matrix44)((Matrix)this).RotateZ(-ypr.Roll);
            }
        }


        /// <summary>
        /// The (simulated) M00, M01 and M02 elements.
        /// </summary>
        public Vector3 XDirection
        {
            get => new Vector3(M00, M01, M02);
            // Writes only the first three elements of row 0; M03 keeps its value.
            set
            {
                M00 = value.X;
                M01 = value.Y;
                M02 = value.Z;
            }
        }


        /// <summary>
        /// The (simulated) M10, M11 and M12 elements.
        /// </summary>
        public Vector3 YDirection
        {
            get => new Vector3(M10, M11, M12);
            set
            {
                M10 = value.X;
                M11 = value.Y;
                M12 = value.Z;
            }
        }


        /// <summary>
        /// The (simulated) M20, M21 and M22 elements.
        /// </summary>
        public Vector3 ZDirection
        {
            get => new Vector3(M20, M21, M22);
            set
            {
                M20 = value.X;
                M21 = value.Y;
                M22 = value.Z;
            }
        }


        /// <summary>
        /// The (simulated) M30, M31 and M32 elements.
        /// </summary>
        public Vector3 Translation
        {
            get => new Vector3(M30, M31, M32);
            // Writes M30..M32 only; M33 keeps its value, so a projective matrix stays projective.
            set
            {
                M30 = value.X;
                M31 = value.Y;
                M32 = value.Z;
            }
        }


        public bool M43Squashable
        {
            // Exact test, unlike Is4x3: true only when the last column is exactly 0, 0, 0, 1, so
            // the matrix can be held as 4x3 without loss.
            get =>
                M03 == 0 &&
                M13 == 0 &&
                M23 == 0 &&
                M33 == 1;
        }


        public override string ToString()
        {
            // Formats through Matrix, so the text layout follows that type.
            return ((Matrix)this).ToString();
        }

        internal bool IsIdentity
        {
            get
            {
                // Exact comparison with Identity: -0 entries still count as 0, because float ==
                // treats them as equal, but 0.9999999 on the diagonal does not. Serialize uses
                // this test to choose the zero-count form.
                return
                    M00 == 1 && M01 == 0 && M02 == 0 && M03 == 0 &&
                    M10 == 0 && M11 == 1 && M12 == 0 && M13 == 0 &&
                    M20 == 0 && M21 == 0 && M22 == 1 && M23 == 0 &&
                    M30 == 0 && M31 == 0 && M32 == 0 && M33 == 1;
            }
        }

        internal bool IsBlank
        {
            get
            {
                // True for all sixteen zeros, which is the state of default(Matrix44) and of new
                // Matrix44() before any element is set.
                return
                    M00 == 0 && M01 == 0 && M02 == 0 && M03 == 0 &&
                    M10 == 0 && M11 == 0 && M12 == 0 && M13 == 0 &&
                    M20 == 0 && M21 == 0 && M22 == 0 && M23 == 0 &&
                    M30 == 0 && M31 == 0 && M32 == 0 && M33 == 0;
            }
        }


        /// <summary>
        /// Interpolates this matrix towards another one without any projection: the rotations are
        /// slerped and the translations are lerped.
        /// </summary>
        /// <returns>A 4x3 matrix holding the interpolated rotation and translation</returns>
        /// <param name="target">The matrix to move towards</param>
        /// <param name="t">The movement between this and target matrix</param>
        public Matrix44 LerpTowardsNoProjection(in Matrix44 target, float t)
        {
            // Scale is dropped from both inputs: only the rotation quaternions are kept from
            // Decompose, so the result is a pure rotation plus translation even when the inputs
            // were scaled.
            Matrix.Decompose((Matrix)this, out _, out var qIn, out var _);
            Matrix.Decompose((Matrix)target, out _, out var qOut, out var tOut);
            Vector4 qInterp = qIn.Slerp(qOut, t);

            var aIn = Matrix.FromQuaternion(qInterp);
            Matrix44 matrix = new Matrix44(aIn);

            // The translation comes straight from the Translation rows, overwriting the one
            // Decompose returned for target.
            Vector3 tIn = Translation;
            tOut = target.Translation;
            matrix.Translation = tIn.Lerp(tOut, t);
            return matrix;
        }


        /// <summary>
        /// Interpolates every element of this matrix linearly towards another matrix.
        /// </summary>
        /// <param name="to">The matrix to move towards</param>
        /// <param name="t">The movement between this and the other matrix</param>
        public Matrix44 Lerp(in Matrix44 to, float t)
        {
            // Each element moves on its own, so the result need not be a rotation. Halfway from
            // identity to a half turn about Z, row 0 goes from (1,0,0) towards (-1,0,0) through
            // (0,0,0).
            Matrix44 matrix = new Matrix44
            {
                M00 = M00.Lerp(to.M00, t),
                M01 = M01.Lerp(to.M01, t),
                M02 = M02.Lerp(to.M02, t),
                M03 = M03.Lerp(to.M03, t),
                M10 = M10.Lerp(to.M10, t),
                M11 = M11.Lerp(to.M11, t),
                M12 = M12.Lerp(to.M12, t),
                M13 = M13.Lerp(to.M13, t),
                M20 = M20.Lerp(to.M20, t),
                M21 = M21.Lerp(to.M21, t),
                M22 = M22.Lerp(to.M22, t),
                M23 = M23.Lerp(to.M23, t),
                M30 = M30.Lerp(to.M30, t),
                M31 = M31.Lerp(to.M31, t),
                M32 = M32.Lerp(to.M32, t),
                M33 = M33.Lerp(to.M33, t),
            };
            
            return matrix;
        }


        public void Serialize(Archive archive)
        {
            // One method handles both directions: Storing selects writing, and the ref calls below
            // write or fill the same fields in the same order, so reordering them changes the
            // stored format.
            if (archive.Storing)
            {
                if (IsIdentity)
                {
                    // An identity is written as a bare zero count with no elements following.
                    archive.WriteCount(0);
                    return;
                }
                else
                {
                    // Any other matrix gets a count of 15 followed by all sixteen floats; the
                    // reading side only compares the count with zero.
                    archive.WriteCount(15);
                }
            }
            else
            {
                if (archive.ReadCount() == 0)
                {
                    // A zero count means nothing else follows for this matrix, so reading stops
                    // here with an identity.
                    this = (Matrix44)Matrix.Identity;
                    return;
                }
            }
            archive.Serialize(ref M00);
            archive.Serialize(ref M01);
            archive.Serialize(ref M02);
            archive.Serialize(ref M03);
            archive.Serialize(ref M10);
            archive.Serialize(ref M11);
            archive.Serialize(ref M12);
            archive.Serialize(ref M13);
            archive.Serialize(ref M20);
            archive.Serialize(ref M21);
            archive.Serialize(ref M22);
            archive.Serialize(ref M23);
            archive.Serialize(ref M30);
            archive.Serialize(ref M31);
            archive.Serialize(ref M32);
            archive.Serialize(ref M33);
        }

        public void Write(WritePacket packet)
        {
            // Packets carry all sixteen floats with no identity shortcut, and Read must take them
            // in exactly this row-major order.
            packet
                .Write(M00).Write(M01).Write(M02).Write(M03)
                .Write(M10).Write(M11).Write(M12).Write(M13)
                .Write(M20).Write(M21).Write(M22).Write(M23)
                .Write(M30).Write(M31).Write(M32).Write(M33);
        }

        public void Read(ReadPacket packet)
        {
            packet
                .Read(out M00).Read(out M01).Read(out M02).Read(out M03)
                .Read(out M10).Read(out M11).Read(out M12).Read(out M13)
                .Read(out M20).Read(out M21).Read(out M22).Read(out M23)
                .Read(out M30).Read(out M31).Read(out M32).Read(out M33);
        }
    }
}
