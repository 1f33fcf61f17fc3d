using System;

namespace Apex
{
	/// <summary>
	/// Marks a camera member that the client side (outside the renderer) may read.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public class ClientAttribute : Attribute
	{
		public object DefaultValue { get; set; }
	}
}
