using System;
using System.Collections.Generic;

namespace MiviVan
{
	/// <summary>
	/// Compares Guids for the dictionaries keyed by GlobalId; the hash folds all 128 bits.
	/// </summary>
	public sealed class GuidHasher : IEqualityComparer<Guid>
	{
		public static readonly GuidHasher Instance = new GuidHasher();

		public bool Equals(Guid x, Guid y) => x == y;

		public int GetHashCode(Guid guid)
		{
			var bytes = guid.ToByteArray();
			return BitConverter.ToInt32(bytes, 0) ^ BitConverter.ToInt32(bytes, 4) ^ BitConverter.ToInt32(bytes, 8) ^ BitConverter.ToInt32(bytes, 12);
		}
	}
}
