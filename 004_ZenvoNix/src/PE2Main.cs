/*
 * Drives an earned-value S-curve report from a scheduling project into Excel and keeps the log
 * shown in the wizard. CreateReport first runs one chain of setup checks, then loops over jobs
 * with SetNextJob, running a fixed sequence of analysis and Excel-writing stages for each job, and
 * finally shows a summary and makes Excel visible. All state is held in static fields, so
 * ResetGlobalVariables must run before a new run. Terminate can be called at any time to close the
 * wizard, flag a running report to abandon and release the Excel objects. Each log call goes
 * through Addmessage, which counts, stores and displays the message.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace ZenvoNix
{
	[StandardModule]
	internal sealed partial class PE2
	{
		/// <summary>
		/// Sentinel ids that BuildQuery strips from the generated query text when they are followed
		/// by a comma.
		/// </summary>
		public const int NOFILTER = -99;
		public const int TERMINUS = -45;
		public static string m_iniFilePath;
		public static Teamplan.Project m_Proj;
		public static long[] m_FilterList_Cost;
		public static long[] m_FilterList_Res;
		public static long[] m_FilterList_Code;
		private static bool m_TestMode = false;
		/// <summary>
		/// Set by Terminate while ReportExecutionThread is alive, and cleared at the start of
		/// CreateReport and ResetGlobalVariables.
		/// </summary>
		public static bool m_AbandonExport = false;

		private static long m_errorCount;
		private static long m_WarningCount;
		private static string m_logFilePath;
		private static int[] m_taskList;
		private static int[] m_rescheduleChartIds;
		private static object[] m_liveTaskbases;
		private static object[] m_ASAPTaskbases;
		private static object[] m_ALAPTaskbases;
		private static bool m_didReschedule;
		private static DateTime m_RepDate;
		private static long[] mPageFilterList;
		private static long[] mInnerFilterList;
		private static filterStack m_pageFilter;
		private static filterStack m_InnerFilter;
		private static DateSlice[] m_DateSlices;
		private static Collection m_validCostudfs = new Collection();
		private static ColumnTracker m_CT;
		private static Teamplan.Project m_ASAPbsln;
		private static Teamplan.Project m_ALAPBsln;
		private static bool OutofSyncAltActualsWarned = false;
		private static int maxOpenBaseline;
		private static object m_currencySymbol = "£";
		private static dynamic m_xlapp;
		private static dynamic m_xlbook;
		private static dynamic m_xlSheet;
		private static int m_lastRow;
		private static string m_dataPageName;
		private static string m_chartPagename;
		private static string m_varianceName;
		private static string m_chartTitle;
		internal static Thread ReportExecutionThread;
		private static List<string> m_UniqueCostCentres = new List<string>();
		/// <summary>
		/// True only while RefreshLog rebuilds the list, so that Addmessage does not add the same
		/// record to the screen twice.
		/// </summary>
		private static bool m_refreshinProgress = false;
		/// <summary>
		/// Holds every logged message whatever the display filters, so that RefreshLog and SaveLog
		/// can replay them.
		/// </summary>
		private static List<logmsgRecord> m_log = new List<logmsgRecord>();
		private static Dictionary<int, string> MGaps = new Dictionary<int, string>();
		/// <summary>
		/// A true flag hides that message type on screen; the message is still stored in m_log.
		/// </summary>
		internal static bool m_LogFilterBaseline = false;
		internal static bool m_LogFilterError = false;
		internal static bool m_LogFilterWArning = false;
		internal static bool m_LogFilterInfo = false;

		/// <summary>
		/// Arrays are reset to one-element arrays rather than null, and m_lastRow to -1. m_Proj,
		/// m_CT, the public filter lists, m_log and the error and warning counts are left alone;
		/// ClearLogRecords resets the log and counts.
		/// </summary>
		public static void ResetGlobalVariables()
		{
			m_logFilePath = "";
			m_iniFilePath = "";
			m_taskList = new int[1];
			m_rescheduleChartIds = new int[1];
			m_liveTaskbases = new object[1];
			m_ASAPTaskbases = new object[1];
			m_ALAPTaskbases = new object[1];
			m_didReschedule = false;
			m_RepDate = DateTime.MinValue;
			m_AbandonExport = false;
			mPageFilterList = new long[1];
			mInnerFilterList = new long[1];
			m_pageFilter = default(filterStack);
			m_InnerFilter = default(filterStack);
			m_validCostudfs.Clear();
			m_DateSlices = new DateSlice[1];
			m_ASAPbsln = null;
			m_ALAPBsln = null;
			OutofSyncAltActualsWarned = false;
			maxOpenBaseline = 0;
			m_xlapp = null;
			m_xlbook = null;
			m_xlSheet = null;
			m_lastRow = -1;
			m_dataPageName = "";
			m_chartPagename = "";
			m_varianceName = "";
			m_chartTitle = "";
			MGaps.Clear();
		}

		public static void UpgradeMySetings()
		{
			// Runs the usual settings upgrade once after a new version is installed. It copies the
			// previous version's values, clears the flag and saves, so later starts skip it.
			if (My.MySettingsProperty.Settings.MustUpgrade)
			{
				My.MySettingsProperty.Settings.Upgrade();
				My.MySettingsProperty.Settings.MustUpgrade = false;
				My.MySettingsProperty.Settings.Save();
			}
		}

		public static void SCurve()
		{
			bool isFail = false;

			// Initalise variables
			if (isFail == InitaliseMod() ||
				isFail == GetPaths() ||
				isFail == HasTemplate() ||
				isFail == mod_settings.LoadUSerSettings() ||
				isFail == hasCorrectViews())
			{
				Terminate("");
				return;
			}
		}

		private static bool InitaliseMod()
		{
			ResetGlobalVariables();
			Langs.InitaliseModule();
			return mod_settings.ApplyDefaultSettings();
		}

		private static bool GetPaths()
		{
			m_iniFilePath = GetAddinsPath();
			m_logFilePath = GetLogFilePath();
			return true;
		}

		/// <summary>
		/// Ends the run: stops a running report, closes the wizard while it is still open and lets
		/// go of Excel; Excel itself stays open for the user.
		/// </summary>
		internal static void Terminate(string reason)
		{
			logDebug("Terminate " + reason);
			if (mod_settings.c_frm_Wizard != null && mod_settings.c_frm_Wizard.Modal && mod_settings.c_frm_Wizard.DialogResult == DialogResult.None)
				mod_settings.c_frm_Wizard.Close();
			if (ReportExecutionThread != null && ReportExecutionThread.IsAlive)
				m_AbandonExport = true;
			// releaseObject nulls only the locals it is given, so the static fields are cleared
			// afterwards as well.
			object sheet = m_xlSheet, book = m_xlbook, app = m_xlapp;
			releaseObject(ref sheet);
			releaseObject(ref book);
			releaseObject(ref app);
			m_xlSheet = null;
			m_xlbook = null;
			m_xlapp = null;
		}

		private static bool GetCostudfs()
		{
			bool retval = true;  // Assume success unless otherwise
			string udftocheck;
			string refdate;

			// Without alternate actuals the method returns true and leaves m_validCostudfs
			// untouched.
			if (mod_settings.UseAlterenateActuals)
			{
				retval = false;
				// this finds the UDFs that are built on the dates in the ProgressPeriods collection.
				m_validCostudfs.Clear();
				refdate = Conversions.ToString(GetRegionalDateFormatMask());
				// A UDF name is built for each progress period from the period and the date mask,
				// and it is kept only if a UDF of that name exists on expanded tasks.
				foreach (Teamplan.ProgressPeriod ppd in m_Proj.AllProgressPeriods)
				{
					udftocheck = BuildUDFName(ppd, refdate);
					if (UDFS_Exist(udftocheck, Teamplan.ppObjectType.ppExpandedTask))
						m_validCostudfs.Add(udftocheck);
				}
				// When no UDF matches, the user is warned and alternate actuals are switched off,
				// but setup still goes on, so this method never returns false.
				if (m_validCostudfs.Count == 0)
				{
					Interaction.MsgBox(Langs.GT("NoAltActuals"), MsgBoxStyle.Exclamation, Langs.GT("AppTitle"));
					mod_settings.UseAlterenateActuals = false;
					retval = true;
				}
				else
					retval = true;
			}
			return retval;
		}

		internal static void ClearLogRecords()
		{
			if (m_log != null)
				m_log.Clear();
			m_errorCount = 0;
			m_WarningCount = 0;
		}

		internal static object GetRegionalDateFormatMask()
		{
			string l_ds = CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator;
			string l_fs = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;

			l_fs.Replace("YYYY", "YY");
			// The short date pattern is shortened to two-digit years and its separator is replaced
			// by an underscore. For example "dd/MM/yyyy" with separator "/" becomes "dd_MM_yy".
			return l_fs.Replace("yyyy", "yy").Replace(l_ds, "_");
		}

		public static bool CreateReport()
		{
			ClearLog();
			ClearLogRecords();
			m_AbandonExport = false;

			bool passed = false;
			// Setup steps run in order and stop at the first failure. A failure leaves passed
			// false, but the job loop below still runs so that every job is stepped through.
			if (GetOpenBaselines() && loadbaselines() && GetCostudfs() && SetFirstJob())
			{
				if (BuildQuery() == false)
				{
					logDebug("Failed in procedure Build Query");
				}
				else if (OpenExcel())
				{
					if (RescheduleScope() == false)
					{
						logDebug("Failed in procedure reschedule scope");
					}
					else if (setupProgressIndicators())
					{
						// We have passed lots and lots of preconditions, and created all the chart objects we need
						logDebug("Export setup completed ok");
						passed = true;
					}
				}
			}
			// One pass handles one job. Each stage depends on the results of the stages before it,
			// so the first stage that fails skips the rest for that job. Its failure is logged
			// only through logDebug, so it is visible only in debug mode.
			do
			{
				try
				{
					if (passed == false)
					{
						// Don't exit, because below we want to close the ui for this chart, and open the next. Order is important.
					}
					else if (BuildDatelist() == false)
					{
						logDebug("Failed in procedure Build date list");
					}
					else if (AnalyseTasks() == false)
					{
						logDebug("Failed in procedure Analyse Tasks");
					}
					else if (RollupAltACWPVAlues() == false)
					{
						logDebug("Failed in procedure Rollup Alt-ACWP values");
					}
					else if (ConvertToDays() == false)
					{
						logDebug("Failed in procedure Convert to days");
					}
					else if (ChoosePageName() == false)
					{
						logDebug("Failed in procedure Choose Page Name");
					}
					else if (CreatePage() == false)
					{
						logDebug("Failed in procedure Create Page");
					}
					else if (SmoothActuals() == false)
					{
						logDebug("Failed in procedure smooth actuals");
					}
					else if (CalculateForecast() == false)
					{
						logDebug("Failed in procedure Calculate Forecast");
					}
					else if (AddDayBasedStatistics() == false)
					{
						logDebug("Failed in procedure Day Based Statistics");
					}
					else if (CalculatePercentComplete() == false)
					{
						logDebug("Failed in procedure Calculate Percent Complete");
					}
					else if (MakeAdjustedActuals() == false)
					{
						logDebug("Failed in procedure Make Adjusted Actuals");
					}
					else if (MakeAdjustedACWP() == false)
					{
						logDebug("Failed in procedure Make Adjusted ACWP");
					}
					else if (AddStatistics() == false)
					{
						logDebug("Failed in procedure Add Statistics");
					}
					else if (WriteVarianceGraph() == false)
					{
						logDebug("Failed in procedure Write Variance graph");
					}
					else if (SmoothCurves() == false)
					{
						logDebug("Failed in procedure Make Smooth curves");
					}
					else if (WriteDataToExcel() == false)
					{
						logDebug("Failed in procedure WriteDataToExcel");
					}
					else if (formatGraph(m_lastRow, m_dataPageName) == false)
					{
						logDebug("Failed in procedure formatGraph");
					}
					else
					{
						Application.DoEvents();
						logDebug("Page completed OK ");
					}

					if (mod_settings.DebugMode == true)
					{
						Debug_Output_main_stats();
					}
				}
				catch (ThreadAbortException)
				{
				}
				catch (Exception exp)
				{
					logError(Langs.GT("UnexpectedError") + "  " + exp.Message);
				}

				Application.DoEvents();
			} while (SetNextJob()); // this returns false if there are no more jobs to do.

			Finalise();
			WriteReportSettings();
			HideTemplatePages();
			mod_settings.c_frm_Wizard.UICompleteTotal(true);
			// The error and warning lines are added only when their counts are above zero. For
			// example, 2 errors and 0 warnings adds only the error line.
			Interaction.MsgBox(Langs.GT("ReportComplete") + "\r" + ((m_errorCount > 0 ? ("\r" + Langs.GT("ErrCount") + Conversions.ToString(m_errorCount) + " ") : "")) + (m_WarningCount > 0 ? ("\r" + Langs.GT("WarningCount") + Conversions.ToString(m_WarningCount)) : ""), MsgBoxStyle.Information, Langs.GT("AppTitle"));
			mod_settings.c_frm_Wizard.WriteStatusText("");
			LogMsg(Langs.GT("ReportComplete"), true);
			// m_xlapp is dynamic, so Visible is set through late-bound reflection. Excel stays
			// open and is shown to the user.
			if (m_xlapp != null)
				m_xlapp.GetType().InvokeMember("Visible", System.Reflection.BindingFlags.SetProperty, null, m_xlapp, new object[] { true });
			// end of line. Leave the excel variables available to the caller till tehn

			return true;
		}

		private static bool SmoothBCWP()
		{
			// Get the change in a day space. We use forecastened minues aftual, because doing it the other way round might
			//  cause a spike at the end of the project.

			if (mod_settings.SmoothGraph == false)
			{
				return true;
			}

			// Change is the gap between the last earned value and the first forecast value, spread
			// over the slices between the earned end and the forecast end. A zero gap is treated
			// as 1 to avoid dividing by zero.
			float Change = (float)(m_DateSlices[(int)m_CT.Earned_EndIndex].EarnedUnits - m_DateSlices[(int)m_CT.EarnedForecast_StartIndex].EarnedForecastUnits);
			float slicegap = m_CT.EarnedForecast_endindex - m_CT.Earned_EndIndex;

			if (slicegap == 0)
				slicegap = 1;
			Change = Change / slicegap;
			// move the last slice to meet the ends up.
			int count = 0;

			// Walks backwards from the forecast end, adding Change times a count that grows with
			// each step. For example, with Change 5 and three slices, the end slice gets +5, the
			// one before it +10 and the first +15.
			for (int i = (int)m_CT.EarnedForecast_endindex; i >= m_CT.EarnedForecast_StartIndex; i += -1)
			{
				count += 1;
				m_DateSlices[i].EarnedForecastUnits += Change * count;
			}

			return true;           // Exit success
		}

		private static void releaseObject(ref object obj)
		{
			// This routine must be called before a library(excel)'s default instance is released

			if ((obj != null))
			{
				try
				{
					// Release the Excel object
					Marshal.ReleaseComObject(RuntimeHelpers.GetObjectValue(obj));
					obj = null;
				}
				catch (Exception)
				{
					obj = null;
				}
				finally
				{
					GC.Collect();
				}
			}
		}
		// Logging Procedures 
		public static void logError(string msg)
		{
			// The error and warning counters feed the summary box in CreateReport and the header
			// of SaveLog.
			m_errorCount += 1;
			Addmessage(msg, messagetype.GeneralError);
		}

		public static void LogWarning(string msg)
		{
			m_WarningCount += 1;
			Addmessage(msg, messagetype.GeneralWarning);
		}

		public static void LogBaselineWarning(string msg)
		{
			Addmessage(msg, messagetype.BaselineWarning);
		}
		// Write to the Log tab in the wizard
		public static void LogMsg(String msg, bool copytojobstatus = false)
		{
			Addmessage(msg, messagetype.Info, copytojobstatus);
		}

		public static void logDebug(string msg)
		{
			// Debug messages are neither stored nor shown unless DebugMode is on.
			if (mod_settings.DebugMode == true)
			{
				Addmessage(msg, messagetype.DebugMessage);
			}
		}

		private static void Addmessage(string msg, messagetype type, bool copytojobstatus = false)
		{
			logmsgRecord mli = new logmsgRecord(msg, type);
			m_log.Add(mli);
			// And also write it to the list, if we aren't doing a full refresh at the moment.
			// It will be added to the list anyway when the refresh happens, so don't do it here if that's the case
			if (m_refreshinProgress == false)
			{
				AppendToLog(mli);
				if (copytojobstatus == true)
					mod_settings.c_frm_Wizard.WriteStatusText(msg);
			}
		}

		private static void AppendToLog(logmsgRecord mli)
		{
			// ISFiltered returns false for debug messages, so display filters never hide them.
			if (!ISFiltered(mli.type))
			{
				if (mod_settings.c_frm_Wizard != null)
					mod_settings.c_frm_Wizard.WriteToLogScreen(mli.msg, getimageIndexForType(mli.type));
			}
		}
		internal static void ClearLog()
		{
			ListView v = mod_settings.c_frm_Wizard.lst_log;
			// Calls from a worker thread are marshalled to the UI thread through Invoke and then
			// return, because the list can only be changed on the thread that owns it.
			if (v.InvokeRequired)
			{
				try
				{
					NoArgsDeligate method = ClearLog;
					v.Invoke((Delegate)method, new object[] { });
				}
				catch (Exception)
				{
					Debugger.Break();
				}
				return;
			}
			try
			{
				mod_settings.c_frm_Wizard.lst_log.Items.Clear();
			}
			catch (Exception)
			{
			}

			v = null;
		}

		internal static void RefreshLog()
		{
			// Clears the screen and then refills it from m_log, using the current filters. The
			// flag keeps Addmessage from drawing messages that arrive during the rebuild.
			ClearLog();
			if (m_refreshinProgress)
				return;
			m_refreshinProgress = true;
			ListView.ListViewItemCollection ivs = mod_settings.c_frm_Wizard.lst_log.Items;
			try
			{
				foreach (logmsgRecord mli in m_log)
					if (!ISFiltered(mli.type))
						ivs.Add(" " + mli.msg, getimageIndexForType(mli.type));
			}
			catch (Exception)
			{
			}

			m_refreshinProgress = false;
		}

		private static bool ISFiltered(messagetype mtype)
		{
			switch (mtype)
			{
				case messagetype.BaselineWarning:
					return m_LogFilterBaseline;
				case messagetype.GeneralError:
					return m_LogFilterError;
				case messagetype.GeneralWarning:
					return m_LogFilterWArning;
				case messagetype.Info:
					return m_LogFilterInfo;
				default:
					return false;
			}
		}

		/// <summary>
		/// These numbers are indexes into the log list's image list; an unknown type gets the
		/// warning image.
		/// </summary>
		private static int getimageIndexForType(messagetype type)
		{
			switch (type)
			{
				case messagetype.GeneralError:
					return 0;
				case messagetype.GeneralWarning:
					return 1;
				case messagetype.Info:
					return 2;
				case messagetype.DebugMessage:
					return 3;
				case messagetype.BaselineWarning:
					return 4;
				default:
					return 1;
			}
		}

		private static bool SaveLog(string pathname = "")
		{
			TextWriter f = null;

			try
			{
				bool SaveLog = false;
				LogMsg(Langs.GT("SavingLog"));
				if (string.IsNullOrEmpty(pathname))
				{
					// With no path given, the wizard's save dialog supplies one.
					SaveFileDialog savefile = mod_settings.c_frm_Wizard.CDSave;
					savefile.Title = Langs.GT("Save log file");
					savefile.FileName = "EVAR Log ";
					savefile.Filter = "Text (*.txt) | *.txt";
					savefile.FilterIndex = 0;
					savefile.ShowDialog();
					pathname = savefile.FileName;
				}

				f = new StreamWriter(pathname);
				f.WriteLine(Langs.GT("AppTitle") + (" " + Conversions.ToString(DateAndTime.Now)));
				f.WriteLine("");
				f.WriteLine(Langs.GT("WarningCount") + Conversions.ToString(m_WarningCount));
				f.WriteLine(Langs.GT("ErrCount") + Conversions.ToString(m_errorCount));

				// Every stored message is written, including ones hidden by the display filters,
				// after a header with the title, time and counts.
				for (int i = 0; i < m_log.Count; i++)
				{
					f.WriteLine(m_log[i].msg);
				}

				SaveLog = true;
				return SaveLog;
			}
			catch (Exception)
			{
				bool SaveLog = false;
				return SaveLog;
			}
			finally
			{
				// The writer is flushed and closed in the finally block, so this happens on both
				// the success path and the failure path.
				if (f != null)
				{
					f.Flush();
					f.Close();
				}
			}
		}

		internal static string GetAddinsPath()
		{
			// Strips a known executable name from the application's full path, leaving its folder
			// with a trailing separator, then appends "Addins". For example "...\Powerproject.exe"
			// becomes "...\Addins". Only the last check ignores case.
			string path = m_Proj.Application.Fullname;
			if (Strings.InStr(1, path, "Teamplan.exe", CompareMethod.Binary) > 0)
				path = Strings.Left(path, Strings.Len(path) - Strings.Len("Teamplan.exe"));
			if (Strings.InStr(1, path, "MirilioPowerproject.exe", CompareMethod.Binary) > 0)
				path = Strings.Left(path, Strings.Len(path) - Strings.Len("MirilioPowerproject.exe"));
			if (Strings.InStr(1, path.ToUpper(), "Powerproject.exe".ToUpper(), CompareMethod.Binary) > 0)
				path = Strings.Left(path, Strings.Len(path) - Strings.Len("Powerproject.exe"));
			return path + "Addins";
		}
		internal static string GetLogFilePath()
		{
			string path = GetAddinsPath();
			path = path + "\\EVA Reporter log.txt";
			// Windows versions with a major number of 5 or below keep the log beside the
			// application's Addins folder; later versions use a folder under the user's Documents.
			if (Environment.OSVersion.Version.Major <= 5)
			{
				path = m_Proj.Application.Fullname;
				if (Strings.InStr(1, path, "Teamplan.exe", CompareMethod.Binary) > 0)
					path = Strings.Left(path, Strings.Len(path) - Strings.Len("Teamplan.exe"));
				if (Strings.InStr(1, path, "MirilioPowerproject.exe", CompareMethod.Binary) > 0)
					path = Strings.Left(path, Strings.Len(path) - Strings.Len("MirilioPowerproject.exe"));
				if (Strings.InStr(1, path.ToUpper(), "Powerproject.exe".ToUpper(), CompareMethod.Binary) > 0)
					path = Strings.Left(path, Strings.Len(path) - Strings.Len("Powerproject.exe"));
				path += "Addins\\EVA Reporter log.txt";
				return path;
			}
			else
			{
				path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Powerproject\\Addins\\EVA Reporter";
				// If the directoy doesn;t exist, make one
				if (Directory.Exists(path) == false)
				{
					try
					{
						Directory.CreateDirectory(path);
					}
					catch (Exception)
					{
						Interaction.MsgBox(Langs.GT("PathCreationError") + path, MsgBoxStyle.Exclamation, Langs.GT("AppTitle"));
					}
				}
				return path + "\\EVA Reporter log.txt";
			}
		}

		public static void Assert(bool Condition)
		{
			if (m_TestMode)
			{
				return;
			}
		}

		private static bool BuildQuery()
		{
			// if this method completes successfully, then m_taskList array will have a list of valid
			// int ids of tasks that match the passed in query options

			bool BuildQuery;
			// An empty chart query counts as failure, and no query is run.
			string StudioQry = GetQueryChartList();
			if (string.CompareOrdinal(StudioQry, "") == 0)
			{
				LogMsg(Langs.GT("QueryGenerationError"));
				BuildQuery = false;
			}
			else
			{
				// check begins/ends and build the query
				var TaskQueryOptionDB = "";

				string query;
				if ((TaskQueryOptionDB ?? "") != "")
				{
					query = TaskQueryOptionDB + " AND " + StudioQry;
				}
				else
				{
					// With no prefix query, the chart condition becomes the WHERE clause of a
					// select on taskbase.
					query = "Select # from taskbase where " + StudioQry;
				}
				// This should never happen, but checking it anyway
				if (query.Contains("-99,"))
				{
					query = query.Remove(query.IndexOf("-99,"), 4);
				}

				if (query.Contains("-45,"))
				{
					query = query.Remove(query.IndexOf("-45,"), 4);
				}


				// The query runs on the server without expansion and returns task ids as an object
				// array. An empty result is logged as a warning naming the chart and counts as
				// failure.
				object[] x = (object[])m_Proj.ExecuteTQL(query, Teamplan.ppTqlQueryOption.ppNoExpansion, Teamplan.ppExecLocale.ppExecuteOnServer);
				if (Information.UBound(x) > -1)
					m_taskList = new int[Information.UBound(x) + 1];
				else
				{
					LogWarning(Langs.GT("NoDataforChart") + m_chartTitle);
					BuildQuery = false;
					return BuildQuery;
				}

				for (long i = 0L; i <= (long)Information.UBound(x); i++)
					m_taskList[(int)i] = Conversions.ToInteger(x[(int)i]);
				x = new object[1];

				logDebug("Query = " + query);
				logDebug("Query items count = " + Conversions.ToString(Information.UBound(m_taskList)));
				if (Information.UBound(m_taskList) > -1)
					BuildQuery = true;
				else
					BuildQuery = false;
			}
			return BuildQuery;
		}
	}
}
