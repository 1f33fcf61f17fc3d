// Stands in for the old ClipperLib API (Clipper, IntPoint, PolyNode, Int128 and its enums) with only the members Apex calls; the clipping is done by the Clipper2 package.
using System.Collections.Generic;
using System.Numerics;
using Clipper2Lib;

namespace ClipperLib
{
	public enum ClipType { ctIntersection, ctUnion }

	public enum PolyType { ptSubject, ptClip }

	public enum PolyFillType { pftNonZero }

	public struct IntPoint
	{
		public long X;
		public long Y;

		public IntPoint(double x, double y) { X = (long)x; Y = (long)y; }
	}

	/// <summary>
	/// A node of a polygon tree; PolyTree (in Apex) derives from it.
	/// </summary>
	public class PolyNode
	{
		protected List<PolyNode> m_Childs = new List<PolyNode>();
	}

	/// <summary>
	/// A signed integer wide enough for products of two 64-bit coordinates.
	/// </summary>
	public struct Int128
	{
		readonly BigInteger value;

		Int128(BigInteger value) { this.value = value; }

		public static Int128 Int128Mul(long a, long b) => new Int128(new BigInteger(a) * b);

		public bool IsNegative() => value.Sign < 0;

		public static Int128 operator -(Int128 a, Int128 b) => new Int128(a.value - b.value);
		public static bool operator ==(Int128 a, Int128 b) => a.value == b.value;
		public static bool operator !=(Int128 a, Int128 b) => a.value != b.value;
		public override bool Equals(object obj) => obj is Int128 other && other == this;
		public override int GetHashCode() => value.GetHashCode();
	}

	/// <summary>
	/// Collects subject and clip paths and clips them with Clipper2. Subject and clip are kept
	/// apart as added: an intersection needs both.
	/// </summary>
	public class Clipper
	{
		const int ioReverseSolution = 1;
		const int ioPreserveCollinear = 4;

		readonly Clipper64 clipper = new Clipper64();

		public Clipper(int initOptions = 0)
		{
			clipper.ReverseSolution = (initOptions & ioReverseSolution) != 0;
			clipper.PreserveCollinear = (initOptions & ioPreserveCollinear) != 0;
		}

		/// <summary>
		/// Once set, Execute gives up and returns false.
		/// </summary>
		public bool AbandonShip { get; set; }

		public void AddPath(List<IntPoint> path, PolyType polyType, bool closed)
		{
			var path64 = new Path64(path.Count);
			foreach (var pt in path)
				path64.Add(new Point64(pt.X, pt.Y));
			if (!closed)
				clipper.AddOpenSubject(path64);
			else if (polyType == PolyType.ptSubject)
				clipper.AddSubject(path64);
			else
				clipper.AddClip(path64);
		}

		public void AddPaths(List<List<IntPoint>> paths, PolyType polyType, bool closed)
		{
			foreach (var path in paths)
				AddPath(path, polyType, closed);
		}

		/// <summary>
		/// Replaces the contents of solution with the closed paths of the result.
		/// </summary>
		public bool Execute(ClipType clipType, List<List<IntPoint>> solution, PolyFillType subjFillType, PolyFillType clipFillType)
		{
			solution.Clear();
			if (AbandonShip) return false;
			var result = new Paths64();
			var clip = clipType == ClipType.ctUnion ? Clipper2Lib.ClipType.Union : Clipper2Lib.ClipType.Intersection;
			if (!clipper.Execute(clip, FillRule.NonZero, result)) return false;
			foreach (var path64 in result)
				solution.Add(path64.ConvertAll(pt => new IntPoint { X = pt.X, Y = pt.Y }));
			return true;
		}
	}
}
