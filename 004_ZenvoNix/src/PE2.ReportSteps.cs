using System;
using System.Drawing;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.Office.Interop.Excel;
using Teamplan;

namespace ZenvoNix
{
    /// <summary>
    /// The steps of CreateReport that join the leaf routines: the date slices, the task analysis
    /// per report type, the forecast, the statistics, the pages and the chart.
    /// </summary>
    internal sealed partial class PE2
    {
        /// <summary>
        /// One slice per day, from the day before the earliest task start or progress period to
        /// the latest task end or progress period, with the default calendar's working hours. The
        /// column tracker starts empty: start indexes at the end, end indexes at 0, but the slices'
        /// own end index is the last slice.
        /// </summary>
        private static bool BuildDatelist()
        {
            m_RepDate = Da(m_Proj.CurrentUser().CurrentProgressPeriod.ReportDate);
            DateTime first = m_RepDate.Date, last = m_RepDate.Date;
            foreach (int id in m_taskList)
            {
                var tbase = (TaskBase)m_Proj.ObjectFromID(id);
                if (tbase.Start.Date < first) first = tbase.Start.Date;
                if (tbase.End.Date > last) last = tbase.End.Date;
            }
            foreach (Teamplan.Project bsln in new[] { m_ASAPbsln, m_ALAPBsln })
                if (bsln != null)
                    foreach (int id in m_taskList)
                        if (bsln.ObjectFromID(id) is TaskBase btask)
                        {
                            if (btask.Start.Date < first) first = btask.Start.Date;
                            if (btask.End.Date > last) last = btask.End.Date;
                        }
            foreach (ProgressPeriod pp in m_Proj.AllProgressPeriods)
            {
                if (Da(pp.ReportDate).Date < first) first = Da(pp.ReportDate).Date;
                if (Da(pp.ReportDate).Date > last) last = Da(pp.ReportDate).Date;
            }
            first = first.AddDays(-1);

            int upper = (int)(last - first).TotalDays;
            m_DateSlices = new DateSlice[upper + 1];
            Teamplan.Calendar cldr = m_Proj.CurrentDefaultCalendar;
            for (int i = 0; i <= upper; i++)
            {
                DateTime day = first.AddDays(i), nextDay = day.AddDays(1);
                m_DateSlices[i].Slicedate = day;
                m_DateSlices[i].ThisDaysRelativeHrs = cldr.RelativeTimeBetween(ref day, ref nextDay).Hours;
            }
            foreach (ProgressPeriod pp in m_Proj.AllProgressPeriods)
            {
                int indx = (int)(Da(pp.ReportDate).Date - first).TotalDays;
                m_DateSlices[indx].IsProgressPeriod = true;
                m_DateSlices[indx].ProgPeriod = pp;
            }

            m_CT = new ColumnTracker
            {
                dateSlice_StartIndex = upper, dateSlice_EndIndex = upper,
                PlannedUnitsASAP_StartIndex = upper, PlannedUnitsALAP_StartIndex = upper, LiveUnits_StartIndex = upper,
                EarnedForecast_StartIndex = upper, ACWPForecast_StartIndex = upper, Earned_StartIndex = upper, ACWP_StartIndex = upper
            };
            return true;
        }

        /// <summary>
        /// Adds each task of the query that passes the page's code filter to the slices with the
        /// routines of the chosen report type. The baseline tasks carry the live tasks' ids; the
        /// reporting baseline's task (or the live task when there is none) gives the weights and
        /// totals.
        /// </summary>
        private static bool AnalyseTasksv12()
        {
            DateTime firstDate = m_DateSlices[0].Slicedate;
            CodeLibrary library = null;
            CodeLibraryEntry entry = null;
            SetCodeFilterParamaters(ref library, ref entry);
            mod_settings.c_frm_Wizard.UI30Job(m_taskList.Length);
            for (long i = 0; i < m_taskList.Length; i++)
            {
                if (m_AbandonExport)
                    return false;
                mod_settings.c_frm_Wizard.IncUIProgressjob();
                var tbase = (TaskBase)m_Proj.ObjectFromID(m_taskList[i]);
                if (!Conversions.ToBoolean(PassesCodeFilter(ref library, ref entry, ref tbase)))
                    continue;
                // A summary (expanded task) holds its children's work again, so it only gives the
                // alternate actual costs kept on it.
                if (tbase is ExpandedTask exp)
                {
                    if (mod_settings.UseAlterenateActuals && mod_settings.SelectedReport == mod_settings.ReportType.ByCostCenter)
                        GetAltActuals(ref exp);
                    continue;
                }
                TaskBase asap = m_ASAPbsln?.ObjectFromID(m_taskList[i]) as TaskBase;
                TaskBase alap = m_ALAPBsln?.ObjectFromID(m_taskList[i]) as TaskBase;
                TaskBase rbase = mod_settings.ReportingBaseline == mod_settings.ReportAgainst.asap ? asap
                    : mod_settings.ReportingBaseline == mod_settings.ReportAgainst.alap ? alap : tbase;
                if (rbase == null)
                {
                    LogBaselineWarning(Langs.GT("MissingAlloconBaseline") + tbase.Name);
                    rbase = tbase;
                }

                switch (mod_settings.SelectedReport)
                {
                    case mod_settings.ReportType.ByProgressDuration:
                        GetLiveDurations(i, tbase, rbase);
                        if (asap != null) GETASAPDurations(i, asap);
                        if (alap != null) GetALAPDurations(i, alap);
                        GetActualDurations(ref tbase, firstDate, rbase);
                        break;
                    case mod_settings.ReportType.ByOPCWeighting:
                        GetLiveDurationsbyWeight(i, tbase, rbase);
                        if (asap != null) GETASAPBaselineDurationsbyWeight(i, asap, tbase);
                        if (alap != null) GETALAPBaselineDurationsbyWeight(i, alap, tbase);
                        GetActualDurationsbyWeight(ref tbase, firstDate, rbase);
                        break;
                    case mod_settings.ReportType.ByCostCenter:
                        GetCostLive(ref tbase, ref rbase);
                        if (asap != null) GetASAPCost(asap);
                        if (alap != null) GetALAPCost(alap);
                        GetCostActual(tbase, rbase);
                        break;
                    case mod_settings.ReportType.ByResource:
                        GetAllocationEffortLive(tbase, rbase);
                        if (asap != null) ReadResourcesOnTask(asap, mod_settings.ReportAgainst.asap);
                        if (alap != null) ReadResourcesOnTask(alap, mod_settings.ReportAgainst.alap);
                        GetActualEffort(tbase, rbase);
                        break;
                    default:
                        Assert(false);
                        break;
                }
            }
            mod_settings.c_frm_Wizard.UICompletejob();
            return true;
        }

        /// <summary>
        /// The duration report, and the weighting report shown as days, count hours; their curves
        /// are shown in days of the user's day length, or of the standard day of the default calendar.
        /// </summary>
        private static bool ConvertToDays()
        {
            if (mod_settings.SelectedReport != mod_settings.ReportType.ByProgressDuration
                && !(mod_settings.SelectedReport == mod_settings.ReportType.ByOPCWeighting && mod_settings.ShowOPCW_AsDays))
                return true;
            double day = mod_settings.OverideDayLength ? mod_settings.OverrideDayHours : FindStandardDay();
            for (int i = 0; i < m_DateSlices.Length; i++)
            {
                ref DateSlice ds = ref m_DateSlices[i];
                ds.PlannedUnitsASAP /= day;
                ds.PlannedUnitsALAP /= day;
                ds.LiveUnits /= day;
                ds.EarnedUnits /= day;
                ds.acwp /= day;
                ds.EarnedForecastUnits /= day;
                ds.ACWPForecastUnits /= day;
            }
            return true;
        }

        /// <summary>
        /// Each job gets a data page and, in front of it, a chart page holding one chart, both
        /// before the pages already in the workbook.
        /// </summary>
        private static bool CreatePage()
        {
            m_xlSheet = m_xlbook.Worksheets.Add(m_xlbook.Sheets[1]);
            m_xlSheet.Name = m_dataPageName;
            dynamic chartPage = m_xlbook.Worksheets.Add(m_xlSheet);
            chartPage.Name = m_chartPagename;
            chartPage.ChartObjects().Add(0, 90, 720, 400);
            return true;
        }

        private static bool CalculateForecast()
        {
            if (!mod_settings.CalculateForecasts)
                return true;
            bool done;
            switch (mod_settings.RescheduleOption)
            {
                case mod_settings.RescheduleOpt.FullReschedule:
                    done = CalculateForecast_OnRescheduledData();
                    break;
                case mod_settings.RescheduleOpt.Estimated:
                    done = CalculateForecast_estimated();
                    break;
                default:
                    done = ShowLiveAsForecast();
                    break;
            }
            return done && AdjustACWPForecastForAltCostMethod();
        }

        private static long ReportDateIndex()
        {
            long r = DateAndTime.DateDiff(DateInterval.Day, m_DateSlices[0].Slicedate, m_RepDate, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1);
            return Math.Max(0L, Math.Min(r, m_CT.dateSlice_EndIndex));
        }

        /// <summary>
        /// The schedule variance in days: how far the day on which the reporting curve reaches the
        /// earned value lies after (ahead) or before (behind) the report date, on the chart page.
        /// </summary>
        private static bool AddDayBasedStatistics()
        {
            long r = ReportDateIndex();
            double days = getBaselineIndxForValue(GetEarnedValueatReportDate(r)) - r;
            dynamic page = m_xlbook.Sheets[m_chartPagename];
            page.Cells[1, 1].Value = Langs.GT("ch_ReportDate");
            page.Cells[1, 2].Value = m_RepDate;
            page.Cells[2, 1].Value = Langs.GT("ScheduleVariance");
            page.Cells[2, 2].Value = Math.Abs(days) + AhBh(days);
            return true;
        }

        /// <summary>Earned, planned and actual at the report date, as percentages of the baseline total.</summary>
        private static bool AddStatistics()
        {
            long r = ReportDateIndex();
            dynamic page = m_xlbook.Sheets[m_chartPagename];
            page.Cells[3, 1].Value = Langs.GT("ch_Earned") + " %";
            page.Cells[3, 2].Value = FNS(GetEarnedValueatReportDateAsPercentage(r));
            page.Cells[4, 1].Value = Langs.GT("Baseline") + " %";
            page.Cells[4, 2].Value = FNS(GetBaselineValueAtReportDateAsPercentage(r));
            page.Cells[5, 1].Value = Langs.GT("ch_Actual") + " %";
            page.Cells[5, 2].Value = FNS(GetACWPValueatReportDateAsPercentage(r));
            return true;
        }

        /// <summary>The earned curve runs on, flat, to the report date.</summary>
        private static bool MakeAdjustedActuals()
        {
            long r = ReportDateIndex();
            if (m_CT.Earned_EndIndex >= m_CT.Earned_StartIndex && m_CT.Earned_EndIndex < r)
                m_CT.Earned_EndIndex = r;
            return true;
        }

        /// <summary>The actual-cost curve runs on, flat, to the report date.</summary>
        private static bool MakeAdjustedACWP()
        {
            long r = ReportDateIndex();
            if (m_CT.ACWP_EndIndex >= m_CT.ACWP_StartIndex && m_CT.ACWP_EndIndex < r)
                m_CT.ACWP_EndIndex = r;
            return true;
        }

        private static void Debug_Output_main_stats()
        {
            logDebug("Slices " + m_CT.dateSlice_StartIndex + "-" + m_CT.dateSlice_EndIndex + ", live " + m_CT.LiveUnits_StartIndex + "-" + m_CT.LiveUnits_EndIndx
                + ", earned " + m_CT.Earned_StartIndex + "-" + m_CT.Earned_EndIndex + ", forecast " + m_CT.EarnedForecast_StartIndex + "-" + m_CT.EarnedForecast_endindex);
        }

        /// <summary>
        /// The report's settings and the chosen cost centres, resources and codes (one column
        /// each from row 4) on the template's settings page.
        /// </summary>
        private static void WriteReportSettings()
        {
            if (m_xlbook == null)
                return;
            m_xlSheet = m_xlbook.Sheets[Langs.GT("tpage_Settings")];
            m_xlSheet.Cells[1, 1].Value = Langs.GT("AppTitle") + " " + m_Proj.Name;
            m_xlSheet.Cells[2, 1].Value = DateAndTime.Now;
            m_xlSheet.Cells[3, 1].Value = Langs.GT("pc_Cost");
            m_xlSheet.Cells[3, 2].Value = Langs.GT("pc_SelectRes");
            m_xlSheet.Cells[3, 3].Value = Langs.GT("pc_CodeLibs");
            if (m_FilterList_Cost != null) listListsToExcel(ref m_FilterList_Cost, 1);
            if (m_FilterList_Res != null) listListsToExcel(ref m_FilterList_Res, 2);
            if (m_FilterList_Code != null) listListsToExcel(ref m_FilterList_Code, 3);
            m_xlSheet.Cells[3, 5].Value = Langs.GT("pcRepOptions");
            m_xlSheet.Cells[4, 5].Value = Langs.GT("Percent");
            m_xlSheet.Cells[4, 6].Value = CYN(mod_settings.Y_Axis_As_Percentage);
            m_xlSheet.Cells[5, 5].Value = Langs.GT("AlternateActuals");
            m_xlSheet.Cells[5, 6].Value = CYN(mod_settings.UseAlterenateActuals);
            m_xlSheet.Cells[6, 5].Value = Langs.GT("NonWorking");
            m_xlSheet.Cells[6, 6].Value = CYN(mod_settings.ShadeNonworking);
        }

        private static void HideTemplatePages()
        {
            if (m_xlbook != null)
                m_xlbook.Sheets[Langs.GT("tpage_TCT")].Visible = false;
        }

        /// <summary>
        /// Weighs every task of the project by its working hours again, replacing the weights set
        /// by hand.
        /// </summary>
        internal static void ReclaculateWeights()
        {
            object[] ids = (object[])m_Proj.ExecuteTQL("Select # from taskbase", ppTqlQueryOption.ppNoExpansion, ppExecLocale.ppExecuteOnServer);
            foreach (object id in ids)
            {
                var tbase = (TaskBase)m_Proj.ObjectFromID(Conversions.ToInteger(id));
                tbase.OverallPercentCompleteWeight = tbase.TotalDuration.Hours;
            }
            LogMsg(Langs.GT("WeightsReset") + Conversions.ToString(ids.Length), true);
        }

        /// <summary>
        /// The job's chart: the curves chosen in the options, the title, a drop line on the report
        /// date (column J) and the non-working days shaded when asked.
        /// </summary>
        private static void FormatDurationGraph(int LastRow, string DataPagename)
        {
            Chart lchart = m_xlbook.Sheets[m_chartPagename].ChartObjects(1).Chart;
            SetDisplayedRanges(ref lchart, LastRow);
            lchart.HasTitle = true;
            lchart.ChartTitle.Text = m_chartTitle;

            double top = 0d;
            for (long i = m_CT.dateSlice_StartIndex; i <= m_CT.dateSlice_EndIndex; i++)
            {
                DateSlice ds = m_DateSlices[i];
                top = Math.Max(top, Math.Max(Math.Max(ds.LiveUnits, ds.PlannedUnitsASAP), Math.Max(ds.PlannedUnitsALAP, Math.Max(ds.EarnedForecastUnits, ds.acwp))));
            }
            int row = m_DateSlices[ReportDateIndex()].ssrow;
            if (row > 1)
            {
                m_xlbook.Sheets[DataPagename].Cells[row, 10].Value = top;
                AddDropLine(ref lchart, LastRow, ColorTranslator.ToOle(Color.Black));
            }
            AddNonWorkingSeriesPositive(ref lchart, LastRow, top);
        }
    }
}
