/*
 * Builds per-day running totals in the shared m_DateSlices array. The totals cover earned value
 * and actual cost from cost allocations, planned hours or weighted percent from the ASAP and ALAP
 * baselines, and live planned-actual hours. Each method turns a date into a slice index as its
 * whole-day offset from m_DateSlices[0].Slicedate, clamps negatives to 0, widens the matching
 * start and end indices kept in m_CT, and calls ExtendRangeEnd before touching slices past
 * m_CT.dateSlice_EndIndex. A value is then added to every slice from that index to the end of the
 * range, so each slice holds the total up to its day. loadbaselines resolves the baseline projects
 * into m_ASAPbsln and m_ALAPBsln through GetOpenBaseline, and GETASAPDurations rebuilds the shared
 * MGaps list through BulidGapList before it skips the gap days.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Teamplan;
using System.Windows.Forms;

namespace ZenvoNix
{
    internal sealed partial class PE2
    {
        /// <summary>
        /// For one task, adds earned value and the task's whole actual cost to each slice from the
        /// task's start index to the range end. Earned value is the report task's cost times the
        /// task's actual percent complete at each slice date. Because Actual is added to every such
        /// slice, acwp carries the full actual cost from the start day onward instead of spreading
        /// it over the task.
        /// </summary>
        [Obsolete]
        private static void GetCostActualbyAPC(TaskBase tbase, TaskBase ReportBase)
        {
            DateTime SStart = tbase.Start;
            // Day offset of the task end; it is used only to decide whether earned value is
            // computed at all.
            int LastIndex = Conversions.ToInteger(Microsoft.VisualBasic.DateAndTime.DateDiff(DateInterval.Day, m_DateSlices[0].Slicedate, tbase.End, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1));
            // Plain day count from slice 0; a start before slice 0 gives a negative value, which
            // is clamped to 0 below.
            int FirstIndex = Conversions.ToInteger(Microsoft.VisualBasic.DateAndTime.DateDiff(DateInterval.Day, m_DateSlices[0].Slicedate, SStart, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1));
            double Earned = 0.0;
            double Actual = tbase.ActualCost.Amount;
            if (FirstIndex < 0)
                FirstIndex = 0;
            // Only the start index feeds the earned range, so Earned_EndIndex moves to FirstIndex,
            // not to the task end.
            if (FirstIndex < m_CT.Earned_StartIndex)
                m_CT.Earned_StartIndex = FirstIndex;
            if (FirstIndex > m_CT.Earned_EndIndex)
                m_CT.Earned_EndIndex = FirstIndex;
            // The range is grown first so the loop below never indexes past the array, and
            // lastSlice is read after the growth.
            if (FirstIndex > m_CT.dateSlice_EndIndex)
                ExtendRangeEnd((long)FirstIndex);
            long lastSlice = m_CT.dateSlice_EndIndex;
            for (long index = FirstIndex; index <= lastSlice; index = unchecked(index + 1L))
            {
                // When the start index lies after the end index, Earned stays 0.0 and only actual
                // cost is added.
                if (FirstIndex <= LastIndex)
                    Earned = ReportBase.Cost.Amount * tbase.GetActualPercentComplete(m_DateSlices[(int)index].Slicedate);
                m_DateSlices[(int)index].EarnedUnits = unchecked(m_DateSlices[(int)index].EarnedUnits + Earned);
                // With UseAlterenateActuals set, acwp is left alone and only earned units change.
                if (!mod_settings.UseAlterenateActuals)
                    m_DateSlices[(int)index].acwp = unchecked(m_DateSlices[(int)index].acwp + Actual);
            }
        }

        /// <summary>
        /// Spreads the earned value and actual cost of each filtered cost allocation over the
        /// slices, one progress record at a time. Each record's values are added from its
        /// report-date index to the range end, so a slice holds the sum of every record reported on
        /// or before its day. Example: records on days 3 and 5 worth 10 and 25 leave slices 3 and 4
        /// at 10 and slices 5 onward at 35.
        /// </summary>
        private static void GetCostActual(TaskBase tbase, TaskBase ReportBase)
        {
            // A task with zero cost adds nothing, not even its actuals.
            if (tbase.Cost.Amount == 0.0) return;

            var Allocen = tbase.Allocations.GetEnumerator();
            while (Allocen.MoveNext())
            {
                object current = RuntimeHelpers.GetObjectValue(Allocen.Current);
                // Late-bound test: only allocations whose objecttype is ppCostAllocation and whose
                // AllocationOf id passes isFilteredCost are used.
                if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(current, null, "objecttype", new object[0], null, null, null), Teamplan.ppObjectType.ppCostAllocation, false) && isFilteredCost(Conversions.ToLong(NewLateBinding.LateGet(NewLateBinding.LateGet(current, null, "AllocationOf", new object[0], null, null, null), null, "id", new object[0], null, null, null))))
                {
                    var analyser = ((IEnumerable)NewLateBinding.LateGet(current, null, "CompletedSections", new object[0], null, null, null)).GetEnumerator();
                    while (analyser.MoveNext())
                    {
                        var acs = (AllocationCompletedSection)analyser.Current;
                        // Looked up once per completed section; current is passed by reference, so
                        // the call may replace the allocation used for later sections.
                        object baselineAllocation = RuntimeHelpers.GetObjectValue(GetBaselineAllocation(ReportBase, ref current));
                        checked
                        {
                            // Inside checked, integer overflow throws. A section with no progress
                            // records gives lastRecord -1 and adds nothing.
                            int lastRecord = acs.NumProgressRecords() - 1;
                            for (int i = 0; i <= lastRecord; i++)
                            {
                                double AlTotalValue = 0.0;
                                // Actual cost is charged only on the last record, so each
                                // section's actual is counted once.
                                double Actual = i == lastRecord ? acs.ActualCost.Amount : 0.0;
                                if (!mod_settings.Truthmode)
                                {
                                    // Earned value is the baseline allocation amount scaled by
                                    // getTaskOPC as a percent, so 2000 at 30 gives 600; in
                                    // Truthmode it stays 0.
                                    AlTotalValue = Conversions.ToDouble(Operators.MultiplyObject(NewLateBinding.LateGet(NewLateBinding.LateGet(baselineAllocation, null, "Value", new object[0], null, null, null), null, "amount", new object[0], null, null, null), getTaskOPC(tbase, acs, i) / 100.0));
                                }

                                ProgressPeriod pp = (ProgressPeriod)acs.GetProgressPeriod(i);

                                // The period's report date picks the first slice that receives
                                // this record.
                                long OpIndx = Microsoft.VisualBasic.DateAndTime.DateDiff(DateInterval.Day, m_DateSlices[0].Slicedate, Da(pp.ReportDate), FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1);
                                if (OpIndx < 0)
                                    OpIndx = 0;
                                if (OpIndx < m_CT.Earned_StartIndex)
                                    m_CT.Earned_StartIndex = OpIndx;
                                if (OpIndx > m_CT.Earned_EndIndex)
                                    m_CT.Earned_EndIndex = OpIndx;
                                if (OpIndx > m_CT.dateSlice_EndIndex)
                                    ExtendRangeEnd(OpIndx);

                                long lastSlice = m_CT.dateSlice_EndIndex;
                                for (long index = OpIndx; index <= lastSlice; index = unchecked(index + 1L))
                                {
                                    m_DateSlices[(int)index].EarnedUnits = unchecked(m_DateSlices[(int)index].EarnedUnits + AlTotalValue);
                                    // Same switch as in GetCostActualbyAPC: alternate actuals
                                    // leave acwp untouched.
                                    if (!mod_settings.UseAlterenateActuals)
                                        m_DateSlices[(int)index].acwp = unchecked(m_DateSlices[(int)index].acwp + Actual);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves the end of the used slice range to endIndx. The array is enlarged only when
        /// endIndx passes its upper bound, and new slices get consecutive dates and that day's
        /// calendar hours. Then every slice from the old end to endIndx takes the running totals of
        /// the old end slice, because totals are cumulative and new slices would otherwise drop to
        /// zero. Example: with the end at 10 and endIndx 13, slices 11 to 13 copy slice 10. Every
        /// caller in this file calls it only when endIndx exceeds m_CT.dateSlice_EndIndex.
        /// </summary>
        private static void ExtendRangeEnd(long endIndx)
        {
            // The array can already be longer than the used range, in which case only the totals
            // are copied.
            if (endIndx > Information.UBound(m_DateSlices, 1))
            {
                Teamplan.Calendar Cldr = m_Proj.CurrentDefaultCalendar;
                // A missing calendar only shows a message. Execution continues, and the new slices
                // are left with no working hours.
                if (Cldr == null)
                    Microsoft.VisualBasic.Interaction.MsgBox(Langs.GT("NoCalendar"), MsgBoxStyle.OkCancel, Langs.GT("AppTitle"));
                long upper = Information.UBound(m_DateSlices, 1);
                DateTime LstD = m_DateSlices[(int)upper].Slicedate;
                // Utils.CopyArray keeps the existing elements in the new array of length endIndx +
                // 1.
                m_DateSlices = (DateSlice[])Utils.CopyArray(m_DateSlices, new DateSlice[checked((int)endIndx + 1)]);
                for (long index = unchecked(upper + 1L); index <= endIndx; index = unchecked(index + 1L))
                {
                    // Each new slice is one day after the one before it, counting on from the last
                    // existing date.
                    LstD = LstD.AddDays(1.0);
                    m_DateSlices[(int)index].Slicedate = LstD;
                    DateTime nextDay = LstD.AddDays(1.0);
                    // Relative time from the slice date to the next day gives that day's working
                    // hours.
                    if (Cldr != null)
                        m_DateSlices[(int)index].ThisDaysRelativeHrs = Cldr.RelativeTimeBetween(ref LstD, ref nextDay).Hours;
                }
            }

            // The loop starts at the old end itself, which only copies that slice onto itself.
            for (long index = m_CT.dateSlice_EndIndex; index <= endIndx; index = unchecked(index + 1L))
            {
                m_DateSlices[(int)index].PlannedUnitsALAP = m_DateSlices[(int)m_CT.dateSlice_EndIndex].PlannedUnitsALAP;
                m_DateSlices[(int)index].PlannedUnitsASAP = m_DateSlices[(int)m_CT.dateSlice_EndIndex].PlannedUnitsASAP;
                m_DateSlices[(int)index].LiveUnits = m_DateSlices[(int)m_CT.dateSlice_EndIndex].LiveUnits;
                m_DateSlices[(int)index].EarnedUnits = m_DateSlices[(int)m_CT.dateSlice_EndIndex].EarnedUnits;
                m_DateSlices[(int)index].acwp = m_DateSlices[(int)m_CT.dateSlice_EndIndex].acwp;
                m_DateSlices[(int)index].EarnedForecastUnits = m_DateSlices[(int)m_CT.dateSlice_EndIndex].EarnedForecastUnits;
                m_DateSlices[(int)index].ACWPForecastUnits = m_DateSlices[(int)m_CT.dateSlice_EndIndex].ACWPForecastUnits;
            }
            // This must come last, because the copy loop reads the old end slice.
            m_CT.dateSlice_EndIndex = endIndx;
        }

        /// <summary>
        /// Sets the ASAP and ALAP baseline projects from the baseline ids in settings and always
        /// returns true. An id above 0 loads that baseline. An ALAP id of -111 instead sets
        /// ALAPasFloat and loads the ASAP baseline id as the ALAP baseline. An id with no matching
        /// baseline leaves the field null.
        /// </summary>
        private static bool loadbaselines()
        {
            // Cleared first so a baseline from an earlier call does not stay when the id is no
            // longer set.
            m_ASAPbsln = null;
            if (Conversions.ToDouble(mod_settings.bsln_ASAP_ID) > 0.0)
            {
                LogMsg(Langs.GT("LoadingASAP"), true);
                m_ASAPbsln = GetOpenBaseline(Conversions.ToLong(mod_settings.bsln_ASAP_ID));
            }
            m_ALAPBsln = null;
            if (Conversions.ToDouble(mod_settings.bsln_ALAP_ID) > 0.0)
            {
                LogMsg(Langs.GT("LoadingALAP"), true);
                m_ALAPBsln = GetOpenBaseline(Conversions.ToLong(mod_settings.bsln_ALAP_ID));
            }
            if (Conversions.ToDouble(mod_settings.bsln_ALAP_ID) == -111.0)
            {
                mod_settings.ALAPasFloat = true;
                // The log text here is the ASAP message, since the ASAP baseline id is what gets
                // loaded.
                LogMsg(Langs.GT("LoadingASAP"), true);
                m_ALAPBsln = GetOpenBaseline(Conversions.ToLong(mod_settings.bsln_ASAP_ID));
            }
            return true;
        }

        /// <summary>
        /// Finds the loaded baseline project for a baseline id in two steps. The first baseline
        /// summary with that id gives a path and a server project id, then the first BslnProjects
        /// entry matching them is returned. Entries with a file name match on the path, compared
        /// case-sensitively; entries without one match on ServerProjectID. Returns null when no
        /// entry matches.
        /// </summary>
        private static Teamplan.Project GetOpenBaseline(long ReqId)
        {
            var bs = m_Proj.BaselineSummaries.GetEnumerator();
            Teamplan.Project result = null;

            long serverProjId = 0;
            string fileName = "";
            while (bs.MoveNext())
            {
                var b =(BaselineSummary)bs.Current;
                if (b.BaselineId == ReqId)
                {
                    fileName = b.Pathname;
                    serverProjId = b.BaselineProjectId;
                    break;
                }
            }

            // BslnProjects is 1-based, so the loop runs from 1 to Count.
            for (int i = 1, loopTo = m_Proj.BslnProjects.Count; i <= loopTo; i = unchecked(i + 1))
            {
                Teamplan.Project p =m_Proj.BslnProjects.Item(i);
                if (Operators.CompareString(p.FileName, string.Empty, false) != 0)
                {
                    if (Operators.CompareString(p.FileName, fileName, false) == 0)
                    {
                        result = p;
                        break;
                    }
                }
                else if (p.ServerProjectID == serverProjId)
                {
                    result = p;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Fills MGaps with the slice indices of days that fall between a task's completed
        /// sections. It also adds the days after the last section up to the day before the task
        /// resumes. Sections are compared with the next one by 1-based Item index, so the loop
        /// stops at Count - 1 and the last section is handled after it. Only objects of type ppTask
        /// with at least one completed section add anything; MGaps is cleared either way.
        /// </summary>
        private static void BulidGapList(TaskBase ctask)
        {
            // MGaps is shared, so the previous task's entries must be removed before each build.
            MGaps.Clear();
            // The double negation reduces to Count > 0.
            if (ctask.ObjectType == ppObjectType.ppTask && !Conversions.ToBoolean(Operators.NotObject(Operators.CompareObjectGreater(NewLateBinding.LateGet(NewLateBinding.LateGet(ctask, null, "CompletedSections", new object[0], null, null, null), null, "Count", new object[0], null, null, null), 0, false))))
            {
                object completed = NewLateBinding.LateGet(ctask, null, "CompletedSections", new object[0], null, null, null);
                long ucount = Conversions.ToLong(Operators.SubtractObject(NewLateBinding.LateGet(completed, null, "Count", new object[0], null, null, null), 1));
                long item = 1L;
                while (item <= ucount)
                {
                    object[] itemArgs = new object[]
                    {
                    item
                    };
                    bool[] itemCopyBack = new bool[1]
                    {
                    true
                    };
                    // Late-bound Item receives item by reference; the copy-back flag lets a
                    // changed index flow back into item.
                    object thisSection = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(completed, null, "Item", itemArgs, null, null, itemCopyBack));
                    if (itemCopyBack[0])
                        item = unchecked((long)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(itemArgs[0]), typeof(long)));
                    if (Operators.ConditionalCompareObjectLess(NewLateBinding.LateGet(thisSection, null, "End", new object[0], null, null, null), NewLateBinding.LateGet(NewLateBinding.LateGet(completed, null, "Item", new object[1]
                    {
                    unchecked(item + 1L)
                    }, null, null, null), null, "Start", new object[0], null, null, null), false))
                    {
                        // A gap starts the day after this section ends. Example: slice 0 on day D,
                        // with a section ending D+4 and the next one starting D+8, gives indices 5
                        // through 7.
                        long gapStart = Microsoft.VisualBasic.DateAndTime.DateDiff(DateInterval.Day, m_DateSlices[0].Slicedate, Conversions.ToDate(NewLateBinding.LateGet(thisSection, null, "End", new object[0], null, null, null)), FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1) + 1L;
                        if (gapStart < 0L)
                            gapStart = 0L;
                        // The gap ends the day before the next section starts; negative offsets
                        // clamp to 0.
                        int gapEnd = Conversions.ToInteger(Microsoft.VisualBasic.DateAndTime.DateDiff(DateInterval.Day, m_DateSlices[0].Slicedate, Conversions.ToDate(NewLateBinding.LateGet(NewLateBinding.LateGet(NewLateBinding.LateGet(completed, null, "Item", new object[1]
                        {
                        unchecked(item + 1L)
                    }, null, null, null), null, "Start", new object[0], null, null, null), null, "AddDays", new object[1]
                        {
                        -1
                    }, null, null, null)), FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1));
                        if (gapEnd < 0)
                            gapEnd = 0;
                        // checked makes the long-to-int cast of the start throw rather than wrap.
                        checked
                        {
                            for (int i = (int)gapStart; i <= gapEnd; i++)
                                MGaps.Add(i, Conversions.ToString(true));
                        }
                    }
                    item = unchecked(item + 1L);
                }
                // After the loop item equals Count, so this fetches the last section. With one
                // section the loop is skipped and item is 1.
                object[] lastItemArgs = new object[]
                {
                item
                };
                bool[] lastItemCopyBack = new bool[1]
                {
                true
                };
                object lastSection = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(completed, null, "Item", lastItemArgs, null, null, lastItemCopyBack));
                if (lastItemCopyBack[0])
                    item = unchecked((long)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(lastItemArgs[0]), typeof(long)));
                // A trailing gap exists only when the day after the last section's end is before
                // the task's Resume date.
                if (Operators.ConditionalCompareObjectLess(Microsoft.VisualBasic.DateAndTime.DateAdd(DateInterval.Day, 1.0, Conversions.ToDate(NewLateBinding.LateGet(lastSection, null, "End", new object[0], null, null, null))), NewLateBinding.LateGet(ctask, null, "Resume", new object[0], null, null, null), false))
                {
                    long lastGapStart = Microsoft.VisualBasic.DateAndTime.DateDiff(DateInterval.Day, m_DateSlices[0].Slicedate, Conversions.ToDate(NewLateBinding.LateGet(lastSection, null, "End", new object[0], null, null, null)), FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1) + 1L;
                    if (lastGapStart < 0L)
                        lastGapStart = 0L;
                    // The trailing gap ends the day before StartOrResume.
                    int lastGapEnd = Conversions.ToInteger(Microsoft.VisualBasic.DateAndTime.DateDiff(DateInterval.Day, m_DateSlices[0].Slicedate, ctask.StartOrResume.AddDays(-1.0), FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1));
                    if (lastGapEnd < 0)
                        lastGapEnd = 0;
                    checked
                    {
                        for (int i = (int)lastGapStart; i <= lastGapEnd; i++)
                            MGaps.Add(i, Conversions.ToString(true));
                    }
                }
            }
        }

        /// <summary>
        /// Adds to each slice's PlannedUnitsASAP the task's overall percent-complete weight times a
        /// planned percent complete. That percent is what OrigTask reports for the ASAP baseline at
        /// the end of the slice's day. Milestones and elapsed-duration tasks are skipped. The loop
        /// runs to the range end, not the task end, so later slices keep receiving the value
        /// reported for their dates. Example: weight 0.25 and 40 percent add 0.1.
        /// </summary>
        private static void GETASAPBaselineDurationsbyWeight(long Tindx, TaskBase tbaseASAP, TaskBase OrigTask)
        {
            int bslnId = Conversions.ToInteger(mod_settings.bsln_ASAP_ID);
            if (tbaseASAP.ObjectType != ppObjectType.ppMilestone && tbaseASAP.Duration.type != ppRelativeTimeRtimeType.ppElapsed)
            {
                long startIndx = Microsoft.VisualBasic.DateAndTime.DateDiff(DateInterval.Day, m_DateSlices[0].Slicedate, tbaseASAP.Start, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1);
                if (startIndx < 0L)
                    startIndx = 0L;
                if (startIndx < m_CT.PlannedUnitsASAP_StartIndex)
                    m_CT.PlannedUnitsASAP_StartIndex = startIndx;
                if (startIndx < m_CT.dateSlice_StartIndex)
                    m_CT.dateSlice_StartIndex = startIndx;
                long endIndx = Microsoft.VisualBasic.DateAndTime.DateDiff(DateInterval.Day, m_DateSlices[0].Slicedate, tbaseASAP.End, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1);
                if (endIndx < 0L)
                    endIndx = 0L;
                if (endIndx > m_CT.dateSlice_EndIndex)
                    ExtendRangeEnd(endIndx);
                if (endIndx > m_CT.PlannedUnitsASAP_EndIndex)
                    m_CT.PlannedUnitsASAP_EndIndex = endIndx;
                long indx = startIndx;
                while (indx <= m_CT.dateSlice_EndIndex)
                {
                    ref var reference = ref m_DateSlices[(int)indx];
                    // The next slice's date marks the end of this day. The last slice has no next
                    // slice, so it uses its own date plus one day.
                    DateTime date = indx >= m_CT.dateSlice_EndIndex ? m_DateSlices[(int)m_CT.dateSlice_EndIndex].Slicedate.AddDays(1.0) : m_DateSlices[(int)(indx + 1L)].Slicedate;
                    float PCCM = (float)OrigTask.GetPlannedPercentCompleteM(bslnId, ref date, ppMopp.ppMoppOverall);
                    double plannedUnits = tbaseASAP.CalculatedOverallPercentCompleteWeight * (PCCM / 100f);
                    // Each slice's share is rounded to four decimals before it is added.
                    plannedUnits = Math.Round(plannedUnits, 4);
                    reference.PlannedUnitsASAP = reference.PlannedUnitsASAP + plannedUnits;
                    indx++;
                }
            }
        }

        /// <summary>
        /// Same steps as GETASAPBaselineDurationsbyWeight, but it reads the ALAP baseline id and
        /// writes PlannedUnitsALAP and the ALAP index range.
        /// </summary>
        private static void GETALAPBaselineDurationsbyWeight(long Tindx, TaskBase tbaseAlAP, TaskBase OrigTask)
        {
            int bslnId = Conversions.ToInteger(mod_settings.bsln_ALAP_ID);
            if (tbaseAlAP.ObjectType != ppObjectType.ppMilestone && tbaseAlAP.Duration.type != ppRelativeTimeRtimeType.ppElapsed)
            {
                long startIndx = Microsoft.VisualBasic.DateAndTime.DateDiff(DateInterval.Day, m_DateSlices[0].Slicedate, tbaseAlAP.Start, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1);
                if (startIndx < 0L)
                    startIndx = 0L;
                if (startIndx < m_CT.PlannedUnitsALAP_StartIndex)
                    m_CT.PlannedUnitsALAP_StartIndex = startIndx;
                if (startIndx < m_CT.dateSlice_StartIndex)
                    m_CT.dateSlice_StartIndex = startIndx;
                long endIndx = Microsoft.VisualBasic.DateAndTime.DateDiff(DateInterval.Day, m_DateSlices[0].Slicedate, tbaseAlAP.End, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1);
                if (endIndx < 0L)
                    endIndx = 0L;
                if (endIndx > m_CT.dateSlice_EndIndex)
                    ExtendRangeEnd(endIndx);
                if (endIndx > m_CT.PlannedUnitsALAP_EndIndex)
                    m_CT.PlannedUnitsALAP_EndIndex = endIndx;
                long indx = startIndx;
                while (indx <= m_CT.dateSlice_EndIndex)
                {
                    ref var reference = ref m_DateSlices[(int)indx];
                    DateTime date = indx >= m_CT.dateSlice_EndIndex ? m_DateSlices[(int)m_CT.dateSlice_EndIndex].Slicedate.AddDays(1.0) : m_DateSlices[(int)(indx + 1L)].Slicedate;
                    float PCCM = (float)OrigTask.GetPlannedPercentCompleteM(bslnId, ref date, ppMopp.ppMoppOverall);
                    double plannedUnits = tbaseAlAP.CalculatedOverallPercentCompleteWeight * (PCCM / 100f);
                    plannedUnits = Math.Round(plannedUnits, 4);
                    reference.PlannedUnitsALAP = reference.PlannedUnitsALAP + plannedUnits;
                    indx++;
                }
            }
        }

        /// <summary>
        /// Adds to PlannedUnitsASAP the planned working hours from the ASAP task's start through
        /// the end of each slice day, by the task's calendar, leaving out days listed in MGaps.
        /// Milestones and elapsed-duration tasks are skipped. Example with 8 hours a day and day 2
        /// a gap: days 0 to 3 get 8, 16, 16 and 24, since day 3's calendar total of 32 loses the 8
        /// gap hours.
        /// </summary>
        private static void GETASAPDurations(long Tindx, TaskBase tbaseASAP)
        {
            int bslnId = Conversions.ToInteger(mod_settings.bsln_ASAP_ID);
            if (tbaseASAP.ObjectType != ppObjectType.ppMilestone && tbaseASAP.Duration.type != ppRelativeTimeRtimeType.ppElapsed)
            {
                // BulidGapList must run first, because the loop below reads MGaps for this task.
                BulidGapList(tbaseASAP);
                long startIndx = Microsoft.VisualBasic.DateAndTime.DateDiff(DateInterval.Day, m_DateSlices[0].Slicedate, tbaseASAP.Start, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1);
                if (startIndx < 0L)
                    startIndx = 0L;
                if (startIndx < m_CT.PlannedUnitsASAP_StartIndex)
                    m_CT.PlannedUnitsASAP_StartIndex = startIndx;
                if (startIndx < m_CT.dateSlice_StartIndex)
                    m_CT.dateSlice_StartIndex = startIndx;
                long endIndx = Microsoft.VisualBasic.DateAndTime.DateDiff(DateInterval.Day, m_DateSlices[0].Slicedate, tbaseASAP.End, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1);
                if (endIndx < 0L)
                    endIndx = 0L;
                if (endIndx > m_CT.dateSlice_EndIndex)
                    ExtendRangeEnd(endIndx);
                if (endIndx > m_CT.PlannedUnitsASAP_EndIndex)
                    m_CT.PlannedUnitsASAP_EndIndex = endIndx;
                double plannedHours = 0.0;
                long indx = startIndx;
                double gapHours = 0.0;
                while (indx <= m_CT.dateSlice_EndIndex)
                {
                    ref var reference = ref m_DateSlices[(int)indx];
                    // Hours are recomputed only for slices up to the task end date.
                    if (DateTime.Compare(reference.Slicedate, tbaseASAP.End) <= 0)
                    {
                        // MGaps is keyed by slice index.
                        if (!MGaps.ContainsKey((int)indx))
                        {
                            var cldr = tbaseASAP.Calendar;
                            DateTime from = tbaseASAP.Start;
                            DateTime to = reference.Slicedate.AddDays(1);
                            // Calendar time runs from the task start, not from the slice start, so
                            // the value is a running total that still includes gap days.
                            plannedHours = cldr.RelativeTimeBetween(ref from, ref to).Hours;

                            // Hours of gap days seen so far are taken off. Gap days keep the
                            // previous value, and their slice hours build up in gapHours.
                            plannedHours -= gapHours;
                        }
                        else
                        {
                            // The gap day's own hours are kept so they can be taken off every
                            // later working day.
                            gapHours += reference.ThisDaysRelativeHrs;
                        }
                    }
                    // After the task's end date, plannedHours keeps its last value, so later slices carry
                    // the full total.
                    reference.PlannedUnitsASAP = reference.PlannedUnitsASAP + plannedHours;
                    indx++;
                }
            }
        }

        /// <summary>
        /// Adds to LiveUnits the task's live planned-actual hours, read at the end of each slice
        /// day and scaled by TR. Objects that are not ppTask are skipped, and tasks with elapsed
        /// durations are only logged. After the task's end date LiveValue keeps its last value, so
        /// later slices carry the final total.
        /// </summary>
        private static void GetLiveDurations(long Tindx, TaskBase tbase, TaskBase Rbase)
        {
            if (tbase.ObjectType != ppObjectType.ppTask)
                return;
            if (tbase.Duration.type == ppRelativeTimeRtimeType.ppElapsed)
            {
                LogWarning(tbase.Name + Langs.GT("ExcludedElapsed"));
            }
            else
            {
                long startIndx = Microsoft.VisualBasic.DateAndTime.DateDiff(DateInterval.Day, m_DateSlices[0].Slicedate, tbase.Start, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1);
                if (startIndx < 0L)
                    startIndx = 0L;
                if (startIndx < m_CT.LiveUnits_StartIndex)
                    m_CT.LiveUnits_StartIndex = startIndx;
                if (startIndx < m_CT.dateSlice_StartIndex)
                    m_CT.dateSlice_StartIndex = startIndx;
                long endIndx = Microsoft.VisualBasic.DateAndTime.DateDiff(DateInterval.Day, m_DateSlices[0].Slicedate, tbase.End, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1);
                if (endIndx < 0L)
                    endIndx = 0L;
                if (endIndx > m_CT.dateSlice_EndIndex)
                    ExtendRangeEnd(endIndx);
                if (endIndx > m_CT.LiveUnits_EndIndx)
                    m_CT.LiveUnits_EndIndx = endIndx;
                // Read after ExtendRangeEnd so the loop covers the widened range.
                long dateSlice_EndIndex = m_CT.dateSlice_EndIndex;
                double TR;
                // TR scales the task's hours to the report task's hours, with no scaling in
                // Truthmode. Example: a report task of 80 hours and a task of 40 hours give TR 2.
                if (mod_settings.Truthmode) { TR = 1; } else
                {
                    double TBTtd = tbase.TotalDuration.Hours;
                    // A zero total duration is treated as 1 hour, so the division is never by zero
                    // and TR becomes the report task's hours.
                    if (TBTtd == 0) { TBTtd = 1; }
                    TR = Rbase.TotalDuration.Hours / TBTtd;
                }
                double LiveValue = 0.0;
                long indx = startIndx;
                while (indx <= dateSlice_EndIndex)
                {
                    ref var reference = ref m_DateSlices[(int)indx];
                    if (DateTime.Compare(reference.Slicedate, tbase.End) <= 0)
                    {
                        // Read at the start of the next day so the whole slice day is included.
                        LiveValue = tbase.GetPlannedActualDuration(reference.Slicedate.AddDays(1.0)).Hours;
                        LiveValue *= TR;
                    }
                    reference.LiveUnits = reference.LiveUnits + LiveValue;
                    indx++;
                }
            }
        }


    }
}
