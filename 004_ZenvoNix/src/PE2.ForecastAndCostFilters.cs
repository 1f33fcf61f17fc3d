/*
 * Builds forecast curves and planned-cost curves over the shared daily slice array m_DateSlices,
 * keeping the start and end index of each curve in m_CT. The two forecast functions read the
 * EarnedUnits, LiveUnits, acwp and ThisDaysRelativeHrs values already held in the slices and
 * extend the earned and actual-cost curves past their last reported slice. GetASAPCost and
 * GetALAPCost walk a task's allocations and add each one's cumulative planned cost into
 * PlannedUnitsASAP or PlannedUnitsALAP. They use isApprovedCostorResCost to decide which
 * allocations count, and they widen the slice range in m_CT, through ExtendRangeEnd where needed.
 * Progress and status go to the wizard form in mod_settings.
 */
#pragma warning disable CS0436
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Teamplan;

namespace ZenvoNix
{
    internal sealed partial class PE2
    {
        /// <summary>
        /// Returns true on both paths. The earned forecast either stays flat once earned work has
        /// reached the planned ASAP total, or follows the rescheduled (live) curve from the earned
        /// end up to the live end.
        /// </summary>
        static bool CalculateForecast_OnRescheduledData()
        {
            bool functionReturnValue = default;

            // rescheduled data & actuals run right into endago so we never catch up

            if (mod_settings.ReportingBaseline != mod_settings.ReportAgainst.neither && m_DateSlices[(int)m_CT.Earned_EndIndex].EarnedUnits >= m_DateSlices[(int)m_CT.PlannedUnitsASAP_EndIndex].PlannedUnitsASAP)
            {
                // Complete case: earned units at Earned_EndIndex already meet the final ASAP
                // planned units, so the forecast holds that earned value flat to the end of the
                // slice range. For example, earned 500 at index 40 and a range end of 60 give 500
                // in slices 40 through 60.
                m_CT.EarnedForecast_endindex = m_CT.dateSlice_EndIndex;
                m_CT.EarnedForecast_StartIndex = m_CT.Earned_EndIndex;
                checked
                {
                    // The indices are cast to short inside a checked block, so any index above
                    // 32767 throws OverflowException instead of wrapping.
                    for (short i = (short)m_CT.EarnedForecast_StartIndex; i <= (short)m_CT.EarnedForecast_endindex; i++)
                        m_DateSlices[i].EarnedForecastUnits = m_DateSlices[(int)m_CT.Earned_EndIndex].EarnedUnits;
                }
                functionReturnValue = true;
            }
            else
            {
                // The progress job is sized to the number of slices the copy loop below visits.
                mod_settings.c_frm_Wizard.UI30Job(checked(m_CT.LiveUnits_EndIndx - m_CT.Earned_EndIndex));
                mod_settings.c_frm_Wizard.WriteStatusText(Langs.GT("CalculatingForecastValues"));


                /// Earned Value Forecast


                // 1. If LiveUnits_StartIndex is point BEFORE earned End Index then set to earned End Index
                // 2. If earnedEndIndex < LiveUnits_StartIndex then set EarnedForecast_StartIndex = the later of the two


                checked
                {
                    if (m_CT.Earned_EndIndex != m_CT.LiveUnits_EndIndx)
                    {
                        // Copies the live curve into the earned forecast, starting at the original
                        // Earned_EndIndex. This runs before Earned_EndIndex may be moved forward
                        // below.
                        for (long x = m_CT.Earned_EndIndex, loopTo = m_CT.LiveUnits_EndIndx; x <= loopTo; x++)
                        {
                            checked
                            {
                                m_DateSlices[(int)x].EarnedForecastUnits = m_DateSlices[(int)x].LiveUnits;
                            }

                            mod_settings.c_frm_Wizard.IncUIProgressjob();
                        } // x
                    }// If m_CT.Earned_EndIndex <> m_CT.LiveUnits_EndIndx Then

                    // there is a problem here when the actuals lag the live data date
                    if (m_CT.Earned_EndIndex < m_CT.LiveUnits_StartIndex)
                    {
                        // When actuals stop before the rescheduled data begins, the earned end is
                        // moved up to the live start so the forecast does not begin in the gap.
                        m_CT.Earned_EndIndex = m_CT.LiveUnits_StartIndex;
                    } // need to catch up


                    // The forecast start becomes the later of the live start and the (possibly
                    // moved) earned end.
                    m_CT.EarnedForecast_StartIndex = m_CT.LiveUnits_StartIndex;
                    if (m_CT.EarnedForecast_StartIndex < m_CT.Earned_EndIndex)
                    {
                        m_CT.EarnedForecast_StartIndex = m_CT.Earned_EndIndex;
                    }

                    m_CT.EarnedForecast_endindex = m_CT.LiveUnits_EndIndx;


                    // The ACWP forecast end is tied to the live end here, and
                    // AdjustACWPForecastForAltCostMethod may later overwrite it.
                    m_CT.ACWPForecast_EndIndex = m_CT.LiveUnits_EndIndx;

                    functionReturnValue = true;
                } // checked
            } // -if rescheduled data and this has run past endago

            return functionReturnValue;
        }

        //However we also have to deal with when the rescheduled data date is before actuals end

        // ACWP (actuals)'s alternative cost method means you can get up to twice period actuals correspond to
        // as a result, where this has run past the endago we need to try to catchup by calcing a forecast
        static bool AdjustACWPForecastForAltCostMethod()
        {
            // Only runs when alternate actuals are enabled. It finds where the actual-cost level
            // at the reporting date sits on the live curve and holds actuals flat up to the
            // forecast start. It then re-lays the live curve from that point onto working days
            // from the forecast start onward, and finally holds the last value to the end of the
            // range.
            bool functionReturnValue = default;

            checked
            {
                if (!mod_settings.UseAlterenateActuals)
                {
                    return true;
                }

                // rescheduled data & actuals run right into endago so we never catch up

                // but start the forecast


                int startat;
                double pscacwp;
                // The report date of the current user's progress period marks the end-ago point
                // the forecast must catch up from.
                DateTime EndAgoDate = Da(m_Proj.CurrentUser().CurrentProgressPeriod.ReportDate);
                long i, z;

                // The day offset from the first slice is used directly as a slice index, since
                // there is one slice per day.
                long EndAgoDatesIndex = DateAndTime.DateDiff(DateInterval.Day, m_DateSlices[0].Slicedate, EndAgoDate, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1);

                if (EndAgoDatesIndex < 0L)
                    EndAgoDatesIndex = 0L;
                // The end-ago index is never allowed to fall before the last actuals slice, so it
                // is clamped to at least ACWP_EndIndex.
                if (m_CT.ACWP_EndIndex > EndAgoDatesIndex)
                    EndAgoDatesIndex = m_CT.ACWP_EndIndex;

                // Grows the range with a week of extra slices beyond the end-ago index, and then
                // makes sure dateSlice_EndIndex covers it.
                if (EndAgoDatesIndex > m_CT.dateSlice_EndIndex) ExtendRangeEnd(EndAgoDatesIndex + (long)7);
                if (m_CT.dateSlice_EndIndex < EndAgoDatesIndex)
                    m_CT.dateSlice_EndIndex = EndAgoDatesIndex;

                // The actual cost at the end-ago slice is the level to find on the live curve.
                pscacwp = m_DateSlices[(int)EndAgoDatesIndex].acwp;

                // Scans from slice 0 for the first live value at or above that cost. If none
                // qualifies, startat ends one past LiveUnits_EndIndx. Without actuals, the live
                // curve is used from its own start.
                if (m_CT.ACWP_EndIndex > 0L & pscacwp > 0d)  // below is to find the next value
                {
                    var loopTo = (long)m_CT.LiveUnits_EndIndx;
                    for (startat = 0; startat <= loopTo; startat++)
                    {
                        if (m_DateSlices[startat].LiveUnits >= pscacwp)
                            break;
                    }
                }
                else startat = (int)m_CT.LiveUnits_StartIndex;

                // The forecast start is only pulled back when it lies after the end-ago point. It
                // goes to startat if the live curve begins later still, and otherwise to the
                // end-ago index.
                if (m_CT.ACWPForecast_StartIndex > EndAgoDatesIndex)
                {
                    if (m_CT.LiveUnits_StartIndex > EndAgoDatesIndex)
                    {
                        m_CT.ACWPForecast_StartIndex = startat;
                    }
                    else
                    {
                        m_CT.ACWPForecast_StartIndex = EndAgoDatesIndex;
                    }
                }


                // z is where the live curve's span ends once it is shifted to begin at the
                // forecast start. For example, live 10..30 with a forecast start of 25 gives 45,
                // so the range is grown to reach it.
                z = m_CT.LiveUnits_EndIndx - m_CT.LiveUnits_StartIndex + m_CT.ACWPForecast_StartIndex;
                if (z > m_CT.dateSlice_EndIndex)
                    ExtendRangeEnd(z);

                // The last actual cost is carried flat from ACWP_EndIndex to the forecast start,
                // but only if that cost is nonzero.
                pscacwp = m_DateSlices[(int)m_CT.ACWP_EndIndex].acwp;

                if (pscacwp != 0d)
                {
                    for (i = m_CT.ACWP_EndIndex; i <= m_CT.ACWPForecast_StartIndex; i++)
                        m_DateSlices[(int)i].ACWPForecastUnits = pscacwp;
                }


                // From here on, ACWP_EndIndex holds the old forecast start, and that value later
                // becomes ACWPForecast_StartIndex.
                m_CT.ACWP_EndIndex = m_CT.ACWPForecast_StartIndex;

                // k and j start one before their targets because both loops pre-increment. j is
                // clamped at -1 so the first slice read is never below 0.
                long k = m_CT.ACWPForecast_StartIndex - 1L, j = startat - 1;
                if (j < -1L)
                    j = -1L;

                mod_settings.c_frm_Wizard.UI30Job(m_CT.dateSlice_EndIndex - m_CT.dateSlice_StartIndex);
                mod_settings.c_frm_Wizard.WriteStatusText(Langs.GT("CalculatingForecastValues"));

                // j walks the live curve and k walks the forecast. Non-working live days are
                // skipped, so k only advances for working days. The loop ends once the forecast
                // reaches the final live value.
                do
                {
                    j++;
                    mod_settings.c_frm_Wizard.IncUIProgressjob();

                    if (m_DateSlices[(int)j].ThisDaysRelativeHrs > 0d)
                    {
                        // Writes live[j] into the next forecast slice and keeps writing the same
                        // value across non-working days until a working day is filled. For
                        // example, live[4] placed on a Friday also fills Saturday, Sunday and
                        // Monday when the weekend days have zero hours.
                        do
                        {
                            k++;
                            if (k > m_CT.dateSlice_EndIndex)
                                ExtendRangeEnd(k + (long)7);
                            m_DateSlices[(int)k].ACWPForecastUnits = m_DateSlices[(int)j].LiveUnits;
                        } // get next non workign day
                        while (m_DateSlices[(int)k].ThisDaysRelativeHrs == 0d);
                    }
                }
                while (m_DateSlices[(int)k].ACWPForecastUnits < m_DateSlices[(int)m_CT.LiveUnits_EndIndx].LiveUnits);



                // The value reached is held flat from k to the end of the range.
                pscacwp = m_DateSlices[(int)k].ACWPForecastUnits;
                for (z = k; z <= m_CT.dateSlice_EndIndex; z++)
                    m_DateSlices[(int)z].ACWPForecastUnits = pscacwp;
                // Forecast now spans from the old forecast start to the end of the range.
                m_CT.ACWPForecast_StartIndex = m_CT.ACWP_EndIndex;
                m_CT.ACWPForecast_EndIndex = m_CT.dateSlice_EndIndex;

                // ACWP_EndIndex is raised to at least the end-ago index on exit.
                if (m_CT.ACWP_EndIndex < EndAgoDatesIndex)
                    m_CT.ACWP_EndIndex = EndAgoDatesIndex;


                functionReturnValue = true;
            }

            return functionReturnValue;
        }


        /// <summary>
        /// Turns the page filter into a code-library parent and an optional entry. If no filter
        /// item is set, or its type is neither kind, both ref arguments are left as the caller
        /// passed them.
        /// </summary>
        static void SetCodeFilterParamaters(ref Teamplan.CodeLibrary CLParent, ref Teamplan.CodeLibraryEntry CLFilter)
        {
            // if filtered then pass the parent filter else NULL
            if (!ReferenceEquals(m_pageFilter.CuritemREf, null))
            {
                // Filtering on a whole library matches any of its entries, so no entry is set.
                if (m_pageFilter.objecttype == ppObjectType.ppCodeLibrary)
                {
                    CLParent = (CodeLibrary)m_pageFilter.CuritemREf;
                    CLFilter = null;
                }

                // Filtering on one entry also sets its library as the parent, which
                // PassesCodeFilter needs for its first checks.
                if (m_pageFilter.objecttype == ppObjectType.ppCodeLibraryEntry)
                {
                    CLFilter = (CodeLibraryEntry)m_pageFilter.CuritemREf;
                    CLParent = CLFilter.CodeLibrary;
                }
            }
        } // -SetCodeFilterParamaters


        /// <summary>
        /// Returns a boxed bool. A null library passes every task, a task with no entry in the
        /// library fails, and a null entry passes any task coded in the library. Otherwise the task
        /// passes only if one of its codes is the given entry.
        /// </summary>
        static object PassesCodeFilter(ref CodeLibrary CL, ref CodeLibraryEntry CLE, ref TaskBase Tbase)
        {
            if (ReferenceEquals(CL, null))
                return true; // <<<< Exit Here

            if ((CodeLibraryEntry)Tbase.GetCodeLibraryEntry(CL) == null)
                return false; // <<<< Exit Here

            if (ReferenceEquals(CLE, null))
                return true; // <<<< Exit Here


            foreach (CodeLibraryEntry CLxs in Tbase.Codes)
            {
                if (CLxs == CLE)
                    return true; // <<<< Exit Here
            }

            return false;
        } // PassesCodeFilter



        /// <summary>
        /// Decides whether an allocation's cost counts toward the totals. Cost allocations are
        /// judged by the filtered state of the allocated item's id. Permanent demand and scheduled
        /// resource allocations count only when resource costs are included and some rate with a
        /// nonzero amount has a filtered cost centre. Any other type returns false.
        /// </summary>
        static bool isApprovedCostorResCost(ref object alloc)
        {
            bool functionReturnValue = default;
            checked
            {
                // The allocation is late bound, so its type is read by name through
                // NewLateBinding.
                var iType = NewLateBinding.LateGet(alloc, null, "objecttype", new object[] { }, null, null, null);

                if (Operators.ConditionalCompareObjectEqual(iType, ppObjectType.ppCostAllocation, false))
                {

                    // The id of the allocated item, not of the allocation, is what isFilteredCost
                    // checks.
                    if (isFilteredCost(Conversions.ToLong(NewLateBinding.LateGet(NewLateBinding.LateGet(alloc, null, "AllocationOf", new object[] { }, null, null, null), null, "id", new object[] { }, null, null, null))))
                    {
                        functionReturnValue = true;
                    }
                }
                else                      // only where not a cost alloc
                {
                    // there can be multiple rates and hence multiple cost centres
                    if (Conversions.ToBoolean(Conversions.ToBoolean(Operators.CompareObjectEqual(iType, ppObjectType.ppPermanentDemandAllocation, false)) | Conversions.ToBoolean(Operators.CompareObjectEqual(iType, ppObjectType.ppPermanentScheduledAllocation, false))))
                    {
                        // The first rate that qualifies ends the scan, so a single matching cost
                        // centre is enough.
                        if (mod_settings.IncludeResourceCosts)
                        {
                            foreach (CostAndIncomeRate crate in (System.Collections.IEnumerable)NewLateBinding.LateGet(alloc, null, "Rates", new object[] { }, null, null, null))
                            {
                                if (crate.Amount.Amount != 0d)
                                {
                                    if (isFilteredCost(crate.CostCentre.ID))
                                    {
                                        functionReturnValue = true;
                                        break;
                                    }
                                }
                            } // crate
                        } // IncludeResourceCosts
                    } // AllocType Solve
                    else functionReturnValue = false;
                }
            } // checked
            return functionReturnValue;
        } // -isApprovedCostorResCost


        /// <summary>
        /// Logs a warning when a resource allocation carries nonzero rates on more than one cost
        /// centre. This is only checked when resource costs are included and CostsAsSum is off.
        /// </summary>
        static void WarnOnMixedResourceCosts(ref object alloc)
        {
            object iType;
            if (mod_settings.IncludeResourceCosts && !mod_settings.CostsAsSum) // ! <<<<< cos we are JUST reudcig that
            {
                iType = NewLateBinding.LateGet(alloc, null, "objecttype", new object[] { }, null, null, null);

                if (Conversions.ToBoolean(!(Conversions.ToBoolean(Operators.CompareObjectEqual(iType, ppObjectType.ppCostAllocation, false)))))
                {
                    if (Conversions.ToBoolean(Conversions.ToBoolean(Operators.CompareObjectEqual(iType, ppObjectType.ppPermanentDemandAllocation, false)) | Conversions.ToBoolean(Operators.CompareObjectEqual(iType, ppObjectType.ppPermanentScheduledAllocation, false))))
                    {
                        // The shared list is cleared on each call, so it only ever holds the cost
                        // centres of the current allocation.
                        m_UniqueCostCentres.Clear();

                        foreach (CostAndIncomeRate crate in (System.Collections.IEnumerable)NewLateBinding.LateGet(alloc, null, "Rates", new object[] { }, null, null, null))
                        {
                            if (crate.Amount.Amount != 0.0)
                            {
                                if (!m_UniqueCostCentres.Contains(crate.CostCentre.Name))
                                    m_UniqueCostCentres.Add(crate.CostCentre.Name);
                            }
                        } // crate

                        // Two or more distinct cost-centre names trigger the warning, which names
                        // the resource and the task's path and name.
                        if (m_UniqueCostCentres.Count > 1)
                        {
                            var allt = (TaskBase)NewLateBinding.LateGet(alloc, null, "AllocatedTo", new object[] { }, null, null, null);
                            LogWarning("Costs may be over counted as there are multiple cost centres on an allocation of " + Conversions.ToString(NewLateBinding.LateGet(NewLateBinding.LateGet(alloc, null, "AllocationOf", new object[] { }, null, null, null), null, "PermResPlayerName", new object[] { }, null, null, null)) + " to " + allt.Pathname + @"\" + allt.BarAndTaskName);
                        }
                    }
                }
            } // IncludeResourceCosts
        } // -WarnOnMixedResourceCosts


        /// <summary>
        /// Adds each approved allocation's cumulative ASAP planned cost into every slice from the
        /// allocation start to the end of the range. It also widens the ASAP and overall slice
        /// indices to cover the allocation's dates.
        /// </summary>
        static void GetASAPCost(TaskBase asaptbase)
        {
            double amt = default;
            long sliceValue, endSlice;
            {
                var withBlock = asaptbase;
                DateTime curdate = m_DateSlices[0].Slicedate;
                long indx;

                object alloc;

                foreach (var alloc_loopVariable in withBlock.Allocations)
                {
                    alloc = alloc_loopVariable;

                    if (isApprovedCostorResCost(ref alloc))
                    {
                        sliceValue = checked(DateAndTime.DateDiff(DateInterval.Day, (curdate), Conversions.ToDate(NewLateBinding.LateGet(alloc, null, "Start", new object[] { }, null, null, null)), FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1));
                        if (sliceValue < 0L)
                            sliceValue = 0L;
                        if (sliceValue < m_CT.PlannedUnitsASAP_StartIndex)
                            m_CT.PlannedUnitsASAP_StartIndex = sliceValue;
                        if (sliceValue < m_CT.dateSlice_StartIndex)
                            m_CT.dateSlice_StartIndex = sliceValue;

                        endSlice = checked(DateAndTime.DateDiff(DateInterval.Day, (curdate), Conversions.ToDate(NewLateBinding.LateGet(alloc, null, "End", new object[] { }, null, null, null)), FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1));
                        if (endSlice < 0L)
                            endSlice = 0L;
                        if (endSlice > m_CT.dateSlice_EndIndex)
                            ExtendRangeEnd(endSlice);
                        if (endSlice > m_CT.PlannedUnitsASAP_EndIndex)
                            m_CT.PlannedUnitsASAP_EndIndex = endSlice;

                        // The slice loop runs to the end of the whole range, not just to the
                        // allocation end, so the cumulative value carries on after the allocation
                        // finishes.
                        endSlice = m_CT.dateSlice_EndIndex;


                        // The allocation is looked up again by id to read its point-spend flag,
                        // given value and baseline cost.
                        object childalloc = m_Proj.ObjectFromID(Conversions.ToInteger(NewLateBinding.LateGet(alloc, null, "id", new object[] { }, null, null, null)));
                        var cIsPointSpend = false;
                        if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(childalloc, null, "Objecttype", new object[] { }, null, null, null), ppObjectType.ppCostAllocation, false))
                        {
                            if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(childalloc, null, "PointSpend", new object[] { }, null, null, null), true, false))
                            {
                                cIsPointSpend = true;
                            }
                        }



                        amt = 0.0;
                        // amt is reset for each allocation. Slices after the allocation end reuse
                        // the last amt, so the curve stays flat at its total.
                        for (indx = sliceValue; indx <= endSlice; indx = checked(indx + 1L))
                        {
                            {
                                ref var withBlock1 = ref m_DateSlices[(int)indx];
                                if (Operators.ConditionalCompareObjectLessEqual(withBlock1.Slicedate, NewLateBinding.LateGet(alloc, null, "End", new object[] { }, null, null, null), false))
                                {
                                    // Milestones and point-spend cost allocations add their whole
                                    // given value to every slice from the start, with no spreading
                                    // over time.
                                    if (asaptbase.ObjectType == ppObjectType.ppMilestone | cIsPointSpend)
                                    {
                                        amt = Conversions.ToDouble(NewLateBinding.LateGet(NewLateBinding.LateGet(childalloc, null, "GivenValue", new object[] { }, null, null, null), null, "Amount", new object[] { }, null, null, null));
                                    }
                                    // if this is a milestone then job done
                                    else
                                    {
                                        // Asks for the cumulative scheduled cost on the ASAP
                                        // baseline up to the day after the slice date, so the
                                        // slice's own day is included.
                                        amt = Conversions.ToDouble(NewLateBinding.LateGet(NewLateBinding.LateGet(childalloc, null, "GetBudgetCostOfWorkScheduled", new object[] { mod_settings.bsln_ASAP_ID, withBlock1.Slicedate.AddDays(1.0) }, null, null, null), null, "amount", new object[] { }, null, null, null));
                                    }
                                }
                                // The ref local writes straight into the array element, and each
                                // allocation's amount is added on top of what earlier allocations
                                // left.
                                withBlock1.PlannedUnitsASAP = withBlock1.PlannedUnitsASAP + amt;
                            }
                        }
                    }
                }
            }
        } // -GetASAPCost


        /// <summary>
        /// Moves a date forward by a float given in hours. The hours are converted to whole working
        /// days, and the date is stepped over slices until that many days with hours have been
        /// passed. The result is capped near the range end.
        /// </summary>
        static DateTime AddFloat(DateTime initaldate, int @float)
        {
            DateTime functionReturnValue = default;
            checked
            {
                // Conversion.Int rounds down, so for example 20 hours with 8-hour days gives 2
                // working days.
                @float = (int)Microsoft.VisualBasic.Conversion.Int((@float / mod_settings.OverrideDayHours));

                int lastDayToPick = (int)m_CT.dateSlice_EndIndex;
                int curTask = (int)DateAndTime.DateDiff(DateInterval.Day, (m_DateSlices[0].Slicedate), initaldate, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1);
                if (curTask < 0)
                    curTask = 0;
                // Only slices with hours use up float. For example, 2 days from a Friday skip a
                // zero-hour weekend and land on Tuesday. The loop stops at the range end even if
                // float remains.
                while (@float > 0)
                {
                    curTask++;
                    if (curTask >= lastDayToPick)
                        break;
                    if (m_DateSlices[curTask].ThisDaysRelativeHrs > 0.0)
                    {
                        @float--;
                    }
                }
                // Returns the slice's date, not the time of day of the input date. With no float
                // left, this is the slice of the input date, clamped to the first slice.
                functionReturnValue = m_DateSlices[curTask].Slicedate;
                return functionReturnValue;
            }
        } // -addfloat


        /// <summary>
        /// Builds the ALAP planned-cost curve the same way as GetASAPCost. It uses the ALAP
        /// baseline, and when ALAPasFloat is set and the task has float, it first shifts each
        /// allocation's start and end by that float.
        /// </summary>
        static void GetALAPCost(TaskBase tbaseAlAP)
        {
            checked
            {
                {
                    double amt = default;
                    long indx, sliceValue, endSlice;

                    // A negative ALAP baseline id falls back to the ASAP baseline.
                    int ALAPBsln = Conversions.ToInteger(mod_settings.bsln_ALAP_ID);
                    if (ALAPBsln < 0)
                        ALAPBsln = Conversions.ToInteger(mod_settings.bsln_ASAP_ID);

                    DateTime curdate = m_DateSlices[0].Slicedate;
                    // Total float is rounded to whole hours. Zero float leaves the dates
                    // unshifted.
                    int ALAPFloat = (int)Math.Round(tbaseAlAP.TotalFloat.Hours);  // in hours
                    object childalloc;
                    DateTime sDate, eDate;

                    foreach (var childalloc_loopVariable in tbaseAlAP.Allocations)
                    {
                        childalloc = childalloc_loopVariable;

                        if (isApprovedCostorResCost(ref childalloc))
                        {
                            if ((mod_settings.ALAPasFloat == false | ALAPFloat == 0))
                            {
                                sDate = Conversions.ToDate(NewLateBinding.LateGet(childalloc, null, "Start", new object[] { }, null, null, null));
                                eDate = Conversions.ToDate(NewLateBinding.LateGet(childalloc, null, "End", new object[] { }, null, null, null));
                            }
                            else
                            {
                                sDate = AddFloat((Conversions.ToDate(NewLateBinding.LateGet(childalloc, null, "Start", new object[] { }, null, null, null))), ALAPFloat);
                                eDate = AddFloat(Conversions.ToDate(NewLateBinding.LateGet(childalloc, null, "End", new object[] { }, null, null, null)), ALAPFloat);
                            }

                            sliceValue = DateAndTime.DateDiff(DateInterval.Day, (curdate), sDate, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1);
                            if (sliceValue < 0L)
                                sliceValue = 0L;
                            if (sliceValue < m_CT.PlannedUnitsALAP_StartIndex)
                                m_CT.PlannedUnitsALAP_StartIndex = sliceValue;
                            if (sliceValue < m_CT.dateSlice_StartIndex)
                                m_CT.dateSlice_StartIndex = sliceValue;

                            endSlice = DateAndTime.DateDiff(DateInterval.Day, (curdate), eDate, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1);
                            if (endSlice < 0L)
                                endSlice = 0L;
                            if (endSlice > m_CT.dateSlice_EndIndex)
                                ExtendRangeEnd(endSlice);
                            if (endSlice > m_CT.PlannedUnitsALAP_EndIndex)
                                m_CT.PlannedUnitsALAP_EndIndex = endSlice;

                            // As in the ASAP curve, slices run to the end of the range so the
                            // total stays flat after the (possibly shifted) end date.
                            endSlice = m_CT.dateSlice_EndIndex;



                            amt = 0.0;
                            object childTasks = m_Proj.ObjectFromID(Conversions.ToInteger(NewLateBinding.LateGet(childalloc, null, "id", new object[] { }, null, null, null)));
                            var cIsPointSpend = false;
                            if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(childTasks, null, "Objecttype", new object[] { }, null, null, null), ppObjectType.ppCostAllocation, false))
                            {
                                if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(childTasks, null, "PointSpend", new object[] { }, null, null, null), true, false))
                                {
                                    cIsPointSpend = true;
                                }
                            }

                            for (indx = sliceValue; indx <= endSlice; indx++)
                            {
                                {
                                    ref var withBlock = ref m_DateSlices[(int)indx];
                                    // The slice date is compared with the shifted end date, not
                                    // the allocation's own End.
                                    if (DateTime.Compare(withBlock.Slicedate, eDate) <= 0)
                                    {
                                        if (tbaseAlAP.ObjectType == ppObjectType.ppMilestone | cIsPointSpend)
                                        {
                                            amt = Conversions.ToDouble(NewLateBinding.LateGet(NewLateBinding.LateGet(childTasks, null, "GivenValue", new object[] { }, null, null, null), null, "Amount", new object[] { }, null, null, null));
                                        } // if this is a milestone then job done
                                        else
                                        {
                                            // The baseline id is passed by reference through late
                                            // binding, with copy-back enabled for the first
                                            // argument only.
                                            object[] bcwsArgs = new object[] { ALAPBsln, (withBlock.Slicedate.AddDays(1.0)) };
                                            bool[] bcwsCopyBack = new[] { true, false };
                                            object bcws = NewLateBinding.LateGet(childTasks, null, "GetBudgetCostOfWorkScheduled", bcwsArgs, null, null, bcwsCopyBack);
                                            // If the call wrote a value back, ALAPBsln takes it
                                            // and uses it for later slices and allocations.
                                            if (bcwsCopyBack[0])
                                                ALAPBsln = (int)Conversions.ChangeType(bcwsArgs[0], typeof(int));
                                            amt = Conversions.ToDouble(NewLateBinding.LateGet(bcws, null, "amount", new object[] { }, null, null, null));
                                        }
                                    }

                                    withBlock.PlannedUnitsALAP = withBlock.PlannedUnitsALAP + amt;
                                } // with
                            } // indx
                        }
                    } // child
                }
            } // checked
        } // -GetALAPCost

    } // PE2
}
#pragma warning restore CS0436
