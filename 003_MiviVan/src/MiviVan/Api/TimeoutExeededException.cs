using System;

namespace MiviVan.Api
{
	/// <summary>
	/// This exception is thrown when authorization takes longer than 60 minutes.
	/// </summary>
	public class TimeoutExeededException : Exception
	{
		/// <summary>
		/// Carries a fixed message stating the 60-minute limit and nothing else.
		/// </summary>
		public TimeoutExeededException() : base( "Timeout Exceeded! Max allowed timeout is 60min." )
		{ }
	}
}
