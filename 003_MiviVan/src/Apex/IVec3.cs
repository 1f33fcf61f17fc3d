namespace Apex
{
	/// <summary>
	/// Marks a three-component vertex type T (WideVector3, or a vertex wrapping one).
	/// </summary>
	public interface IVec3<T>
	{
	}
}
