/*
 * Holds the record types and setup checks that the PE2 report engine uses against the host project
 * stored in m_Proj. Before any report is built, hasCorrectViews and HasTemplate confirm the setup,
 * and UDFS_Exist confirms that user-defined fields are present. DateSlice entries in m_DateSlices
 * carry the per-date values. The two findHourly methods turn those values into rates per relative
 * hour between two slice indexes. FindStandardDay reads the length of the calendar's working day
 * in hours.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Teamplan;
using System.IO;

namespace ZenvoNix;

internal sealed partial class PE2
{
	/// <summary>
	/// Pairs a log message's text with its messagetype severity.
	/// </summary>
	class logmsgRecord
	{
		internal string msg;
		internal messagetype type;
		public logmsgRecord(string lmsg, messagetype ltype)
		{
			this.msg = lmsg;
			this.type = ltype;
		}
	}
	/// <summary>
	/// Holds a start and end index pair for each value series that DateSlice carries.
	/// </summary>
	struct ColumnTracker
	{
		public long dateSlice_StartIndex;
		public long dateSlice_EndIndex;
		public long PlannedUnitsASAP_StartIndex;
		public long PlannedUnitsASAP_EndIndex;
		public long PlannedUnitsALAP_StartIndex;
		public long PlannedUnitsALAP_EndIndex;
		public long LiveUnits_StartIndex;
		public long LiveUnits_EndIndx;
		public long EarnedForecast_StartIndex;
		public long EarnedForecast_endindex;
		public long ACWPForecast_StartIndex;
		public long ACWPForecast_EndIndex;
		public long Earned_StartIndex;
		public long Earned_EndIndex;
		public long ACWP_StartIndex;
		public long ACWP_EndIndex;
	}

	/// <summary>
	/// One element of m_DateSlices. The findHourly methods read ThisDaysRelativeHrs, EarnedUnits
	/// and acwp from it by index.
	/// </summary>
	struct DateSlice
	{
		public DateTime Slicedate;
		public bool IsProgressPeriod;
		public Teamplan.ProgressPeriod ProgPeriod;
		public double ThisDaysRelativeHrs;
		public double PlannedUnitsASAP;
		public double PlannedUnitsALAP;
		public double LiveUnits;
		public double EarnedForecastUnits;
		public double ACWPForecastUnits;
		public double EarnedUnits;
		public double acwp;
		public int ssrow;
	}

	internal delegate void NoArgsDeligate();

	/// <summary>
	/// Passes only when the current view is a bar chart. Otherwise it shows an error box and calls
	/// Terminate before returning false, so callers must stop on false.
	/// </summary>
	static bool hasCorrectViews()
	{
		bool hasCorrectViews;
		if ((int)m_Proj.CurrentView.type == (int)ppViewType.ppViewBarChart)
		{
				hasCorrectViews = true;
		}
		else
		{
			Interaction.MsgBox(Langs.GT("BarChartRequired"), MsgBoxStyle.Critical, Langs.GT("SetupError"));
				hasCorrectViews = false;
				PE2.Terminate("");
			}
			return hasCorrectViews;
	}

	/// <summary>
	/// Cuts the executable name off the application's full path to get its folder, then looks in
	/// its Addins subfolder for the EVARTemplateV14 template and falls back to Pe2TemplateOld. The
	/// Left(path, len(path) - len(name)) step assumes the name ends the path: for
	/// "C:\App\Powerproject.exe" it gives 23 - 16 = 7 characters, "C:\App\".
	/// </summary>
	static bool HasTemplate()
	{
		bool HasTemplate;
		string Filepath = m_Proj.Application.Fullname;
		if (Strings.InStr(Filepath.ToUpper(), "TEAMPLAN.EXE", CompareMethod.Binary) > 0)
		{
			Filepath = Strings.Left(Filepath, Strings.Len(Filepath) - Strings.Len("Teamplan.exe"));
		}
		if (Strings.InStr(Filepath.ToUpper(), "ASTAPOWERPROJECT.EXE", CompareMethod.Binary) > 0)
		{
			Filepath = Strings.Left(Filepath, Strings.Len(Filepath) - Strings.Len("MirilioPowerproject.exe"));
		}
		if (Strings.InStr(Filepath.ToUpper(), "Powerproject.exe".ToUpper(), CompareMethod.Binary) > 0)
		{
			Filepath = Strings.Left(Filepath, Strings.Len(Filepath) - Strings.Len("Powerproject.exe"));
		}
		string TemplatePath = Filepath + "Addins\\" + Langs.GT("EVARTemplateV14");

		if (!File.Exists(TemplatePath))
		{
			TemplatePath = Filepath + "Addins\\" + Langs.GT("Pe2TemplateOld");
			if (!File.Exists(TemplatePath))
			{
				// Reached only when neither template exists, so the message shows the fallback
				// path.
				Interaction.MsgBox(Langs.GT("NoTemplate") + "\r" + TemplatePath, MsgBoxStyle.Exclamation, Langs.GT("SetupError"));
				logError(Langs.GT("NoTemplate") + TemplatePath);
					HasTemplate = false;
					return HasTemplate;
			}
		}
			HasTemplate = true;
		return HasTemplate;
	}


	/// <summary>
	/// Returns "" for empty or non-numeric input. Otherwise it formats the value with two decimals,
	/// using the current culture's grouping, so 1234.5 gives "1,234.50" under en-US.
	/// </summary>
	private static string formatTextNumbers(object ipstr)
	{
		string functionReturnValue;
		if (Operators.ConditionalCompareObjectEqual(ipstr, "", false))
		{
			functionReturnValue = "";
		}
		else if (!Versioned.IsNumeric(RuntimeHelpers.GetObjectValue(ipstr)))
		{
				functionReturnValue = "";
			}
			else
			{
				functionReturnValue = Strings.FormatNumber(RuntimeHelpers.GetObjectValue(ipstr), 2, TriState.UseDefault, TriState.UseDefault, TriState.UseDefault);
			}
			return functionReturnValue;
	}

	/// <summary>
	/// Divides the EarnedUnits difference between the endIndx and startIndx slices by the
	/// ThisDaysRelativeHrs summed over slices startIndx+1 through endIndx. The start slice is
	/// excluded from the sum. Example: earned goes from 10 to 30 over two following slices of 8
	/// hours each, giving 20 / 16 = 1.25.
	/// </summary>
	private static double findHourlyEarnedValue(long startIndx, long endIndx)
	{
		int n = (int)(startIndx + 1L);
		double totalRelativeHrs = 0.0;
		int n2 = (int)endIndx;
		for (int n3 = n; n3 <= n2; n3++)
		{
			totalRelativeHrs = totalRelativeHrs + m_DateSlices[n3].ThisDaysRelativeHrs;
		}
		// With zero total hours the divisor becomes 1, so the raw difference is returned instead
		// of dividing by zero.
		if (totalRelativeHrs == 0.0)
		{
				totalRelativeHrs = 1.0;
			}
			return (m_DateSlices[(int)Conversion.Int(endIndx)].EarnedUnits - m_DateSlices[(int)Conversion.Int(startIndx)].EarnedUnits) / totalRelativeHrs;
		}

		/// <summary>
		/// Same rate calculation as findHourlyEarnedValue, using the acwp field instead of
		/// EarnedUnits.
		/// </summary>
		private static double findHourlyEACWPValue(long startIndx, long endIndx)
		{
			int number = (int)(startIndx + 1L);
			double totalRelativeHrs = 0.0;
			int n2 = (int)Conversion.Int(endIndx);
			for (int index = number; index <= n2; index++)
			{
				totalRelativeHrs = totalRelativeHrs + m_DateSlices[index].ThisDaysRelativeHrs;
			}
			if (totalRelativeHrs == 0.0)
			{
				totalRelativeHrs = 1.0;
			}
			return (m_DateSlices[(int)endIndx].acwp - m_DateSlices[(int)startIndx].acwp) / totalRelativeHrs;
		}

		/// <summary>
		/// Converts the seconds of the time unit named by the localized "Day" into hours under the
		/// default calendar's pattern, rounded to two decimals through formatting (28800 s gives
		/// 8.00). It keeps 8 when no unit matches, and the last match wins.
		/// </summary>
		public static double FindStandardDay()
		{
			WorkPattern Pattern = (WorkPattern)m_Proj.CurrentDefaultCalendar.GetPattern();
			double LSTDay = 8.0;
			foreach (TimeUnit i in m_Proj.TimeUnits)
			{
				if ((Operators.CompareString(i.Name, Langs.GT("Day"), false) == 0))
				{
					LSTDay = Conversions.ToDouble(Strings.Format((long)i.GetSeconds(Pattern) / 3600.0, "0.00"));
				}
			}
			return LSTDay;
		}

		/// <summary>
		/// True when udfname appears among the UDF names the project lists for the given object
		/// type.
		/// </summary>
		public static bool UDFS_Exist(string udfname, ppObjectType TPobjecttype)
		{
			bool UDFS_Exist_Ret_Val = true;
			if (!(isInlist(m_Proj.ListOfUDFs(TPobjecttype), udfname)))
			{
				UDFS_Exist_Ret_Val = false;
			}
			return UDFS_Exist_Ret_Val;
		}

		/// <summary>
		/// Compares each item's string form case-insensitively. Returns false when list is not
		/// enumerable.
		/// </summary>
		private static bool isInlist(object list, string name)
		{
			if (list is System.Collections.IEnumerable items)
				foreach (object item in items)
					if (string.Equals(Conversions.ToString(item), name, StringComparison.OrdinalIgnoreCase))
						return true;
			return false;
		}

	private struct filterStack
	{
		public long id;
		public ppObjectType objecttype;
		public string subobjects;
		public int subobjectsCount;
		public object CuritemREf;
	}

	/// <summary>
	/// Values are distinct bits. BaselineWarning implicitly takes 2, following Info = 1.
	/// </summary>
	private enum messagetype
	{
		Info = 1,
		BaselineWarning,
		GeneralWarning = 4,
		GeneralError = 8,
		DebugMessage = 16
	}
}
