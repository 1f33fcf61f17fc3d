// Stands in for the matrix processor of the native graphics library (GarbeLio.BIM.Graphics.NN.dll): the same row-vector, left-handed 4x4 arithmetic in managed code.
using System;
using System.Runtime.InteropServices;
using Apex;

namespace ApexRenderer
{
    /// <summary>
    /// Each result is a new block of 16 floats in unmanaged memory that the returned Matrix points
    /// at; copies of a Matrix share it and it is never reused, as the code keeps matrices for as
    /// long as it likes.
    /// </summary>
    public class MatrixProcessor : IMatrixProcessor
    {
        internal static float[] Read(Matrix m)
        {
            var v = new float[16];
            Marshal.Copy(m.ptr, v, 0, 16);
            return v;
        }

        internal static Matrix Make(float[] v)
        {
            var m = new Matrix { ptr = Marshal.AllocHGlobal(16 * sizeof(float)) };
            Marshal.Copy(v, 0, m.ptr, 16);
            return m;
        }

        internal static float[] Identity() => new float[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };

        /// <summary>Row-vector product: a is applied first.</summary>
        internal static float[] Mul(float[] a, float[] b)
        {
            var r = new float[16];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    r[i * 4 + j] = a[i * 4] * b[j] + a[i * 4 + 1] * b[4 + j] + a[i * 4 + 2] * b[8 + j] + a[i * 4 + 3] * b[12 + j];
            return r;
        }

        internal static float[] Invert(float[] m)
        {
            var inv = new double[16];
            inv[0] = m[5] * m[10] * m[15] - m[5] * m[11] * m[14] - m[9] * m[6] * m[15] + m[9] * m[7] * m[14] + m[13] * m[6] * m[11] - m[13] * m[7] * m[10];
            inv[4] = -m[4] * m[10] * m[15] + m[4] * m[11] * m[14] + m[8] * m[6] * m[15] - m[8] * m[7] * m[14] - m[12] * m[6] * m[11] + m[12] * m[7] * m[10];
            inv[8] = m[4] * m[9] * m[15] - m[4] * m[11] * m[13] - m[8] * m[5] * m[15] + m[8] * m[7] * m[13] + m[12] * m[5] * m[11] - m[12] * m[7] * m[9];
            inv[12] = -m[4] * m[9] * m[14] + m[4] * m[10] * m[13] + m[8] * m[5] * m[14] - m[8] * m[6] * m[13] - m[12] * m[5] * m[10] + m[12] * m[6] * m[9];
            inv[1] = -m[1] * m[10] * m[15] + m[1] * m[11] * m[14] + m[9] * m[2] * m[15] - m[9] * m[3] * m[14] - m[13] * m[2] * m[11] + m[13] * m[3] * m[10];
            inv[5] = m[0] * m[10] * m[15] - m[0] * m[11] * m[14] - m[8] * m[2] * m[15] + m[8] * m[3] * m[14] + m[12] * m[2] * m[11] - m[12] * m[3] * m[10];
            inv[9] = -m[0] * m[9] * m[15] + m[0] * m[11] * m[13] + m[8] * m[1] * m[15] - m[8] * m[3] * m[13] - m[12] * m[1] * m[11] + m[12] * m[3] * m[9];
            inv[13] = m[0] * m[9] * m[14] - m[0] * m[10] * m[13] - m[8] * m[1] * m[14] + m[8] * m[2] * m[13] + m[12] * m[1] * m[10] - m[12] * m[2] * m[9];
            inv[2] = m[1] * m[6] * m[15] - m[1] * m[7] * m[14] - m[5] * m[2] * m[15] + m[5] * m[3] * m[14] + m[13] * m[2] * m[7] - m[13] * m[3] * m[6];
            inv[6] = -m[0] * m[6] * m[15] + m[0] * m[7] * m[14] + m[4] * m[2] * m[15] - m[4] * m[3] * m[14] - m[12] * m[2] * m[7] + m[12] * m[3] * m[6];
            inv[10] = m[0] * m[5] * m[15] - m[0] * m[7] * m[13] - m[4] * m[1] * m[15] + m[4] * m[3] * m[13] + m[12] * m[1] * m[7] - m[12] * m[3] * m[5];
            inv[14] = -m[0] * m[5] * m[14] + m[0] * m[6] * m[13] + m[4] * m[1] * m[14] - m[4] * m[2] * m[13] - m[12] * m[1] * m[6] + m[12] * m[2] * m[5];
            inv[3] = -m[1] * m[6] * m[11] + m[1] * m[7] * m[10] + m[5] * m[2] * m[11] - m[5] * m[3] * m[10] - m[9] * m[2] * m[7] + m[9] * m[3] * m[6];
            inv[7] = m[0] * m[6] * m[11] - m[0] * m[7] * m[10] - m[4] * m[2] * m[11] + m[4] * m[3] * m[10] + m[8] * m[2] * m[7] - m[8] * m[3] * m[6];
            inv[11] = -m[0] * m[5] * m[11] + m[0] * m[7] * m[9] + m[4] * m[1] * m[11] - m[4] * m[3] * m[9] - m[8] * m[1] * m[7] + m[8] * m[3] * m[5];
            inv[15] = m[0] * m[5] * m[10] - m[0] * m[6] * m[9] - m[4] * m[1] * m[10] + m[4] * m[2] * m[9] + m[8] * m[1] * m[6] - m[8] * m[2] * m[5];
            double det = m[0] * inv[0] + m[1] * inv[4] + m[2] * inv[8] + m[3] * inv[12];
            var r = new float[16];
            for (int i = 0; i < 16; i++)
                r[i] = (float)(inv[i] / det);
            return r;
        }

        static float[] Translation3(float x, float y, float z) => new float[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, x, y, z, 1 };
        static float[] Scaling3(float x, float y, float z) => new float[] { x, 0, 0, 0, 0, y, 0, 0, 0, 0, z, 0, 0, 0, 0, 1 };

        static float[] RotX(float a)
        {
            float c = (float)Math.Cos(a), s = (float)Math.Sin(a);
            return new float[] { 1, 0, 0, 0, 0, c, s, 0, 0, -s, c, 0, 0, 0, 0, 1 };
        }

        static float[] RotY(float a)
        {
            float c = (float)Math.Cos(a), s = (float)Math.Sin(a);
            return new float[] { c, 0, -s, 0, 0, 1, 0, 0, s, 0, c, 0, 0, 0, 0, 1 };
        }

        static float[] RotZ(float a)
        {
            float c = (float)Math.Cos(a), s = (float)Math.Sin(a);
            return new float[] { c, s, 0, 0, -s, c, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };
        }

        static Vector3 V(float x, float y, float z) => new Vector3 { X = x, Y = y, Z = z };
        static Vector3 Sub(Vector3 a, Vector3 b) => V(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        static Vector3 Cross(Vector3 a, Vector3 b) => V(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        static float Dot(Vector3 a, Vector3 b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;

        static Vector3 Norm(Vector3 a)
        {
            var l = (float)Math.Sqrt(Dot(a, a));
            return l == 0 ? a : V(a.X / l, a.Y / l, a.Z / l);
        }

        static Vector3 Row(float[] m, int r) => V(m[r * 4], m[r * 4 + 1], m[r * 4 + 2]);

        static void SetRow(float[] m, int r, Vector3 v)
        {
            m[r * 4] = v.X;
            m[r * 4 + 1] = v.Y;
            m[r * 4 + 2] = v.Z;
        }

        public Matrix Inverse(Matrix m) => Make(Invert(Read(m)));

        public Matrix Transpose(Matrix m)
        {
            var v = Read(m);
            var r = new float[16];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    r[j * 4 + i] = v[i * 4 + j];
            return Make(r);
        }

        public Matrix Multiplay(Matrix a, Matrix b) => Make(Mul(Read(a), Read(b)));

        public Matrix LookAtLH(Vector3 eye, Vector3 at, Vector3 up)
        {
            var z = Norm(Sub(at, eye));
            var x = Norm(Cross(up, z));
            var y = Cross(z, x);
            return Make(new float[] { x.X, y.X, z.X, 0, x.Y, y.Y, z.Y, 0, x.Z, y.Z, z.Z, 0, -Dot(x, eye), -Dot(y, eye), -Dot(z, eye), 1 });
        }

        public Matrix Translation(float x, float y, float z) => Make(Translation3(x, y, z));
        public Matrix Scaling(float x, float y, float z) => Make(Scaling3(x, y, z));
        public Matrix RotationX(float clockwiseRadians) => Make(RotX(clockwiseRadians));
        public Matrix RotationY(float clockwiseRadians) => Make(RotY(clockwiseRadians));
        public Matrix RotationZ(float clockwiseRadians) => Make(RotZ(clockwiseRadians));

        public Matrix RotationAxis(Vector3 axis, float clockwiseRadians)
        {
            var n = Norm(axis);
            float c = (float)Math.Cos(clockwiseRadians), s = (float)Math.Sin(clockwiseRadians), t = 1 - c;
            return Make(new float[]
            {
                t * n.X * n.X + c, t * n.X * n.Y + s * n.Z, t * n.X * n.Z - s * n.Y, 0,
                t * n.X * n.Y - s * n.Z, t * n.Y * n.Y + c, t * n.Y * n.Z + s * n.X, 0,
                t * n.X * n.Z + s * n.Y, t * n.Y * n.Z - s * n.X, t * n.Z * n.Z + c, 0,
                0, 0, 0, 1
            });
        }

        public Matrix Translate(float x, float y, float z, Matrix m) => Make(Mul(Read(m), Translation3(x, y, z)));
        public Matrix Scale(float x, float y, float z, Matrix m) => Make(Mul(Read(m), Scaling3(x, y, z)));
        public Matrix RotateX(float clockwiseRadians, Matrix m) => Make(Mul(Read(m), RotX(clockwiseRadians)));
        public Matrix RotateY(float clockwiseRadians, Matrix m) => Make(Mul(Read(m), RotY(clockwiseRadians)));
        public Matrix RotateZ(float clockwiseRadians, Matrix m) => Make(Mul(Read(m), RotZ(clockwiseRadians)));
        public Matrix PreTranslate(float x, float y, float z, Matrix m) => Make(Mul(Translation3(x, y, z), Read(m)));
        public Matrix PreScale(float x, float y, float z, Matrix m) => Make(Mul(Scaling3(x, y, z), Read(m)));
        public Matrix PreRotateX(float clockwiseRadians, Matrix m) => Make(Mul(RotX(clockwiseRadians), Read(m)));
        public Matrix PreRotateY(float clockwiseRadians, Matrix m) => Make(Mul(RotY(clockwiseRadians), Read(m)));
        public Matrix PreRotateZ(float clockwiseRadians, Matrix m) => Make(Mul(RotZ(clockwiseRadians), Read(m)));

        /// <summary>Leaves the intersection as it was when the line runs parallel to the plane.</summary>
        public void PlaneIntersectLine(Vector4 plane, Vector3 lineStart, Vector3 lineContinue, ref Vector3 intersection)
        {
            var n = V(plane.X, plane.Y, plane.Z);
            var d = Sub(lineContinue, lineStart);
            var along = Dot(n, d);
            if (along == 0)
                return;
            var t = -(Dot(n, lineStart) + plane.W) / along;
            intersection = V(lineStart.X + t * d.X, lineStart.Y + t * d.Y, lineStart.Z + t * d.Z);
        }

        static Vector4 Quaternion(float[] m)
        {
            float trace = m[0] + m[5] + m[10];
            var q = new Vector4();
            if (trace > 0)
            {
                var s = (float)Math.Sqrt(trace + 1);
                q.W = s * 0.5f;
                s = 0.5f / s;
                q.X = (m[6] - m[9]) * s;
                q.Y = (m[8] - m[2]) * s;
                q.Z = (m[1] - m[4]) * s;
            }
            else if (m[0] >= m[5] && m[0] >= m[10])
            {
                var s = (float)Math.Sqrt(1 + m[0] - m[5] - m[10]);
                var inv = 0.5f / s;
                q.X = 0.5f * s;
                q.Y = (m[1] + m[4]) * inv;
                q.Z = (m[2] + m[8]) * inv;
                q.W = (m[6] - m[9]) * inv;
            }
            else if (m[5] > m[10])
            {
                var s = (float)Math.Sqrt(1 + m[5] - m[0] - m[10]);
                var inv = 0.5f / s;
                q.X = (m[4] + m[1]) * inv;
                q.Y = 0.5f * s;
                q.Z = (m[9] + m[6]) * inv;
                q.W = (m[8] - m[2]) * inv;
            }
            else
            {
                var s = (float)Math.Sqrt(1 + m[10] - m[0] - m[5]);
                var inv = 0.5f / s;
                q.X = (m[8] + m[2]) * inv;
                q.Y = (m[9] + m[6]) * inv;
                q.Z = 0.5f * s;
                q.W = (m[1] - m[4]) * inv;
            }
            return q;
        }

        static float[] Unscaled(float[] m, out Vector3 scale)
        {
            scale = V((float)Math.Sqrt(Dot(Row(m, 0), Row(m, 0))), (float)Math.Sqrt(Dot(Row(m, 1), Row(m, 1))), (float)Math.Sqrt(Dot(Row(m, 2), Row(m, 2))));
            var r = (float[])m.Clone();
            for (int i = 0; i < 3; i++)
            {
                var s = i == 0 ? scale.X : i == 1 ? scale.Y : scale.Z;
                if (s != 0)
                    for (int j = 0; j < 3; j++)
                        r[i * 4 + j] /= s;
            }
            return r;
        }

        public Matrix Decompose(Matrix m)
        {
            var v = Read(m);
            var q = Quaternion(Unscaled(v, out var scale));
            return Make(new float[] { scale.X, scale.Y, scale.Z, 0, q.X, q.Y, q.Z, q.W, v[12], v[13], v[14], 0, 0, 0, 0, 0 });
        }

        public Vector4 QuaternionFromMatrix(Matrix m) => Quaternion(Unscaled(Read(m), out _));

        public void EulerToQuat(float pitch, float yaw, float roll, ref Vector4 quat)
        {
            double sr = Math.Sin(roll * 0.5), cr = Math.Cos(roll * 0.5);
            double sp = Math.Sin(pitch * 0.5), cp = Math.Cos(pitch * 0.5);
            double sy = Math.Sin(yaw * 0.5), cy = Math.Cos(yaw * 0.5);
            quat.X = (float)(cy * sp * cr + sy * cp * sr);
            quat.Y = (float)(sy * cp * cr - cy * sp * sr);
            quat.Z = (float)(cy * cp * sr - sy * sp * cr);
            quat.W = (float)(cy * cp * cr + sy * sp * sr);
        }

        internal static Vector4 Apply(float[] m, Vector4 p) => new Vector4
        {
            X = p.X * m[0] + p.Y * m[4] + p.Z * m[8] + p.W * m[12],
            Y = p.X * m[1] + p.Y * m[5] + p.Z * m[9] + p.W * m[13],
            Z = p.X * m[2] + p.Y * m[6] + p.Z * m[10] + p.W * m[14],
            W = p.X * m[3] + p.Y * m[7] + p.Z * m[11] + p.W * m[15],
        };

        internal static Vector3 Coord(float[] m, Vector3 p)
        {
            var r = Apply(m, new Vector4 { X = p.X, Y = p.Y, Z = p.Z, W = 1 });
            return V(r.X / r.W, r.Y / r.W, r.Z / r.W);
        }

        public void TransformCoord(Matrix m, ref Vector3 pos) => pos = Coord(Read(m), pos);

        public void TransformNormal(Matrix m, ref Vector3 normal)
        {
            var r = Apply(Read(m), new Vector4 { X = normal.X, Y = normal.Y, Z = normal.Z });
            normal = V(r.X, r.Y, r.Z);
        }

        public void Transform(Matrix m, ref Vector4 v) => v = Apply(Read(m), v);

        /// <summary>
        /// Makes the axes unit length and square to each other: the first named axis keeps its
        /// direction, the second names the plane they share; the position stays.
        /// </summary>
        static Matrix Renormalize(Matrix m, int first, int second)
        {
            var v = Read(m);
            int third = 3 - first - second;
            var a = Norm(Row(v, first));
            // (first, second, third) in cyclic x-y-z order means third = first x second.
            bool cyclic = (first + 1) % 3 == second;
            var c = Norm(cyclic ? Cross(a, Row(v, second)) : Cross(Row(v, second), a));
            var b = cyclic ? Cross(c, a) : Cross(a, c);
            SetRow(v, first, a);
            SetRow(v, second, b);
            SetRow(v, third, c);
            return Make(v);
        }

        public Matrix RenormalizeFromXZ(Matrix m) => Renormalize(m, 0, 2);
        public Matrix RenormalizeFromZX(Matrix m) => Renormalize(m, 2, 0);
        public Matrix RenormalizeFromZY(Matrix m) => Renormalize(m, 2, 1);
        public Matrix RenormalizeFromXY(Matrix m) => Renormalize(m, 0, 1);

        public bool IsIdentity(Matrix m)
        {
            var v = Read(m);
            var id = Identity();
            for (int i = 0; i < 16; i++)
                if (v[i] != id[i])
                    return false;
            return true;
        }

        public void Copy(Matrix source, ref Matrix44 target) => target = Marshal.PtrToStructure<Matrix44>(source.ptr);

        public void Copy44(ref Matrix44 source, out Matrix target)
        {
            target = new Matrix { ptr = Marshal.AllocHGlobal(16 * sizeof(float)) };
            Marshal.StructureToPtr(source, target.ptr, false);
        }
    }
}
