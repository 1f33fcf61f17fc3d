using System;

namespace Apex
{
	/// <summary>
	/// Clamping and powers on plain numbers, callable as extensions.
	/// </summary>
	public static class FloatingExtensions
	{
		public static double Clamp01(this double x) => x < 0 ? 0 : x > 1 ? 1 : x;

		public static float Clamp01(this float x) => x < 0 ? 0 : x > 1 ? 1 : x;

		public static double Clamp(this double x, double min, double max) => x < min ? min : x > max ? max : x;

		public static int Clamp(this int x, int min, int max) => x < min ? min : x > max ? max : x;

		public static double Pow(this double x, double power) => Math.Pow(x, power);
	}
}
