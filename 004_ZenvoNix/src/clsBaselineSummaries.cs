/*
 * Holds a baseline's id, name, creation date and path, sorts by creation date through IComparable
 * and shows its name through ToString.
 */
using System;

namespace ZenvoNix
{
	//Class to hold references to baselines
	internal class clsBaselineSummaries : System.IComparable
	{
		private short BID;
		private string BName;
		internal DateTime CreationDate;
		internal string Pathname;

		public clsBaselineSummaries()
		{
		}

		public short BaselineID
		{
			get
			{
				return BID;
			}
			set
			{
				BID = value;
			}
		}

		public string BaselineName
		{
			get
			{
				return BName;
			}
			set
			{
				BName = value;
			}
		}

		/// <summary>
		/// Gives earliest first under Array.Sort or List.Sort; obj of another type makes the cast
		/// throw InvalidCastException.
		/// </summary>
		public int CompareTo(object obj)
		{
			clsBaselineSummaries Other = (clsBaselineSummaries) obj;
			return System.DateTime.Compare(this.CreationDate, Other.CreationDate);
		}

		public override string ToString()
		{
			return BaselineName;
		}
	}
}
