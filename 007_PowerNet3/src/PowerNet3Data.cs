/*
 * Holds two group records, one for a summary and one for a code entry. Each returns a fixed
 * GroupDataType and exposes an ID and a display string built from its own fields.
 */
using System.Windows.Forms;

namespace PowerNet3
{
    public class SummaryData : GroupData
    {
            public int SummaryNaturalOrder { get; set; }
            public int SummaryID { get; set; }
            public string SummaryName { get; set; }
            public string SummaryPath { get; set; }
            public GroupDataType Typename { get { return GroupDataType.Summary; } }
            /// <summary>
            /// Joins path and name with a backslash: path A\B and name C display as A\B\C.
            /// </summary>
            public string DisplayValue { get { return SummaryPath + "\\" + SummaryName; } }
            public int ID { get { return SummaryID; } }
    }

    public class CodeOrderData : GroupData
    {
            public short SortOrder { get; set; }
            public string EntryName { get; set; }
            public int EntryID { get; set; }
            public string LibraryName { get; set; }
            public string DisplayValue { get { return EntryName; } }
            /// <summary>
            /// ID and DisplayValue come from EntryID and EntryName; SortOrder and LibraryName are
            /// not used by either.
            /// </summary>
            public int ID { get { return EntryID; } }
            public GroupDataType Typename { get { return GroupDataType.Code; } }
    }
}
