using System;

namespace Apex
{
	/// <summary>
	/// What the code generator keeps of a hand-edited class when it regenerates it.
	/// </summary>
	[Flags]
	public enum Filters
	{
		None = 0,
		KeepHeader = 1,
	}

	/// <summary>
	/// Marks an entity class that the code generator wrote and may write again.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class ApexCodeGenAttribute : Attribute
	{
		public Filters Functions { get; }

		public ApexCodeGenAttribute(Filters functions = Filters.None)
		{
			Functions = functions;
		}
	}
}
