namespace Apex
{
	/// <summary>
	/// A range of values of type T (a scalar or a vector) that grows to include values or other ranges of its own type U.
	/// </summary>
	public interface IRange1<T, U>
	{
		void Include(in T value);
		void Include(in U other);
		bool Contains(in T x);
	}
}
