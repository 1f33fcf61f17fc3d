/*
 * Fills the shared m_DateSlices array, one slice per day counted from the first slice's date, with
 * running per-day totals for an earned-value report, and opens the Excel template the results go
 * into. Each Get routine turns one task's dates into day indexes and clamps them at 0. It then
 * widens the start and end index pairs in m_CT that mark which slices hold data, and calls
 * ExtendRangeEnd when a date reaches past the current end. It then adds a value to every slice
 * from the task's first day to the end of the range, so later slices hold cumulative figures. Live
 * and ALAP planned units come from the task's planned schedule, while earned units and acwp come
 * from the progress records of each completed section, posted at the progress period's report
 * date. OpenExcel finds the template beside the host executable and opens a workbook on it through
 * late-bound COM.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Teamplan;

namespace ZenvoNix
{
    internal sealed partial class PE2
    {
        /// <summary>
        /// ----------
        /// Calculation support routines
        /// ----------
        /// </summary>
        private static void GetLiveDurationsbyWeight(long Tindx, TaskBase tbase, TaskBase Rbase)
        {
            // Only tasks contribute; milestones and other object types add nothing, and
            // elapsed-duration tasks are logged by name with a warning and skipped.
            if (tbase.ObjectType != ppObjectType.ppTask) return;
            if (tbase.Duration.type == ppRelativeTimeRtimeType.ppElapsed) { LogWarning(tbase.Name + Langs.GT("ExcludedElapsed")); return; }
            // Day offset of the task start from the first slice; with DateInterval.Day the week
            // arguments do not change the result. A start before the first slice is clamped to
            // slice 0.
            long indx = DateAndTime.DateDiff(DateInterval.Day, m_DateSlices[0].Slicedate, tbase.Start, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1);
            if (indx < 0) indx = 0;

            //Track the usage range for exel marshalling purposes
            if (m_CT.LiveUnits_StartIndex > indx) m_CT.LiveUnits_StartIndex = indx;
            if (m_CT.dateSlice_StartIndex > indx) m_CT.dateSlice_StartIndex = indx;
            long eindx = DateAndTime.DateDiff(DateInterval.Day, m_DateSlices[0].Slicedate, tbase.End, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1);
            if (eindx < 0) eindx = 0;

            // The task's end index only decides whether the slice range must grow and widens the
            // live-units range; the loop below runs to the range end, not the task end.
            if (eindx > m_CT.dateSlice_EndIndex) ExtendRangeEnd(eindx);

            if (eindx > m_CT.LiveUnits_EndIndx) m_CT.LiveUnits_EndIndx = eindx;
            // From here eindx is the last slice of the whole range, so slices after the task ends
            // are filled too.
            eindx = m_CT.dateSlice_EndIndex;

            double EarnedUnits;
            double weight;
            double TotalHours = tbase.TotalDuration.Hours;
            // A task with zero total hours uses 1 so the weight division stays finite.
            if (TotalHours == 0d) TotalHours = 1d;
            // Weight turns planned hours into weighted units: a weight of 10 over a 20 hour task
            // gives 0.5 per hour.
            weight = Rbase.CalculatedOverallPercentCompleteWeight / TotalHours;
            EarnedUnits = 0d;

            for (long i = indx, loopTo = eindx; i <= loopTo; i++)
            {
                ref var @ref = ref m_DateSlices[(int)i];
                // Up to the task end, EarnedUnits is the cumulative planned hours at the end of
                // that day times the weight, e.g. 8 hours at 0.5 gives 4. After the end the last
                // value is kept, so every later slice receives the task's full weighted total.
                if (DateTime.Compare(@ref.Slicedate, tbase.End) <= 0)
                {  //<= allows part day usage to count
                    EarnedUnits = tbase.GetPlannedActualDuration(@ref.Slicedate.AddDays(1d)).Hours;
                    EarnedUnits = EarnedUnits * weight;
                }
                @ref.LiveUnits = @ref.LiveUnits + EarnedUnits;
            }

        }

        /// <summary>
        /// Adds the task's cumulative planned working hours to PlannedUnitsALAP for each slice,
        /// either along its scheduled dates or, with ALAPasFloat, along dates moved by its total
        /// float.
        /// </summary>
        private static void GetALAPDurations(long Tindx, TaskBase tbaseAlAP)
        {
            var FirstDate = m_DateSlices[0].Slicedate;
            // Milestones and elapsed-duration tasks add nothing; BulidGapList runs for this task
            // before the loop reads MGaps.
            if ((tbaseAlAP.ObjectType != ppObjectType.ppMilestone) & (tbaseAlAP.Duration.type != ppRelativeTimeRtimeType.ppElapsed))
            {
                BulidGapList(tbaseAlAP);

                long indx;
                double d;
                long i;
                long eindx;

                DateTime bstart, fend;
                // In float mode LoopGap sums the hours of gap days met so far and is subtracted
                // from later days.
                double LoopGap = default;
                if (!(mod_settings.ALAPasFloat)) // We use vanilla schedule
                {
                    indx = DateAndTime.DateDiff(DateInterval.Day, FirstDate, tbaseAlAP.Start, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1);
                    if (indx < 0) indx = 0;

                    if (indx < m_CT.PlannedUnitsALAP_StartIndex) m_CT.PlannedUnitsALAP_StartIndex = indx;
                    if (indx < m_CT.dateSlice_StartIndex) m_CT.dateSlice_StartIndex = indx;

                    eindx = DateAndTime.DateDiff(DateInterval.Day, FirstDate, tbaseAlAP.End, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1);
                    if (eindx < 0) eindx = 0;

                    if (eindx > m_CT.dateSlice_EndIndex)
                        ExtendRangeEnd(eindx);

                    if (eindx > m_CT.PlannedUnitsALAP_EndIndex) m_CT.PlannedUnitsALAP_EndIndex = eindx;
                    bstart = tbaseAlAP.Start;
                    fend = tbaseAlAP.End;
                }
                else // we are using a float offset
                {
                    DateTime cs;
                    // With positive float both start and end are moved by that float on the task's
                    // calendar; zero or negative float keeps the scheduled dates.
                    if (tbaseAlAP.TotalFloat.Hours > 0d)
                    {
                        DateTime refDate = tbaseAlAP.Start;
                        cs = tbaseAlAP.Calendar.DatePlusRelativeTime(ref refDate, tbaseAlAP.TotalFloat);
                        refDate = tbaseAlAP.End;
                        fend = tbaseAlAP.Calendar.DatePlusRelativeTime(ref refDate, tbaseAlAP.TotalFloat);
                    }
                    else // not zero float
                    {
                        cs = tbaseAlAP.Start;
                        fend = tbaseAlAP.End;
                    }

                    indx = DateAndTime.DateDiff(DateInterval.Day, FirstDate, cs, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1);
                    if (indx < 0) indx = 0;

                    if (indx < m_CT.PlannedUnitsALAP_StartIndex) m_CT.PlannedUnitsALAP_StartIndex = indx;
                    if (indx < m_CT.dateSlice_StartIndex) m_CT.dateSlice_StartIndex = indx;

                    eindx = DateAndTime.DateDiff(DateInterval.Day, FirstDate, fend, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1);
                    if (eindx < 0) eindx = 0;

                    if (eindx > m_CT.dateSlice_EndIndex)
                        ExtendRangeEnd(eindx);

                    if (eindx > m_CT.PlannedUnitsALAP_EndIndex) m_CT.PlannedUnitsALAP_EndIndex = eindx;
                    // The loop measures hours from this shifted start, and fend bounds the days
                    // that count.
                    bstart = cs;
                }



                // d carries over between iterations: days before the start add 0, and days after
                // the end, or gap days, add the last cumulative value again.
                d = 0d;

                for (i = indx, eindx = m_CT.dateSlice_EndIndex; i <= eindx; i++)
                {
                    ref var dsd = ref m_DateSlices[(int)i];
                    // Outside float mode, or with zero float, each day up to the task end adds the
                    // working hours from bstart to the end of that day.
                    if (!(mod_settings.ALAPasFloat) || tbaseAlAP.TotalFloat.Hours == 0d)
                    {
                        if (DateTime.Compare(dsd.Slicedate, tbaseAlAP.End) <= 0)
                        { //<= allows part day usage to count
                            DateTime nextDay = dsd.Slicedate.AddDays(1d);
                            d = tbaseAlAP.Calendar.RelativeTimeBetween(ref bstart, ref nextDay).Hours;
                        }
                    }
                    else
                    {
                        // Otherwise only days between the shifted start and end are recomputed. A
                        // day whose index is in MGaps adds its ThisDaysRelativeHrs to LoopGap and
                        // repeats the previous d; later days subtract that sum, so after one 8
                        // hour gap day a cumulative 24 hours becomes 16.
                        if ((DateTime.Compare(dsd.Slicedate, bstart) >= 0) & (DateTime.Compare(dsd.Slicedate, fend) <= 0)) //We are within date range
                            if (!(MGaps.ContainsKey((int)i))) // No gap
                            {
                                DateTime nextDay = dsd.Slicedate.AddDays(1d);
                                d = tbaseAlAP.Calendar.RelativeTimeBetween(ref bstart, ref nextDay).Hours;
                                d -= LoopGap; // reduce due to gaps before date
                            }
                            else
                                LoopGap += dsd.ThisDaysRelativeHrs;
                    }
                    dsd.PlannedUnitsALAP = dsd.PlannedUnitsALAP + d;
                }
            }
        }

        /// <summary>
        /// Posts a task's progress into EarnedUnits and acwp from each progress record's report
        /// date onward, scaling earned units by the report task's percent-complete weight.
        /// </summary>
        private static void GetActualDurationsbyWeight(ref TaskBase tbase, DateTime FirstDate, TaskBase ReportBase)
        {
            if (ReportBase.Duration.type == ppRelativeTimeRtimeType.ppElapsed) return;
            try
            {
                
                // CompletedSections is read by late binding; the try/finally has no handler, so
                // any failure goes to the caller.
                foreach (TaskCompletedSection tcs in (IEnumerable)NewLateBinding.LateGet(tbase, null, "CompletedSections", new object[0], null, null, null))
                {
                    // lastdate starts at the section start and then follows each progress date, so
                    // each record's WorkUnits covers only the working hours since the previous
                    // record.
                    DateTime lastdate = tcs.Start;
                    // The section end only widens the slice range; the postings below use the
                    // report dates.
                    long ilindx = DateAndTime.DateDiff(DateInterval.Day, FirstDate, tcs.End, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1);
                    if (ilindx < 0) ilindx = 0;
                    if (ilindx > m_CT.dateSlice_EndIndex) ExtendRangeEnd(ilindx);
                    int pp = tcs.NumProgressRecords() - 1;
                    for (int i = 0; i <= pp; i++)
                    {
                        DateTime CurrDate = tcs.GetProgressDate(i);
                        var dsd = (ProgressPeriod)tcs.GetProgressPeriod(i);
                        double WorkUnits = tbase.Calendar.RelativeTimeBetween(ref lastdate, ref CurrDate).Hours;
                        double tu;
                        // In Truthmode earned units equal the raw working hours. A single record
                        // earns the weight times the section's percent complete. With several
                        // records each gets the share its hours form of the section duration:
                        // weight 100, 50% complete, 16 of 40 hours gives 100 × 0.5 × 0.4 = 20.
                        if(mod_settings.Truthmode)
                            tu = tbase.Calendar.RelativeTimeBetween(ref lastdate, ref CurrDate).Hours;
                        else if (tcs.NumProgressRecords() == 1)
                            tu = ReportBase.CalculatedOverallPercentCompleteWeight * (tcs.OverallPercentComplete / 100d);
                        else
                            tu = ReportBase.CalculatedOverallPercentCompleteWeight * (tcs.OverallPercentComplete / 100d) * (WorkUnits / tcs.Duration.Hours);
                        lastdate = CurrDate;
                        // Slice index of the progress period's report date, clamped at 0; the
                        // Assert expects that slice to be marked as a progress period.
                        long ndindx = DateAndTime.DateDiff(DateInterval.Day, m_DateSlices[0].Slicedate, Da(dsd.ReportDate), FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1);
                        if (ndindx < 0L) ndindx = 0L;
                        Assert(m_DateSlices[(int)ndindx].IsProgressPeriod);
                        // Earned_StartIndex and Earned_EndIndex record the span of report dates
                        // seen, for later use of the earned range.
                        if (ndindx < m_CT.Earned_StartIndex) m_CT.Earned_StartIndex = ndindx;
                        if (ndindx > m_CT.Earned_EndIndex) m_CT.Earned_EndIndex = ndindx;
                        if (ndindx > m_CT.dateSlice_EndIndex) ExtendRangeEnd(ndindx);
                        // Each record's values are added from its report date to the end of the
                        // range, making EarnedUnits and acwp cumulative; checked has no effect on
                        // double addition, so a huge sum becomes infinity rather than throwing.
                        for (long jj = ndindx, loopTo2 = m_CT.dateSlice_EndIndex; jj <= loopTo2; jj++)
                        {
                            checked
                            {
                                m_DateSlices[(int)jj].EarnedUnits = m_DateSlices[(int)jj].EarnedUnits + tu;
                            }
                            checked
                            {
                                m_DateSlices[(int)jj].acwp = m_DateSlices[(int)jj].acwp + WorkUnits;
                            }
                        }
                    }

                }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Same posting as GetActualDurationsbyWeight, but earned units are scaled by the report
        /// task's total duration in hours instead of its weight.
        /// </summary>
        private static void GetActualDurations(ref TaskBase tbase, DateTime FirstDate, TaskBase ReportBase)
        {
            if (ReportBase.Duration.type == ppRelativeTimeRtimeType.ppElapsed)
                return;
            try
            {
                foreach (TaskCompletedSection tcs in (IEnumerable)NewLateBinding.LateGet(tbase, null, "CompletedSections", new object[0], null, null, null))
                {
                    DateTime Lastdate = tcs.Start;
                    long indx = DateAndTime.DateDiff(DateInterval.Day, FirstDate, tcs.End, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1);
                    if (indx < 0) indx = 0;
                    if (indx > m_CT.dateSlice_EndIndex) ExtendRangeEnd(indx);
                    int pp = tcs.NumProgressRecords() - 1;
                    for (int i = 0; i <= pp; i++)
                    {
                        DateTime CurrDate = tcs.GetProgressDate(i);
                        var dsd = (ProgressPeriod)tcs.GetProgressPeriod(i); // 0-based
                        double d = 0d;
                        double WorkUnits = 0d;
                        // Without a calendar, WorkUnits stays 0. The truth-mode and multi-record
                        // branches below reuse WorkUnits.
                        if(!(tbase.Calendar is null))
                            WorkUnits = tbase.Calendar.RelativeTimeBetween(ref Lastdate, ref CurrDate).Hours;
                        double tu;
                        // In Truthmode earned units are the working hours; a single record earns
                        // total hours times percent complete, e.g. 80 hours at 50% gives 40.
                        if (mod_settings.Truthmode)
                            tu = WorkUnits;
                        else
                            if (tcs.NumProgressRecords()==1)
                                tu = ReportBase.TotalDuration.Hours * (tcs.OverallPercentComplete / 100d);
                            else
                            {
                                tu = WorkUnits;
                                // d is the percent complete belonging to this record: 50 × 16/40 =
                                // 20, so with 80 total hours tu becomes 16.
                                d = tcs.OverallPercentComplete * (tu / tcs.Duration.Hours);
                                tu = ReportBase.TotalDuration.Hours * (d / 100d);
                            }
                        
                        Lastdate = CurrDate;
                        // As in the weighted routine, values are posted at the report date's slice
                        // and carried to the end of the range.
                        long ndindx = DateAndTime.DateDiff(DateInterval.Day, m_DateSlices[0].Slicedate, Da(dsd.ReportDate), FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1);
                        if (ndindx < 0L) ndindx = 0L;
                        Assert(m_DateSlices[(int)ndindx].IsProgressPeriod);
                        if (ndindx < m_CT.Earned_StartIndex) m_CT.Earned_StartIndex = ndindx;
                        if (ndindx > m_CT.Earned_EndIndex) m_CT.Earned_EndIndex = ndindx;
                        if (ndindx > m_CT.dateSlice_EndIndex) ExtendRangeEnd(ndindx);
                        for (long jj = ndindx, loopTo4 = m_CT.dateSlice_EndIndex; jj <= loopTo4; jj++)
                        {
                            checked
                            {
                                m_DateSlices[(int)jj].EarnedUnits = m_DateSlices[(int)jj].EarnedUnits + tu;
                            }
                            checked
                            {
                                m_DateSlices[(int)jj].acwp = m_DateSlices[(int)jj].acwp + WorkUnits;
                            }
                        }
                    }
                }
            }
            finally
            {
               
            }
        }

        /// <summary>
        /// Opens a new Excel workbook on the report template, keeping the application in m_xlapp
        /// and the workbook in m_xlbook; returns false after telling the user and logging when the
        /// template or Excel is unavailable.
        /// </summary>
        private static bool OpenExcel()
        {
            bool ret = false;

            //localise the templates
            //Fullname includes executable so remove
            var s = m_Proj.Application.Fullname;
            // Fullname holds the host executable; when a known name occurs, the cut removes that
            // many characters from the end of the text, leaving the folder path.
            // MirilioPowerproject is checked before Powerproject because the shorter name is
            // contained in the longer one and would otherwise cut only part of it.
            if (Strings.InStr(1, s.ToUpper(), "Teamplan.exe".ToUpper(), CompareMethod.Binary) > 0) 
                s = Strings.Left(s, Strings.Len(s) - Strings.Len("Teamplan.exe"));
            if (Strings.InStr(1, s.ToUpper(), "MirilioPowerproject.exe".ToUpper(), CompareMethod.Binary) > 0) 
                s = Strings.Left(s, Strings.Len(s) - Strings.Len("MirilioPowerproject.exe"));
            if (Strings.InStr(1, s.ToUpper(), "Powerproject.exe".ToUpper(), CompareMethod.Binary) > 0) 
                s = Strings.Left(s, Strings.Len(s) - Strings.Len("Powerproject.exe"));

            // The current template name is tried first, then the older one; if neither exists
            // under Addins the user is warned, the path is logged and false is returned.
            string template = s + @"Addins\" + Langs.GT("EVARTemplateV14");
            if (!System.IO.File.Exists(template))
            {
              template = s + @"Addins\" + Langs.GT("Pe2TemplateOld"); 
              if (!System.IO.File.Exists(template))
                {
                    Interaction.MsgBox(Langs.GT("TemplateNotFound") + "\r" + template, MsgBoxStyle.Exclamation,Langs.GT("AppTitle"));

                    logError(Langs.GT("TemplateNotFound") + template);
                    ret = false;
                    return ret;
                }
            }
            try
            {
                // Excel is started through COM by its ProgID; on failure the VB error state is
                // set, the user is told, the failure is logged and false is returned.
                m_xlapp = Interaction.CreateObject("Excel.Application","");
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Interaction.MsgBox(Langs.GT("ExcelTestFailed"), MsgBoxStyle.Critical,Langs.GT("AppTitle"));
                logError(Langs.GT("ExcelTestFailed"));
                ret = false;
                ProjectData.ClearProjectError();
                return ret;
            }
            // In test mode the Excel window is made visible.
            if (m_TestMode) NewLateBinding.LateSet(m_xlapp, null, "Visible", new object[] { true }, null, null);
            
            object[] epath3;
            bool[] array;
            try
            {
                // Workbooks.Add(template) is called late bound; the bool array asks for the
                // argument to be copied back, and a copied-back value replaces template.
                var workbooks = NewLateBinding.LateGet(m_xlapp, null, "Workbooks", new object[0], null, null, null);
                string memberName5 = "Add";
                epath3 = new object[] { template };
                array = new bool[] { true };
                object objectValue = NewLateBinding.LateGet(workbooks, null, memberName5, epath3, null, null, array);
                if (array[0])
                { template = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(epath3[0]), typeof(string)); }
                m_xlbook = RuntimeHelpers.GetObjectValue(objectValue);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Interaction.MsgBox(Langs.GT("ExcelTestFailed"), MsgBoxStyle.Critical, Langs.GT("AppTitle"));
                logError(Langs.GT("ExcelTestFailed"));
                ret = false;
                ProjectData.ClearProjectError();
                return ret;
            }

            ret = true;
            return ret;

        }



      }

}
