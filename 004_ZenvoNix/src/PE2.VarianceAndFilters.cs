/*
 * Rescales the date-slice series to percentages, writes a variance table and column chart into an
 * Excel sheet, and picks the filter lists that report pages use. CalculatePercentComplete divides
 * each slice in m_DateSlices by the last value of the series that ReportingBaseline selects.
 * WriteVarianceGraph then reads the same slices, writes one row per progress period below the
 * named range PPTable, and points the sheet's first chart at those cells. SetFirstJob fills
 * mPageFilterList and the inner filter for the report type; JoinLongArray builds the comma list
 * that isFilteredResource and isFilteredCost search. All of them share static state: m_DateSlices,
 * m_CT, m_xlSheet, the filter fields and the mod_settings flags.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Excel = Microsoft.Office.Interop.Excel;

namespace ZenvoNix
{
    internal sealed partial class PE2
    {
        /// <summary>
        /// Returns true and leaves every slice in raw units when the Y axis is not shown as a
        /// percentage. It returns false, leaving the slices untouched, when the chosen reference
        /// total is zero. Otherwise it rescales the slices and returns true.
        /// </summary>
        private static bool CalculatePercentComplete()
        {
            // Calculates a percentage complete of each entry with respect to the
            // planned total for the Entire Job by finding a value of 100 percentage.

            // This value is obtained from the bottom of the Planned spread
            // (the last element), since it is assumed that the planned data is a basic
            // S-bend or similar.

            bool functionReturnValue = false;
            // Stays 0 when the baseline hits the default case, so the zero check further down
            // cancels the report.
            double val100Percent = default;

            // With percentages off, only the wizard's progress job is closed and success is
            // reported.
            if (!mod_settings.Y_Axis_As_Percentage)
            {
                functionReturnValue = true;
                mod_settings.c_frm_Wizard.UICompletejob();
                return functionReturnValue;
            }

            switch (mod_settings.ReportingBaseline)
            {
                case mod_settings.ReportAgainst.asap:
                    {
                        // The reference is the ASAP value at that series' end index. If it holds
                        // 250, a slice with 125 earned units later becomes 50.
                        val100Percent = m_DateSlices[(int)m_CT.PlannedUnitsASAP_EndIndex].PlannedUnitsASAP;
                        if (val100Percent == 0.0)
                        {
                            // Only logs here; the report is cancelled by the shared zero check
                            // after the switch, which also logs its own messages.
                            LogMsg(Langs.GT("NOASAPData"));
                        }

                        break;
                    }

                case mod_settings.ReportAgainst.alap:
                    {
                        // The same rule applies to the ALAP series, using its own end index.
                        val100Percent = m_DateSlices[(int)m_CT.PlannedUnitsALAP_EndIndex].PlannedUnitsALAP;
                        if (val100Percent == 0.0)
                        {
                            LogMsg(Langs.GT("NOALAPData"));
                        }

                        break;
                    }

                case mod_settings.ReportAgainst.neither:
                    {

                        // Use a live unit type (earned unit inverse) like Living Profile would.
                        val100Percent = m_DateSlices[(int)m_CT.LiveUnits_EndIndx].LiveUnits;
                        if (val100Percent == 0.0)
                        {
                            LogMsg("ZeroTotalNoPercent");
                        }

                        break;
                    }

                default:
                    {
                        // An unknown baseline leaves val100Percent at 0, so the report is
                        // cancelled below instead of dividing by an undefined total.
                        Assert(false);
                        break;
                    }
            }

            // A zero reference would turn every division into infinity or NaN, so the slices are
            // left as they are and false is returned.
            if (val100Percent == 0.0)
            {
                LogMsg(Langs.GT("PcntofZero"));
                LogMsg(Langs.GT("RepCanceled"));

                functionReturnValue = false;
            }
            else
            {
                // Sizes the wizard progress job from the span between the start and end slice
                // indices, then increments it once per loop pass.
                mod_settings.c_frm_Wizard.UI30Job(m_CT.dateSlice_EndIndex - m_CT.dateSlice_StartIndex);
                mod_settings.c_frm_Wizard.WriteStatusText(Langs.GT("sm_calc_percentages"));

                // do percentage comparisons
                int i;
                var loopTo = (int)m_CT.dateSlice_EndIndex;
                // Every slice from index 0 through dateSlice_EndIndex inclusive is rescaled, not
                // only the slices from dateSlice_StartIndex.
                for (i = 0; i <= loopTo; i++)
                {
                    mod_settings.c_frm_Wizard.IncUIProgressjob();

                    // A ref local writes straight into the array element, so the six assignments
                    // below change m_DateSlices itself.
                    ref DateSlice dsHolder = ref m_DateSlices[i];
                    // Each series is divided by the same reference and multiplied by 100, which
                    // puts all of them on one scale. For example, 60 earned units against a
                    // reference of 240 gives 25, and the reference slice itself becomes 100.
                    dsHolder.EarnedUnits = (dsHolder.EarnedUnits / val100Percent) * 100.0d;
                    dsHolder.acwp = (dsHolder.acwp / val100Percent) * 100.0d;
                    dsHolder.LiveUnits = (dsHolder.LiveUnits / val100Percent) * 100.0d;
                    dsHolder.EarnedForecastUnits = (dsHolder.EarnedForecastUnits / val100Percent) * 100.0d;
                    dsHolder.PlannedUnitsALAP = (dsHolder.PlannedUnitsALAP / val100Percent) * 100.0d;
                    dsHolder.PlannedUnitsASAP = (dsHolder.PlannedUnitsASAP / val100Percent) * 100.0d;
                }

                mod_settings.c_frm_Wizard.UICompletejob();
                functionReturnValue = true;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Math.Round with no mode argument rounds midpoints to even. Trailing zeros are not kept,
        /// so 2.5 gives "2.5" and -3.14159 gives "-3.14".
        /// </summary>
        private static string FNS(double val)
        {
            // Round the number to two places.
            string result = Conversions.ToString(Math.Round(val, 2));
            return result;
        }

        /// <summary>
        /// Works like FNS but drops the sign first, so -7.456 gives "7.46".
        /// </summary>
        private static string AbsFNS(double val)
        {
            // Round the absolute number to two places.
            val = Math.Abs(val);
            string result = Conversions.ToString(Math.Round(val, 2));
            return result;
        }

        /// <summary>
        /// Returns true at once when the VarianceGraph setting is off. Otherwise it fills a table
        /// whose columns sit at these offsets from PPTable: +0 report date, +1 period name, +2
        /// variance, +3 baseline value, +4 earned value, +5 earned-to-baseline ratio. It returns
        /// true even when the range lookup, axis title or borders fail.
        /// </summary>
        private static bool WriteVarianceGraph()
        {
            // Step 3:   Create and write the Variance column chart
            int RowIndex = 0, ColIndex = 0, linecount = 0;

            bool functionReturnValue = false;

            if (!My.MySettingsProperty.Settings.VarianceGraph)
            {
                functionReturnValue = true;
                return functionReturnValue;
            }

            CopyVarianceGraph();

            try
            {
                // PPTable is the header cell that anchors the table. If the range is missing, the
                // user sees a message box and the code carries on with RowIndex and ColIndex left
                // at 0.
                var PPTable = (Excel.Range)NewLateBinding.LateGet(m_xlSheet, null, "Range", new object[] { "PPTable" }, null, null, null);
                RowIndex = PPTable.Row;
                ColIndex = PPTable.Column;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Interaction.MsgBox(Langs.GT("MissingRange"), MsgBoxStyle.OkOnly, Langs.GT("AppTitle"));
                ProjectData.ClearProjectError();
            }

            DateSlice tDateSlice;
            int i;
            int loopTo;
            // Counts the days from the first slice's date to the report date, clamped at 0, and
            // later uses that count as a slice index. A report date ten days after the first slice
            // gives 10.
            long tEndDate = DateAndTime.DateDiff(DateInterval.Day, m_DateSlices[0].Slicedate, m_RepDate);
            if (tEndDate < 0L)
            {
                tEndDate = 0L;
            }

            // When earned data spans more than one index and ends past that day count, the bound
            // moves out to Earned_EndIndex so every earned period gets a row. For example, a count
            // of 10 with Earned_EndIndex 14 becomes 14.
            if (m_CT.Earned_EndIndex > m_CT.Earned_StartIndex)
            {
                if (m_CT.Earned_EndIndex > tEndDate)
                {
                    tEndDate = (long)m_CT.Earned_EndIndex;
                }
            }

            // The loop runs one slice past the bound, inclusive: a bound of 10 scans from
            // dateSlice_StartIndex through 11.
            loopTo = (int)(tEndDate + 1L);
            Excel.Chart xlChart;
            var loopTo1 = (int)m_CT.dateSlice_StartIndex;
            for (i = loopTo1; i <= loopTo; i++)
            {
                // Only progress-period slices write rows. linecount numbers them from 1, so the
                // first row lands directly below the PPTable header row.
                if (m_DateSlices[i].IsProgressPeriod)
                {
                    linecount = linecount + 1;

                    tDateSlice = m_DateSlices[i];
                    var prgPeriod = tDateSlice.ProgPeriod;
                    // ForceAlpha makes a purely numeric period name be written as text in the name
                    // column, which the chart later uses as its labels.
                    NewLateBinding.LateSetComplex(NewLateBinding.LateGet(m_xlSheet, null, "Cells", new object[] { RowIndex + linecount, (ColIndex + 1) }, null, null, null), null, "Value", new object[] { ForceAlpha(prgPeriod.Name) }, null, null, false, true);
                    NewLateBinding.LateSetComplex(NewLateBinding.LateGet(m_xlSheet, null, "Cells", new object[] { RowIndex + linecount, (ColIndex + 0) }, null, null, null), null, "Value", new object[] { prgPeriod.ReportDate }, null, null, false, true);

                    // Write the forecast data based on which chart series is going to be used.

                    switch (mod_settings.ReportingBaseline)
                    {
                        case mod_settings.ReportAgainst.alap:
                            {
                                // Variance is earned minus ALAP planned, in whichever units the
                                // slices currently hold. With 42 earned and 50 planned, it writes
                                // -8.
                                NewLateBinding.LateSetComplex(NewLateBinding.LateGet(m_xlSheet, null, "Cells", new object[] { RowIndex + linecount, (ColIndex + 2) }, null, null, null), null, "Value", new object[] { FNS(tDateSlice.EarnedUnits - tDateSlice.PlannedUnitsALAP) }, null, null, false, true);
                                NewLateBinding.LateSetComplex(NewLateBinding.LateGet(m_xlSheet, null, "Cells", new object[] { RowIndex + linecount, (ColIndex + 3) }, null, null, null), null, "Value", new object[] { FNS(tDateSlice.PlannedUnitsALAP) }, null, null, false, true);
                                // The ratio is written only when the planned value is positive,
                                // which avoids division by zero. For example, 30 earned over 40
                                // planned gives "0.75". Otherwise the cell gets a formatted zero
                                // with a leading digit.
                                if (tDateSlice.PlannedUnitsALAP > 0.0)
                                {
                                    NewLateBinding.LateSetComplex(NewLateBinding.LateGet(m_xlSheet, null, "Cells", new object[] { RowIndex + linecount, (ColIndex + 5) }, null, null, null), null, "Value", new object[] { FNS((double)tDateSlice.EarnedUnits / tDateSlice.PlannedUnitsALAP) }, null, null, false, true);
                                }
                                else
                                {
                                    NewLateBinding.LateSetComplex(NewLateBinding.LateGet(m_xlSheet, null, "Cells", new object[] { RowIndex + linecount, (ColIndex + 5) }, null, null, null), null, "Value", new object[] { Strings.FormatNumber(0, 2, TriState.True, TriState.UseDefault, TriState.UseDefault) }, null, null, false, true);
                                }

                                break;
                            }

                        case mod_settings.ReportAgainst.asap:
                            {
                                // The same three columns as the ALAP case, compared against the
                                // ASAP planned series.
                                NewLateBinding.LateSetComplex(NewLateBinding.LateGet(m_xlSheet, null, "Cells", new object[] { RowIndex + linecount, (ColIndex + 2) }, null, null, null), null, "Value", new object[] { FNS(tDateSlice.EarnedUnits - tDateSlice.PlannedUnitsASAP) }, null, null, false, true);
                                NewLateBinding.LateSetComplex(NewLateBinding.LateGet(m_xlSheet, null, "Cells", new object[] { RowIndex + linecount, (ColIndex + 3) }, null, null, null), null, "Value", new object[] { FNS(tDateSlice.PlannedUnitsASAP) }, null, null, false, true);
                                if (tDateSlice.PlannedUnitsASAP > 0.0)
                                {
                                    NewLateBinding.LateSetComplex(NewLateBinding.LateGet(m_xlSheet, null, "Cells", new object[] { RowIndex + linecount, (ColIndex + 5) }, null, null, null), null, "Value", new object[] { FNS((double)tDateSlice.EarnedUnits / tDateSlice.PlannedUnitsASAP) }, null, null, false, true);
                                }
                                else
                                {
                                    NewLateBinding.LateSetComplex(NewLateBinding.LateGet(m_xlSheet, null, "Cells", new object[] { RowIndex + linecount, (ColIndex + 5) }, null, null, null), null, "Value", new object[] { Strings.FormatNumber(0, 2, TriState.True, TriState.UseDefault, TriState.UseDefault) }, null, null, false, true);
                                }

                                break;
                            }

                        case mod_settings.ReportAgainst.neither:
                            {
                                // With no planned baseline, the live-units series takes the
                                // planned series' place in the variance, baseline and ratio
                                // columns.
                                NewLateBinding.LateSetComplex(NewLateBinding.LateGet(m_xlSheet, null, "Cells", new object[] { RowIndex + linecount, (ColIndex + 2) }, null, null, null), null, "Value", new object[] { FNS((double)tDateSlice.EarnedUnits - tDateSlice.LiveUnits) }, null, null, false, true);
                                NewLateBinding.LateSetComplex(NewLateBinding.LateGet(m_xlSheet, null, "Cells", new object[] { RowIndex + linecount, (ColIndex + 3) }, null, null, null), null, "Value", new object[] { FNS(tDateSlice.LiveUnits) }, null, null, false, true);
                                if (tDateSlice.LiveUnits > 0.0)
                                {
                                    NewLateBinding.LateSetComplex(NewLateBinding.LateGet(m_xlSheet, null, "Cells", new object[] { RowIndex + linecount, (ColIndex + 5) }, null, null, null), null, "Value", new object[] { FNS((double)tDateSlice.EarnedUnits / tDateSlice.LiveUnits) }, null, null, false, true);
                                }
                                else
                                {
                                    NewLateBinding.LateSetComplex(NewLateBinding.LateGet(m_xlSheet, null, "Cells", new object[] { RowIndex + linecount, (ColIndex + 5) }, null, null, null), null, "Value", new object[] { Strings.FormatNumber(0, 2, TriState.True, TriState.UseDefault, TriState.UseDefault) }, null, null, false, true);
                                }

                                break;
                            }

                        default:
                            {
                                // An unknown baseline leaves columns +2, +3 and +5 of this row
                                // unwritten; the earned column below is still filled.
                                Assert(false);
                                break;
                            }
                    } // switch


                    // The earned value is written for every progress row, whatever the baseline.
                    NewLateBinding.LateSetComplex(NewLateBinding.LateGet(m_xlSheet, null, "Cells", new object[] { RowIndex + linecount, (ColIndex + 4) }, null, null, null), null, "Value", new object[] { FNS(tDateSlice.EarnedUnits) }, null, null, false, true);
                }
            }

            // Uses the first chart object on the sheet; chart object indexes start at 1.
            xlChart = (Excel.Chart)NewLateBinding.LateGet(NewLateBinding.LateGet(NewLateBinding.LateGet(m_xlSheet, null, "ChartObjects", Array.Empty<object>(), null, null, null), null, "Item", new object[] { 1 }, null, null, null), null, "Chart", Array.Empty<object>(), null, null, null);

            object tempLateBindingVariable = m_xlSheet;
            object tempLateBindingVariable2 = ((Excel.Chart)xlChart);
            // The source covers rows RowIndex+1 through RowIndex+linecount, in the name and
            // variance columns, read as column series. With no progress rows, linecount is 0 and
            // the range spans the header row and the row under it.
            object objLate = NewLateBinding.LateGet(tempLateBindingVariable, null, "Range", new object[] {
            NewLateBinding.LateGet(m_xlSheet, null, "Cells", new object[] { RowIndex + 1, ColIndex + 1 }, null, null, null),
            NewLateBinding.LateGet(m_xlSheet, null, "Cells", new object[] { RowIndex + linecount, ColIndex + 2 }, null, null, null)
        }, null, null, new bool[] { true, true });
            ((Excel.Chart)tempLateBindingVariable2).SetSourceData((Excel.Range)objLate, Excel.XlRowCol.xlColumns);
            tempLateBindingVariable2 = null;
            tempLateBindingVariable = null;

            try
            {
                // The value axis title is "Percent" in percentage mode. Otherwise it names the
                // unit for the report type, and OPC weighting switches to a days label when
                // ShowOPCW_AsDays is set.
                if (mod_settings.Y_Axis_As_Percentage)
                {
                    NewLateBinding.LateSetComplex(NewLateBinding.LateGet(NewLateBinding.LateGet(xlChart.Axes(Excel.XlAxisType.xlValue, Excel.XlAxisGroup.xlPrimary), null, "AxisTitle", Array.Empty<object>(), null, null, null), null, "Characters", Array.Empty<object>(), null, null, null), null, "Text", new object[] { Langs.GT("Percent") }, null, null, false, true);
                }
                else
                {
                    switch (mod_settings.SelectedReport)
                    {
                        case mod_settings.ReportType.ByResource:
                            {
                                NewLateBinding.LateSetComplex(NewLateBinding.LateGet(NewLateBinding.LateGet(xlChart.Axes(Excel.XlAxisType.xlValue, Excel.XlAxisGroup.xlPrimary), null, "AxisTitle", Array.Empty<object>(), null, null, null), null, "Characters", Array.Empty<object>(), null, null, null), null, "Text", new object[] { Langs.GT("ResourceEffort") }, null, null, false, true);
                                break;
                            }

                        case mod_settings.ReportType.ByCostCenter:
                            {
                                NewLateBinding.LateSetComplex(NewLateBinding.LateGet(NewLateBinding.LateGet(xlChart.Axes(Excel.XlAxisType.xlValue, Excel.XlAxisGroup.xlPrimary), null, "AxisTitle", Array.Empty<object>(), null, null, null), null, "Characters", Array.Empty<object>(), null, null, null), null, "Text", new object[] { Langs.GT("Cost") }, null, null, false, true);
                                break;
                            }

                        case mod_settings.ReportType.ByOPCWeighting:
                            {
                                if (!mod_settings.ShowOPCW_AsDays)
                                {
                                    NewLateBinding.LateSetComplex(NewLateBinding.LateGet(NewLateBinding.LateGet(xlChart.Axes(Excel.XlAxisType.xlValue, Excel.XlAxisGroup.xlPrimary), null, "AxisTitle", Array.Empty<object>(), null, null, null), null, "Characters", Array.Empty<object>(), null, null, null), null, "Text", new object[] { Langs.GT("OPCW") }, null, null, false, true);
                                }
                                else
                                {
                                    NewLateBinding.LateSetComplex(NewLateBinding.LateGet(NewLateBinding.LateGet(xlChart.Axes(Excel.XlAxisType.xlValue, Excel.XlAxisGroup.xlPrimary), null, "AxisTitle", Array.Empty<object>(), null, null, null), null, "Characters", Array.Empty<object>(), null, null, null), null, "Text", new object[] { Langs.GT("DaysDurationO") }, null, null, false, true);
                                }

                                break;
                            }

                        default:
                            {
                                NewLateBinding.LateSetComplex(NewLateBinding.LateGet(NewLateBinding.LateGet(xlChart.Axes(Excel.XlAxisType.xlValue, Excel.XlAxisGroup.xlPrimary), null, "AxisTitle", Array.Empty<object>(), null, null, null), null, "Characters", Array.Empty<object>(), null, null, null), null, "Text", new object[] { Langs.GT("DaysDuration") }, null, null, false, true);
                                break;
                            }
                    } // switch
                }
            }
            catch (Exception ex)
            {
                // A failure while setting the axis title is caught, and the VB error state is set
                // and then cleared, so the method moves on to the borders.
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }

            // Add cell borders
            // Use these enumerations to snap borders to all sides.

            // xlEdgeLeft = 7
            // xlEdgeTop = 8
            // xlEdgeBottom = 9
            // xlEdgeRight = 10
            // xlInsideVertical = 11
            // xlInsideHorizontal = 12

            try
            {
                // The bordered block runs from the PPTable header cell to the last written row at
                // column +5. Its outer edges get medium lines and its inner grid gets thin lines.
                object tempLateBindingVariable3 = m_xlSheet;
                object objLate2 = NewLateBinding.LateGet(tempLateBindingVariable3, null, "Range", new object[] {
            NewLateBinding.LateGet(m_xlSheet, null, "Cells", new object[] { RowIndex, ColIndex }, null, null, null),
            NewLateBinding.LateGet(m_xlSheet, null, "Cells", new object[] { (RowIndex + linecount), (ColIndex + 5) }, null, null, null)
        }, null, null, new bool[] { true, true });
                object tableRange = objLate2;
                NewLateBinding.LateSetComplex(NewLateBinding.LateGet(tableRange, null, "Borders", new object[] { Excel.XlBordersIndex.xlEdgeLeft }, null, null, null), null, "Weight", new object[] { Excel.XlBorderWeight.xlMedium }, null, null, false, true);
                NewLateBinding.LateSetComplex(NewLateBinding.LateGet(tableRange, null, "Borders", new object[] { Excel.XlBordersIndex.xlEdgeTop }, null, null, null), null, "Weight", new object[] { Excel.XlBorderWeight.xlMedium }, null, null, false, true);
                NewLateBinding.LateSetComplex(NewLateBinding.LateGet(tableRange, null, "Borders", new object[] { Excel.XlBordersIndex.xlEdgeBottom }, null, null, null), null, "Weight", new object[] { Excel.XlBorderWeight.xlMedium }, null, null, false, true);
                NewLateBinding.LateSetComplex(NewLateBinding.LateGet(tableRange, null, "Borders", new object[] { Excel.XlBordersIndex.xlEdgeRight }, null, null, null), null, "Weight", new object[] { Excel.XlBorderWeight.xlMedium }, null, null, false, true);
                NewLateBinding.LateSetComplex(NewLateBinding.LateGet(tableRange, null, "Borders", new object[] { Excel.XlBordersIndex.xlInsideVertical }, null, null, null), null, "Weight", new object[] { Excel.XlBorderWeight.xlThin }, null, null, false, true);
                NewLateBinding.LateSetComplex(NewLateBinding.LateGet(tableRange, null, "Borders", new object[] { Excel.XlBordersIndex.xlInsideHorizontal }, null, null, null), null, "Weight", new object[] { Excel.XlBorderWeight.xlThin }, null, null, false, true);
            }
            catch (Exception ex)
            {
                // Border errors are dropped in the same way as title errors, so the method still
                // reaches its true return.
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            } // Whatever we do, make sure this is skipped if it fails.

            functionReturnValue = true;
            return functionReturnValue;
        }

        /// <summary>
        /// Versioned.IsNumeric decides whether to add the prefix: "12" becomes "P12", while "Week
        /// 12" is returned unchanged.
        /// </summary>
        private static string ForceAlpha(string name)
        {
            if (Versioned.IsNumeric(name))
            {
                name = "P" + name;
            }

            string result = name;
            return result;
        }

        /// <summary>
        /// Returns true when the id passes the active filter. The filter is m_InnerFilter when
        /// resourcesAsSum is set and m_pageFilter otherwise. The id passes when the filter id is
        /// NOFILTER, when the id equals the filter id, or when it appears in the subobjects list.
        /// For example, with subobjects "4,7,9", id 7 passes and id 5 does not.
        /// </summary>
        private static bool isFilteredResource(long resid)
        {
            filterStack FLTSTCK;
            bool functionReturnValue = true;

            if (mod_settings.resourcesAsSum)
            {
                FLTSTCK = m_InnerFilter;
            }
            else
            {
                FLTSTCK = m_pageFilter;
            }

            if (FLTSTCK.id != NOFILTER)
            {
                if (resid != FLTSTCK.id)
                {
                    bool found = false;
                    // The list is searched only when subobjectsCount is positive, so a non-empty
                    // subobjects string with a count of 0 is ignored.
                    if (FLTSTCK.subobjectsCount > 0)
                    {
                        // Search subobjects.

                        object objResList = Strings.Split(FLTSTCK.subobjects, ",");
                        int i;
                        var loopTo = Information.UBound((Array)objResList, 1);
                        for (i = 0; i <= loopTo; i++)
                        {
                            // The comparison is VB late-bound, so the long id is matched by value
                            // against each string item from Split: id 7 matches "7".
                            if (Operators.ConditionalCompareObjectEqual(resid, NewLateBinding.LateIndexGet(objResList, new object[] { i }, null), false))
                            {
                                found = true;
                                break;
                            }
                        }
                    }

                    // This resource is not the resource alone nor any of its kids;
                    // NOTE: but it's kids may be involved.
                    if (!found)
                    {
                        functionReturnValue = false;
                    }
                }
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Applies the same test as isFilteredResource to cost ids, but chooses m_InnerFilter when
        /// CostsAsSum is set.
        /// </summary>
        private static bool isFilteredCost(long CostId)
        {
            filterStack FLTSTCK;

            bool functionReturnValue = true;

            if (mod_settings.CostsAsSum)
            {
                FLTSTCK = m_InnerFilter;
            }
            else
            {
                FLTSTCK = m_pageFilter;
            }

            if (FLTSTCK.id != NOFILTER)
            {
                if (CostId != FLTSTCK.id)
                {
                    bool found = false;
                    if (FLTSTCK.subobjectsCount > 0)
                    {
                        // Search subobjects.

                        object objResList = Strings.Split(FLTSTCK.subobjects, ",");
                        int i;
                        var loopTo = Information.UBound((Array)objResList, 1);
                        for (i = 0; i <= loopTo; i++)
                        {
                            // Each string item from Split is compared by value with the long cost
                            // id, as in the resource test.
                            if (Operators.ConditionalCompareObjectEqual(CostId, NewLateBinding.LateIndexGet(objResList, new object[] { i }, null), false))
                            {
                                found = true;
                                break;
                            }
                        }
                    }

                    // This resrouce is not the resource alone nor any of its kids  nor
                    // any of its kids parents; NOTE: but it's kids may be involved.
                    if (!found)
                    {
                        functionReturnValue = false;
                    }
                }
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Picks the page filter list and the inner filter for the selected report type, then calls
        /// SetNextJob, so the lists must be set before that call. Report types not listed in the
        /// switch leave mPageFilterList as it was. The method always returns true.
        /// </summary>
        private static bool SetFirstJob()
        {
            switch (mod_settings.SelectedReport)
            {
                case mod_settings.ReportType.ByProgressDuration:
                case mod_settings.ReportType.ByOPCWeighting:
                    {
                        // With code-library filtering, pages follow the code filter list whatever
                        // the report type.
                        if (mod_settings.FilterByCodeLib)
                        {
                            mPageFilterList = m_FilterList_Code;
                        }
                        else
                        {
                            // A one-entry list: NOFILTER followed by the TERMINUS end marker, so
                            // the job runs once with no filter.
                            mPageFilterList = new long[2];
                            mPageFilterList[1] = TERMINUS;
                            mPageFilterList[0] = NOFILTER;
                        }

                        break;
                    }

                case mod_settings.ReportType.ByCostCenter:
                    {

                        // Pick the right filter...

                        if (mod_settings.FilterByCodeLib)
                        {
                            mPageFilterList = m_FilterList_Code;
                        }
                        else if (mod_settings.CostsAsSum)
                        {
                            mPageFilterList = new long[2];
                            mPageFilterList[1] = TERMINUS;
                            mPageFilterList[0] = NOFILTER;
                        }
                        else
                        {
                            mPageFilterList = m_FilterList_Cost;
                        }

                        // Inner filter will have any work needed.

                        if (mod_settings.CostsAsSum)
                        {
                            // UBound is the last index, so a four-element cost list gives a count
                            // of 3. A single-element list gives 0, which isFilteredCost treats as
                            // having no subobjects to search.
                            m_InnerFilter.subobjectsCount = Information.UBound(m_FilterList_Cost, 1);
                            // Builds the comma string that isFilteredCost splits, with the
                            // TERMINUS and NOFILTER markers left out.
                            m_InnerFilter.subobjects = JoinLongArray(ref m_FilterList_Cost, ",");
                        }
                        else
                        {
                            // When costs are not summed, the cost list becomes the inner filter
                            // list as well as the page list, unless code-library filtering chose
                            // the pages.
                            mInnerFilterList = m_FilterList_Cost;
                        }

                        break;
                    }

                case mod_settings.ReportType.ByResource:
                    {

                        // Pick the right filter...

                        if (mod_settings.FilterByCodeLib)
                        {
                            mPageFilterList = m_FilterList_Code;
                        }
                        else if (mod_settings.resourcesAsSum)
                        {
                            mPageFilterList = new long[2];
                            mPageFilterList[1] = TERMINUS;
                            mPageFilterList[0] = NOFILTER;
                        }
                        else
                        {
                            mPageFilterList = m_FilterList_Res;
                        }

                        // Inner filter will have any work needed.

                        if (mod_settings.resourcesAsSum)
                        {
                            // Sets the same count and comma string for resources that
                            // isFilteredResource reads when resourcesAsSum is set.
                            m_InnerFilter.subobjectsCount = Information.UBound(m_FilterList_Res, 1);
                            m_InnerFilter.subobjects = JoinLongArray(ref m_FilterList_Res, ",");
                        }
                        else
                        {
                            // When resources are not summed, the resource list becomes the inner
                            // filter list.
                            mInnerFilterList = m_FilterList_Res;
                        }

                        break;
                    }
            }

            SetNextJob();

            bool functionReturnValue = true;
            return functionReturnValue;
        }

        /// <summary>
        /// Joins every element except TERMINUS and NOFILTER, from LBound through UBound, each
        /// followed by the delimiter. For example, {3, NOFILTER, 8, TERMINUS} gives "3,8". If no
        /// element is kept, the result is an empty string. The array is read but not changed.
        /// </summary>
        private static string JoinLongArray(ref long[] larr, string Delimiter)
        {
            string strHolder = "";

            for (int i = Information.LBound(larr, 1); i <= Information.UBound(larr, 1); i++)
            {
                if (!(larr[i] == TERMINUS | larr[i] == NOFILTER))
                {
                    strHolder = strHolder + Conversions.ToString(larr[i]) + Delimiter;
                }
            }

            if (Strings.Len(strHolder) == 0)
            {
                return "";
            }
            else
            {
                // Each kept element is followed by a delimiter, so the string ends with one; it is
                // trimmed from the end by the delimiter's length.
                if (Operators.CompareString(Strings.Right(strHolder, Strings.Len(Delimiter)), Delimiter, false) == 0)
                {
                    strHolder = Strings.Left(strHolder, Strings.Len(strHolder) - Strings.Len(Delimiter));
                }

                return strHolder;
            }
        }
    }
}
