/*
 * Widens the date-slice window held in m_CT so that it covers the earned, actual-cost and forecast
 * ranges and the report date. It fills the actual-cost forecast by shifting live units by an
 * offset, then writes one spreadsheet row per date slice to the worksheet named by m_dataPageName.
 * Each time an end index is raised, it is passed to ExtendRangeEnd. Each series column gets a zero
 * in the row before its first value, so its line starts from zero. Each slice's row is stored in
 * ssrow, the last data row in m_lastRow, and progress is reported to the wizard form.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Windows.Forms;

namespace ZenvoNix
{
    internal sealed partial class PE2
    {

        private static bool WriteDataToExcel()
        {

            LogMsg(Langs.GT("WritingPage") + m_dataPageName, true);
            // When alternate actuals are used with the by-cost-center report, the actual-cost
            // range keeps its current indexes; otherwise it is copied from the earned range.
            if (mod_settings.UseAlterenateActuals && mod_settings.SelectedReport == mod_settings.ReportType.ByCostCenter)
            {
            }
            else
            {
                m_CT.ACWP_StartIndex = m_CT.Earned_StartIndex;
                m_CT.ACWP_EndIndex = m_CT.Earned_EndIndex;
            }

            // The window's end is raised to the earned end and its start lowered to the earned
            // start; the same is then done for the actual-cost range.
            if (m_CT.dateSlice_EndIndex < m_CT.Earned_EndIndex)
            {
                m_CT.dateSlice_EndIndex = m_CT.Earned_EndIndex;
                ExtendRangeEnd(m_CT.dateSlice_EndIndex);
            }

            if (m_CT.dateSlice_StartIndex > m_CT.Earned_StartIndex )
            {
                m_CT.dateSlice_StartIndex = m_CT.Earned_StartIndex;
            }

            if (m_CT.dateSlice_EndIndex < m_CT.ACWP_EndIndex)
            {
                m_CT.dateSlice_EndIndex = m_CT.ACWP_EndIndex;
                ExtendRangeEnd(m_CT.dateSlice_EndIndex);
            }

            if (m_CT.dateSlice_StartIndex > m_CT.ACWP_StartIndex)
            {
                m_CT.dateSlice_StartIndex = m_CT.ACWP_StartIndex;
            }

            // A forecast whose start equals its end is stretched by one slice, and the start value
            // is copied into the new end slice. For example, start=end=10 becomes 10..11, with
            // slice 11 holding slice 10's units.
            if (m_CT.EarnedForecast_endindex - m_CT.EarnedForecast_StartIndex == 0)
            {
                m_CT.EarnedForecast_endindex += 1;
                if (m_CT.EarnedForecast_endindex > m_CT.dateSlice_EndIndex)
                {
                    ExtendRangeEnd(m_CT.EarnedForecast_endindex);
                }
                m_DateSlices[(int)m_CT.EarnedForecast_endindex].EarnedForecastUnits = m_DateSlices[(int)m_CT.EarnedForecast_StartIndex].EarnedForecastUnits;
            }

            m_CT.ACWPForecast_StartIndex = m_CT.EarnedForecast_StartIndex;
            m_CT.ACWPForecast_EndIndex = m_CT.EarnedForecast_endindex;

            // With alternate actuals, the actual-cost forecast begins at the last actual slice
            // instead of at the earned forecast start.
            if (mod_settings.UseAlterenateActuals)
            {
                m_CT.ACWPForecast_StartIndex = m_CT.ACWP_EndIndex;
            }

            // The offset lines the forecast up with the actual cost at its last slice. For
            // example, acwp 120 at the ACWP end and live units 100 at the earned end give 20, so
            // each forecast slice becomes its live units plus 20.
            float CostOffsetUnits = (float)(m_DateSlices[(int)m_CT.ACWP_EndIndex].acwp - m_DateSlices[(int)m_CT.Earned_EndIndex].LiveUnits);
            // When the actual cost at that slice is zero, the forecast spans the live-units range
            // instead, with no offset, so it equals live units.
            if (m_DateSlices[((int)m_CT.ACWP_EndIndex)].acwp == 0)
            {
                m_CT.ACWPForecast_StartIndex = m_CT.LiveUnits_StartIndex;
                m_CT.ACWPForecast_EndIndex = m_CT.LiveUnits_EndIndx;
                CostOffsetUnits = 0f;
            }

            for (long i = m_CT.ACWPForecast_StartIndex, loopTo = m_CT.ACWPForecast_EndIndex; i <= loopTo; i++)
            {
                m_DateSlices[(int)i].ACWPForecastUnits = m_DateSlices[(int)i].LiveUnits + CostOffsetUnits;
            }

            // Smoothing runs after both forecast ranges are final and before any cell is written.
            SmoothBCWP();

            long I;
            long start, end, CurDateSliceIndex;
            long CurRow = 2L;
            long DateSlicesExtent;
            bool PlannedASAPIncluded = false;
            bool PlannedALAPIncluded = false;
            bool EarnedIncluded = false;
            bool EarnedForecastIncluded = false;
            bool ACWPIncluded = false;
            bool ACWPForecastIncluded = false;
            long RelativeDateIndex;

            // The window is kept to at least seven slices past its start. For example, an extent
            // of 3 calls ExtendRangeEnd with end + 4.
            DateSlicesExtent = m_CT.dateSlice_EndIndex - m_CT.dateSlice_StartIndex;
            if (DateSlicesExtent < 7L)
            {
                ExtendRangeEnd(m_CT.dateSlice_EndIndex + (7L - DateSlicesExtent));
            }

            m_xlSheet = m_xlbook.Worksheets[2];
            m_xlSheet = m_xlbook.Worksheets[m_dataPageName];

            // Row 1 holds the column headers. Each header is written only if its cell's text is
            // empty, so headers already present in the sheet are kept.
            I = 1L;
            if (Operators.ConditionalCompareObjectEqual(m_xlSheet.Cells[I, 1].text, "", false))
                m_xlSheet.Cells[I, 1].value = Langs.GT("ch_Date" );
            if (Operators.ConditionalCompareObjectEqual(m_xlSheet.Cells[I, 2].text, "", false))
                m_xlSheet.Cells[I, 2].value = Langs.GT("ch_Live" );
            if (Operators.ConditionalCompareObjectEqual(m_xlSheet.Cells[I, 3].text, "", false))
                m_xlSheet.Cells[I, 3].value = Langs.GT("ch_PlannedASAP" );
            if (Operators.ConditionalCompareObjectEqual(m_xlSheet.Cells[I, 4].text, "", false))
                m_xlSheet.Cells[I, 4].value = Langs.GT("ch_PlannedALAP" );
            if (Operators.ConditionalCompareObjectEqual(m_xlSheet.Cells[I, 5].text, "", false))
                m_xlSheet.Cells[I, 5].value = Langs.GT("ch_Earned" );
            if (Operators.ConditionalCompareObjectEqual(m_xlSheet.Cells[I, 6].text, "", false))
                m_xlSheet.Cells[I, 6].value = Langs.GT("ch_Earned_F" );
            if (Operators.ConditionalCompareObjectEqual(m_xlSheet.Cells[I, 7].text, "", false))
                m_xlSheet.Cells[I, 7].value = Langs.GT("ch_Actual" );
            if (Operators.ConditionalCompareObjectEqual(m_xlSheet.Cells[I, 8].text, "", false))
                m_xlSheet.Cells[I, 8].value = Langs.GT("ch_Actual_F" );
            if (Operators.ConditionalCompareObjectEqual(m_xlSheet.Cells[I, 9].text, "", false))
                m_xlSheet.Cells[I, 9].value = Langs.GT("");
            if (Operators.ConditionalCompareObjectEqual(m_xlSheet.Cells[I, 10].text, "", false))
                m_xlSheet.Cells[I, 10].value = Langs.GT("ch_ReportDate" );
            if (Operators.ConditionalCompareObjectEqual(m_xlSheet.Cells[I, 11].text, "", false))
                m_xlSheet.Cells[I, 11].value = Langs.GT("ch_NonWorking" );

            // A non-empty earned or actual range marks its forecast column as already started, so
            // that forecast gets no leading zero of its own.
            if (m_CT.Earned_EndIndex >= m_CT.Earned_StartIndex)
                EarnedForecastIncluded = true;
            if (m_CT.ACWP_EndIndex >= m_CT.ACWP_StartIndex)
                ACWPForecastIncluded = true;

            // The report date is converted to a day count from the first slice's date and clamped
            // at 0. The window is then widened so it contains that index.
            RelativeDateIndex = DateAndTime.DateDiff(DateInterval.Day, m_DateSlices[0].Slicedate, m_RepDate, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1);

            if (RelativeDateIndex < 0L)
                RelativeDateIndex = 0L;
            if (m_CT.dateSlice_StartIndex > RelativeDateIndex)
                m_CT.dateSlice_StartIndex = RelativeDateIndex;
            if (m_CT.dateSlice_EndIndex < RelativeDateIndex)
                ExtendRangeEnd(RelativeDateIndex);

            // Writing starts one slice before the window start when one exists. This leaves a row
            // where series beginning at the window start can show their leading zero.
            start = m_CT.dateSlice_StartIndex;
            end = m_CT.dateSlice_EndIndex;
            if (start > 0L)
                start -= 1L;

            // The progress job is sized end - start, while the loop runs end - start + 1 times.
            mod_settings.c_frm_Wizard.UI30Job(end - start);

            mod_settings.c_frm_Wizard.WriteStatusText(Langs.GT("WriteToExcel"));
            // Data rows begin at row 2, directly below the headers.
            for (CurDateSliceIndex = start; CurDateSliceIndex <= end; CurDateSliceIndex++)
            {
                m_DateSlices[(int)CurDateSliceIndex].ssrow = (int)CurRow;
                m_xlSheet.Cells[CurRow, 1].value = m_DateSlices[(int)CurDateSliceIndex].Slicedate;
                m_xlSheet.Cells[CurRow, 2].value = m_DateSlices[(int)CurDateSliceIndex].LiveUnits;

                // The planned columns are written from their start index to the end of the window,
                // but only when their range spans more than one index. Unlike the other series,
                // they have no upper-bound check.
                if (CurDateSliceIndex >= m_CT.PlannedUnitsASAP_StartIndex & m_CT.PlannedUnitsASAP_EndIndex > m_CT.PlannedUnitsASAP_StartIndex)
                {
                    m_xlSheet.Cells[CurRow, 3].value = m_DateSlices[(int)CurDateSliceIndex].PlannedUnitsASAP ;
                    if (!PlannedASAPIncluded)
                    {
                        // On a series' first value, the row above gets 0, but only when that row
                        // is a data row (CurRow > 2) and not the header row.
                        if (CurRow > 2L)
                            m_xlSheet.Cells[CurRow - 1, 3].value = 0;
                        PlannedASAPIncluded = true;
                    }
                }

                if (CurDateSliceIndex >= m_CT.PlannedUnitsALAP_StartIndex & m_CT.PlannedUnitsALAP_StartIndex < m_CT.PlannedUnitsALAP_EndIndex)
                {
                    m_xlSheet.Cells[CurRow, 4].value = m_DateSlices[(int)CurDateSliceIndex].PlannedUnitsALAP;
                    if (!PlannedALAPIncluded)
                    {
                        if (CurRow > 2L)
                            m_xlSheet.Cells[CurRow - 1, 4].value = 0;
                        PlannedALAPIncluded = true;
                    }
                }

                if (CurDateSliceIndex >= m_CT.Earned_StartIndex & CurDateSliceIndex <= m_CT.Earned_EndIndex)
                {
                    m_xlSheet.Cells[CurRow, 5].value = m_DateSlices[(int)CurDateSliceIndex].EarnedUnits;
                    if (!EarnedIncluded)
                    {
                        if (CurRow > 2L)
                            m_xlSheet.Cells[CurRow - 1, 5].Value = 0;
                        EarnedIncluded = true;
                        // Reaching earned data also marks the earned forecast as started, so
                        // column 6 never gets a leading zero after that point.
                        EarnedForecastIncluded = true;
                    }
                }

                if (CurDateSliceIndex >= m_CT.EarnedForecast_StartIndex & CurDateSliceIndex <= m_CT.EarnedForecast_endindex)
                {
                    m_xlSheet.Cells[CurRow, 6].Value = m_DateSlices[(int)CurDateSliceIndex].EarnedForecastUnits;
                    if (!EarnedForecastIncluded)
                    {
                        if (CurRow > 2L)
                            m_xlSheet.Cells[CurRow - 1, 6].value = 0;
                        EarnedForecastIncluded = true;
                    }
                }

                // Actual cost is written only inside the ACWP range, which may have been copied
                // from the earned range earlier.
                if (CurDateSliceIndex >= m_CT.ACWP_StartIndex & CurDateSliceIndex <= m_CT.ACWP_EndIndex)
                {
                    m_xlSheet.Cells[CurRow, 7].Value = m_DateSlices[(int)CurDateSliceIndex].acwp;
                    if (!ACWPIncluded)
                    {
                        if (CurRow > 2L)
                            m_xlSheet.Cells[CurRow - 1, 7].value = 0;
                        ACWPIncluded = true;
                    }
                }

                // The forecast range used here may be the live-units range when the last actual
                // cost was zero.
                if (CurDateSliceIndex >= m_CT.ACWPForecast_StartIndex & CurDateSliceIndex <= m_CT.ACWPForecast_EndIndex)
                {
                    m_xlSheet.Cells[CurRow, 8].Value = m_DateSlices[(int)CurDateSliceIndex].ACWPForecastUnits;
                    if (!ACWPForecastIncluded)
                    {
                        if (CurRow > 2L)
                            m_xlSheet.Cells[CurRow - 1, 8].value = 0;
                        ACWPForecastIncluded = true;
                    }
                }

                // Column 9 is written for every slice, regardless of the ranges.
                m_xlSheet.Cells[CurRow, 9].value = m_DateSlices[(int)CurDateSliceIndex].ThisDaysRelativeHrs;

                CurRow += 1L;

                mod_settings.c_frm_Wizard.IncUIProgressjob();
            }

            // CurRow has already moved past the last slice, so one is subtracted to get the last
            // written row.
            m_lastRow = (int)(CurRow - 1L);
            mod_settings.c_frm_Wizard.UICompletejob();
            // The data sheet is hidden unless test mode is on. The method returns true on every
            // path.
            if (!m_TestMode)
                m_xlSheet.Visible = false;
            return true;
        }
    }
}
