/*
 * Builds the query conditions and page names for a report from the chosen report scope and report
 * type, and fills forecast columns in the shared date slices. GetQueryChartList turns the scope
 * into an ID-list condition and records the IDs to reschedule in m_rescheduleChartIds; it uses
 * getCurrentBarChart to find the selected chart and TruncateList to keep only the tasks under that
 * chart's path. ChoosePageName picks a base name for the scope and hands it to FormatPageName,
 * which sets m_chartTitle and the data, chart and trend page names from m_pageFilter.
 * GetQueryObjecttype and GetSpecialCriteria supply the source table and an optional filtering
 * subquery. CalculateForecast_estimated and ShowLiveAsForecast write EarnedForecastUnits into
 * m_DateSlices using the index bounds held in m_CT, and grow the array through ExtendRangeEnd when
 * an index passes its end.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Teamplan;
using static ZenvoNix.mod_settings;

namespace ZenvoNix
{
    sealed partial class PE2
    {
        #region "Setup"

		/// <summary>
		/// Build a string to be the where part of an SQL query
		/// that will return the expanded tasked ID's that we need for our report
		/// this will be put into a bigger query by GetQueryChartList
		/// </summary>
		/// <returns>the where part of an SQL statement</returns>
		private static string GetQueryChartList()
        {
            string GetQueryChartList = "";
            // Reset to one element holding 0 before any scope runs, so the early returns for an
            // empty view or a missing chart still leave a one-slot array behind.
            m_rescheduleChartIds = new int[1];
            switch (SelectedReportScope)
            {
                case ReportScope.cAllOpen:
                {
                    // Fetches every expanded task flagged as a project; the result comes back as a
                    // late-bound array of IDs.
                    string query = "select # from EXPANDEDTASK WHERE EXPANDEDTASK.ISPROJECT = 'True'";
                    object projectIdLst = m_Proj.ExecuteTQL(query, ppTqlQueryOption.ppNoExpansion, ppExecLocale.ppExecuteOnServer);
                    // UBound greater than zero means at least two projects; exactly one project
                    // (UBound 0) or none (UBound -1) falls through to the object-37 path below.
                    if (Information.UBound((Array)projectIdLst, 1) > 0)
                    {
                        // Strings.Join is called late-bound because the ID list is typed as
                        // object; for IDs 12 and 15 this gives "Taskbase.project in (12,15)".
                        GetQueryChartList = "Taskbase.project in (" + Conversions.ToString(NewLateBinding.LateGet(null, typeof(Strings), "Join", new object[] { projectIdLst, "," }, null, null, null)) + ")";
                        // Sized to the element count, so that each returned project ID is copied
                        // in as an integer to be rescheduled.
                        m_rescheduleChartIds = new int[Convert.ToInt32(Information.UBound((Array)projectIdLst, 1) + 1)];
                        int lastProject = Information.UBound((Array)projectIdLst, 1);
                        for (int n = 0; n <= lastProject; n++)
                            m_rescheduleChartIds[n] = Conversions.ToInteger(NewLateBinding.LateIndexGet(projectIdLst, new object[] { n }, null));
                    }
                    else
                    {
                        // With fewer than two projects, object 37 is used as the top chart and is
                        // the only reschedule ID, and the full expanded-task list is narrowed by
                        // TruncateList to the tasks at or under its chart path.
                        ExpandedTask topChart = (ExpandedTask)m_Proj.ObjectFromID(37);
                        m_rescheduleChartIds[0] = 37;
                        string allQuery = "Select # from EXPANDEDTASK";
                        object allIdLst = m_Proj.ExecuteTQL(allQuery, ppTqlQueryOption.ppNoExpansion, ppExecLocale.ppExecuteOnServer);
                        GetQueryChartList = "TASKBASE.Etask in (" + TruncateList(allIdLst, topChart) + ")";
                    }

                    break;
                }

                case ReportScope.cView:
                {
                    // Casts the current view to a bar chart view, so this scope expects a bar
                    // chart to be the active view.
                    object taskIdLst = ((BarChartView)m_Proj.CurrentView).AllTaskBaseIds();
                    // An empty view logs a warning and returns an empty condition, leaving
                    // m_rescheduleChartIds as the one-element default.
                    if (Information.UBound((Array)taskIdLst, 1) == -1)
                    {
                        LogWarning(Langs.GT("NoTasksInView"));
                        return "";
                    }
                    // Copied into a string array so that Strings.Join can be called directly; view
                    // task IDs 5 and 9 give "TASKBASE.id in (5,9)".
                    var taskIdStrList = new string[Information.UBound((Array)taskIdLst, 1) + 1];
                    int lastTask = Information.UBound(taskIdStrList, 1);
                    for (int x = Information.LBound(taskIdStrList, 1); x <= lastTask; x++)
                        taskIdStrList[x] = Conversions.ToString(NewLateBinding.LateIndexGet(taskIdLst, new object[] { x }, null));
                    GetQueryChartList = "TASKBASE.id in (" + Strings.Join(taskIdStrList, ",") + ")";
                    // View scope reschedules no particular chart, so only the default zero slot is
                    // kept.
                    m_rescheduleChartIds = new int[1];
                    break;
                }

                case ReportScope.cBranch:
                {
                    //get current chart
                    m_rescheduleChartIds = new int[1];
                    // getCurrentBarChart has already shown a message and logged the reason when it
                    // returns null, so this path just returns an empty condition.
                    ExpandedTask selectedChart = getCurrentBarChart();
                    if (selectedChart is null)
                    {
                        return string.Empty;
                    }
                    else if (selectedChart.Project is null)
                    {
                        // A chart with no project queries every expanded task; TruncateList later
                        // keeps only those under the chart's path.
                        GetQueryChartList = "Select # from EXPANDEDTASK";
                    }
                    else
                    {
                        // Both branches record the selected chart's own ID for rescheduling; they
                        // differ only in which project ID restricts the query, the chart itself
                        // when it is a project, otherwise its parent project read late-bound.
                        if (selectedChart.IsProject)
                        {
                            GetQueryChartList = "Select # from EXPANDEDTASK where EXPANDEDTASK.project = " + selectedChart.ID;
                            m_rescheduleChartIds[0] = selectedChart.ID;
                        }
                        else
                        {
                            GetQueryChartList = "Select # from EXPANDEDTASK where EXPANDEDTASK.project = " + Conversions.ToString(NewLateBinding.LateGet(selectedChart.Project, null, "id", new object[] { }, null, null, null));
                            m_rescheduleChartIds[0] = selectedChart.ID;
                        }
                    }

                    // The select text built above is run here and then replaced by the final
                    // condition, so the variable holds a full query only briefly.
                    object projIdLst = m_Proj.ExecuteTQL(GetQueryChartList, ppTqlQueryOption.ppNoExpansion, ppExecLocale.ppExecuteOnServer);
                    GetQueryChartList = "TASKBASE.Etask in (" + TruncateList(projIdLst, selectedChart) + ")";
                    break;
                }

                case ReportScope.cProject:
                {
                    //find current project
                    var selectedChart = getCurrentBarChart();
                    long ProjID;
                    if (selectedChart == null)
                    {
                        // With no selection the condition matches any positive task base ID, so
                        // the report is not narrowed to one project.
                        return "TASKBASE.ID > 0";
                    }
                    if (selectedChart.IsProject)
                    {
                        ProjID = selectedChart.ID;
                    }
                    else if (selectedChart.Project is null)
                    {
                        ProjID = 37; // topChart is always top point of project in the MSP scheduled files
                    }
                    else
                    {
                        // The parent project's id is read late-bound because Project is not used
                        // with a typed member here.
                        ProjID = Conversions.ToLong(NewLateBinding.LateGet(selectedChart.Project, null, "id", new object[] { }, null, null, null));
                    }

                    m_rescheduleChartIds = new int[1];
                    m_rescheduleChartIds[0] = Convert.ToInt32(ProjID);
                    // Only the non-project expanded tasks of the project are fetched; the
                    // project's own ID is appended afterwards so that it is included once.
                    string query = "Select # from EXPANDEDTASK where EXPANDEDTASK.project = " + Conversions.ToString(ProjID) + " AND ExpandedTask.isproject = 'False'";
                    object expTasksIdLst = m_Proj.ExecuteTQL(query, ppTqlQueryOption.ppNoExpansion, ppExecLocale.ppExecuteOnServer);
                    // Grows the result by one slot; a result {40,41} (UBound 1) becomes a
                    // three-element array, slot 2 is set to ProjID, and the join yields
                    // "TASKBASE.etask in (40,41,ProjID)".
                    expTasksIdLst = Utils.CopyArray((Array)expTasksIdLst, new object[Information.UBound((Array)expTasksIdLst, 1) + 1 + 1]);
                    NewLateBinding.LateIndexSet(expTasksIdLst, new object[] { Information.UBound((Array)expTasksIdLst, 1), ProjID }, null);
                    object expTaskIDs = NewLateBinding.LateGet(null, typeof(Strings), "Join", new object[] { expTasksIdLst, "," }, null, null, null);
                    GetQueryChartList = Conversions.ToString("TASKBASE.etask in (" + Conversions.ToString(expTaskIDs) + ")");
                    break;
                }

                default:
                {
                    // A scope not handled above asserts and returns an empty condition.
                    Assert(false);
                    return "";
                }
            }

            return GetQueryChartList;
        }

		/// <summary>
		/// Produce an excel page name based on choice of users
		/// </summary>
		/// <returns>boolean value to indicate success or failure</returns>
		private static bool ChoosePageName()
        {
            // Each scope only picks the base name; FormatPageName does the work by setting the
            // shared title and page-name fields.
            bool ChoosePageName = false;
            ExpandedTask tch = null;
            switch (SelectedReportScope)
            {
                case ReportScope.cAllOpen:
                    {
                        FormatPageName(Langs.GT("AllProjects"));
                        break;
                    }

                case ReportScope.cView:
                    {
                        // A filtered view is named with the filter in brackets before the view
                        // name, for example "[Late]Plan".
                        BarChartView v = (BarChartView)m_Proj.CurrentView;
                        if (v.Filter is null)
                        {
                            FormatPageName(v.Name);
                        }
                        else
                        {
                            FormatPageName("[" + v.Filter.Name + "]" + v.Name);
                        }

                        break;
                    }

                case ReportScope.cBranch:
                    {
                        // With no selected chart, object 37 is used instead; Name is preferred and
                        // BarAndTaskName is used when Name is empty.
                        tch = getCurrentBarChart();
                        if (tch == null)
                            tch = (ExpandedTask)m_Proj.ObjectFromID(37);
                        if (string.IsNullOrEmpty(tch.Name))
                        {
                            FormatPageName(tch.BarAndTaskName);
                        }
                        else
                        {
                            FormatPageName(tch.Name);
                        }

                        break;
                    }

                case ReportScope.cProject:
                    {
                        // The page is named after the selected chart's project, or after object 37
                        // when no chart is selected or the chart has no project.
                        tch = getCurrentBarChart();
                        if (tch == null)
                            tch = (ExpandedTask)m_Proj.ObjectFromID(37);
                        if (tch.Project != null)
                        {
                            FormatPageName(Conversions.ToString(NewLateBinding.LateGet(tch.Project, null, "name", new object[] { }, null, null, null)));
                        }
                        else
                        {
                            FormatPageName(Conversions.ToString(NewLateBinding.LateGet(m_Proj.ObjectFromID(37), null, "name", new object[] { }, null, null, null)));
                        }

                        break;
                    }

                default:
                    {
                        Assert(false);
                        return Conversions.ToBoolean("");
                    }
            }

            ChoosePageName = true;
            return ChoosePageName;
        }

        /// <summary>
        /// format name to be used as excel page name
        /// </summary>
        /// <param name="basename">Name to be formatted</param>
        private static void FormatPageName(string basename)
        {
            // indexer becomes the filter label used in the title and page names; m_chartTitle is
            // cleared so the += in the cost and resource cases starts from null, which C#
            // concatenation treats as empty.
            string indexer = "";
            m_chartTitle = null;
            // A positive filter ID names an object whose type decides where its label comes from:
            // cost centres and code libraries or entries give their own name, resources and
            // resource skills give their Player's name.
            if (m_pageFilter.id > 0L)
            {
                switch ((ppObjectType)Conversions.ToInteger(NewLateBinding.LateGet(m_Proj.ObjectFromID((int)m_pageFilter.id), null, "objecttype", new object[] { }, null, null, null)))
                {
                    case ppObjectType.ppCostCentre:
                        {

                            indexer = Conversions.ToString(NewLateBinding.LateGet(m_Proj.ObjectFromID((int)m_pageFilter.id), null, "name", new object[] { }, null, null, null));
                            break;
                        }

                    case ppObjectType.ppPermanentResource:
                    case ppObjectType.ppPermResourceSkill:
                        {

                            indexer = Conversions.ToString(NewLateBinding.LateGet(NewLateBinding.LateGet(m_Proj.ObjectFromID((int)m_pageFilter.id), null, "Player", new object[] { }, null, null, null), null, "name", new object[] { }, null, null, null));
                            break;
                        }

                    case ppObjectType.ppCodeLibraryEntry:
                    case ppObjectType.ppCodeLibrary:
                        {
                            indexer = Conversions.ToString(NewLateBinding.LateGet(m_Proj.ObjectFromID((int)m_pageFilter.id), null, "name", new object[] { }, null, null, null));
                            break;
                        }

                    default:
                        {
                            Assert(false);
                            break;
                        }
                }
            }
            else
            {
                // Without a page filter, the localized "unfiltered" label is used.
                indexer = Langs.GT("unfiltered");
            }
            //page description
							switch (SelectedReport)
							{
								case ReportType.ByCostCenter:
									{
										if (CostsAsSum)
										{
											m_chartTitle = Langs.GT("Combined_");
										}

										if (FilterByCodeLib)
										{
											m_chartTitle += Langs.GT("CostCentersReport") + basename + Langs.GT("_grouped by_") + indexer;
										}
										else
										{
											m_chartTitle += Langs.GT("CostCentersReport") + basename + Langs.GT("_for_") + indexer;
										}

										break;
									}

								case ReportType.ByProgressDuration:
									{
										if (FilterByCodeLib)
										{
											m_chartTitle = Langs.GT("TaskDurationReport") + basename + Langs.GT("_by_") + indexer;
										}
										else
										{
											m_chartTitle = Langs.GT("TaskDurationReport") + basename;
										}

										break;
									}

								case ReportType.ByResource:
									{
										if (resourcesAsSum)
										{
											m_chartTitle = Langs.GT("Combined_");
										}

										if (FilterByCodeLib)
										{
											m_chartTitle += Langs.GT("ResourcesReport") + basename + Langs.GT("_grouped by_") + indexer;
										}
										else
										{
											m_chartTitle += Langs.GT("ResourcesReport") + basename + Langs.GT("_by_") + indexer;
										}

										break;
									}

								case ReportType.ByOPCWeighting:
									{
										if (FilterByCodeLib)
										{
											if (!ShowOPCW_AsDays)
											{
												m_chartTitle = Langs.GT("OPCWReport") + basename + Langs.GT("_by_") + indexer;
											}
											else
											{
												m_chartTitle = Langs.GT("OPCWDaysReport") + basename + Langs.GT("_by_") + indexer;
											}
										}
										else if (!ShowOPCW_AsDays)
										{
											m_chartTitle = Langs.GT("OPCWReport") + basename;
										}
										else
										{
											m_chartTitle = Langs.GT("OPCWDaysReport") + basename;
										}

										break;
									}

								default:
									{
										Assert(false);
										break;
									}
							}
            // Titles over 255 characters are cut to 254 with a trailing "~", which keeps them at
            // exactly 255.
            if (Strings.Len(m_chartTitle) > 255)
            {
                m_chartTitle = Strings.Left(m_chartTitle, 254) + "~";
            }

            // A base name over 25 characters keeps only its last 25; if that tail contains a
            // backslash, everything up to and including the first one becomes "..", so "Dept\Q1
            // Forecast Summary" becomes "..Q1 Forecast Summary".
            if (Strings.Len(basename) > 25)
            {
                basename = Microsoft.VisualBasic.Strings.Right(basename, 25);
                int i = Microsoft.VisualBasic.Strings.InStr(1, basename, "\\");
                if (i > 0)
                {
                    basename = ".." + Microsoft.VisualBasic.Strings.Right(basename, Strings.Len(basename) - i);
                }
            }

            basename = cleanName(basename);
            // All three page names are built from the filter label rather than the base name, each
            // with a localized prefix.
            m_dataPageName = Langs.GT("Data_") + cleanName(indexer);
            m_chartPagename = Langs.GT("Chart_") + cleanName(indexer);
            m_varianceName = Langs.GT("Trend_") + cleanName(indexer);

            // Each page name over 31 characters is cut to 30 with a trailing "~", keeping it at
            // exactly 31.
            if (Strings.Len(m_dataPageName) > 31)
            {
                m_dataPageName = Strings.Left(m_dataPageName, 30) + "~";
            }

            if (Strings.Len(m_chartPagename) > 31)
            {
                m_chartPagename = Strings.Left(m_chartPagename, 30) + "~";
            }

            if (Strings.Len(m_varianceName) > 31)
            {
                m_varianceName = Strings.Left(m_varianceName, 30) + "~";
            }
        }

        /// <summary>
        /// get the current bar chart for use in SELECT statements
        /// </summary>
        /// <returns>the selected BarChart (not EXPANDEDTASK)</returns>
        private static ExpandedTask getCurrentBarChart()
        {
            // Finds the single object selected in a bar chart's project tree; each failure path
            // shows a message box, logs the same text and returns null, so callers only need to
            // test for null.
            ExpandedTask getCurrentBarChart;
            BarChartView v = null;
            if (m_Proj.CurrentView is null)
            {
                Interaction.MsgBox(Langs.GT("OpenView"), MsgBoxStyle.Critical, Langs.GT("AppTitle"));
                logError(Langs.GT("OpenView"));
                return null;
            }

            // The active view is used if it is a bar chart; otherwise the first bar chart found in
            // the project's views is used.
            if (m_Proj.CurrentView.type == ppViewType.ppViewBarChart)
            {
                v = (BarChartView)m_Proj.CurrentView;
            }
            else
            {

                foreach (Teamplan.View av in m_Proj.Views)
                {
                    if (av.type == ppViewType.ppViewBarChart)
                    {
                        v = (BarChartView)av;
                        break;
                    }
                }

                if (v == null)
                {
                    Interaction.MsgBox(Langs.GT("BarChartRequired"), MsgBoxStyle.Critical, Langs.GT("AppTitle"));
                    logError(Langs.GT("BarChartRequired"));
                    return null;
                }
            }

            object psel = v.ProjectTree().GetProjectTreeSelection();
            // An empty selection returns null without a message.
            if (Information.UBound((Array)psel, 1) == -1)
            {
                var t = (ExpandedTask)m_Proj.ObjectFromID(37);
                return null;
            }
            else if (Information.UBound((Array)psel, 1) > 0 && SelectedReportScope == ReportScope.cBranch)
            {
                Interaction.MsgBox(Langs.GT("SingleChartBranchWarning"), MsgBoxStyle.Critical, Langs.GT("AppTitle"));
                logError(Langs.GT("SingleChartBranchWarning"));
                return null;
            }

            // The first selected object must be an expanded task or a summary task; the
            // non-short-circuit & on two bools gives the same result as &&.
            var selection = (ppObjectType)Conversions.ToInteger(NewLateBinding.LateGet(m_Proj.ObjectFromID(Conversions.ToInteger(NewLateBinding.LateIndexGet(psel, new object[] { 0 }, null))), null, "objecttype", new object[] { }, null, null, null));
            if (selection != ppObjectType.ppExpandedTask & selection != ppObjectType.ppSummaryTask)
            {
                Interaction.MsgBox(Langs.GT("NoChartSelected"), MsgBoxStyle.Critical, Langs.GT("AppTitle"));
                logError(Langs.GT("NoChartSelected"));
                return null;
            }

            // The first selected ID is looked up again and cast to ExpandedTask, which here covers
            // summary tasks too.
            getCurrentBarChart = (ExpandedTask)m_Proj.ObjectFromID(Conversions.ToInteger(NewLateBinding.LateIndexGet(psel, new object[] { 0 }, null)));
            return getCurrentBarChart;
        }
        #endregion

        #region "Tools"

        /// <summary>
        /// Build and IN List from an array of Id's, removing any that
        /// should not be there
        /// </summary>
        /// <param name="ExpIdLst">A list of expanded task ID's</param>
        /// <param name="topChart">the selected chart to be reported on</param>
        /// <returns>A string of comma seperated id's for use in an SQL SELECT statement</returns>
        private static string TruncateList(object ExpIdLst, ExpandedTask topChart)
        {
            // Returns the top chart's ID followed by every listed task whose ChartPath begins with
            // the top chart's path but is not equal to it; a top chart at hierarchy level 0
            // returns the whole list joined unchanged.
            ExpandedTask xtask;
            // Sized to the list count plus one so it can hold the top chart and every candidate;
            // ctr is the index of the last filled slot, starting at 0 for the top chart.
            var ids = new string[(Information.UBound((Array)ExpIdLst, 1) + 1) + 1];
            int ctr = default;
            if (topChart.HierarchyLevel == 0)
                return Conversions.ToString(NewLateBinding.LateGet(null, typeof(Strings), "Join", new object[] { ExpIdLst, "," }, null, null, null));

            string topChartPath = topChart.ChartPath;
            int chartPathLength = Strings.Len(topChartPath);
            ids[ctr] = Conversions.ToString(topChart.ID);
            int lastId = Information.UBound((Array)ExpIdLst, 1);
            for (int i = Information.LBound((Array)ExpIdLst, 1); i <= lastId; i++)
            {
                xtask = (ExpandedTask)m_Proj.ObjectFromID(Conversions.ToInteger(NewLateBinding.LateIndexGet(ExpIdLst, new object[] { i }, null)));
                string tskchartPath = xtask.ChartPath;
                // Compares path prefixes as binary, case-sensitive text; with top path "A/B",
                // "A/B/C" is kept, "A/B" itself is skipped because slot 0 already holds it, and
                // "A/X" is dropped.
                if (Strings.Len(tskchartPath) >= chartPathLength)
                {
                    if (Operators.CompareString(Strings.Left(tskchartPath, chartPathLength), topChartPath, false) == 0)
                    {
                        if (Operators.CompareString(tskchartPath, topChartPath, false) != 0)
                        {
                            ctr++;
                            ids[ctr] = Conversions.ToString(xtask.ID);
                        }
                    }
                }
            }

            Assert(ctr >= 0);
            // Trimmed to ctr+1 entries before joining, so two matching tasks give a three-ID list.
            ids = (string[])Utils.CopyArray((Array)ids, new string[ctr + 1]);
            return Strings.Join(ids, ",");
        }

        /// <summary>
        /// implement the correct SELECT "from" bit for the task list query
        /// it is the qualfication of what to read from that differs between
        /// sections and resources
        ///
        /// Note that this is the "~left side specialier" to GetSpecialCriteria.
        ///
        /// </summary>
        /// <returns></returns>
        private static string GetQueryObjecttype()
        {
            // Returns the allocation table name padded with spaces, ready to be placed into a
            // larger query; report types other than cost centre and resource assert and return an
            // empty string.
            string GetQueryObjecttype = "";
            string from = "";
            switch (SelectedReport)
            {
                case ReportType.ByCostCenter:
                    {
                        from = " CostAllocations ";
                        break;
                    }

                case ReportType.ByResource:
                    {
                        from = " ResourceAllocations ";
                        break;
                    }

                default:
                    {
                        Assert(false);
                        break;
                    }
            }

            GetQueryObjecttype = from;
            return GetQueryObjecttype;
        }

        private static string GetSpecialCriteria()
        {
			// Returns a task-base subquery that narrows the report, or an empty string for no
			// extra restriction.
			string GetSpecialCriteria = "";
            string specialCriteria = "";
            // testOpt is true, so each "testOpt == (condition)" test below is just the condition
            // itself.
            bool testOpt = true;
            if (FilterByCodeLib)
            {
                // With code-library filtering, no filter adds nothing, a whole library matches
                // codes in every ID of mPageFilterList, and a single entry matches codes in
                // m_pageFilter.subobjects; any other object type also leaves the criteria empty.
                if (testOpt == (m_pageFilter.id == NOFILTER))
                {
                    specialCriteria = "";
                }
                else if (testOpt == (m_pageFilter.objecttype == ppObjectType.ppCodeLibrary))
                {
                    specialCriteria = "Select # from taskbase where ((  TASKBASE.objectType ~ 'TASK' )  AND ( codes IN (" + ToCommaList(mPageFilterList) + ")))";
                }
                else if (testOpt == (m_pageFilter.objecttype == ppObjectType.ppCodeLibraryEntry))
                {
                    specialCriteria = "Select # from taskbase where  ((TASKBASE.objectType ~ 'TASK' )  AND ( codes IN (" + m_pageFilter.subobjects + ")))";
                }
            }
            else
            {
                // Without code-library filtering, only a resource report with a real filter ID
                // adds a restriction.
                switch (SelectedReport)
                {
                    case ReportType.ByProgressDuration:
                    case ReportType.ByOPCWeighting:
                        {
                            specialCriteria = "";
                            break;
                        }

                    case ReportType.ByCostCenter:
                        {
                            specialCriteria = String.Empty;
                            break;
                        }

                    case ReportType.ByResource:
                        {
                            if (testOpt == (m_pageFilter.id == NOFILTER) || testOpt == (m_pageFilter.id == 0L))
                            {
                                specialCriteria = "";
                            }
                            else
                            {
                                // Selects tasks whose allocations include a permanent allocation
                                // of the filtered object ID.
                                specialCriteria = "Select # from taskbase where (allocations IN (SELECT # FROM PERMANENTALLOCATION WHERE allocationOf IN (" + Conversions.ToString(m_pageFilter.id) + ")))";
                            }

                            break;
                        }

                    default:
                        {
                            Assert(false);
                            break;
                        }
                }
            }

            GetSpecialCriteria = specialCriteria;
            return GetSpecialCriteria;
        }

        /// <summary>
        /// Formats each ID with the "0" pattern, appends a comma after each, then removes the final
        /// comma; {3,7} gives "3,7" and an empty array gives "".
        /// </summary>
        private static string ToCommaList(long[] idList)
        {
            string comList = "";
            int lastId = idList.GetUpperBound(0);
            for (int x = idList.GetLowerBound(0); x <= lastId; x++)
            {
                comList = comList + Strings.Format(idList[x], "0") + ",";
            }

            if (comList.EndsWith(","))
            {
                comList = comList.Remove(Convert.ToInt32(comList.Length - 1L), 1);
            }

            return comList;
        }

        /// <summary>
        /// Returns rdate unchanged when isPm(rdate) is true, otherwise the day before.
        /// </summary>
        private static DateTime Da(DateTime rdate)
        {
            //find "da" date - rdate is periodend
            DateTime Da = Conversions.ToDate(Interaction.IIf(isPm(rdate), rdate, rdate.AddDays(-1d)));
            return Da;
        }

        /// <summary>
        /// Result is the Visual Basic DateDiff with Sunday as first weekday and the week of January
        /// 1 as first week, minus one; a "d" difference from January 1 to January 3 returns 1.
        /// </summary>
        internal static object vbaDateDiff(string Unit, DateTime d1, DateTime d2)
        {
            // return with same fix as vba365
            return Microsoft.VisualBasic.DateAndTime.DateDiff(Unit, d1, d2, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1) - 1L;
        }

        /// <summary>
        /// Calculate earned Labor using labor distribution
        /// </summary>
        /// <returns>true or false to indicate success</returns>
        private static bool AnalyseTasks()
        {
            return AnalyseTasksv12();
        }

        /// <summary>
        /// Helper to ensure date set to end of day
        /// </summary>
        /// <param name="ddate">the date to be fixed</param>
        /// <returns></returns>
        private static DateTime FixTime(DateTime ddate)
        {
            // Rebuilds the date from year, month and day, turns it into text, appends " 23:59:59"
            // and parses it back, so the round trip relies on the same culture format both ways; 5
            // March 10:15 becomes 5 March 23:59:59.
            DateTime FixTime;
            var workdate = Conversions.ToDate(ddate);
            FixTime = Conversions.ToDate(Conversions.ToString(DateAndTime.DateSerial(DateAndTime.Year(workdate), DateAndTime.Month(workdate), DateAndTime.Day(workdate))) + " 23:59:59");
            return FixTime;
        }

        /// <summary>
        /// Extrapolate forecast
        /// </summary>
        /// <returns>true or false to indicate success</returns>
        private static bool CalculateForecast_estimated()
        {
            // Works in slice indices where slice n is n days after m_DateSlices[0]: it picks a
            // forecast start, then replays the live-units curve from that start one working day at
            // a time until the forecast reaches the final live value.
            bool CalculateForecast_estimated = false;
            int statusindx;
            double Earned;
            // forecast endis at lives units peak. So, the peak = given. The valley = variance actual trend and the
            // forecast endis when the cumulative earned will equal the peak cumulative live units
            DateTime ffdaydatestamp = Da(m_Proj.CurrentUser().CurrentProgressPeriod.ReportDate);
            // The calendar-day count from the first slice to the report day is used directly as a
            // slice index.
            long dayDiff = Conversions.ToLong(DateAndTime.DateDiff(DateInterval.Day, m_DateSlices[0].Slicedate, ffdaydatestamp, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1));
            if (dayDiff < 0L) // if report date in past then forecast should start at least at beginning of chart
            {
                dayDiff = 0L;
            }

            if (m_CT.Earned_EndIndex > dayDiff) // if there is earned value in the past forecast should start at report date
            {
                dayDiff = m_CT.Earned_EndIndex;
            }

            if (dayDiff > m_CT.dateSlice_EndIndex) // extend slice array
            {
                ExtendRangeEnd(dayDiff + 7L);
            }

            // Makes the slice end index reach at least dayDiff whether or not the array was
            // extended.
            if (m_CT.dateSlice_EndIndex < dayDiff)
            {
                m_CT.dateSlice_EndIndex = dayDiff;
            }

            // Earned units on the report day decide how far along the live curve the replay
            // starts.
            Earned = m_DateSlices[Convert.ToInt32(dayDiff)].EarnedUnits;
            if (m_CT.Earned_EndIndex > 0L & Earned > 0d) // if current value of earned period is defined
            {
                { // find the first occurence of value equal or higher
                    var withBlock = m_DateSlices;
                    int lastLive = Convert.ToInt32(m_CT.LiveUnits_EndIndx);
                    // Scans for the first live value at or above the earned value; if none is
                    // found the loop ends at LiveUnits_EndIndx + 1.
                    for (statusindx = 0; statusindx <= lastLive; statusindx++)
                    {
                        if (withBlock[statusindx].LiveUnits >= Earned)
                        {
                            break;
                        }
                    }
                }
            }
            else
            {
                statusindx = Convert.ToInt32(m_CT.LiveUnits_StartIndex);

                // if earned period hasn't started, then find beginnign of live units
            }

            if (m_CT.EarnedForecast_StartIndex > dayDiff) // forecast start it's dayDiff. corrected above, if neceessary
            {
                if (m_CT.LiveUnits_StartIndex > dayDiff) // if the start of life period is later than earliest forecast start
                {
                    m_CT.EarnedForecast_StartIndex = statusindx;
                }
                else
                {
                    m_CT.EarnedForecast_StartIndex = dayDiff;
                }
            }

            // the end of the our forecast graph is: when liveStart==CurStatus it indicates quantity of extension (not date)
            long dayAfterFinish = m_CT.LiveUnits_EndIndx - m_CT.LiveUnits_StartIndex + m_CT.EarnedForecast_StartIndex;
            if (dayAfterFinish > m_CT.dateSlice_EndIndex) // extend slice array
            {
                ExtendRangeEnd(dayAfterFinish);
            }

            m_CT.EarnedForecast_endindex = dayAfterFinish;

            // fill future with the same value
            Earned = m_DateSlices[Convert.ToInt32(m_CT.Earned_EndIndex)].EarnedUnits;
            {
                // Days from the last earned day up to the forecast start keep the last earned
                // value as a flat forecast, and only when that value is non-zero.
                if (Earned != 0d)
                {
                    long forecastStart = m_CT.EarnedForecast_StartIndex;
                    for (long i = m_CT.Earned_EndIndex; i <= forecastStart; i++)
                        m_DateSlices[Convert.ToInt32(i)].EarnedForecastUnits = Earned;
                }

                m_CT.Earned_EndIndex = m_CT.EarnedForecast_StartIndex; // no real point continuing there
            }

            // Both cursors start one before their first use because the loop increments before
            // reading; statusindx is held at -1 or above so the first read is at least slice 0.
            long workDay = m_CT.EarnedForecast_StartIndex - 1L;
            statusindx = statusindx - 1;
            if (statusindx < -1)
            {
                statusindx = -1;
            }

            // Sizes the wizard progress bar to the slice range, and each outer loop step advances
            // it by one.
            mod_settings.c_frm_Wizard.UI30Job(m_CT.dateSlice_EndIndex - m_CT.dateSlice_StartIndex);
            mod_settings.c_frm_Wizard.WriteStatusText(Langs.GT("CalculatingForecastValues"));
            do
            {
                statusindx += 1;
                mod_settings.c_frm_Wizard.IncUIProgressjob();
                // Each working live day is copied forward onto the next forecast day; forecast
                // non-working days in between take that same value, so with live working values
                // 10, 20, 30 and a weekend after day 5, days 5, 6, 7 and 8 get 10, 20, 20 and 30.
                if (m_DateSlices[statusindx].ThisDaysRelativeHrs > 0d) // if it's a working day
                {
                    do // fill forecast until next working day inclusive of its beginning
                    {
                        workDay += 1L;
                        if (workDay > m_CT.dateSlice_EndIndex) // extend slice array
                        {
                            ExtendRangeEnd(workDay + 7L);
                        }

                        m_DateSlices[Convert.ToInt32(workDay)].EarnedForecastUnits = m_DateSlices[statusindx].LiveUnits;
                    }
                    while (!(m_DateSlices[Convert.ToInt32(workDay)].ThisDaysRelativeHrs > 0d));
                }
            }
            while (!(m_DateSlices[Convert.ToInt32(workDay)].EarnedForecastUnits >= m_DateSlices[Convert.ToInt32(m_CT.LiveUnits_EndIndx)].LiveUnits));
            // Ends at the first forecast day whose value reaches the last live value.
            m_CT.EarnedForecast_endindex = workDay;

            // earned value can be more than live
            Earned = m_DateSlices[Convert.ToInt32(workDay)].EarnedForecastUnits;
            // From the end day to the end of the slice range, every slice repeats the final
            // forecast value, which can exceed the live total.
            for (long i = workDay; i <= m_CT.dateSlice_EndIndex; i++)
                m_DateSlices[Convert.ToInt32(i)].EarnedForecastUnits = Earned;
            // The earned end index is raised to at least the report-day index before returning.
            if (m_CT.Earned_EndIndex < dayDiff)
            {
                m_CT.Earned_EndIndex = dayDiff;
            }

            CalculateForecast_estimated = true;
            return CalculateForecast_estimated;
        }

        /// <summary>
        /// for periods where all we have is a date slice fill in the earned column with the live column
        /// </summary>
        /// <returns></returns>
        private static bool ShowLiveAsForecast()
        {
            // Copies live units into the forecast column from the last earned index through the
            // live end; if earned already passes the live end, nothing is copied.
            mod_settings.c_frm_Wizard.UI30Job(m_CT.LiveUnits_EndIndx - m_CT.LiveUnits_StartIndex);
            mod_settings.c_frm_Wizard.WriteStatusText(Langs.GT("CalculatingForecastValues"));
            {
                long lastLive = m_CT.LiveUnits_EndIndx;
                for (long i = m_CT.Earned_EndIndex; i <= lastLive; i++)
                {

                    m_DateSlices[Convert.ToInt32(i)].EarnedForecastUnits = m_DateSlices[Convert.ToInt32(i)].LiveUnits;
                    mod_settings.c_frm_Wizard.IncUIProgressjob();
                }
            }

            // Forecast starts at the later of the live start and the last earned index, and ends
            // at the live end, so the forecast range matches the copied span.
            m_CT.EarnedForecast_StartIndex = m_CT.LiveUnits_StartIndex;
            if (m_CT.EarnedForecast_StartIndex < m_CT.Earned_EndIndex)
            {
                m_CT.EarnedForecast_StartIndex = m_CT.Earned_EndIndex;
            }

            m_CT.EarnedForecast_endindex = m_CT.LiveUnits_EndIndx;
            return true;
        }


        #endregion
    }
}
