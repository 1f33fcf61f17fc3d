/*
 * Adds shaded non-working-day column series to an Excel chart, reads earned, ACWP and baseline
 * values from m_DateSlices at a report index, copies the variance worksheet under a cleaned name,
 * and reschedules the project in m_Proj. The chart methods write a height into column K or L of
 * the data sheet, but only on rows whose date slice has zero relative hours. Those bars fill the
 * gaps of a stacked series so non-working days appear as solid blocks. The value getters share the
 * index bounds in m_CT and can scale results against the final baseline value from
 * GetMaxBaselineValue. A successful reschedule sets m_didReschedule, which Finalise reads to undo
 * it once.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.Win32;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;

namespace ZenvoNix
{
    internal sealed partial class PE2
    {
        // Will be telling to add in a third series that shows the non working hours times a big number on any day,
        // so that that day has a block all the way across. And make it all one colour...

        private static void AddNonWorkingSeriesNegative(ref Chart pchart, int LastRow, double lMin) // Negative
        {
            // A minimum of 100 or more is reduced to 99% of itself, so 200 becomes 198; smaller
            // values, including negatives, pass through unchanged and become the shading height.
            if (lMin >= 100.0)
                lMin = lMin / 100.0 * 99.0;

            // Nothing is added to the chart unless ShadeNonworking is set.
            if (mod_settings.ShadeNonworking)
                {
                    // NewSeries appends one series to the chart; s, series_x and series_y all
                    // refer to that same object.
                    object o = ((SeriesCollection)pchart.SeriesCollection(Missing.Value)).NewSeries();
                    Series s = (Series)o;

                    Series series_x = s;

                    // Categories come from column A, rows 2 to LastRow, so LastRow 40 gives
                    // "A2:A40". These rows must be the same ones the other series use, so the bars
                    // line up.
                    object Xvals = ((Worksheet)((Workbook)m_xlbook).Sheets[m_dataPageName]).Range["A2:A" + Conversions.ToString(LastRow)];

                    series_x.XValues = Xvals;

                    Series series_y = s;
                    // Column L holds the negative shading heights; its cells are filled only by
                    // the loop below, so only non-working days produce a bar.
                    series_y.Values = ((Worksheet)((Workbook)m_xlbook).Sheets[m_dataPageName]).Range["L2:L" + Conversions.ToString(LastRow)];
                    series_y.ChartType = XlChartType.xlColumnStacked;
                    // Unlike the positive series, this one is named REMOVE, and the first legend
                    // entry is deleted at the end of this method.
                    series_y.Name = "REMOVE";

                    ((ChartGroup)pchart.ChartGroups(1)).Overlap = 100;
                    ((ChartGroup)pchart.ChartGroups(1)).GapWidth = 0;

                    // Border and fill share colour index 20 with a solid pattern, and the gap
                    // width is 0, so neighbouring non-working days merge into one block.
                    series_y.Border.ColorIndex = 20;
                    series_y.Border.Weight = 2;
                    series_y.Border.LineStyle = 1;
                    series_y.Interior.ColorIndex = 20;
                    series_y.Interior.Pattern = XlPattern.xlPatternSolid;

                    series_y = null;

                    var v = (Worksheet)((Workbook)m_xlbook).Sheets[m_dataPageName];

                    // The checked conversion throws OverflowException if the long start index does
                    // not fit in an int.
                    int value = checked((int)m_CT.dateSlice_StartIndex);
                    checked
                    {
                        int i = (int)m_CT.dateSlice_EndIndex;
                        // The range from dateSlice_StartIndex to dateSlice_EndIndex is inclusive,
                        // and each slice's ssrow gives the sheet row that is written.
                        for (int myindex = value; myindex <= i; ++myindex)
                        {
                            // The test is an exact comparison with 0.0, so any day with even a
                            // small number of relative hours stays unshaded.
                            if (m_DateSlices[myindex].ThisDaysRelativeHrs == 0.0)
                                v.Cells[m_DateSlices[myindex].ssrow, 12] = lMin;
                        }
                    }

                    v = null;
                    // DoEvents processes pending Windows Forms messages before the axis settings
                    // are changed.
                    System.Windows.Forms.Application.DoEvents();
                    ((Axis)pchart.Axes(XlAxisType.xlCategory)).Crosses = (XlAxisCrosses)Microsoft.Office.Interop.Excel.Constants.xlCross;
                    ((Axis)pchart.Axes(XlAxisType.xlCategory)).AxisBetweenCategories = true;
                    ((LegendEntry)pchart.Legend.LegendEntries(1)).Delete();

                }
        }

        /// <summary>
        /// Mirrors AddNonWorkingSeriesNegative, with three differences. It writes lMaxY into column
        /// K (11), keeps its legend entry under a translated name, and sets the category axis to
        /// cross at the corner rather than at xlCross.
        /// </summary>
        private static void AddNonWorkingSeriesPositive(ref Chart pchart, int LastRow, double lMaxY)  // Positive numbers
        {
            // For example, an lMaxY of 150 is written as 148.5, and 80 stays 80.
            if (lMaxY >= 100.0)
                lMaxY = lMaxY / 100.0 * 99.0; // as the actual cell is 99, but the kpi returns *100
            // Will be telling to add in a third series that shows the non working hours times a big number on any day,
            // so that that day has a block all the way across. And make it all one colour...

            if (mod_settings.ShadeNonworking)
                {
                    object o = ((SeriesCollection)pchart.SeriesCollection(Missing.Value)).NewSeries();
                    Series s = (Series)o;

                    Series series_x = s;

                    object Xvals = ((Worksheet)((Workbook)m_xlbook).Sheets[m_dataPageName]).Range["A2:A" + Conversions.ToString(LastRow)];

                    series_x.XValues = Xvals;

                    Series series_y = s;
                    // Column K is the positive shading column; only the loop below puts values in
                    // it.
                    series_y.Values = ((Worksheet)((Workbook)m_xlbook).Sheets[m_dataPageName]).Range["K2:K" + Conversions.ToString(LastRow)];
                    series_y.ChartType = XlChartType.xlColumnStacked;
                    series_y.Name = Langs.GT("NonWorking"); ;  // Must not be "REMOVE", otherwise static will add it in later and we don't want a static.

                    ((ChartGroup)pchart.ChartGroups(1)).Overlap = 100;
                    ((ChartGroup)pchart.ChartGroups(1)).GapWidth = 0;

                    series_y.Border.ColorIndex = 20;
                    series_y.Border.Weight = 2;
                    // xlContinuous is the named form of the value 1 used for the border in the
                    // negative series.
                    series_y.Border.LineStyle = XlLineStyle.xlContinuous;
                    series_y.Interior.ColorIndex = 20;
                    series_y.Interior.Pattern = XlPattern.xlPatternSolid;

                    series_y = null;

                    var v = (Worksheet)((Workbook)m_xlbook).Sheets[m_dataPageName];

                    int value = checked((int)m_CT.dateSlice_StartIndex);
                    checked
                    {
                        int i = (int)m_CT.dateSlice_EndIndex;
                        for (int myindex = value; myindex <= i; ++myindex)
                        {
                            // Column 11 is K, the same column the series values were bound to
                            // above.
                            if (m_DateSlices[myindex].ThisDaysRelativeHrs == 0.0)
                                v.Cells[m_DateSlices[myindex].ssrow, 11] = lMaxY;
                        }
                    }

                    v = null;
                    // The legend entry is not deleted here, so the translated NonWorking entry
                    // remains visible.
                    System.Windows.Forms.Application.DoEvents();

                    ((Axis)pchart.Axes(XlAxisType.xlCategory)).Crosses = (XlAxisCrosses)Microsoft.Office.Interop.Excel.Constants.xlCorner;
                    ((Axis)pchart.Axes(XlAxisType.xlCategory)).AxisBetweenCategories = true;
                }
        }



        /// <summary>
        /// IIf evaluates both Langs.GT calls before choosing. A strictly positive testVal gives the
        /// Ahead text, and zero or a negative value gives Behind, so 0.0 reads as Behind.
        /// </summary>
        private static string AhBh(double testVal)
        {
            string AheadBehind = Conversions.ToString(Interaction.IIf(testVal > 0.0, Langs.GT("_Ahead"), Langs.GT("_Behind")));

            return AheadBehind;
        }

        /// <summary>
        /// An index equal to either Earned bound, or outside them, is replaced by Earned_EndIndex.
        /// The | operator evaluates both comparisons.
        /// </summary>
        private static double GetACWPValueatReportDateAsPercentage(long Rindx)
        {
            // If an invalid day has been picked up we will use last day in the range.
            if (m_CT.Earned_EndIndex <= Rindx | Rindx <= m_CT.Earned_StartIndex)
                Rindx = m_CT.Earned_EndIndex;

            double why;
            why = m_DateSlices[(int)Rindx].acwp;

            // A zero acwp returns at once, without calling GetMaxBaselineValue.
            if (why == 0)
            {
                return 0;
            }

            else
            {

                // When Y_Axis_As_Percentage is true, the raw acwp is returned unscaled. Otherwise
                // it is divided by the final baseline value, so acwp 30 with a total of 120 gives
                // 25.
                if (mod_settings.Y_Axis_As_Percentage == false)
                {
                    double Total = GetMaxBaselineValue();
                    // A zero total becomes 1 to avoid dividing by zero. The value then only gains
                    // a factor of 100, so 0.4 becomes 40.
                    if (Total == 0)
                        Total = 1;
                    why = why / Total * 100.0;
                }

                return why;
            }
        }

        /// <summary>
        /// Same bound handling as the ACWP version: an index on or outside either Earned bound uses
        /// Earned_EndIndex.
        /// </summary>
        private static double GetEarnedValueatReportDateAsPercentage(long Rindx)
        {
            // If an invalid day has been picked up we will use last day in the range.
            if (m_CT.Earned_EndIndex <= Rindx | Rindx <= m_CT.Earned_StartIndex)
                Rindx = m_CT.Earned_EndIndex;

            double ev;
            ev = m_DateSlices[(int)Rindx].EarnedUnits;

            if (ev == 0)
            {
                return 0;
            }

            else
            {

                // An EarnedUnits of 50 against a final baseline value of 200 returns 25. With
                // Y_Axis_As_Percentage set, 50 is returned as is.
                if (mod_settings.Y_Axis_As_Percentage == false)
                {
                    double Total = GetMaxBaselineValue();
                    if (Total == 0)
                        Total = 1;
                    ev = ev / Total * 100.0;
                }

                return ev;
            }
        }

        /// <summary>
        /// The bounds here are strict, so the start and end indices are read directly, and only an
        /// index outside them falls back to Earned_EndIndex. The result is in raw units and is
        /// never scaled.
        /// </summary>
        private static double GetEarnedValueatReportDate(long Rindx)
        {
            double earnedValue;
            if (m_CT.Earned_EndIndex < Rindx | Rindx < m_CT.Earned_StartIndex)
                earnedValue = m_DateSlices[(int)m_CT.Earned_EndIndex].EarnedUnits;
            else
                earnedValue = m_DateSlices[(int)Rindx].EarnedUnits;

            return earnedValue;



        }

        /// <summary>
        /// Range-checks against the ACWP bounds. An out-of-range index reads acwp from the same
        /// fallback slice that GetEarnedValueatReportDate uses.
        /// </summary>
        private static double GetACWPValueatReportDate(long Rindx)
        {
            double acwpValue;
            if (m_CT.ACWP_EndIndex < Rindx | Rindx < m_CT.ACWP_StartIndex)
                acwpValue = m_DateSlices[(int)m_CT.Earned_EndIndex].acwp;
            else
                acwpValue = m_DateSlices[(int)Rindx].acwp;

            return acwpValue;
        }

        /// <summary>
        /// Hours 13 to 23 return true; hour 12 and earlier return false.
        /// </summary>
        private static bool isPm(DateTime time)
        {
            if (DateAndTime.Hour(time) > 12)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the selected baseline's last cumulative value, read at that series' own end
        /// index, for use as the 100% denominator. An unmatched option returns 0, which the callers
        /// above turn into 1.
        /// </summary>
        private static double GetMaxBaselineValue()
        {
            switch (mod_settings.ReportingBaseline)
            {
                case mod_settings.ReportAgainst.asap:
                    return m_DateSlices[(int)m_CT.PlannedUnitsASAP_EndIndex].PlannedUnitsASAP;

                case mod_settings.ReportAgainst.alap:
                    return m_DateSlices[(int)m_CT.PlannedUnitsALAP_EndIndex].PlannedUnitsALAP;

                case mod_settings.ReportAgainst.neither:
                    return m_DateSlices[(int)m_CT.LiveUnits_EndIndx].LiveUnits;
            }
            return 0;
        }

        /// <summary>
        /// Returns the value at indx as a percentage of the same series' value at its end index, so
        /// 50 against 200 gives 25. The value is returned unchanged when Y_Axis_As_Percentage is
        /// set or the value is zero. indx is used as given, without a range check.
        /// </summary>
        private static double GetBaselineValueAtReportDateAsPercentage(long indx)
        {
            switch (mod_settings.ReportingBaseline)
            {
                case mod_settings.ReportAgainst.asap:
                    double asap = m_DateSlices[(int)indx].PlannedUnitsASAP;
                    if (!(mod_settings.Y_Axis_As_Percentage || asap == 0.0))
                        asap = asap / m_DateSlices[(int)m_CT.PlannedUnitsASAP_EndIndex].PlannedUnitsASAP * 100.0;
                    return asap;


                case mod_settings.ReportAgainst.alap:
                    double alap = m_DateSlices[(int)indx].PlannedUnitsALAP;
                    if (!(mod_settings.Y_Axis_As_Percentage || alap == 0.0))
                        alap = alap / m_DateSlices[(int)m_CT.PlannedUnitsALAP_EndIndex].PlannedUnitsALAP * 100.0;
                    return alap;


                case mod_settings.ReportAgainst.neither:
                    double Live = m_DateSlices[(int)indx].LiveUnits;
                    if (!(mod_settings.Y_Axis_As_Percentage || Live == 0.0))
                        Live = Live / m_DateSlices[(int)m_CT.LiveUnits_EndIndx].LiveUnits * 100.0;
                    return Live;


                // Assert flags an unexpected option; execution then falls through to return 0.
                default:
                    Assert(false);
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Same selection as the percentage version but returns the raw units at indx.
        /// </summary>
        private static double GetBaselineValueAtReportDate(long indx)
        {
            switch (mod_settings.ReportingBaseline)
            {
                case mod_settings.ReportAgainst.asap:
                    return m_DateSlices[(int)indx].PlannedUnitsASAP;


                case mod_settings.ReportAgainst.alap:
                    return m_DateSlices[(int)indx].PlannedUnitsALAP;


                case mod_settings.ReportAgainst.neither:
                    return m_DateSlices[(int)indx].LiveUnits;


                default:
                    Assert(false);
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Scans the selected series from its start index and returns the first index whose
        /// cumulative value reaches val. With values 10, 25, 40 and a val of 20, it returns the
        /// index holding 25.
        /// </summary>
        private static int getBaselineIndxForValue(double val)
        {
            // -9.0 is a sentinel meaning nothing matched. A double is used so the comparison and
            // Math.Round below work on one type.
            double foundIndx = -9.0;
            checked
            {
                long indx;
                switch (mod_settings.ReportingBaseline)
                {
                    case mod_settings.ReportAgainst.asap:
                        long asapEndIndx = m_CT.PlannedUnitsASAP_EndIndex;
                        indx = m_CT.PlannedUnitsASAP_StartIndex;
                        while (indx <= asapEndIndx)
                        {
                            if (m_DateSlices[(int)indx].PlannedUnitsASAP >= val)
                            {
                                foundIndx = (double)indx;
                                break;
                            }
                            indx += 1L;
                        }
                        break;
                    case mod_settings.ReportAgainst.alap:
                        long alapEndIndx = m_CT.PlannedUnitsALAP_EndIndex;
                        indx = m_CT.PlannedUnitsALAP_StartIndex;
                        while (indx <= alapEndIndx)
                        {
                            if (m_DateSlices[(int)indx].PlannedUnitsALAP >= val)
                            {
                                foundIndx = (double)indx;
                                break;
                            }
                            indx += 1L;
                        }
                        break;
                    case mod_settings.ReportAgainst.neither:
                        long liveEndIndx = m_CT.LiveUnits_EndIndx;
                        indx = m_CT.LiveUnits_StartIndex;
                        while (indx <= liveEndIndx)
                        {
                            if (m_DateSlices[(int)indx].LiveUnits >= val)
                            {
                                foundIndx = (double)indx;
                                break;
                            }
                            indx += 1L;
                        }
                        break;
                    default:
                        Assert(false);
                        break;
                }
                // If no slice reached val, or the option was unknown, the result becomes
                // dateSlice_EndIndex.
                if (foundIndx == -9)                     // Force it to work if not found.
                    foundIndx = m_CT.dateSlice_EndIndex;

                return (int)Math.Round(foundIndx);
            }

        }


        /// <summary>
        /// Replaces the characters Excel forbids in worksheet names (* \ / [ ] : ?) with ~, and
        /// turns a straight apostrophe into a typographic one. For example, "Q1/Q2: Plan" becomes
        /// "Q1~Q2~ Plan".
        /// </summary>
        private static string cleanName(string name)
        {
            name = Microsoft.VisualBasic.Strings.Replace(name, "*", "~");
            name = Microsoft.VisualBasic.Strings.Replace(name, @"\", "~");
            name = Microsoft.VisualBasic.Strings.Replace(name, @"/", "~");
            name = Microsoft.VisualBasic.Strings.Replace(name, @"[", "~");
            name = Microsoft.VisualBasic.Strings.Replace(name, @"]", "~");
            name = Microsoft.VisualBasic.Strings.Replace(name, @":", "~");
            name = Microsoft.VisualBasic.Strings.Replace(name, @"?", "~");
            name = Microsoft.VisualBasic.Strings.Replace(name, @"'", "’");
            return name;
        }

        /// <summary>
        /// Copying before Sheets[1] makes the copy the first sheet, so Worksheets[1] is the new
        /// one. Excel gives it the source name plus " (2)", and the Assert checks for that name.
        /// </summary>
        private static void CopyVarianceGraph()
        {
            // Copies the Variance Graph worksheet to the file.
            // Leaves it 'current".
            ((Worksheet)((Workbook)m_xlbook).Worksheets[Langs.GT("tpage_TCT")]).Copy(((Workbook)m_xlbook).Sheets[1]);
            m_xlSheet = ((Workbook)m_xlbook).Worksheets[1];

            Assert(Operators.ConditionalCompareObjectEqual(((Worksheet)m_xlSheet).Name, Langs.GT("tpage_TCT") + " (2)", false));

            // The name is cleaned before truncation; 31 characters is Excel's maximum worksheet
            // name length.
            m_varianceName = cleanName(m_varianceName);

            // Limit the length of the name to 31 chars.
            if (Strings.Len(m_varianceName) > 31)
                m_varianceName = Strings.Left(m_varianceName, 31);


            ((Worksheet)m_xlSheet).Name = m_varianceName;
        }

        /// <summary>
        /// Returns true on every path. No reschedule happens when forecasts are off or for the
        /// Estimated and NoReshedule options; only FullReschedule calls RescheduleByScope.
        /// </summary>
        private static bool RescheduleScope()
        {
            if (!mod_settings.CalculateForecasts)
                // Not doing a forecast, no need to recalculate proj'n.
                return true;

            switch (mod_settings.RescheduleOption)
            {
                case mod_settings.RescheduleOpt.FullReschedule:
                    // do reshedule
                    RescheduleByScope();
                    break;

                case mod_settings.RescheduleOpt.Estimated:
                    break;

                case mod_settings.RescheduleOpt.NoReshedule:
                    break;


                default:
                    Assert(false);
                    break;
            }

            return true;
        }

        // What scope.
        private static bool RescheduleByScope()
        {
            // Sets ProgressPeriodForStraightening to the current progress period, then reschedules
            // the bars the report scope selects. Any exception is logged and returns false,
            // leaving m_didReschedule as it was, so Finalise will not undo.
            try
            {
                Teamplan.User user = m_Proj.CurrentUser();
                user.ProgressPeriodForStraightening = user.CurrentProgressPeriod;

                switch (mod_settings.SelectedReportScope)
                {
                    case mod_settings.ReportScope.cAllOpen:
                        // cAllOpen and cProject both reschedule the bars built from
                        // m_rescheduleChartIds.
                        m_Proj.RescheduleBars(IDsToBarArray(m_rescheduleChartIds), true);
                        break;

                    case mod_settings.ReportScope.cBranch:
                        // The branch scope uses only the first ID; per the existing comment, 0 is
                        // swapped for 37.
                        int chartId = m_rescheduleChartIds[0];

                        if (chartId == 0)
                            chartId = 37;   // IE if ID is For Print only = 0, then use PROJECT otherwise it Crashes.
                        Teamplan.ExpandedTask expandedTask = (Teamplan.ExpandedTask)m_Proj.ObjectFromID(chartId);
                        m_Proj.Reschedule(expandedTask, true);
                        break;

                    case mod_settings.ReportScope.cProject:
                        m_Proj.RescheduleBars(IDsToBarArray(m_rescheduleChartIds), true);
                        break;

                    case mod_settings.ReportScope.cView:
                        // If no bar chart view exists, GetAllBarsInView returns a one-element
                        // array holding null, and that array is passed on.
                        m_Proj.RescheduleBars(GetAllBarsInView(m_Proj), true);
                        break;

                }


                // The flag is set after notification processing finishes, and also when the scope
                // matched no case, so Finalise then issues one Undo.
                m_Proj.WaitForNotificationProcessing();
                System.Windows.Forms.Application.DoEvents();
                m_didReschedule = true;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                logError(ex.Message + ".In Reschedule");
                ProjectData.ClearProjectError();
                return false;
            }

            return true;
        }


        // Convert a bunch of Ids to a bar array for use in BarArrays.
        private static Teamplan.Bar[] IDsToBarArray(int[] IDs)
        {
            // The array has one slot per ID; UBound gives the last index, so adding 1 gives the
            // length. IDs of zero or less are skipped and valid bars are packed from slot 0. For
            // {5, 0, 9}, the bars for 5 and 9 fill slots 0 and 1, and slot 2 stays null.
            Teamplan.Bar[] barList = new Teamplan.Bar[checked(Information.UBound(IDs, 1) + 1)];

            int barIndx = -1;
            int lastId = Information.UBound(IDs, 1);
            int idIndx = 0;
            while (idIndx <= lastId)
            {
                if (IDs[idIndx] > 0)
                {
                    barIndx = checked(barIndx + 1);
                    Teamplan.TaskBase task = (Teamplan.TaskBase)m_Proj.ObjectFromID(IDs[idIndx]);
                    barList[barIndx] = task.Bar;

                }
                checked { ++idIndx; }
            }

            return barList;
        }

        /// <summary>
        /// Has no ID filter: every ID must resolve to an ExpandedTask, and its ChildBars is cast to
        /// Bar, one per slot.
        /// </summary>
        private static Teamplan.Bar[] ExpandedIDsToBarArray(int[] IDs)
        {
            Teamplan.Bar[] barList = new Teamplan.Bar[checked(Information.UBound(IDs, 1) + 1)];

            int lastId = Information.UBound(IDs, 1);
            int idIndx = 0;
            while (idIndx <= lastId)
            {
                Teamplan.ExpandedTask expTask = (Teamplan.ExpandedTask)m_Proj.ObjectFromID(IDs[idIndx]);
                barList[idIndx] = (Teamplan.Bar)expTask.ChildBars;
                checked { ++idIndx; }
            }

            return barList;
        }

        /// <summary>
        /// AllBarIds is read late-bound, so each element is fetched with LateIndexGet. Only IDs
        /// above zero are turned into bars and packed from the front.
        /// </summary>
        private static Teamplan.Bar[] GetAllBarsInView(Teamplan.Project TpProj)
        {
            Teamplan.Bar[] bars = new Teamplan.Bar[1];
            Teamplan.BarChartView myView = GetBarChartView(TpProj);
            if (myView == null)
                return bars;

            var barList = myView.AllBarIds();

            bars = new Teamplan.Bar[checked(Information.UBound((Array)barList, 1) + 1)];

            int barIndx = -1;
            int lastId = Information.UBound((Array)barList, 1);
            int idIndx = 0;
            while (idIndx <= lastId)
            {
                if (Operators.ConditionalCompareObjectGreater(NewLateBinding.LateIndexGet(barList, new object[1] { idIndx }, null), 0, false))
                {
                    barIndx = checked(barIndx + 1);
                    bars[barIndx] = (Teamplan.Bar)TpProj.ObjectFromID(Conversions.ToInteger(NewLateBinding.LateIndexGet(barList, new object[1] { idIndx }, null)));
                }
                checked { ++idIndx; }
            }
            // The array is trimmed only when two or more bars were found. With one bar or none it
            // keeps its full length.
            if (barIndx > 0)
                bars = (Teamplan.Bar[])Utils.CopyArray(bars, new Teamplan.Bar[checked(barIndx + 1)]);


            return bars;
        }

        // Get the Gantt Chart View Required.
        private static Teamplan.BarChartView GetBarChartView(Teamplan.Project TpProj)
        {
            // The current view is used when it is a bar chart. Otherwise the first bar chart view
            // in Views is used. With no current view, or no bar chart view at all, a message box
            // is shown and null is returned.
            Teamplan.BarChartView barChartView = null;

            if (TpProj.CurrentView == null)
            {
                Interaction.MsgBox(Langs.GT("OpenView"), MsgBoxStyle.Critical, Langs.GT("AppTitle"));
                return null;
            }
            else
            {
                if (TpProj.CurrentView.type == Teamplan.ppViewType.ppViewBarChart)
                {
                    barChartView = (Teamplan.BarChartView)TpProj.CurrentView;
                }
                else
                {
                    foreach (var view in TpProj.Views)
                    {
                        if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(view, null, "type", new object[0], null, null, null), Teamplan.ppViewType.ppViewBarChart, false))
                        {
                            barChartView = (Teamplan.BarChartView)view;
                            break;
                        }
                    }
                    if (barChartView == null)
                    {
                        Interaction.MsgBox(Langs.GT("BCVRequired"), MsgBoxStyle.Critical, Langs.GT("AppTitle"));
                        return null;
                    }
                }

                return barChartView;
            }

        }

        private static Teamplan.Bar[] BuildBarListFromTaskList()
        {
            // We don't want any duplicates in the BarVirtualArray or Reschedule returns an error.
            List<int> UniqueCollection = new List<int>();

            // Sized to hold every task in m_taskList. barCount tracks how many unique bars have
            // been stored so far.
            Teamplan.Bar[] bars = new Teamplan.Bar[checked(Information.UBound(m_taskList, 1) + 1)];
            Teamplan.Bar bar;
            int barCount = 0;

            // The task objects are kept in m_liveTaskbases as well as used here; each one's Bar
            // supplies the ID for the duplicate check.
            m_liveTaskbases = (object[])m_Proj.ObjectsFromID(m_taskList);
            foreach (object o in m_liveTaskbases)
            {
                bar = ((Teamplan.TaskBase)o).Bar;
                // List.Contains is a linear search, so checking n tasks costs up to n squared
                // comparisons. When several tasks share one bar, the first task seen supplies it.
                if (!UniqueCollection.Contains(bar.ID))
                {
                    UniqueCollection.Add(bar.ID); // Do it to the LIST
                    bars[barCount] = bar;
                    checked { ++barCount; }
                }
            }

            // Resize the array.
            bars = (Teamplan.Bar[])Utils.CopyArray(bars, new Teamplan.Bar[checked(barCount - 1 + 1)]);


            return bars;
        }



        /// <summary>
        /// Reschedules the expanded task with ID 37, handling the flag and errors as
        /// RescheduleByScope does.
        /// </summary>
        [Obsolete]
        private static bool RescheduleWholeProject()
        {
            try
            {
                LogMsg(Langs.GT("Rescheduling"), true);
                Teamplan.ExpandedTask expandedTask = (Teamplan.ExpandedTask)m_Proj.ObjectFromID(37);
                m_Proj.Reschedule(expandedTask, true);
                m_Proj.WaitForNotificationProcessing();
                System.Windows.Forms.Application.DoEvents();
                m_didReschedule = true;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                logError(ex.Message);
                ProjectData.ClearProjectError();
                return false;
            }

            return true;
        }

        /// <summary>
        /// A single Undo reverses the reschedule. Clearing the flag makes a second call do nothing,
        /// and the method returns true either way.
        /// </summary>
        private static bool Finalise()
        {
            if (m_didReschedule)
            {
                LogMsg(Langs.GT("UndoReschedule"), true);
                m_Proj.Undo();
                m_didReschedule = false;
            }
            return true;
        }
    }
}
