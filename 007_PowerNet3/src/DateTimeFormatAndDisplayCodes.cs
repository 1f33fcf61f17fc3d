using System;

namespace PowerNet3
{
	/// <summary>
	/// Class to save options for formatting dates
	/// </summary>
	public class DateTimeFormatAndDisplayCodes
	{
		/// <summary>
		/// Constructor for DateTimeFormatAndDisplay codes
		/// </summary>
		public DateTimeFormatAndDisplayCodes(string FormatCode)
		{
			this.FormatString = FormatCode;
			// The display text is the current time formatted with the code, so it shows an example
			// of the format as it was when this object was built.
			this.DisplayText  = DateTime.Now.ToString(FormatCode);
			this.isCustomOption = false;
		}

		/// <summary>
		/// Constructor for custom options
		/// </summary>
		public DateTimeFormatAndDisplayCodes(string CustomName, string FormatCode)
		{
			// For custom options, the given name is shown in place of a formatted example.
			this.FormatString = FormatCode;
			this.DisplayText  = CustomName;
			this.isCustomOption = true;
		}

		/// <summary>
		/// Get/set "Display" which is format code expanded
		/// </summary>
		public string DisplayText {get; set;}

		/// <summary>
		/// Get/set "Code" which is a valid .NET datetime formatting string
		/// </summary>
		public string FormatString {get; set;}

		/// <summary>
		/// Is this a custom list instead of a system format commad?
		/// </summary>
		public bool isCustomOption	{get;set;}

		/// <summary>
		/// Returning the display text lets list controls show it directly.
		/// </summary>
		public override string ToString()
		{
			return this.DisplayText;
		}

	}
}
