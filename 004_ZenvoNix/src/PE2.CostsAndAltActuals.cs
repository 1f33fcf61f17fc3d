/*
 * Fills the per-day slices in m_DateSlices with live cost (LiveUnits), earned effort (EarnedUnits)
 * and actual effort or cost (acwp). As data lands outside the current range, it widens the start
 * and end indexes kept in m_CT. GetCostLive spreads each approved allocation's cost over the
 * slices and, unless Truthmode is on, scales it to the matching baseline allocation's cost.
 * GetActualEffort reads progress records of permanent allocations and adds earned and actual hours
 * from each record's report date to the end of the range, so those slices hold running totals.
 * GetAltActuals adds costs from date-named UDFs into single slices, and RollupAltACWPVAlues then
 * turns them into running totals using the ACWP_EndIndex that GetAltActuals sets. Baseline lookups
 * match allocations by id; when there is no match, they log a warning and fall back to the live
 * allocation.
 */
using System;
using System.Collections;
using static Microsoft.VisualBasic.CompilerServices.NewLateBinding;
using static Microsoft.VisualBasic.CompilerServices.Operators;
using static Microsoft.VisualBasic.CompilerServices.Conversions;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Strings = Microsoft.VisualBasic.Strings;
using Teamplan;
using System.Windows.Forms;

namespace ZenvoNix
{
    sealed partial class PE2
    {
        /// <summary>
        /// Walks each allocation of tbase that isApprovedCostorResCost accepts and adds its cost to
        /// LiveUnits. Start and End become day offsets from the first slice. The inner loop then
        /// runs from the start offset to the end of the whole slice range, not just to the
        /// allocation's End. Slices after End reuse the last computed RatetoDate, so an
        /// allocation's total stays level through to the range end.
        /// </summary>
        private static void GetCostLive(ref Teamplan.TaskBase tbase, ref Teamplan.TaskBase Refbase)
        {
            double RatetoDate;
            long crs = 0;
            long cre = 0;
            object alloc;
            bool PointSpend = false;
            DateTime StartDate = m_DateSlices[0].Slicedate;
            double CostMoveRatio;
            foreach (object currentAlloc in tbase.Allocations)
            {
                alloc = currentAlloc;
                if (isApprovedCostorResCost(ref alloc))
                {
                    WarnOnMixedResourceCosts(ref alloc);

                    // Day offset of the allocation start from the first slice. A Start three days
                    // after it gives 3, and one day before it gives -1, which the next line clamps
                    // to 0.
                    crs = Microsoft.VisualBasic.CompilerServices.Conversions.ToLong(DateAndTime.DateDiff(DateInterval.Day, StartDate, Microsoft.VisualBasic.CompilerServices.Conversions.ToDate(LateGet(alloc, null, "Start", new object[0], null, null, null)), Microsoft.VisualBasic.FirstDayOfWeek.Sunday, Microsoft.VisualBasic.FirstWeekOfYear.Jan1));
                    if (crs < 0L)
                        crs = 0L;
                    // These start indexes only ever move down, so after every allocation they hold
                    // the earliest start seen.
                    if (crs < m_CT.LiveUnits_StartIndex)
                        m_CT.LiveUnits_StartIndex = crs;
                    if (crs < m_CT.dateSlice_StartIndex)
                        m_CT.dateSlice_StartIndex = crs;
                    cre = Microsoft.VisualBasic.CompilerServices.Conversions.ToLong(DateAndTime.DateDiff(DateInterval.Day, StartDate, Microsoft.VisualBasic.CompilerServices.Conversions.ToDate(LateGet(alloc, null, "End", new object[0], null, null, null)), Microsoft.VisualBasic.FirstDayOfWeek.Sunday, Microsoft.VisualBasic.FirstWeekOfYear.Jan1));
                    if (cre < 0L)
                        cre = 0L;
                    // An end offset past the current range goes to ExtendRangeEnd, and
                    // LiveUnits_EndIndx only moves up.
                    if (cre > m_CT.dateSlice_EndIndex)
                        ExtendRangeEnd(cre);
                    if (cre > m_CT.LiveUnits_EndIndx)
                        m_CT.LiveUnits_EndIndx = cre;

                    // From here cre is the range end, so the loop below covers every slice through
                    // dateSlice_EndIndex.
                    cre = m_CT.dateSlice_EndIndex;
                    // Truthmode keeps the live cost as it is. Otherwise the ratio is baseline cost
                    // divided by live amount: a baseline of 500 against a live amount of 1000
                    // gives 0.5, halving every slice value for this allocation.
                    if (mod_settings.Truthmode)
                        CostMoveRatio = 1d;
                    else
                    {
                        // get cost on baseline alloc 
                        double BaslineCost = getBaselineAllocCost(Refbase, alloc);

                        // Cost allocations keep their amount under Value, and resource allocations
                        // under Cost. A zero live amount skips the allocation entirely, so the
                        // division below never sees zero.
                        if (Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(LateGet(alloc, null, "objecttype", new object[0], null, null, null), Teamplan.ppObjectType.ppCostAllocation, false)))
                        {
                            if (Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(LateGet(LateGet(alloc, null, "Value", new object[0], null, null, null), null, "Amount", new object[0], null, null, null), 0, false)))
                                continue;
                            CostMoveRatio = Microsoft.VisualBasic.CompilerServices.Conversions.ToDouble(Operators.DivideObject(BaslineCost, LateGet(LateGet(alloc, null, "Value", new object[0], null, null, null), null, "amount", new object[0], null, null, null)));
                        }
                        else
                        {
                            if (Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(LateGet(LateGet(alloc, null, "Cost", new object[0], null, null, null), null, "Amount", new object[0], null, null, null), 0, false)))
                                continue;
                            CostMoveRatio = Microsoft.VisualBasic.CompilerServices.Conversions.ToDouble(Operators.DivideObject(BaslineCost, LateGet(LateGet(alloc, null, "Cost", new object[0], null, null, null), null, "Amount", new object[0], null, null, null)));
                        }
                    }
                    RatetoDate = 0d;
                    // PointSpend is only read from cost allocations; resource allocations always
                    // treat it as false.
                    if (Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(LateGet(alloc, null, "Objecttype", new object[0], null, null, null), Teamplan.ppObjectType.ppCostAllocation, false)))
                        PointSpend = Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(LateGet(alloc, null, "PointSpend", new object[0], null, null, null));
                    else
                        PointSpend = false;

                    for (long recordindex = crs, loopTo = cre; recordindex <= loopTo; recordindex = checked(recordindex + 1L))
                    {
                        ref DateSlice dateslice = ref m_DateSlices[(int)recordindex];
                        // Only slices dated on or before the allocation End get a fresh amount.
                        // Later slices add whatever RatetoDate held last.
                        if (Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(Operators.ConditionalCompareObjectLessEqual(dateslice.Slicedate, LateGet(alloc, null, "End", new object[0], null, null, null), false)))
                        {
                            // Milestones and point-spend cost allocations add their whole
                            // GivenValue amount to every slice from their start. Other allocations
                            // ask GetBudgetCostOfWorkScheduled for the window ending the day after
                            // the slice.
                            if (tbase.ObjectType == Teamplan.ppObjectType.ppMilestone | PointSpend)
                                RatetoDate = Microsoft.VisualBasic.CompilerServices.Conversions.ToDouble(LateGet(LateGet(alloc, null, "GivenValue", new object[0], null, null, null), null, "Amount", new object[0], null, null, null));
                            else
                                RatetoDate = Microsoft.VisualBasic.CompilerServices.Conversions.ToDouble(LateGet(LateGet(alloc, null, "GetBudgetCostOfWorkScheduled", new object[] { -1, dateslice.Slicedate.AddDays(1d) }, null, null, null), null, "amount", new object[0], null, null, null));

                            RatetoDate *= CostMoveRatio;
                        }
                        // Adds rather than assigns, so several allocations and tasks accumulate in
                        // the same slice.
                        dateslice.LiveUnits = dateslice.LiveUnits + RatetoDate;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the cost of the baseline allocation whose id matches liveAlloc. Cost allocations
        /// read Value.amount, permanent scheduled and demand allocations read Cost.Amount, and any
        /// other type gives 0. With no match, it logs a warning naming the resource and the
        /// baseline task path, then returns the live allocation's own amount. In that case
        /// GetCostLive's ratio comes out as 1.
        /// </summary>
        private static double getBaselineAllocCost(Teamplan.TaskBase baselineParent, object liveAlloc)
        {
            double ret;
            foreach (object currentBaselineAlloc in baselineParent.Allocations)
            {
                object baseAlloc = currentBaselineAlloc;
                if (Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(LateGet(baseAlloc, null, "id", new object[0], null, null, null), LateGet(liveAlloc, null, "id", new object[0], null, null, null), false)))
                {
                    object objtype = LateGet(baseAlloc, null, "objecttype", new object[0], null, null, null);
                    if (Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(objtype, Teamplan.ppObjectType.ppCostAllocation, false)))
                        ret = Microsoft.VisualBasic.CompilerServices.Conversions.ToDouble(LateGet(LateGet(baseAlloc, null, "Value", new object[0], null, null, null), null, "amount", new object[0], null, null, null));
                    else if (Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(Conversions.ToBoolean(Operators.CompareObjectEqual(objtype, Teamplan.ppObjectType.ppPermanentScheduledAllocation, false)) || Conversions.ToBoolean(Operators.CompareObjectEqual(objtype, Teamplan.ppObjectType.ppPermanentDemandAllocation, false))))
                        ret = Microsoft.VisualBasic.CompilerServices.Conversions.ToDouble(LateGet(LateGet(baseAlloc, null, "Cost", new object[0], null, null, null), null, "Amount", new object[0], null, null, null));
                    else
                        ret = 0d;
                    return ret;
                }
            }

            {
                object alloctype = LateGet(liveAlloc, null, "objecttype", new object[0], null, null, null);
                if (Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(alloctype, Teamplan.ppObjectType.ppCostAllocation, false)))
                {
                    LogBaselineWarning(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Operators.ConcatenateObject(Operators.ConcatenateObject(Operators.ConcatenateObject(Operators.ConcatenateObject(Operators.ConcatenateObject(Langs.GT("MissingCostAllocation"), LateGet(LateGet(liveAlloc, null, "AllocationOf", new object[0], null, null, null), null, "name", new object[0], null, null, null)), Langs.GT("InBaseLineMessagePart")), baselineParent.Pathname), @"\"), baselineParent.BarAndTaskName)));
                    ret = Microsoft.VisualBasic.CompilerServices.Conversions.ToDouble(LateGet(LateGet(liveAlloc, null, "Value", new object[0], null, null, null), null, "amount", new object[0], null, null, null));
                }
                else if (Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(Conversions.ToBoolean(Operators.CompareObjectEqual(alloctype, Teamplan.ppObjectType.ppPermanentScheduledAllocation, false)) || Conversions.ToBoolean(Operators.CompareObjectEqual(alloctype, Teamplan.ppObjectType.ppPermanentDemandAllocation, false))))
                {
                    LogBaselineWarning(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Operators.ConcatenateObject(Operators.ConcatenateObject(Operators.ConcatenateObject(Operators.ConcatenateObject(Operators.ConcatenateObject(Langs.GT("MissingCostAllocation"), LateGet(LateGet(liveAlloc, null, "AllocationOf", new object[0], null, null, null), null, "PermResplayername", new object[0], null, null, null)), Langs.GT("InBaseLineMessagePart")), baselineParent.Pathname), @"\"), baselineParent.BarAndTaskName)));
                    ret = Microsoft.VisualBasic.CompilerServices.Conversions.ToDouble(LateGet(LateGet(liveAlloc, null, "Cost", new object[0], null, null, null), null, "Amount", new object[0], null, null, null));
                }
                else
                    ret = 0d;
            }
            return ret;
        }

        /// <summary>
        /// Same id match as getBaselineAllocCost, but returns the raw Effort of the baseline
        /// allocation with no division by 3600. With no match, it logs a warning and returns the
        /// live allocation's Effort.
        /// </summary>
        private static double getBaselineAllocEffort(Teamplan.TaskBase baselineParent, object liveAlloc)
        {
            double ret;
            foreach (object currentBaselineAlloc in baselineParent.Allocations)
            {
                object baseAlloc = currentBaselineAlloc;
                if (Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(LateGet(baseAlloc, null, "id", new object[0], null, null, null), LateGet(liveAlloc, null, "id", new object[0], null, null, null), false)))
                {
                    ret = Microsoft.VisualBasic.CompilerServices.Conversions.ToDouble(LateGet(baseAlloc, null, "Effort", new object[0], null, null, null));
                    return ret;
                }
            }

            {
                LogBaselineWarning(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Operators.ConcatenateObject(Operators.ConcatenateObject(Operators.ConcatenateObject(Operators.ConcatenateObject(Operators.ConcatenateObject(Langs.GT("MissingPermanentAllocation"), LateGet(LateGet(liveAlloc, null, "AllocationOf", new object[0], null, null, null), null, "PermResPlayerName", new object[0], null, null, null)), Langs.GT("InBaseLineMessagePart")), baselineParent.Pathname), @"\"), baselineParent.BarAndTaskName)));
                ret = Microsoft.VisualBasic.CompilerServices.Conversions.ToDouble(LateGet(liveAlloc, null, "Effort", new object[0], null, null, null));
            }
            return ret;
        }

        /// <summary>
        /// Handles only permanent demand and scheduled allocations whose resource id passes
        /// isFilteredResource. An allocation whose baseline effort is zero is skipped. For each
        /// progress record of each completed section, it computes an earned amount and an actual
        /// amount and adds both to every slice from the record's report date to the range end.
        /// </summary>
        private static void GetActualEffort(Teamplan.TaskBase tbase, Teamplan.TaskBase ReportBase)
        {

            object alloc;
            AllocationCompletedSection acomp;
            int ri;
            ProgressPeriod pp;
            long dictrs;
            long dictre;
            double ActualwithOPC;
            double BaselineEffort;
            double a;
            foreach (object tempLoopVar_alloc in tbase.Allocations)
            {
                alloc = tempLoopVar_alloc;
                if (Conversions.ToBoolean(Operators.OrObject(Operators.CompareObjectEqual(LateGet(alloc, null, "objecttype", new object[0], null, null, null), Teamplan.ppObjectType.ppPermanentDemandAllocation, false), Operators.CompareObjectEqual(LateGet(alloc, null, "objecttype", new object[0], null, null, null), Teamplan.ppObjectType.ppPermanentScheduledAllocation, false))) && isFilteredResource(Conversions.ToLong(LateGet(LateGet(alloc, null, "AllocationOf", new object[0], null, null, null), null, "id", new object[0], null, null, null))))
                {
                    BaselineEffort = getBaselineEffort(ReportBase, alloc);
                    if (BaselineEffort == 0d)
                        continue;

                    foreach (AllocationCompletedSection tempLoopVar_acomp in (IEnumerable)LateGet(alloc, null, "CompletedSections", new object[0], null, null, null))
                    {
                        acomp = tempLoopVar_acomp;
                        // note num records index is zero based!
                        
                        var loopTo = checked(acomp.NumProgressRecords() - 1);
                        for (ri = 0; ri <= loopTo; ri = checked(ri + 1))
                        {
                            // The section's ActualEffort, divided by 3600 as in getBaselineEffort,
                            // is counted only on the last progress record. Earlier records
                            // contribute 0, so each section's actual is added once.
                            a = ri == loopTo ? acomp.ActualEffort / 3600d : 0d;
                            
                            // Outside Truthmode, earned effort is baseline effort times the task
                            // percent for this record. For example, 40 baseline hours at 25
                            // percent gives 10.
                            if(mod_settings.Truthmode)
                                ActualwithOPC = a;
                            else
                                ActualwithOPC = BaselineEffort * (getTaskOPC((Teamplan.TaskBase)LateGet(alloc, null, "AllocatedTo", new object[0], null, null, null), acomp, ri) / 100d);

                            pp = (ProgressPeriod)acomp.GetProgressPeriod(ri);

                            // Report date as a day offset from the first slice, clamped at 0. It
                            // widens the Earned indexes and, if past the range, the slice range
                            // too.
                            dictrs = checked((long)DateAndTime.DateDiff(DateInterval.Day, m_DateSlices[0].Slicedate, Da(pp.ReportDate), FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1));
                            if (dictrs < 0L) dictrs = 0L;
                            if (dictrs < m_CT.Earned_StartIndex)
                                m_CT.Earned_StartIndex = dictrs;

                            if (dictrs > m_CT.Earned_EndIndex)
                                m_CT.Earned_EndIndex = dictrs;

                            if (dictrs > m_CT.dateSlice_EndIndex)
                                ExtendRangeEnd(dictrs);
                            
                            // Adding to every slice from dictrs onward makes EarnedUnits and acwp
                            // cumulative over time.
                            for (dictre = dictrs; dictre <= m_CT.dateSlice_EndIndex; dictre = checked(dictre + 1L))
                            {
                                checked
                                {
                                    m_DateSlices[(int)dictre].EarnedUnits = m_DateSlices[(int)dictre].EarnedUnits + ActualwithOPC;
                                }

                                checked
                                {
                                    // add all actuals here with out discounting for task opc
                                    
                                        m_DateSlices[(int)dictre].acwp = m_DateSlices[(int)dictre].acwp + a;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Baseline effort of the allocation with the same id, divided by 3600. With no match, it
        /// logs MissingAlloconBaseline with the baseline path and uses the live allocation's effort
        /// on the same scale.
        /// </summary>
        private static double getBaselineEffort(Teamplan.TaskBase ReportBase, object Livealloc)
        {
            double ret;
            foreach (object currentAlloc in ReportBase.Allocations)
            {
                object alloc = currentAlloc;
                if (Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(LateGet(alloc, null, "id", new object[0], null, null, null), LateGet(Livealloc, null, "id", new object[0], null, null, null), false)))
                {
                    ret = Microsoft.VisualBasic.CompilerServices.Conversions.ToDouble(Operators.DivideObject(LateGet(alloc, null, "Effort", new object[0], null, null, null), 3600));
                    return ret;
                }
            }

            LogBaselineWarning(Langs.GT("MissingAlloconBaseline") + ReportBase.Pathname + @"\" + ReportBase.BarAndTaskName);
            ret = Microsoft.VisualBasic.CompilerServices.Conversions.ToDouble(Operators.DivideObject(LateGet(Livealloc, null, "Effort", new object[0], null, null, null), 3600));
            return ret;
        }

        /// <summary>
        /// Percent complete to apply for one allocation progress record. Milestones return the
        /// task's OverallPercentComplete. Otherwise it finds the task completed section holding a
        /// progress record with the same id. If none matches, the result is 0.
        /// </summary>
        private static double getTaskOPC(TaskBase Rbase, AllocationCompletedSection acomp, int recordindex)
        {
            DateTime lastrecord = default;
            double ret = 0;
            long recordID = Conversions.ToLong(LateGet(acomp.GetProgressPeriod(recordindex), null, "id", new object[0], null, null, null));

            if (Rbase.ObjectType == Teamplan.ppObjectType.ppMilestone)
            {
                ret = Rbase.OverallPercentComplete;
            }
            else
            {
                foreach (TaskCompletedSection tracomp in (IEnumerable)LateGet(Rbase, null, "CompletedSections", new object[0], null, null, null))
                {
                    int ix;
                    var loopTo = checked(tracomp.NumProgressRecords() - 1);
                    for (ix = 0; ix <= loopTo; ix = checked(ix + 1))
                    {
                        if (Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(LateGet(tracomp.GetProgressPeriod(ix), null, "id", new object[0], null, null, null), recordID, false)))
                        {
                            // For a section with several records, the loop stops with lastrecord
                            // set to the previous record's date (the section Start when ix is 0)
                            // and LastDate set to record ix's date. The section percent is then
                            // scaled by the share of the section duration between them. For
                            // example, 80 percent with 10 of 40 hours gives 20.
                            if (tracomp.NumProgressRecords() > 1)
                            {
                                DateTime LastDate = tracomp.Start;

                                for (int nz = 0; nz <= ix; nz = checked(nz + 1))
                                {
                                    lastrecord = LastDate;
                                    LastDate = tracomp.GetProgressDate(nz);
                                }

                                ret = tracomp.OverallPercentComplete * (Rbase.Calendar.RelativeTimeBetween(ref lastrecord, ref LastDate).Hours / tracomp.Duration.Hours);
                            }
                            else
                                ret = tracomp.OverallPercentComplete;
                            return ret;
                        }
                    }
                }
            }
            return ret;
        }
       /// <summary>
       /// Returns the baseline allocation with the same id, or existingalloc itself when none
       /// matches.
       /// </summary>
       private static object GetBaselineAllocation(Teamplan.TaskBase bslnTbase, ref object existingalloc)
        {
            foreach (object bslalloc in bslnTbase.Allocations)
            {
                if (Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(LateGet(bslalloc, null, "id", new object[0], null, null, null), LateGet(existingalloc, null, "id", new object[0], null, null, null), false)))
                    return bslalloc;
            }

            return existingalloc;
        }

        /// <summary>
        /// Builds "actCost_" followed by the report date formatted with the mask.
        /// GetIndxfromUDFname and GetDatefromUDFname read a name back from its last 8 characters,
        /// with underscores turned into slashes. The round trip therefore works when the mask
        /// yields an 8-character date separated by underscores.
        /// </summary>
        public static string BuildUDFName(ProgressPeriod pp, string RegionalDateMask) {
    
            return "actCost_" + Strings.Format(pp.ReportDate, RegionalDateMask);

        }
        /// <summary>
        /// Does nothing unless alternate actuals are on and the report is by cost center. The start
        /// index is the first slice with a positive acwp, falling back to Earned_StartIndex when
        /// none is found. From there up to ACWP_EndIndex each slice becomes a running total:
        /// per-day values 5, 0, 3 become 5, 5, 8. It returns true on every path.
        /// </summary>
        private static bool RollupAltACWPVAlues()
        {
            if (mod_settings.UseAlterenateActuals == false | mod_settings.SelectedReport != mod_settings.ReportType.ByCostCenter)
                return true;

            m_CT.ACWP_StartIndex = -1L;
           
            for ( int i = 0; i <= Information.UBound(m_DateSlices, 1); i = checked(i + 1))
            {
                if (m_CT.ACWP_StartIndex < 0L & m_DateSlices[i].acwp  > 0.0d)
                {
                    m_CT.ACWP_StartIndex = i;
                    break;
                }
            }

            if(m_CT.ACWP_StartIndex == -1)
                m_CT.ACWP_StartIndex = m_CT.Earned_StartIndex;

            
            double offsetacwp = 0;
            Da(m_Proj.CurrentUser().CurrentProgressPeriod.ReportDate);

            // A negative start index, possible through the Earned_StartIndex fallback, skips the
            // roll-up and leaves the slices as they are.
            if (m_CT.ACWP_StartIndex >= 0L)
            {
                {
                    int i_loopTo = checked((int)m_CT.ACWP_EndIndex);
                    for (int i = checked((int)m_CT.ACWP_StartIndex); i <= i_loopTo; i = checked(i + 1))
                    {
                        m_DateSlices[i].acwp = m_DateSlices[i].acwp + offsetacwp;
                        offsetacwp = m_DateSlices[i].acwp;
                    }
                }
            }
        
            return true;
        }

        /// <summary>
        /// m_validCostudfs is read from index 1 through Count. Each UDF with a positive value on
        /// the expanded task adds that cost to the single slice its name's date maps to. The
        /// roll-up into running totals happens later, in RollupAltACWPVAlues. The method returns
        /// false on every path.
        /// </summary>
        private static bool GetAltActuals(ref Teamplan.ExpandedTask Exp)
        {

            int m_loopTo = m_validCostudfs.Count;
            for (int m = 1; m <= m_loopTo; m = checked(m + 1))
            {
                
                string mUdfname = Conversions.ToString(m_validCostudfs[m]);
                double mCost = Conversions.ToDouble(Exp.GetUDF(mUdfname));
                int IX;
                if (mCost > 0.0d)
                {
                    IX = GetIndxfromUDFname(mUdfname);
                    m_DateSlices[IX].acwp = m_DateSlices[IX].acwp + mCost; //  adds mirilio logged actuals to slices
                    // ACWP_EndIndex takes each positive UDF's index in turn, ending at the last
                    // one in list order. The slice range end is widened directly, without calling
                    // ExtendRangeEnd.
                    m_CT.ACWP_EndIndex = IX; // min and max index for the view and chart
                    if (m_CT.dateSlice_EndIndex < m_CT.ACWP_EndIndex)
                        m_CT.dateSlice_EndIndex = m_CT.ACWP_EndIndex;
                    if (m_CT.ACWP_StartIndex > IX) m_CT.ACWP_StartIndex = IX;
                    
                    // Warns when a UDF date lies more than two days after m_RepDate. Once
                    // OutofSyncAltActualsWarned is set, later UDFs no longer warn.
                    if(OutofSyncAltActualsWarned == false && DateTime.Compare(GetDatefromUDFname(mUdfname),m_RepDate.AddDays(2)) > 0)
                    {
                        LogWarning(Langs.GT("OutofSyncAltActuals")); // warn once
                        OutofSyncAltActualsWarned = true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Parses the date from the last 8 characters of the name, with underscores turned into
        /// slashes. It returns that date's day offset from the first slice, without clamping.
        /// </summary>
        private static int GetIndxfromUDFname(string udfname)
        {
            DateTime dt = Conversions.ToDate(Strings.Replace(Strings.Right(udfname, 8), "_", "/", 1, -1, CompareMethod.Binary));
            return checked((int)DateAndTime.DateDiff(DateInterval.Day, m_DateSlices[0].Slicedate, Da(dt), FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1));
        }

        /// <summary>
        /// Same parsing as GetIndxfromUDFname, returning the date itself for the out-of-sync check.
        /// </summary>
        private static DateTime GetDatefromUDFname(string udfname)
        {
            return Conversions.ToDate(Strings.Replace(Strings.Right(udfname, 8), "_", "/", 1, -1, CompareMethod.Binary));
        }

    }
}
