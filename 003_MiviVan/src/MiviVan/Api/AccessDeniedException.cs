using System;

namespace MiviVan.Api
{
	/// <summary>
	/// This exception is thrown when a user does not have access to a method.
	/// </summary>
	public class AccessDeniedException : Exception
	{
		/// <summary>
		/// The Query wrappers catch this exception and turn it into return code -1.
		/// </summary>
		public AccessDeniedException() : base( "Access Denied!" )
		{ }
	}
}
