using GShark.Geometry;
using System;
using System.Runtime.InteropServices;

namespace Apex
{
	/// <summary>
	/// Sequential layout keeps XYZ then W in memory, so the four doubles sit in X, Y, Z, W order.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct WideVector4 : IEquatable<WideVector4>
	{
		public WideVector3 XYZ;
		public double W;

		public double X
		{
			get { return XYZ.X; }
			set { XYZ.X = value; }
		}

		public double Y
		{
			get { return XYZ.Y; }
			set { XYZ.Y = value; }
		}

		public double Z
		{
			get { return XYZ.Z; }
			set { XYZ.Z = value; }
		}

		public WideVector4(double x, double y, double z, double w)
		{
			XYZ = new WideVector3(x, y, z);
			W = w;
		}

		public WideVector4(in Point4 p) 
		{
			XYZ = new WideVector3(p.X, p.Y, p.Z);
			W = p.W;
		}

		public Vector4 Narrow
		{
			get { return new Vector4((float)X, (float)Y, (float)Z, (float)W); }
		}

		public bool Equals (WideVector4 other)
		{
			// Uses ==, so NaN components make a vector unequal to itself and -0.0 equals 0.0.
			return this.X == other.X && this.Y == other.Y && this.Z == other.Z && this.W == other.W;
		}
		
		public override int GetHashCode ()
		{
			// Rotating each hash by 7, 14 and 21 bits keeps vectors with swapped components from
			// colliding as easily as a plain sum would.
			return X.GetHashCode() + Y.GetHashCode().RotL(7) + Z.GetHashCode().RotL(14) + W.GetHashCode().RotL(21);
		}
		
		public static bool operator ==(in WideVector4 a, in WideVector4 b)
		{
			return a.X == b.X && a.Y == b.Y && a.Z == b.Z && a.W == b.W;
		}
		
		public static bool operator !=(in WideVector4 a, in WideVector4 b)
		{
			return a.X != b.X || a.Y != b.Y || a.Z != b.Z || a.W != b.W;
		}

		public static WideVector4 operator -(in WideVector4 v) 
		{
			return new WideVector4(-v.X, -v.Y, -v.Z, -v.W);
		}

		public static WideVector4 operator -(in WideVector4 a, in WideVector4 b)
		{
			return new WideVector4(a.X - b.X, a.Y - b.Y, a.Z - b.Z, a.W - b.W);
		}

		public static WideVector4 operator +(in WideVector4 a, in WideVector4 b)
		{
			return new WideVector4(a.X + b.X,a.Y + b.Y,a.Z + b.Z,a.W + b.W);
		}

		public static WideVector4 operator *(in WideVector4 v, double d)
		{
			return new WideVector4(v.X * d, v.Y * d, v.Z * d, v.W * d);
		}

		public static WideVector4 operator *(in WideVector4 a, in WideVector4 b)
		{
			return new WideVector4(a.X * b.X, a.Y * b.Y, a.Z * b.Z, a.W * b.W);
		}

		public double LengthSquared
		{
			get { return X * X + Y * Y + Z * Z + W * W; }
		}

		public double Length
		{
			get { return Math.Sqrt(LengthSquared); }
		}

		public WideVector4 Normalized
		{
			get { var length = Length; return length == 0 ? this : this * (1 / length); }
		}

		public WideVector4 Lerp(in WideVector4 to, double fraction = 0.5) => this + (to - this) * fraction;

		/// <summary>
		/// Spherical interpolation between unit quaternions along the shorter arc.
		/// </summary>
		public WideVector4 Slerp(in WideVector4 to, double t)
		{
			double cos = Dot(to);
			WideVector4 end = to;
			if (cos < 0) { cos = -cos; end = -to; }
			if (cos > 0.9995) return Lerp(end, t).Normalized;
			double angle = Math.Acos(cos), sin = Math.Sin(angle);
			return this * (Math.Sin((1 - t) * angle) / sin) + end * (Math.Sin(t * angle) / sin);
		}

		public double Dot(in WideVector4 b)
		{
			return (X * b.X) + (Y * b.Y) + (Z * b.Z) + (W * b.W);
		}

		public override string ToString()
		{
			return $"{X}; {Y}; {Z}; {W}";
		}

		public string ToString(string format)
		{
			return $"{X.ToString(format)}; {Y.ToString(format)}; {Z.ToString(format)}; {W.ToString(format)}";
		}

		/// <summary>
		/// Roll term of the quaternion-to-Euler formula; the Z*Z sign differs from the usual
		/// W²-X²-Y²+Z² only in form, both equal the same expression.
		/// </summary>
		private double QuatAngle1 => Math.Atan2(2.0 * (Y * Z + W * X), W * W - X * X - Y * Y + Z * Z);
		/// <summary>
		/// The argument is clamped to [-1, 1] because rounding can push it slightly past 1 near
		/// gimbal lock, where Asin would return NaN.
		/// </summary>
		private double QuatAngle2 => Math.Asin(Math.Max(-1.0, Math.Min(1.0, -2.0 * (X * Z - W * Y))));
		private double QuatAngle3 => Math.Atan2(2.0 * (X * Y + W * Z), W * W + X * X - Y * Y - Z * Z);

		/// <summary>
		/// Gets the Euler angles in radians stored in a quaternion. The rotation order is X,Y,Z.
		/// </summary>
		public WideVector3 GetQuaternionAnglesXYZ()
		{
			// Only this order passes angles through StandardizeRadians; the other orders return
			// the raw Atan2/Asin ranges.
			return new WideVector3(QuatAngle1.StandardizeRadians(), QuatAngle2.StandardizeRadians(), QuatAngle3.StandardizeRadians());
		}

		/// <summary>
		/// Gets the Euler angles in radians stored in a quaternion. The rotation order is Z,X,Y.
		/// </summary>
		public WideVector3 GetQuaternionAnglesZXY()
		{
			// Components are permuted so the X,Y,Z formulas above compute the Z,X,Y decomposition;
			// the result is reordered back to X,Y,Z slots.
			WideVector4 quat = new WideVector4(Z, X, Y, W);
			return new WideVector3(quat.QuatAngle2, quat.QuatAngle3, quat.QuatAngle1);
		}

		/// <summary>
		/// Gets the Euler angles in radians stored in a quaternion. The rotation order is Y,Z,X.
		/// </summary>
		public WideVector3 GetQuaternionAnglesYZX()
		{
			WideVector4 quat = new WideVector4(Y, Z, X, W);
			return new WideVector3(quat.QuatAngle3, quat.QuatAngle1, quat.QuatAngle2);
		}

		/// <summary>
		/// Gets the Euler angles in radians stored in a quaternion. The rotation order is Y,X,Z.
		/// </summary>
		public WideVector3 GetQuaternionAnglesYXZ()
		{
			// Negating one component flips handedness for this order, which is why the Asin angle
			// is negated on return.
			WideVector4 quat = new WideVector4(Y, -X, Z, W);
			return new WideVector3(-quat.QuatAngle2, quat.QuatAngle1, quat.QuatAngle3);
		}

		/// <summary>
		/// Gets the Euler angles in radians stored in a quaternion. The rotation order is X,Z,Y.
		/// </summary>
		public WideVector3 GetQuaternionAnglesXZY()
		{
			// As with Y,X,Z, the negated input component is matched by negating the first returned
			// angle.
			WideVector4 quat = new WideVector4(-X, Z, Y, W);
			return new WideVector3(-quat.QuatAngle1, quat.QuatAngle3, quat.QuatAngle2);
		}
	}
}
