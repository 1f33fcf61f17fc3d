namespace Apex
{
	/// <summary>
	/// An indexable run of values (an array, a list, or a view through an index array).
	/// pos returns by reference so callers can read or move a vertex in place.
	/// </summary>
	public interface IGroup<T>
	{
		ref T pos(int i);
		int Length { get; }
	}
}
