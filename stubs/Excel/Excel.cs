// Stands in for Microsoft Excel over COM ("Excel.Application"): workbooks, sheets, cells and charts kept in memory; a workbook is written to an .xlsx file (EPPlus) when Excel is made visible.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using OfficeOpenXml;
using OfficeOpenXml.Drawing.Chart;

namespace Microsoft.Office.Interop.Excel
{
    [ComVisible(true), ProgId("Excel.Application")]
    public class Application
    {
        private bool visible;
        public Workbooks Workbooks { get; } = new Workbooks();

        /// <summary>Showing Excel writes every open workbook to its file, so the user can open it.</summary>
        public bool Visible
        {
            get { return visible; }
            set { visible = value; if (value) foreach (Workbook book in Workbooks) book.Save(); }
        }

        public Range Union(Range Arg1, Range Arg2)
        {
            return new Range(Arg1.Sheet, Arg1.Areas.Concat(Arg2.Areas).ToList());
        }
    }

    public class Workbooks : IEnumerable
    {
        private readonly List<Workbook> books = new List<Workbook>();
        public IEnumerator GetEnumerator() => books.GetEnumerator();

        /// <summary>A new workbook holds a copy of the template's sheets, cells, named ranges and charts, and is named after the template.</summary>
        public Workbook Add(object Template = null)
        {
            string template = Template as string;
            string name = (template == null ? "Book" : Path.GetFileNameWithoutExtension(template)) + (books.Count + 1);
            var book = new Workbook(Path.Combine(Directory.GetCurrentDirectory(), name + ".xlsx"));
            if (template != null)
                book.Load(template);
            else
                book.Sheets.Add();
            books.Add(book);
            return book;
        }
    }

    public class Workbook
    {
        internal Workbook(string fullName)
        {
            FullName = fullName;
            Sheets = new Sheets(this);
        }

        internal string FullName { get; }
        public Sheets Sheets { get; }
        public Sheets Worksheets => Sheets;

        internal void Save()
        {
            using (var package = new ExcelPackage())
            {
                foreach (Worksheet sheet in Sheets)
                    sheet.WriteTo(package.Workbook.Worksheets.Add(sheet.Name));
                package.SaveAs(new FileInfo(FullName));
            }
        }

        internal void Load(string path)
        {
            using (var package = new ExcelPackage(new FileInfo(path)))
            {
                foreach (ExcelWorksheet ws in package.Workbook.Worksheets)
                {
                    Worksheet sheet = Sheets.Add(After: Sheets.Count == 0 ? null : Sheets[Sheets.Count]);
                    sheet.Name = ws.Name;
                    if (ws.Dimension != null)
                        foreach (ExcelRangeBase cell in ws.Cells[ws.Dimension.Address])
                            if (cell.Value != null)
                                sheet.Data[(cell.Start.Row, cell.Start.Column)] = cell.Value;
                    foreach (ExcelNamedRange named in ws.Names)
                        sheet.Names[named.Name] = new Range(sheet, named.Start.Row, named.Start.Column, named.End.Row, named.End.Column);
                    foreach (var drawing in ws.Drawings)
                        if (drawing is ExcelChart)
                            ((ChartObjects)sheet.ChartObjects()).Add(0, 0, 480, 288);
                }
                foreach (ExcelNamedRange named in package.Workbook.Names)
                {
                    Worksheet sheet = Sheets[named.Worksheet.Name];
                    sheet.Names[named.Name] = new Range(sheet, named.Start.Row, named.Start.Column, named.End.Row, named.End.Column);
                }
            }
        }
    }

    public class Sheets : IEnumerable
    {
        private readonly Workbook book;
        internal readonly List<Worksheet> List = new List<Worksheet>();

        internal Sheets(Workbook book)
        {
            this.book = book;
        }

        public int Count => List.Count;
        public IEnumerator GetEnumerator() => List.ToList().GetEnumerator();

        /// <summary>By position from 1, or by name (any case).</summary>
        public Worksheet this[object Index]
        {
            get
            {
                if (Index is string name)
                    return List.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase))
                        ?? throw new COMException("Sheet not found: " + name);
                return List[Convert.ToInt32(Index) - 1];
            }
        }

        /// <summary>
        /// Count and Type are ignored here, so one worksheet is always added, whereas Excel adds
        /// Count sheets.
        /// </summary>
        public Worksheet Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            var sheet = new Worksheet(book, "Sheet" + (List.Count + 1));
            Insert(sheet, Before as Worksheet, After as Worksheet);
            return sheet;
        }

        internal void Insert(Worksheet sheet, Worksheet before, Worksheet after)
        {
            if (before != null)
                List.Insert(List.IndexOf(before), sheet);
            else if (after != null)
                List.Insert(List.IndexOf(after) + 1, sheet);
            else
                List.Insert(0, sheet);
        }
    }

    public class Worksheet
    {
        private readonly Workbook book;
        private readonly List<ChartObject> charts = new List<ChartObject>();
        internal readonly Dictionary<(int, int), object> Data = new Dictionary<(int, int), object>();
        internal readonly Dictionary<string, Range> Names = new Dictionary<string, Range>(StringComparer.OrdinalIgnoreCase);

        internal Worksheet(Workbook book, string name)
        {
            this.book = book;
            Name = name;
        }

        public string Name { get; set; }
        public object Visible { get; set; } = true;

        /// <summary>The whole sheet; index it with a row and column, an address such as "A1:B9", a range name, or two corner ranges.</summary>
        public Range Cells => new Range(this, 1, 1, 1048576, 16384);
        public Range Range => Cells;

        public object ChartObjects(object Index = null)
        {
            var objects = new ChartObjects(charts);
            return Index == null || Index is System.Reflection.Missing ? objects : (object)objects.Item(Index);
        }

        public void Copy(object Before = null, object After = null)
        {
            var copy = new Worksheet(book, Name + " (2)") { Visible = true };
            foreach (var cell in Data)
                copy.Data[cell.Key] = cell.Value;
            foreach (var named in Names)
                copy.Names[named.Key] = new Range(copy, named.Value.Row, named.Value.Column, named.Value.R2, named.Value.C2);
            // Charts are copied empty here, without title or series, unlike in Excel.
            foreach (ChartObject chart in charts)
                copy.charts.Add(new ChartObject());
            // With neither Before nor After, the copy goes right after this sheet here, whereas
            // Excel puts it in a new workbook.
            book.Sheets.Insert(copy, Before as Worksheet, After as Worksheet ?? (Before == null ? this : null));
        }

        internal void WriteTo(ExcelWorksheet ws)
        {
            foreach (var cell in Data)
            {
                ws.Cells[cell.Key.Item1, cell.Key.Item2].Value = cell.Value;
                if (cell.Value is DateTime)
                    ws.Cells[cell.Key.Item1, cell.Key.Item2].Style.Numberformat.Format = "yyyy-mm-dd";
            }
            if (Visible is bool shown && !shown)
                ws.Hidden = eWorkSheetHidden.Hidden;
            int n = 0;
            foreach (ChartObject co in charts)
            {
                // Every chart is written as a line chart here, whatever its ChartType says, unlike
                // in Excel.
                var chart = (ExcelChart)ws.Drawings.AddChart("Chart" + ++n, eChartType.Line);
                chart.SetPosition(20 * n, 10);
                chart.SetSize(900, 450);
                if (co.Chart.HasTitle)
                    chart.Title.Text = co.Chart.ChartTitle.Text;
                foreach (Series series in co.Chart.AllSeries)
                    if (series.Values is Range values)
                    {
                        var written = chart.Series.Add(values.FullAddress, (series.XValues as Range)?.FullAddress);
                        written.Header = series.Name;
                    }
            }
        }
    }

    /// <summary>Member names are matched in any case, as over COM (the callers write both Value and value).</summary>
    public class Range : System.Dynamic.DynamicObject, IEnumerable
    {
        internal readonly Worksheet Sheet;
        internal readonly int R2, C2;
        internal readonly List<Range> Areas;

        internal Range(Worksheet sheet, int r1, int c1, int r2, int c2)
        {
            Sheet = sheet;
            Row = r1;
            Column = c1;
            R2 = r2;
            C2 = c2;
            Areas = new List<Range> { this };
        }

        internal Range(Worksheet sheet, List<Range> areas) : this(sheet, areas[0].Row, areas[0].Column, areas[0].R2, areas[0].C2)
        {
            Areas = areas;
        }

        public int Row { get; }
        public int Column { get; }
        public Range Cells => this;
        public Borders Borders { get; } = new Borders();

        internal string FullAddress => "'" + Sheet.Name.Replace("'", "''") + "'!" + ExcelCellBase.GetAddress(Row, Column, R2, C2, true);

        /// <summary>One cell gives its value; a block gives a [rows, columns] array. Setting a block fills every cell.</summary>
        public object Value
        {
            get
            {
                if (Row == R2 && Column == C2)
                    return Sheet.Data.TryGetValue((Row, Column), out object v) ? v : null;
                // The block is indexed from 0 here, whereas Excel hands back an array indexed from
                // 1.
                var block = new object[R2 - Row + 1, C2 - Column + 1];
                for (int r = Row; r <= R2; r++)
                    for (int c = Column; c <= C2; c++)
                        block[r - Row, c - Column] = Sheet.Data.TryGetValue((r, c), out object v) ? v : null;
                return block;
            }
            set
            {
                // An array is stored whole in every cell here, whereas Excel spreads a
                // two-dimensional array over the cells.
                for (int r = Row; r <= R2; r++)
                    for (int c = Column; c <= C2; c++)
                        if (value == null || value as string == "")
                            Sheet.Data.Remove((r, c));
                        else
                            Sheet.Data[(r, c)] = value is Range other ? other.Value : value;
            }
        }

        /// <summary>
        /// No number format is applied here, unlike Excel's displayed text.
        /// </summary>
        public string Text => Convert.ToString(Row == R2 && Column == C2 ? Value : null) ?? "";

        public override bool TryGetMember(System.Dynamic.GetMemberBinder binder, out object result)
        {
            var property = GetType().GetProperty(binder.Name, System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            result = property?.GetValue(this);
            return property != null;
        }

        public override bool TrySetMember(System.Dynamic.SetMemberBinder binder, object value)
        {
            var property = GetType().GetProperty(binder.Name, System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            property?.SetValue(this, value);
            return property != null;
        }

        /// <summary>Typed dynamic, as Excel's own, so a cell can be given a plain value.</summary>
        public dynamic this[object RowIndex, object ColumnIndex = null]
        {
            get { return Resolve(RowIndex, ColumnIndex); }
            set { Resolve(RowIndex, ColumnIndex).Value = value; }
        }

        internal Range Resolve(object RowIndex, object ColumnIndex)
        {
            {
                if (RowIndex is Range a)
                {
                    var b = ColumnIndex as Range ?? a;
                    return new Range(Sheet, Math.Min(a.Row, b.Row), Math.Min(a.Column, b.Column), Math.Max(a.R2, b.R2), Math.Max(a.C2, b.C2));
                }
                if (RowIndex is string address)
                {
                    if (Sheet.Names.TryGetValue(address, out Range named))
                        return named;
                    var m = Regex.Match(address.Replace("$", ""), @"^([A-Za-z]+)(\d+)(?::([A-Za-z]+)(\d+))?$");
                    if (!m.Success)
                        throw new COMException("Bad range: " + address);
                    int c1 = ColumnNumber(m.Groups[1].Value), r1 = int.Parse(m.Groups[2].Value);
                    return m.Groups[3].Success
                        ? new Range(Sheet, r1, c1, int.Parse(m.Groups[4].Value), ColumnNumber(m.Groups[3].Value))
                        : new Range(Sheet, r1, c1, r1, c1);
                }
                // A column given as letters throws here, whereas Excel accepts it.
                int row = Row + Convert.ToInt32(RowIndex) - 1, col = Column + Convert.ToInt32(ColumnIndex ?? 1) - 1;
                return new Range(Sheet, row, col, row, col);
            }
        }

        public IEnumerator GetEnumerator()
        {
            for (int r = Row; r <= R2; r++)
                for (int c = Column; c <= C2; c++)
                    yield return new Range(Sheet, r, c, r, c);
        }

        private static int ColumnNumber(string letters)
        {
            int n = 0;
            foreach (char ch in letters.ToUpperInvariant())
                n = n * 26 + ch - 'A' + 1;
            return n;
        }
    }

    public class Borders
    {
        private readonly Dictionary<int, Border> edges = new Dictionary<int, Border>();
        public Border this[object Index] => edges.TryGetValue(Convert.ToInt32(Index), out Border b) ? b : edges[Convert.ToInt32(Index)] = new Border();
    }

    public class Border
    {
        public object Color { get; set; }
        public object ColorIndex { get; set; }
        public object Weight { get; set; }
        public object LineStyle { get; set; }
    }

    public class Interior
    {
        public object Color { get; set; }
        public object ColorIndex { get; set; }
        public object Pattern { get; set; }
    }

    public class FillFormat
    {
        public object Visible { get; set; }
        public object Pattern { get; private set; }
        public void Patterned(object Pattern) { this.Pattern = Pattern; }
    }

    public class ChartObjects
    {
        private readonly List<ChartObject> charts;
        internal ChartObjects(List<ChartObject> charts) { this.charts = charts; }
        public ChartObject Item(object Index) => charts[Convert.ToInt32(Index) - 1];

        /// <summary>
        /// Position and size are ignored here; WriteTo gives every chart a fixed place and size.
        /// </summary>
        public ChartObject Add(double Left, double Top, double Width, double Height)
        {
            var chart = new ChartObject();
            charts.Add(chart);
            return chart;
        }
    }

    public class ChartObject
    {
        public Chart Chart { get; } = new Chart();
    }

    public class Chart
    {
        internal readonly List<Series> AllSeries = new List<Series>();
        private readonly List<ChartGroup> groups = new List<ChartGroup>();
        private readonly Dictionary<(int, int), Axis> axes = new Dictionary<(int, int), Axis>();

        public XlChartType ChartType { get; set; } = XlChartType.xlLine;
        public bool HasTitle { get; set; }
        public ChartTitle ChartTitle { get; } = new ChartTitle();
        public Legend Legend { get; } = new Legend();

        /// <summary>The first column (or first area) gives the categories, each further column one series, named from its first cell when that is text.</summary>
        public void SetSourceData(Range Source, object PlotBy = null)
        {
            // PlotBy is ignored here: each column is always one series.
            AllSeries.Clear();
            var columns = new List<Range>();
            foreach (Range area in Source.Areas)
                for (int c = area.Column; c <= area.C2; c++)
                    columns.Add(new Range(area.Sheet, area.Row, c, area.R2, c));
            bool header = columns.Count > 1 && columns[1].Resolve(1, 1).Value is string s && !double.TryParse(s, out _);
            int first = header ? columns[0].Row + 1 : columns[0].Row;
            foreach (Range col in columns.Skip(1))
                AllSeries.Add(new Series
                {
                    Name = header ? Convert.ToString(col.Resolve(1, 1).Value) : "Series" + (AllSeries.Count + 1),
                    Values = new Range(col.Sheet, first, col.Column, col.R2, col.Column),
                    XValues = new Range(columns[0].Sheet, first, columns[0].Column, columns[0].R2, columns[0].Column),
                    ChartType = ChartType
                });
        }

        public object SeriesCollection(object Index = null)
        {
            return Index == null || Index is System.Reflection.Missing ? new SeriesCollection(AllSeries) : (object)AllSeries[Convert.ToInt32(Index) - 1];
        }

        public object ChartGroups(object Index = null)
        {
            int i = Convert.ToInt32(Index ?? 1);
            while (groups.Count < i)
                groups.Add(new ChartGroup());
            return groups[i - 1];
        }

        public object Axes(object Type = null, object AxisGroup = null)
        {
            var key = (Convert.ToInt32(Type ?? XlAxisType.xlValue), Convert.ToInt32(AxisGroup ?? XlAxisGroup.xlPrimary));
            return axes.TryGetValue(key, out Axis axis) ? axis : axes[key] = new Axis();
        }
    }

    public class SeriesCollection
    {
        private readonly List<Series> series;
        internal SeriesCollection(List<Series> series) { this.series = series; }

        public Series NewSeries()
        {
            var s = new Series { Name = "Series" + (series.Count + 1) };
            series.Add(s);
            return s;
        }
    }

    public class Series
    {
        public string Name { get; set; }
        public object Values { get; set; }
        public object XValues { get; set; }
        public XlChartType ChartType { get; set; }
        public Border Border { get; } = new Border();
        public Interior Interior { get; } = new Interior();
        public FillFormat Fill { get; } = new FillFormat();
    }

    public class ChartGroup
    {
        public int Overlap { get; set; }
        public int GapWidth { get; set; } = 150;
    }

    public class Axis
    {
        public XlAxisCrosses Crosses { get; set; }
        public bool AxisBetweenCategories { get; set; }
        public bool HasTitle { get; set; }
        public ChartTitle AxisTitle { get; } = new ChartTitle();
    }

    public class ChartTitle
    {
        public string Text { get; set; }
        public ChartTitle Characters => this;
    }

    public class Legend
    {
        private readonly List<LegendEntry> deleted = new List<LegendEntry>();
        public object LegendEntries(object Index = null) => new LegendEntry(deleted);
    }

    public class LegendEntry
    {
        private readonly List<LegendEntry> deleted;
        internal LegendEntry(List<LegendEntry> deleted) { this.deleted = deleted; }
        public void Delete() { deleted.Add(this); }
    }

    public enum XlLineStyle { xlContinuous = 1, xlDash = -4115 }
    public enum XlChartType { xlLine = 4, xlColumnStacked = 52 }
    public enum XlAxisType { xlCategory = 1, xlValue = 2 }
    public enum XlAxisGroup { xlPrimary = 1 }
    public enum XlBordersIndex { xlEdgeLeft = 7, xlEdgeTop = 8, xlEdgeBottom = 9, xlEdgeRight = 10, xlInsideVertical = 11, xlInsideHorizontal = 12 }
    public enum XlBorderWeight { xlThin = 2, xlMedium = -4138 }
    public enum XlPattern { xlPatternSolid = 1 }
    public enum XlAxisCrosses { }
    public enum XlRowCol { xlColumns = 2 }
    public enum Constants { xlCorner = 2, xlBoth = 1, xlCross = 4 }
}
