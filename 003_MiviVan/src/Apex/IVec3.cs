using System;

namespace Apex
{
	/// <summary>
	/// A three-component vertex type T (WideVector3, Vector3, or a vertex wrapping one), ordered so
	/// that equal vertices sort next to each other when a mesh's vertices are compacted.
	/// </summary>
	public interface IVec3<T> : IComparable<T>
	{
	}
}
