/*
 * Matrix wraps a pointer to storage handled by a per-thread matrix processor, and almost every
 * operation delegates to that processor. Id* members build new matrices, and the static Translate,
 * Scale and Rotate overloads that take m call the processor's Pre* operations. The instance forms
 * call the processor's plain operations on this. Conversions to and from Matrix44 copy values
 * through the processor. TransformCoordNoDiv and the wide TransformNorm compute directly on
 * Matrix44 fields.
 */
using System;

namespace Apex
{
    public struct Matrix
    {
        public WideMatrix43 Wide => new WideMatrix43(Values);

        /// <summary>
        /// This reads threadCOMObjects.Value on every access, so the processor used is the calling
        /// thread's.
        /// </summary>
        internal static IMatrixProcessor mp => DirectX.threadCOMObjects.Value.MatrixProcessor;
        public static readonly float PI = 3.1415927f;
        /// <summary>
        /// The identity is built by converting Matrix44.Identity through the implicit operator,
        /// which calls Copy44.
        /// </summary>
        public static Matrix Identity => (Matrix)Matrix44.Identity;
        public static Matrix Inverse(Matrix m) { return mp.Inverse(m); }
        public static Matrix Transpose(Matrix m) { return mp.Transpose(m); }
        public static Matrix operator *(Matrix a, Matrix b) { return mp.Multiplay(a, b); }

        public static Matrix LookAtLH(in Vector3 eye, in Vector3 at, in Vector3 up) { return mp.LookAtLH(eye, at, up); }
        public Vector3 TransformCoord(in Vector3 pos) { return Matrix.TransformCoord(pos, this); }
        public Vector3 TransformNorm(in Vector3 normal) { return Matrix.TransformNorm(normal, this); }

        public static Matrix IdTranslate(float x, float y, float z = 0) { return mp.Translation(x,y,z); }
        public static Matrix IdTranslate(in Vector2 v) { return mp.Translation(v.X, v.Y, 0); }
        public static Matrix IdTranslate(in Vector3 v) { return mp.Translation(v.X, v.Y, v.Z); }
        public static Matrix IdScale(float x, float y, float z=1) { return mp.Scaling(x,y,z);}
        public static Matrix IdScale(in Vector3 xyz) { return mp.Scaling(xyz.X, xyz.Y, xyz.Z); }
        public static Matrix IdScale(in Vector2 xy) { return mp.Scaling(xy.X, xy.Y, 1);}
        /// <summary>
        /// Unlike IdScale(float), this scales only X and Y and leaves Z at 1.
        /// </summary>
        public static Matrix IdScale2(float xy) { return mp.Scaling(xy,xy,1);}
        public static Matrix IdScale(float xyz) { return mp.Scaling(xyz,xyz,xyz);}
        public static Matrix IdRotateX(float clockwiseRadians) { return mp.RotationX(clockwiseRadians); }
        public static Matrix IdRotateY(float clockwiseRadians) { return mp.RotationY(clockwiseRadians); }
        public static Matrix IdRotateZ(float clockwiseRadians) { return mp.RotationZ(clockwiseRadians); }
        public static Matrix IdRotateX90 => mp.RotationX(Matrix.PI * 0.5f);
        public static Matrix IdRotateX180 => mp.RotationX(Matrix.PI);
        /// <summary>
        /// Negative half-pi is the same rotation as three half-turns.
        /// </summary>
        public static Matrix IdRotateX270 => mp.RotationX(-Matrix.PI * 0.5f);
        public static Matrix IdRotateY90 => mp.RotationY(Matrix.PI * 0.5f);
        public static Matrix IdRotateY180 => mp.RotationY(Matrix.PI);
        public static Matrix IdRotateY270 => mp.RotationY(-Matrix.PI * 0.5f);
        public static Matrix IdRotateZ90 => mp.RotationZ(Matrix.PI * 0.5f);
        public static Matrix IdRotateZ180 => mp.RotationZ(Matrix.PI);
        public static Matrix IdRotateZ270 => mp.RotationZ(-Matrix.PI * 0.5f);
        public static Matrix IdRotateAxis(in Vector3 axis, float clockwiseRadians) { return mp.RotationAxis(axis,  clockwiseRadians); }

        public static Matrix Translate(float x, float y, Matrix m) { return mp.PreTranslate(x, y, 0, m); }
        public static Matrix Translate(float x, float y, float z, Matrix m) { return mp.PreTranslate(x, y, z, m); }
        public static Matrix Translate(in Vector2 v, Matrix m) { return mp.PreTranslate(v.X, v.Y, 0, m); }
        public static Matrix Translate(in Vector3 v, Matrix m) { return mp.PreTranslate(v.X, v.Y, v.Z, m); }
        public static Matrix Scale(float xyz, Matrix m) { return mp.PreScale(xyz, xyz, xyz, m); }
        public static Matrix Scale(float x, float y, float z, Matrix m) { return mp.PreScale(x, y, z, m); }
        public static Matrix Scale(in Vector3 xyz, Matrix m) { return mp.PreScale(xyz.X, xyz.Y, xyz.Z, m); }
        public static Matrix RotateX(float clockwiseRadians, Matrix m) { return mp.PreRotateX(clockwiseRadians, m); }
        public static Matrix RotateY(float clockwiseRadians, Matrix m) { return mp.PreRotateY(clockwiseRadians, m); }
        public static Matrix RotateZ(float clockwiseRadians, Matrix m) { return mp.PreRotateZ(clockwiseRadians, m); }

        public static Vector3 PlaneIntersectLine(in Vector4 planeEqn, in Vector3 nowWorldRayStart, in Vector3 nowWorldRayContinue) 
        {
            Vector3 ret = new Vector3();
            mp.PlaneIntersectLine(planeEqn, nowWorldRayStart, nowWorldRayContinue, ref ret);
            return ret;
        }
        /// <summary>
        /// The line comes from Plane.PlaneIntersectPlane. When none exists, both outputs are zero
        /// vectors and the result is false; otherwise the wide endpoints are narrowed.
        /// </summary>
        public static bool PlaneIntersectPlane(in Plane plane1, in Plane plane2, out Vector3 nowWorldRayStart, out Vector3 nowWorldRayContinue)
        {
            var line3 = Plane.PlaneIntersectPlane(plane1, plane2);
            if (!line3.HasValue)
            {
                nowWorldRayStart = new Vector3();
                nowWorldRayContinue = new Vector3();
                return false;
            }
            else
            {
                nowWorldRayStart = line3.Value.Start.Narrow;
                nowWorldRayContinue = line3.Value.End.Narrow;
                return true;
            }
        }

        public static unsafe void Decompose(Matrix m, out Vector3 scale, out Vector4 quat, out Vector3 pos)
        {
            // The processor's result stores scale in floats 0–2, the quaternion in floats 4–7 and
            // the position in floats 8–10, and these are read through the raw pointer.
            m = Matrix.mp.Decompose(m);
            float* mat = (float*)m.ptr.ToPointer();
            scale = *(Vector3*)(mat + 0);
            quat = *(Vector4*)(mat + 4);
            pos = *(Vector3*)(mat + 8);
        }
        public static Vector4 QuaternionFromMatrix(Matrix m) => mp.QuaternionFromMatrix(m);
        public static WideMatrix43 FromQuaternion(in Vector4 quat) => WideMatrix43.FromQuaternion(quat);
        /// <summary>
        /// The inverse of Decompose: scale, then rotation, then the move to the position.
        /// </summary>
        public static WideMatrix43 Recompose(in Vector3 scale, in Vector4 quat, in Vector3 pos = default) =>
            WideMatrix43.Scaled(scale.Wide).Then(WideMatrix43.FromQuaternion(quat)).Translate(pos.Wide);

        /// <summary>
        /// Reference numbers for IDC.PushTransform and PopTransform.
        /// </summary>
        public enum Transforms
        {
            World = 72,
            View = 73,
        }
        public static Vector4 EulerRadiansToQuaternion(float pitch, float yaw, float roll)
        {
            Vector4 q = new Vector4();
            mp.EulerToQuat(pitch, yaw, roll, ref q);
            return q;
        }

        /// <summary>
        /// p is a by-value copy that the processor updates in place and is then returned, so the
        /// caller's vector is unchanged. The same pattern is used in TransformNorm and Transform.
        /// </summary>
        public static Vector3 TransformCoord(Vector3 p, Matrix m)
        {
            mp.TransformCoord(m, ref p);
            return p;
        }

        /// <summary>
        /// This uses row-vector form with translation in M30–M32 and no divide by w. For example,
        /// identity with M30 = 5 maps (1, 2, 3) to (6, 2, 3).
        /// </summary>
        public static WideVector3 TransformCoordNoDiv(in WideVector3 p, in Matrix44 m)
        {
            var y = p.X * m.M01 + p.Y * m.M11 + p.Z * m.M21 + m.M31;
            var x = p.X * m.M00 + p.Y * m.M10 + p.Z * m.M20 + m.M30;
            var z = p.X * m.M02 + p.Y * m.M12 + p.Z * m.M22 + m.M32;
            return new WideVector3(x, y, z);
        }
        /// <summary>
        /// The translation row is left out, so directions are unaffected by moves.
        /// </summary>
        public static WideVector3 TransformNorm(in WideVector3 p, in Matrix44 m)
        {
            var x = p.X * m.M00 + p.Y * m.M10 + p.Z * m.M20;
            var y = p.X * m.M01 + p.Y * m.M11 + p.Z * m.M21;
            var z = p.X * m.M02 + p.Y * m.M12 + p.Z * m.M22;
            return new WideVector3(x, y, z);
        }

        public static Vector3 TransformNorm(Vector3 p, Matrix m)
        {
            mp.TransformNormal(m, ref p);
            return p;
        }

        public static Vector4 Transform(Vector4 p, Matrix m)
        {
            mp.Transform(m, ref p);
            return p;
        }
        public static Matrix RenormalizeFromXZ(Matrix m) => mp.RenormalizeFromXZ(m);
        public static Matrix RenormalizeFromZX(Matrix m) => mp.RenormalizeFromZX(m);
        public static Matrix RenormalizeFromZY(Matrix m) => mp.RenormalizeFromZY(m);
        public static Matrix RenormalizeFromXY(Matrix m) => mp.RenormalizeFromXY(m);

        public Vector3 Origin => this.Values.Translation;
        /// <summary>
        /// Scales, Angles and GetUniformScale each run a full Decompose. GetUniformScale returns
        /// only the X scale, even when the scales differ.
        /// </summary>
        public Vector3 Scales { get { Matrix.Decompose(this, out Vector3 scale, out Vector4 quat, out Vector3 pos); return scale; } }
        public Vector3 Angles { get { Matrix.Decompose(this, out Vector3 scale, out Vector4 quat, out Vector3 pos); return quat.GetQuaternionAnglesXYZ(); } }
        public float GetUniformScale() { Matrix.Decompose(this, out Vector3 scale, out Vector4 quat, out Vector3 pos); return scale.X; }
        /// <summary>
        /// Every read converts through the processor's Copy.
        /// </summary>
        public Matrix44 Values => (Matrix44)this;
        public bool IsIdentity => Matrix.mp.IsIdentity(this);
        public Matrix Translate(float x, float y, float z = 0) => Matrix.mp.Translate(x, y, z, this);
        public Matrix Translate(in Vector2 v) => Matrix.mp.Translate(v.X, v.Y, 0, this);
        public Matrix Translate(in Vector3 v) => Matrix.mp.Translate(v.X, v.Y, v.Z, this);
        public Matrix Scale(float xyz) => Matrix.mp.Scale(xyz, xyz, xyz, this);
        public Matrix Scale(float x, float y, float z = 1) => Matrix.mp.Scale(x, y, z, this);
        public Matrix Scale(in Vector2 xy) => Matrix.mp.Scale(xy.X, xy.Y, 1, this);
        public Matrix Scale(in Vector3 xyz) => Matrix.mp.Scale(xyz.X, xyz.Y, xyz.Z, this);
        public Matrix RotateX(float clockwiseRadians) => Matrix.mp.RotateX(clockwiseRadians, this);
        public Matrix RotateY(float clockwiseRadians) => Matrix.mp.RotateY(clockwiseRadians, this);
        public Matrix RotateZ(float clockwiseRadians) => Matrix.mp.RotateZ(clockwiseRadians, this);
        public Matrix RotateX90 => Matrix.mp.RotateX(Matrix.PI * 0.5f, this);
        public Matrix RotateX180 => Matrix.mp.RotateX(Matrix.PI, this);
        public Matrix RotateX270 => Matrix.mp.RotateX(-Matrix.PI * 0.5f, this);
        public Matrix RotateY90 => Matrix.mp.RotateY(Matrix.PI * 0.5f, this);
        public Matrix RotateY180 => Matrix.mp.RotateY(Matrix.PI, this);
        public Matrix RotateY270 => Matrix.mp.RotateY(-Matrix.PI * 0.5f, this);
        public Matrix RotateZ90 => Matrix.mp.RotateZ(Matrix.PI * 0.5f, this);
        public Matrix RotateZ180 => Matrix.mp.RotateZ(Matrix.PI, this);
        public Matrix RotateZ270 => Matrix.mp.RotateZ(-Matrix.PI * 0.5f, this);

        /// <summary>
        /// This pointer is the only field, so copying a Matrix copies just the pointer, and both
        /// copies address the same memory.
        /// </summary>
        internal IntPtr ptr;

         /// <summary>
         /// Converting to Matrix44 fills a default value through Copy. Converting back passes the
         /// by-value source by ref to Copy44, so the caller's Matrix44 is not changed.
         /// </summary>
         public static implicit  operator Matrix44(Matrix source) { Matrix44 ret = default(Matrix44); Matrix.mp.Copy(source, ref ret); return ret; }
         public static implicit operator Matrix(Matrix44 source)  { Matrix ret;   Matrix.mp.Copy44(ref source, out ret); return ret; }
    }
}
