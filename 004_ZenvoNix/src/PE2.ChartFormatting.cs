/*
 * Builds and styles Excel charts from a worksheet whose name is held in the shared m_dataPageName,
 * reaching Excel through the shared m_xlbook and m_xlapp objects, mostly by late binding.
 * formatGraph writes a status line, then picks a formatter by the selected report type; every
 * branch ends in FormatDurationGraph. SetDisplayedRanges turns a chart into a line chart whose x
 * axis is column A, adds one line per enabled Show flag from columns B to H, and colours and
 * styles them in the same order. AddDropLine and AddDropLineNegative each append one
 * stacked-column series, from column J or column M, coloured with a given value. Each of them
 * looks the sheet up again by name, and the lookup may write the name back into m_dataPageName.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.Office.Interop.Excel;
using ZenvoNix.My;
using System;
using System.Reflection;
using System.Drawing;
using System.Resources;
using System.Runtime.CompilerServices;

namespace ZenvoNix
{
    internal sealed partial class PE2
    {
        /// <summary>
        /// Returns true once the switch finishes, so a false result never comes back; a failure
        /// inside a formatter reaches the caller as an exception instead.
        /// </summary>
        private static bool formatGraph(int LastRow, string DataPagename)
        {
            bool result = false;

            // The status text is the localized "FormattingPage" prefix followed straight by the
            // sheet name, with no separator added here.
            mod_settings.c_frm_Wizard.WriteStatusText(Langs.GT("FormattingPage") + DataPagename);
            
            switch (mod_settings.SelectedReport)
            {
                case mod_settings.ReportType.ByCostCenter:
                    FormatCostGraph(LastRow, DataPagename);
                    break;
                // Progress-duration and OPC-weighting reports fall through to the same formatter.
                case mod_settings.ReportType.ByProgressDuration:
                case mod_settings.ReportType.ByOPCWeighting:
                    FormatDurationGraph(LastRow, DataPagename);
                    break;
                case mod_settings.ReportType.ByResource:
                    FormatResourceGraph(LastRow, DataPagename);
                    break;
                // Any report type not listed lands here and calls Assert(false); the method still
                // goes on to set result to true afterwards.
                default:
                    Assert(false);
                    break;
            }
            result = true;

            return result;
        }

        /// <summary>
        /// Forwards both arguments unchanged to FormatDurationGraph.
        /// </summary>
        private static void FormatCodeGraph(int LastRow, string DataPagename)
        {
            FormatDurationGraph(LastRow, DataPagename);
        }

        /// <summary>
        /// Cost-centre reports get exactly the duration formatting; there is no cost-specific step.
        /// </summary>
        private static void FormatCostGraph(int LastRow, string DataPagename)
        {
            FormatDurationGraph(LastRow, DataPagename);
        }

        /// <summary>
        /// Resource reports also forward unchanged to FormatDurationGraph.
        /// </summary>
        private static void FormatResourceGraph(int LastRow, string DataPagename)
        {
            FormatDurationGraph(LastRow, DataPagename);
        }

        /// <summary>
        /// Builds one combined Range of column A plus every enabled series column, always added in
        /// the fixed order B, C, D, E, F, G, H, and hands it to the chart in one call. For example,
        /// with only ShowASAP and ShowEarned set and LastRow 20, the source is A1:A20, C1:C20 and
        /// E1:E20, Offset ends at 2, and series 1 gets ColourASAP while series 2 gets ColourEarned.
        /// </summary>
        private static void SetDisplayedRanges(ref Chart lchart, int LastRow)
        {
            Range range = default(Range);
            int Offset = 0;
            Range range2 = default(Range);
            Range range3 = default(Range);
            Range range4 = default(Range);
            Range range5 = default(Range);
            Range range6 = default(Range);
            Range range7 = default(Range);
            Range range8 = default(Range);
            // Both arrays are filled from index 1 up to Offset, so index 0 stays unused. With
            // seven flags Offset can reach 7, which fits inside the nine slots.
            Color[] SerieColour = new Color[9];
            XlLineStyle[] LineStyle = new XlLineStyle[9];

            // The sheet name is passed with copy-back enabled; if the late-bound call hands back a
            // changed argument, it is converted to string and stored in m_dataPageName.
            object[] sheetArgs = new object[] { m_dataPageName };
            bool[] sheetCopyBack = new bool[] { true };
            object xlsheet = NewLateBinding.LateGet(m_xlbook, null, "Sheets", sheetArgs, null, null, sheetCopyBack);
            if (sheetCopyBack[0])
            {
                m_dataPageName = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(sheetArgs[0]), typeof(string));
            }
            
            // The chart type is set before the data is assigned, so the series created by
            // SetSourceData come in as lines.
            lchart.ChartType = XlChartType.xlLine;
            // The x-axis column starts at row 1, not row 2, so the first row of each column is
            // part of the source range.
            range = (Range)NewLateBinding.LateGet(xlsheet, null, "Range", new object[] { ("A1:A" + Conversions.ToString(LastRow))}, null, null, null); // X-Axis
            Offset = 0;

            // Each enabled flag repeats the same steps: take the column from row 1 to LastRow,
            // union it with the range built so far, then record its colour and line style.
            if (mod_settings.ShowLive)
            {
                range2 = (Range)NewLateBinding.LateGet(xlsheet, null, "Range", new object[] { ("B1:B" + Conversions.ToString(LastRow))}, null, null, null);
                {
                    object[] unionArgs = new object[] { range, range2 };
                    bool[] unionCopyBack = new bool[] { true, true };
                    // Application.Union merges the growing range with the new column. Its result
                    // replaces range, so by the end range holds every chosen column.
                    object unionRange = NewLateBinding.LateGet(m_xlapp, null, "Union", unionArgs, null, null, unionCopyBack);
                    if (unionCopyBack[0])
                    {
                        range = (Range)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(unionArgs[0]), typeof(Range));
                    }
                    if (unionCopyBack[1])
                    {
                        range2 = (Range)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(unionArgs[1]), typeof(Range));
                    }
                    range = (Range)RuntimeHelpers.GetObjectValue(unionRange);
                }
                // Offset goes up only when a column is really added. This keeps the colour and
                // style indexes equal to the chart's series numbers.
                Offset++;
                SerieColour[Offset] = MySettingsProperty.Settings.ColourLive;
                LineStyle[Offset] = XlLineStyle.xlContinuous;
            }

            if (mod_settings.ShowASAP)
            {
                range3 = (Range)NewLateBinding.LateGet(xlsheet, null, "Range", new object[] { ("C1:C" + Conversions.ToString(LastRow))}, null, null, null);
                {
                    object[] unionArgs = new object[] { range, range3 };
                    bool[] unionCopyBack = new bool[] { true, true };
                    object unionRange = NewLateBinding.LateGet(m_xlapp, null, "Union", unionArgs, null, null, unionCopyBack);
                    if (unionCopyBack[0])
                    {
                        range = (Range)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(unionArgs[0]), typeof(Range));
                    }
                    if (unionCopyBack[1])
                    {
                        range3 = (Range)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(unionArgs[1]), typeof(Range));
                    }
                    range = (Range)RuntimeHelpers.GetObjectValue(unionRange);
                }
                Offset++;
                SerieColour[Offset] = MySettingsProperty.Settings.ColourASAP;
                LineStyle[Offset] = XlLineStyle.xlContinuous;
            }

            if (mod_settings.ShowALAP)
            {
                range4 = (Range)NewLateBinding.LateGet(xlsheet, null, "Range", new object[] { ("D1:D" + Conversions.ToString(LastRow))}, null, null, null);
                {
                    object[] unionArgs = new object[] { range, range4 };
                    bool[] unionCopyBack = new bool[] { true, true };
                    object unionRange = NewLateBinding.LateGet(m_xlapp, null, "Union", unionArgs, null, null, unionCopyBack);
                    if (unionCopyBack[0])
                    {
                        range = (Range)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(unionArgs[0]), typeof(Range));
                    }
                    if (unionCopyBack[1])
                    {
                        range4 = (Range)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(unionArgs[1]), typeof(Range));
                    }
                    range = (Range)RuntimeHelpers.GetObjectValue(unionRange);
                }
                Offset++;
                SerieColour[Offset] = MySettingsProperty.Settings.ColourALAP;
                LineStyle[Offset] = XlLineStyle.xlContinuous;
            }

            if (mod_settings.ShowEarned)
            {
                range5 = (Range)NewLateBinding.LateGet(xlsheet, null, "Range", new object[] { ("E1:E" + Conversions.ToString(LastRow))}, null, null, null);
                {
                    object[] unionArgs = new object[] { range, range5 };
                    bool[] unionCopyBack = new bool[] { true, true };
                    object unionRange = NewLateBinding.LateGet(m_xlapp, null, "Union", unionArgs, null, null, unionCopyBack);
                    if (unionCopyBack[0])
                    {
                        range = (Range)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(unionArgs[0]), typeof(Range));
                    }
                    if (unionCopyBack[1])
                    {
                        range5 = (Range)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(unionArgs[1]), typeof(Range));
                    }
                    range = (Range)RuntimeHelpers.GetObjectValue(unionRange);
                }
                Offset++;
                SerieColour[Offset] = MySettingsProperty.Settings.ColourEarned;
                LineStyle[Offset] = XlLineStyle.xlContinuous;
            }

            // The earned forecast line is drawn dashed, unlike the plain continuous lines before
            // it.
            if (mod_settings.ShowEarnedForecast)
            {
                range6 = (Range)NewLateBinding.LateGet(xlsheet, null, "Range", new object[] { ("F1:F" + Conversions.ToString(LastRow))}, null, null, null);
                {
                    object[] unionArgs = new object[] { range, range6 };
                    bool[] unionCopyBack = new bool[] { true, true };
                    object unionRange = NewLateBinding.LateGet(m_xlapp, null, "Union", unionArgs, null, null, unionCopyBack);
                    if (unionCopyBack[0])
                    {
                        range = (Range)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(unionArgs[0]), typeof(Range));
                    }
                    if (unionCopyBack[1])
                    {
                        range6 = (Range)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(unionArgs[1]), typeof(Range));
                    }
                    range = (Range)RuntimeHelpers.GetObjectValue(unionRange);
                }
                Offset++;
                SerieColour[Offset] = MySettingsProperty.Settings.ColourEarnedForecast;
                LineStyle[Offset] = XlLineStyle.xlDash;
            }

            if (mod_settings.ShowActualCurve)
            {
                range7 = (Range)NewLateBinding.LateGet(xlsheet, null, "Range", new object[] { ("G1:G" + Conversions.ToString(LastRow))}, null, null, null);
                {
                    object[] unionArgs = new object[] { range, range7 };
                    bool[] unionCopyBack = new bool[] { true, true };
                    object unionRange = NewLateBinding.LateGet(m_xlapp, null, "Union", unionArgs, null, null, unionCopyBack);
                    if (unionCopyBack[0])
                    {
                        range = (Range)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(unionArgs[0]), typeof(Range));
                    }
                    if (unionCopyBack[1])
                    {
                        range7 = (Range)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(unionArgs[1]), typeof(Range));
                    }
                    range = (Range)RuntimeHelpers.GetObjectValue(unionRange);
                }
                Offset++;
                SerieColour[Offset] = MySettingsProperty.Settings.ColourActual;
                LineStyle[Offset] = XlLineStyle.xlContinuous;
            }

            // The actual forecast line is also dashed, pairing it visually with the earned
            // forecast.
            if (mod_settings.ShowActualForecast)
            {
                range8 = (Range)NewLateBinding.LateGet(xlsheet, null, "Range", new object[] { ("H1:H" + Conversions.ToString(LastRow))}, null, null, null);
                {
                    object[] unionArgs = new object[] { range, range8 };
                    bool[] unionCopyBack = new bool[] { true, true };
                    object unionRange = NewLateBinding.LateGet(m_xlapp, null, "Union", unionArgs, null, null, unionCopyBack);
                    if (unionCopyBack[0])
                    {
                        range = (Range)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(unionArgs[0]), typeof(Range));
                    }
                    if (unionCopyBack[1])
                    {
                        range8 = (Range)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(unionArgs[1]), typeof(Range));
                    }
                    range = (Range)RuntimeHelpers.GetObjectValue(unionRange);
                }
                Offset++;
                SerieColour[Offset] = MySettingsProperty.Settings.ColourActualForecast;
                LineStyle[Offset] = XlLineStyle.xlDash;
            }

            // The second argument 2 is xlColumns, so each column in the union becomes one series,
            // taken left to right.
            lchart.SetSourceData(range, 2);
            
            // Add colours to series e.g line,column and lineStyle solid,dot etc
            for (short i = 1; i <= (short)Offset; i++)
	        {
                // ColorTranslator.ToOle turns the System.Drawing.Color from the settings into the
                // OLE colour integer that Excel's Border.Color expects.
                NewLateBinding.LateSetComplex(NewLateBinding.LateGet(lchart.SeriesCollection(i), null, "Border", new object[0], null, null, null), null, "Color", new object[] { ColorTranslator.ToOle(SerieColour[(int) i])}, null, null, false, true);
                NewLateBinding.LateSetComplex(NewLateBinding.LateGet(lchart.SeriesCollection(i), null, "Border", new object[0], null, null, null), null, "lineStyle", new object[] { LineStyle[(int) i]}, null, null, false, true);
            }
            
        }

        /// <summary>
        /// Appends a single series to the chart and gives it PPcolour as both border and fill. Its
        /// x values are A2 to A of LastRow, its values are J2 to J of LastRow, and its name comes
        /// from the header cell J1. Any exception is caught and its message is written to the
        /// console. In that case the chart keeps whatever changes were made before the failing
        /// step, such as an empty new series.
        /// </summary>
        private static void AddDropLine(ref Chart lchart, int LastRow, long PPcolour)
        {
            Series seriesChart = null;

            try
            {
                // Passing Missing to SeriesCollection returns the whole collection, and NewSeries
                // then adds an empty series at its end.
                seriesChart = (Series)(NewLateBinding.LateGet(lchart.SeriesCollection(RuntimeHelpers.GetObjectValue(System.Reflection.Missing.Value)), null, "newseries", new object[0], null, null, null));
                
                object[] sheetArgs = new object[] { m_dataPageName };
                bool[] copyBack = new bool[] { true };
                // The sheet is fetched by name three separate times in this method, and each fetch
                // may refresh m_dataPageName through copy-back.
                object xlsheet = NewLateBinding.LateGet(m_xlbook, null, "Sheets", sheetArgs, null, null, copyBack);
                if (copyBack[0])
                {
                    m_dataPageName = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(sheetArgs[0]), typeof(string));
                }
                
                // X values start at row 2 here, while SetDisplayedRanges starts at row 1. Row 1
                // serves instead as the source of the series name.
                seriesChart.XValues = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(xlsheet, null, "Range", new object[] { ("A2:A" + Conversions.ToString(LastRow))}, null, null, null));

                sheetArgs = new object[] { m_dataPageName };
                copyBack = new bool[] { true };
                object xlsheet2 = NewLateBinding.LateGet(m_xlbook, null, "Sheets", sheetArgs, null, null, copyBack);
                if (copyBack[0])
                {
                    m_dataPageName = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(sheetArgs[0]), typeof(string));
                }

                seriesChart.Values = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(xlsheet2, null, "Range", new object[] { ("j2:j" + Conversions.ToString(LastRow))}, null, null, null));
                
                // Giving this one series the stacked-column type sets it apart from the line
                // series, so it can be styled as a column group.
                seriesChart.ChartType = XlChartType.xlColumnStacked;

                sheetArgs = new object[] { m_dataPageName };
                copyBack = new bool[] { true };
                object xlsheet3 = NewLateBinding.LateGet(m_xlbook, null, "Sheets", sheetArgs, null, null, copyBack);
                if (copyBack[0])
                {
                    m_dataPageName = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(sheetArgs[0]), typeof(string));
                }

                // Cells(1, 10) is J1, the top cell of the values column, and its value becomes the
                // series name.
                seriesChart.Name = Conversions.ToString(NewLateBinding.LateGet(NewLateBinding.LateGet(xlsheet3, null, "Cells", new object[] {1, 10}, null, null, null), null, "Value", new object[0], null, null, null));

                Border border = seriesChart.Border;
                border.Color = PPcolour;
                // A weight of 4 is xlThick and a line style of 1 is xlContinuous.
                border.Weight = 4;
                border.LineStyle = 1;
                // The Fill is set as patterned through the named argument Pattern, and is then
                // made visible.
                NewLateBinding.LateCall(NewLateBinding.LateGet(seriesChart, null, "Fill", new object[0], null, null, null), null, "Patterned", new object[] {Microsoft.Office.Interop.Excel.Constants.xlBoth}, new string[] { "Pattern"}, null, null, true);
                NewLateBinding.LateSetComplex(NewLateBinding.LateGet(seriesChart, null, "Fill", new object[0], null, null, null), null, "Visible", new object[] {true}, null, null, false, true);
                // The interior uses the same colour as the border, so each column shows one solid
                // colour.
                seriesChart.Interior.Color = PPcolour;
                
                // Overlap 100 and GapWidth 0 are set on chart group 2, which makes columns in that
                // group stack fully and touch their neighbours. If the chart has no second group,
                // this throws and the catch below handles it.
                object obj = RuntimeHelpers.GetObjectValue(lchart.ChartGroups(2));
                NewLateBinding.LateSet(obj, null, "Overlap", new object[] {100}, null, null);
                NewLateBinding.LateSet(obj, null, "GapWidth", new object[] {0}, null, null);
            }
            catch (Exception exDroplineOnTop)
            {
                // The exception is registered with the Visual Basic runtime's error state, logged,
                // and cleared, so it does not reach the caller.
                ProjectData.SetProjectError(exDroplineOnTop);
                Exception ex = exDroplineOnTop;
                Console.WriteLine(ex.Message);
                ProjectData.ClearProjectError();
            }

        }

        /// <summary>
        /// Works the same way as AddDropLine but reads values from M2 to M of LastRow and takes the
        /// name from M1. It also deletes the first legend entry. Failures are caught and written to
        /// the console in the same way.
        /// </summary>
        private static void AddDropLineNegative(ref Chart lchart, int LastRow, long PPcolour)
        {
            Series seriesChart = null;

            try
            {
                seriesChart = (Series)(NewLateBinding.LateGet(lchart.SeriesCollection(RuntimeHelpers.GetObjectValue(System.Reflection.Missing.Value)), null, "newseries", new object[0], null, null, null));

                object[] sheetArgs = new object[] { m_dataPageName };
                bool[] copyBack = new bool[] { true };
                object xlsheet = NewLateBinding.LateGet(m_xlbook, null, "Sheets", sheetArgs, null, null, copyBack);
                if (copyBack[0])
                {
                    m_dataPageName = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(sheetArgs[0]), typeof(string));
                }
                
                seriesChart.XValues = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(xlsheet, null, "Range", new object[] { ("A2:A" + Conversions.ToString(LastRow))}, null, null, null));

                sheetArgs = new object[] { m_dataPageName };
                copyBack = new bool[] { true };
                object xlsheet2 = NewLateBinding.LateGet(m_xlbook, null, "Sheets", sheetArgs, null, null, copyBack);
                if (copyBack[0])
                {
                    m_dataPageName = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(sheetArgs[0]), typeof(string));
                }

                // Column M holds the values for this series, in place of column J.
                seriesChart.Values = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(xlsheet2, null, "Range", new object[] { ("M2:M" + Conversions.ToString(LastRow))}, null, null, null));
                
                seriesChart.ChartType = XlChartType.xlColumnStacked;

                sheetArgs = new object[] { m_dataPageName };
                copyBack = new bool[] { true };
                object xlsheet3 = NewLateBinding.LateGet(m_xlbook, null, "Sheets", sheetArgs, null, null, copyBack);
                if (copyBack[0])
                {
                    m_dataPageName = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(sheetArgs[0]), typeof(string));
                }

                // Cells(1, 13) is M1, the header above this series' values.
                seriesChart.Name = Conversions.ToString(NewLateBinding.LateGet(NewLateBinding.LateGet(xlsheet3, null, "Cells", new object[] {1, 13}, null, null, null), null, "Value", new object[0], null, null, null));

                Border border = seriesChart.Border;
                border.Color = PPcolour;
                border.Weight = 4;
                border.LineStyle = 1;
                NewLateBinding.LateCall(NewLateBinding.LateGet(seriesChart, null, "Fill", new object[0], null, null, null), null, "Patterned", new object[] {Microsoft.Office.Interop.Excel.Constants.xlBoth}, new string[] { "Pattern"}, null, null, true);
                NewLateBinding.LateSetComplex(NewLateBinding.LateGet(seriesChart, null, "Fill", new object[0], null, null, null), null, "Visible", new object[] {true}, null, null, false, true);
                seriesChart.Interior.Color = PPcolour;
                
                // Sets the same overlap and gap on chart group 2 as AddDropLine does, so both
                // column series share that layout when they fall in the same group.
                object chartGroups = RuntimeHelpers.GetObjectValue(lchart.ChartGroups(2));
                NewLateBinding.LateSet(chartGroups, null, "Overlap", new object[] {100}, null, null);
                NewLateBinding.LateSet(chartGroups, null, "GapWidth", new object[] {0}, null, null);

                // Removes the legend entry at position 1, picked by position rather than by name.
                // Which series loses its entry depends on the series order in the chart at this
                // point.
                NewLateBinding.LateCall(lchart.Legend.LegendEntries(1), null, "Delete", new object[0], null, null, null, true);
                
            }
            catch (Exception exDroplineOnTop)
            {
                // This step runs only when a step above threw; the chart keeps whatever state it
                // had reached before the failure.
                ProjectData.SetProjectError(exDroplineOnTop);
                Exception ex = exDroplineOnTop;
                Console.WriteLine(ex.Message);
                ProjectData.ClearProjectError();
            }


        }
    }
}
