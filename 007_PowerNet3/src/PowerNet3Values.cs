/*
 * Defines the per-task record used by the network, the comparers that sort tasks by different
 * keys, and the typed values a task carries in its data slots. TaskBaseData holds layout, grouping
 * and precedence values, plus a DataSlots list of TaskPropertyQueryResult objects whose subclasses
 * report their kind through ResultType. The comparers order tasks by bar and task order, by
 * summary, by group code, or by grid position. CostSymbolPair pairs an amount with a currency
 * symbol, adds and subtracts only matching symbols, and builds short and long display strings from
 * the positive and negative format settings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace PowerNet3
{
    /// <summary>
    /// These attributes let XmlSerializer read and write the listed TaskPropertyQueryResult
    /// subclasses when they appear in DataSlots.
    /// </summary>
    [XmlInclude(typeof(TaskPropertyQueryResult_Text))]
    [XmlInclude(typeof(TaskPropertyQueryResult_Image))]
    [XmlInclude(typeof(TaskPropertyQueryResult_Shape))]
    public class TaskBaseData : IComparable<TaskBaseData>, ICloneable
    {
        public int InternalId { get; set; }

        public int MirilioId { get; set; }
        public string BarAndTaskName { get; set; }

        public int BarRowOrder { get; set; } // This is the SORT order of the bar - it represents VISUAL ORDER of the BAR - it should not be interpreted other than '1' is at the top - and the order is ascending.
        public int BarId { get; set; }
        public int BarTotalCount { get; set; } // How many tasks are there in this bar
        public int TaskOrder { get; set; } // This is the SORT order of the task - it represents VISUAL ORDER of the task - it should not be interpreted other than '1' is at the start of the bar - and the order is ascending.

        public int GridX { get; set; } // These are hte node coordinates BEFORE layout offset is added.
        public int GridY { get; set; } // These are hte node coordinates BEFORE layout offset is added.
        public Point ScreenHotSpot { get; set; }
        public bool VisibleONScreen { get; set; }

        public int MirilioLogicalPrecedence { get; set; }
        public int CalculatedPrecedence { get; set; }
        public bool TasksCanOverlap { get; set; }
        public Point WorldHotSpot { get; set; }
        public Teamplan.ppTaskProcessState ProcessState { get; set; }
        public bool Critical { get; set; }
        public bool Critical_Nearly { get; set; }
        public bool LongestPath { get; set; }
        public bool EmphasiseFlag { get; set; }

        public int PriorityOutLinkID { get; set; } // Copy original Mirilio Properties
        public int PriorityInLinkID { get; set; } //
        /* SUMMARIES */
        public int PrecedenceNetworkID { get; set; }  // The ID of the containing PN definition (not MirilioTotal compliant, sorry)

        public int SummaryNaturalOrder { get; set; }
        public int SummaryID { get; set; }
        public string SummaryName { get; set; }
        public string SummaryPath { get; set; }

        public string GroupCodeName { get; set; }
        public int GroupCodeId { get; set; }
        public int GroupCodeSortOrder { get; set; }

        /// <summary>
        /// Orders by MirilioId alone, so a default List.Sort puts tasks in ascending id order
        /// whatever their bar or grid position.
        /// </summary>
        public int CompareTo(TaskBaseData other)
        {
            return this.MirilioId.CompareTo(other.MirilioId);
        }

        public override string ToString()
        {
            return "(" + this.MirilioId.ToString() + ") " + this.BarAndTaskName;
        }

        /// <summary>
        /// MemberwiseClone is shallow: the clone shares the same DataSlots list and slot objects,
        /// so a change to a slot, such as a reset ShapeNumber, shows in both tasks.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Slot positions line up with the project's value definitions; PNShapeManager reads the
        /// shape number from the slot at its ActiveShapeDataSlot index.
        /// </summary>
        public List<TaskPropertyQueryResult> DataSlots = new List<TaskPropertyQueryResult>();
    }

    public class TaskBaseData_CompareByBarandTaskOrder : IComparer<TaskBaseData>
    {
        /// <summary>
        /// A null task sorts before any real task. Otherwise tasks sort by row first, then by
        /// position within the bar, so row 1 task 3 comes before row 2 task 1.
        /// </summary>
        public int Compare(TaskBaseData A, TaskBaseData B)
        {
            if (A == null && B == null)
                throw new NullReferenceException("2 null parameters in TaskBaseData_CompareByBarandPrecedence");
            if (A == null)
                return -1;
            else if (B == null)
                return 1;
            else if (A.BarRowOrder < B.BarRowOrder)
                return -1;
            else if (A.BarRowOrder > B.BarRowOrder)
                return 1;
            else
                return A.TaskOrder.CompareTo(B.TaskOrder);
        }
    }

    public class TaskBaseData_CompareBySummary_BarandTaskOrder : IComparer<TaskBaseData>
    {
        /// <summary>
        /// Keys are compared in this order: SummaryNaturalOrder, SummaryID, BarRowOrder, TaskOrder.
        /// Two tasks with summary order 1 but summary ids 7 and 4 sort with id 4 first, whatever
        /// their rows.
        /// </summary>
        public int Compare(TaskBaseData A, TaskBaseData B)
        {
            if (A == null && B == null)
                throw new NullReferenceException("2 null parameters in TaskBaseData_CompareBySummary_BarandTaskOrder");
            if (A == null)
                return -1;
            else if (B == null)
                return 1;
            else if (A.SummaryNaturalOrder < B.SummaryNaturalOrder)
                return -1;
            else if (A.SummaryNaturalOrder > B.SummaryNaturalOrder)
                return 1;
            else if (A.SummaryID < B.SummaryID)
                return -1;
            else if (A.SummaryID > B.SummaryID)
                return 1;
            else if (A.BarRowOrder < B.BarRowOrder)
                return -1;
            else if (A.BarRowOrder > B.BarRowOrder)
                return 1;
            else
                return A.TaskOrder.CompareTo(B.TaskOrder);
        }
    }

    public class TaskBaseData_CompareByCodeSortandTaskOrder : IComparer<TaskBaseData>
    {
        /// <summary>
        /// Tasks sort by GroupCodeSortOrder, then by group code name, then by row and task order,
        /// so equal sort orders with different names still stay apart.
        /// </summary>
        public int Compare(TaskBaseData A, TaskBaseData B)
        {
            if (A == null && B == null)
                throw new NullReferenceException("2 null parameters in TaskBaseData_CompareByCodeSortandTaskOrder");
            if (A == null)
                return -1;
            else if (B == null)
                return 1;
            else if (A.GroupCodeSortOrder < B.GroupCodeSortOrder)
                return -1;
            else if (A.GroupCodeSortOrder > B.GroupCodeSortOrder)
                return 1;
            else
            {
                // String.Compare is culture-sensitive and puts a null name before any non-null
                // name.
                int cr = String.Compare(A.GroupCodeName, B.GroupCodeName);
                if (cr != 0)
                    return cr;
                else if (A.BarRowOrder < B.BarRowOrder)
                    return -1;
                else if (A.BarRowOrder > B.BarRowOrder)
                    return 1;
                else
                    return A.TaskOrder.CompareTo(B.TaskOrder);
            }
        }
    }

    /// <summary>
    /// On the same row a higher MirilioLogicalPrecedence sorts first. This is the reverse of the
    /// _search variant. A null pair returns -1, not 0.
    /// </summary>
    public class TaskBaseData_CompareRelativeGridPoistion : IComparer<TaskBaseData>
    {
        public int Compare(TaskBaseData A, TaskBaseData B)
        {
            if (A == null && B == null)
                return -1;
            else if (A == null)
                return -1;
            else if (B == null)
                return 1;
            else if (A.GridY < B.GridY)
                return -1;
            else if (A.GridY > B.GridY)
                return 1;
            else if (A.MirilioLogicalPrecedence < B.MirilioLogicalPrecedence)
                return 1;
            else if (A.MirilioLogicalPrecedence > B.MirilioLogicalPrecedence)
                return -1;
            else
                return 0;
        }
    }

    /// <summary>
    /// Same keys as the relative comparer, but precedence is ascending, so on the same row
    /// precedence 3 comes before 5; equal rows and precedences return 0.
    /// </summary>
    public class TaskBaseData_CompareRelativeGridPoistion_search : IComparer<TaskBaseData>
    {
        public int Compare(TaskBaseData A, TaskBaseData B)
        {
            if (A == null && B == null)
                return -1;
            else if (A == null)
                return -1;
            else if (B == null)
                return 1;
            else if (A.GridY < B.GridY)
                return -1;
            else if (A.GridY > B.GridY)
                return 1;
            else if (A.MirilioLogicalPrecedence < B.MirilioLogicalPrecedence)
                return -1;
            else if (A.MirilioLogicalPrecedence > B.MirilioLogicalPrecedence)
                return 1;
            else
                return 0;
        }
    }

    /// <summary>
    /// Sorts in reading order, row first and then column: GridX 5 at GridY 1 comes before GridX 0
    /// at GridY 2. Only identical grid points compare as equal.
    /// </summary>
    public class TaskBaseData_CompareAbsoluteGridPoistion_search : IComparer<TaskBaseData>
    {
        public int Compare(TaskBaseData A, TaskBaseData B)
        {
            if (A == null && B == null)
                return -1;
            else if (A == null)
                return -1;
            else if (B == null)
                return 1;
            else if (A.GridY < B.GridY)
                return -1;
            else if (A.GridY > B.GridY)
                return 1;
            else if (A.GridX < B.GridX)
                return -1;
            else if (A.GridX > B.GridX)
                return 1;
            else
                return 0;
        }
    }

    /// <summary>
    /// The base getter returns the private field, which starts as Unknown; each subclass shown here
    /// overrides the getter with a constant kind.
    /// </summary>
    public abstract class TaskPropertyQueryResult
    {
        public enum QueryResultType

        {
            Unknown,
            Text,
            Colour,
            Image,
            Shape,
            DebugProperty,
            Cost,
        }

        virtual public QueryResultType ResultType { get { return _ResultType; } }

        internal bool DisplayInSummary { get; set; }
        
        internal bool DisplayInCell { get; set; }

        QueryResultType _ResultType = QueryResultType.Unknown;
    }

    public class TaskPropertyQueryResult_Text : TaskPropertyQueryResult
    {
        public TaskPropertyQueryResult_Text() { }
        public TaskPropertyQueryResult_Text(string Val) { Value = Val; }

        override public QueryResultType ResultType { get { return QueryResultType.Text; } }
        public string Value { get; set; }
    }

    public class TaskPropertyQueryResult_Cost : TaskPropertyQueryResult
    {
        public TaskPropertyQueryResult_Cost() { }
        public TaskPropertyQueryResult_Cost(CostSymbolPair Val) { ValSymPair = Val; }

        override public QueryResultType ResultType { get { return QueryResultType.Cost; } }
        public CostSymbolPair ValSymPair { get; set; }
    }

    /// <summary>
    /// ShortDispalyValue and LongDisplayValue are set only by CalculateFormatedValues, so changing
    /// Value or Symbol directly leaves the display strings stale until it is called again.
    /// </summary>
    public class CostSymbolPair
    {
        public double Value { get; set; }
        public string Symbol { get; set; }
        public string ShortDispalyValue { get; set; }
        public string LongDisplayValue { get; set; }
        public Teamplan.ppCurrencyUnitPositiveCurrencyFormat PosFormat { get; set; }
        public Teamplan.ppCurrencyUnitNegativeCurrencyFormat NegFormat { get; set; }
        public int DecimalPlaces { get; set; }

        /// <summary>
        /// Symbols must match exactly, or a localized exception is thrown. The result takes A's
        /// formats and decimal places and ignores B's: 10.5 minus 3 gives 7.5, formatted with A's
        /// settings.
        /// </summary>
        public static CostSymbolPair operator -(CostSymbolPair A, CostSymbolPair B)
        {
            if (A.Symbol != B.Symbol)
                throw new Exception(Langs.GT("MixedCurrencyMath"));
            CostSymbolPair ret = new CostSymbolPair();
            ret.Symbol = A.Symbol;
            ret.Value = A.Value - B.Value;
            ret.CalculateFormatedValues(A.PosFormat, A.NegFormat, A.DecimalPlaces);
            return ret;
        }

        /// <summary>
        /// Same rules as subtraction: matching symbols are required, and A's format settings shape
        /// the result, so 2.25 plus 1.75 gives 4 formatted with A's decimal places.
        /// </summary>
        public static CostSymbolPair operator +(CostSymbolPair A, CostSymbolPair B)
        {
            if (A.Symbol != B.Symbol)
                throw new Exception(Langs.GT("MixedCurrencyMath"));
            CostSymbolPair ret = new CostSymbolPair();
            ret.Symbol = A.Symbol;
            ret.Value = A.Value + B.Value;
            ret.CalculateFormatedValues(A.PosFormat, A.NegFormat, A.DecimalPlaces);
            return ret;
        }

        /// <summary>
        /// Negative values are formatted from their absolute value, and Value keeps its sign
        /// after formatting. The short form always has no decimals. With 2 places, -1234.5
        /// becomes 1234.50 long and 1235 short (rounded by the format) before the sign and symbol
        /// are added.
        /// </summary>
        public void CalculateFormatedValues(Teamplan.ppCurrencyUnitPositiveCurrencyFormat Pos, Teamplan.ppCurrencyUnitNegativeCurrencyFormat Neg, int DecimalPlaces)
        {
            // With 2 places this builds the format {0:0.00}, and with 3 places {0:0.000}. A
            // negative count makes new string throw.
            string dformat = "{0:0." + new string('0', DecimalPlaces) + "}";

            if (Value < 0)
            {
                double absValue = Math.Abs(Value);
                string LDV = string.Format(dformat, absValue);
                string SDV = string.Format("{0:0}", absValue);

                if (Neg == Teamplan.ppCurrencyUnitNegativeCurrencyFormat.ppPrss)
                {
                    // CurrentInfo can be read-only, so a writable clone is needed before the
                    // separator can be changed.
                    System.Globalization.NumberFormatInfo nfi = (System.Globalization.NumberFormatInfo)System.Globalization.NumberFormatInfo.CurrentInfo.Clone();
                    nfi.NumberDecimalSeparator = " ";
                    // Only the long form is affected: with 2 places, 1234.5 becomes "1234 50" with
                    // a space as the decimal separator.
                    LDV = string.Format(nfi, dformat, Math.Abs(Value));
                }

                ShortDispalyValue = FormatNegativeCost(SDV, Neg);
                LongDisplayValue = FormatNegativeCost(LDV, Neg);
            }
            else
            {
                string LDV = string.Format(dformat, Value);
                string SDV = string.Format("{0:0}", Value);

                ShortDispalyValue = formatPositiveCost(SDV, Pos);
                LongDisplayValue = formatPositiveCost(LDV, Pos);
            }
        }

        /// <summary>
        /// Places the minus sign or parentheses and the symbol around an already unsigned value.
        /// With value 12.00 and symbol $, ppPfs gives ($12.00) and ppRsrh gives 12.00$-. ppFsfh and
        /// ppFssfh give the same pattern, as do ppRhrs and ppPrss. Any other format value gives an
        /// empty string.
        /// </summary>
        private string FormatNegativeCost(string value, Teamplan.ppCurrencyUnitNegativeCurrencyFormat Neg)
        {
            switch (Neg)
            {
                case Teamplan.ppCurrencyUnitNegativeCurrencyFormat.ppFhfs:
                    {
                        return string.Format("-{0}{1}", Symbol, value);
                    }
                case Teamplan.ppCurrencyUnitNegativeCurrencyFormat.ppFhfss:
                    {
                        return string.Format("-{0} {1}", Symbol, value);
                    }
                case Teamplan.ppCurrencyUnitNegativeCurrencyFormat.ppFhrs:
                    {
                        return string.Format("-{0}{1}", value, Symbol);
                    }
                case Teamplan.ppCurrencyUnitNegativeCurrencyFormat.ppFhsrs:
                    {
                        return string.Format("-{0} {1}", value, Symbol);
                    }
                case Teamplan.ppCurrencyUnitNegativeCurrencyFormat.ppFsfh:
                    {
                        return string.Format("{0}-{1}", Symbol, value);
                    }
                case Teamplan.ppCurrencyUnitNegativeCurrencyFormat.ppFsfsrh:
                    {
                        return string.Format("{0} {1}-", Symbol, value);
                    }
                case Teamplan.ppCurrencyUnitNegativeCurrencyFormat.ppFsrh:
                    {
                        return string.Format("{0}{1}-", Symbol, value);
                    }
                case Teamplan.ppCurrencyUnitNegativeCurrencyFormat.ppFssfh:
                    {
                        return string.Format("{0}-{1}", Symbol, value);
                    }
                case Teamplan.ppCurrencyUnitNegativeCurrencyFormat.ppPfs:
                    {
                        return string.Format("({0}{1})", Symbol, value);
                    }
                case Teamplan.ppCurrencyUnitNegativeCurrencyFormat.ppPfss:
                    {
                        return string.Format("({0} {1})", Symbol, value);
                    }
                case Teamplan.ppCurrencyUnitNegativeCurrencyFormat.ppPrs:
                    {
                        return string.Format("({0} {1})", value, Symbol);
                    }
                case Teamplan.ppCurrencyUnitNegativeCurrencyFormat.ppRhrs:
                case Teamplan.ppCurrencyUnitNegativeCurrencyFormat.ppPrss:
                    {
                        return string.Format("{0}-{1}", value, Symbol);
                    }
                case Teamplan.ppCurrencyUnitNegativeCurrencyFormat.ppRhsrs:
                    {
                        return string.Format("{0}- {1}", value, Symbol);
                    }
                case Teamplan.ppCurrencyUnitNegativeCurrencyFormat.ppRsrh:
                    {
                        return string.Format("{0}{1}-", value, Symbol);
                    }
                case Teamplan.ppCurrencyUnitNegativeCurrencyFormat.ppRssh:
                    {
                        return string.Format("{0} {1}-", value, Symbol);
                    }
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Puts the symbol before or after the value, with or without a space: with 5 and $,
        /// ppPfFss gives "$ 5" and ppPfRs gives "5$". Other values give an empty string.
        /// </summary>
        private string formatPositiveCost(string value, Teamplan.ppCurrencyUnitPositiveCurrencyFormat Pos)
        {
            switch (Pos)
            {
                case Teamplan.ppCurrencyUnitPositiveCurrencyFormat.ppPfFs:
                    return string.Format("{0}{1}", Symbol, value);
                case Teamplan.ppCurrencyUnitPositiveCurrencyFormat.ppPfFss:
                    return string.Format("{0} {1}", Symbol, value);
                case Teamplan.ppCurrencyUnitPositiveCurrencyFormat.ppPfRs:
                    return string.Format("{0}{1}", value, Symbol);
                case Teamplan.ppCurrencyUnitPositiveCurrencyFormat.ppPfRss:
                    return string.Format("{0} {1}", value, Symbol);
                default:
                    return string.Empty;
            }
        }
    }

    public class TaskPropertyQueryResult_Image : TaskPropertyQueryResult
    {
        public TaskPropertyQueryResult_Image() { }
        public TaskPropertyQueryResult_Image(int ImgNo) { ImageNo = ImgNo; }
        /// <summary>
        /// XmlSerializer writes only public properties, so this image is not serialized; ImageNo is
        /// what persists.
        /// </summary>
        internal Image ImageRef { get; set; }
        public string Description { get; set; }

        override public QueryResultType ResultType { get { return QueryResultType.Image; } }
        public int ImageNo { get; set;  }
        
    }

    public class TaskPropertyQueryResult_Shape : TaskPropertyQueryResult
    {
        public TaskPropertyQueryResult_Shape() { }
        /// <summary>
        /// This constructor raises numbers below 1 to 1. The parameterless one, used when
        /// deserializing, leaves 0 unless set, and GetShapeForType maps any number below 1 to the
        /// first shape.
        /// </summary>
        public TaskPropertyQueryResult_Shape(int ShapeNo) { ShapeNumber = ShapeNo; if (ShapeNumber < 1) ShapeNumber = 1; }
        override public QueryResultType ResultType { get { return QueryResultType.Shape; } }
        public int ShapeNumber { get; set; }
    }

    public class TaskPropertyQueryResult_Fill : TaskPropertyQueryResult
    {
        public TaskPropertyQueryResult_Fill() { }
        /// <summary>
        /// Reports Colour as its kind, so code that switches on ResultType handles fills under
        /// Colour.
        /// </summary>
        override public QueryResultType ResultType { get { return QueryResultType.Colour; } }
        public Color ColorValue { get; set; }
        public Color BackColorValue { get; set; }
        public TextureBrush Fill { get; set; }
        public System.Drawing.Brush Brush { get; set; }
        public Teamplan.ppPattern FillType { get; set; }
        public string Description { get; set; }
    }

    public class TaskPropertyQueryResult_Debug : TaskPropertyQueryResult
    {
        public TaskPropertyQueryResult_Debug() { }
        public TaskPropertyQueryResult_Debug(string Val) { Value = Val; }

        override public QueryResultType ResultType { get { return QueryResultType.DebugProperty; } }
        public string Value { get; set; }
    }
}
