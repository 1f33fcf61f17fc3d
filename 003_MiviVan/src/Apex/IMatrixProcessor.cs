using System.Runtime.InteropServices;

namespace Apex
{
    /// <summary>
    /// The graphics library's matrix arithmetic (Matrix.mp). Matrices are row-vector, left-handed
    /// 4x4s held in the processor's memory; Matrix carries the pointer. Plain Translate/Scale/
    /// Rotate apply the step after the given matrix, the Pre forms before it.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("6A1C2B0E-58A3-4C1D-9E61-3F0C7B2D4A06")]
    public interface IMatrixProcessor
    {
        [PreserveSig] Matrix Inverse(Matrix m);
        [PreserveSig] Matrix Transpose(Matrix m);
        [PreserveSig] Matrix Multiplay(Matrix a, Matrix b);
        [PreserveSig] Matrix LookAtLH(Vector3 eye, Vector3 at, Vector3 up);
        [PreserveSig] Matrix Translation(float x, float y, float z);
        [PreserveSig] Matrix Scaling(float x, float y, float z);
        [PreserveSig] Matrix RotationX(float clockwiseRadians);
        [PreserveSig] Matrix RotationY(float clockwiseRadians);
        [PreserveSig] Matrix RotationZ(float clockwiseRadians);
        [PreserveSig] Matrix RotationAxis(Vector3 axis, float clockwiseRadians);
        [PreserveSig] Matrix Translate(float x, float y, float z, Matrix m);
        [PreserveSig] Matrix Scale(float x, float y, float z, Matrix m);
        [PreserveSig] Matrix RotateX(float clockwiseRadians, Matrix m);
        [PreserveSig] Matrix RotateY(float clockwiseRadians, Matrix m);
        [PreserveSig] Matrix RotateZ(float clockwiseRadians, Matrix m);
        [PreserveSig] Matrix PreTranslate(float x, float y, float z, Matrix m);
        [PreserveSig] Matrix PreScale(float x, float y, float z, Matrix m);
        [PreserveSig] Matrix PreRotateX(float clockwiseRadians, Matrix m);
        [PreserveSig] Matrix PreRotateY(float clockwiseRadians, Matrix m);
        [PreserveSig] Matrix PreRotateZ(float clockwiseRadians, Matrix m);
        [PreserveSig] void PlaneIntersectLine(Vector4 plane, Vector3 lineStart, Vector3 lineContinue, ref Vector3 intersection);
        /// <summary>
        /// The returned matrix's memory holds the scale in floats 0-2, the rotation quaternion in
        /// 4-7 and the translation in 8-10.
        /// </summary>
        [PreserveSig] Matrix Decompose(Matrix m);
        [PreserveSig] Vector4 QuaternionFromMatrix(Matrix m);
        [PreserveSig] void EulerToQuat(float pitch, float yaw, float roll, ref Vector4 quat);
        [PreserveSig] void TransformCoord(Matrix m, ref Vector3 pos);
        [PreserveSig] void TransformNormal(Matrix m, ref Vector3 normal);
        [PreserveSig] void Transform(Matrix m, ref Vector4 v);
        [PreserveSig] Matrix RenormalizeFromXZ(Matrix m);
        [PreserveSig] Matrix RenormalizeFromZX(Matrix m);
        [PreserveSig] Matrix RenormalizeFromZY(Matrix m);
        [PreserveSig] Matrix RenormalizeFromXY(Matrix m);
        [PreserveSig] [return: MarshalAs(UnmanagedType.I1)] bool IsIdentity(Matrix m);
        [PreserveSig] void Copy(Matrix source, ref Matrix44 target);
        [PreserveSig] void Copy44(ref Matrix44 source, out Matrix target);
    }
}
