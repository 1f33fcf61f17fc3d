/*
 * Holds one configurable task value: which task field it reads (Moniker), from which Source, which
 * Member of that source, what it Drives in a cell, plus display, ranking and type settings. A
 * definition is either built empty and filled through its properties, or built from an 11-element
 * string array whose text is matched case-insensitively against enum names. A second set of
 * lookups does the same matching against the strings Langs.GT returns for prefixed keys. Setting
 * Moniker refreshes the display name and resets the data type from a fixed per-name table.
 * Definitions sort by Rank and clone by shallow copy.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.Windows.Forms;
using System.Linq;
using System.ComponentModel;

namespace PowerNet3
{
    /// <summary>
    /// Ordering through IComparable uses Rank alone, so definitions with equal Rank compare as 0
    /// and keep no defined order among themselves.
    /// </summary>
    public class ProjectValueDefinition : IComparable<ProjectValueDefinition>, ICloneable
    {
        //  Source and Member map to the Source and Ppert parameters on the Teamplan Cell properties.

        #region Predefined NameType enums
        internal enum TaskValueName
        {
            /// <summary>
            /// The member names of this enum are matched as text by the lookups below and also form
            /// the "TaskValueName_" keys, so renaming a member changes which descriptions are
            /// recognised. BLANK is both the field default and the result when no name matches.
            /// </summary>
            BLANK = 0,
            Name = 1,
            Cost,
            Code,
            Critical,
            Duration,
            EarlyEnd,
            EarlyStart,
            EndDate,
            FIXEDITEM,
            FreeEnd,
            FreeFloat,
            FreeStart,
            ID,
            Income,
            LogicalPrecedence,
            LateStart,
            LateEnd,
            NetCost,
            NetIncome,
            Notes,
            ObjectType,
            ParentTaskName,
            Pathname,
            Placement,
            Progress,
            ProgressOPC,
            StartDate,
            TotalFloat,
            TotalDuration,
            UniqueId,
            UDF,
            WBNCode,
            WBNPathname,
            WBSCode,
            WBSName
        }
        /// <summary>
        /// UNKNOWN is the no-match result, and the string-array constructor rejects it by throwing.
        /// </summary>
        internal enum TaskValueSource
        {
            UNKNOWN = 0,
            BAR,
            TASK,
            AUTO,
            BARANDTASK,
            FIXEDVALUE
        }
        /// <summary>
        /// VALUE is both the default and the fallback for unmatched text.
        /// </summary>
        internal enum TaskValueMember
        {
            VALUE = 0,
            SORTORDER,
            FILL,
            SHORTNAME
        }
        /// <summary>
        /// CONTENT is both the default and the fallback for unmatched text.
        /// </summary>
        internal enum TaskValueDrives
        {
            CONTENT = 0,
            SHAPE,
            IMAGE,
            FILL
        }

        /// <summary>
        /// Members carry explicit integers because the string-array constructor casts a stored
        /// integer straight into this type: "9" yields isString. An integer with no member still
        /// casts without error. isBool takes 0 implicitly.
        /// </summary>
        internal enum TaskValueDataType
        {
            isBool,
            isInteger = 6,
            isFloat = 8,
            isString = 9,
            isDate = 13,
            isDuration = 15,
            isURL = 24,
            Unkown = 50
        }

        #endregion

        /// <summary>
        /// These four fields hold the enum form of a definition, and both the constructor and the
        /// properties below write them.
        /// </summary>
        TaskValueName _Param = TaskValueName.BLANK;
        TaskValueSource _Source = TaskValueSource.UNKNOWN;
        TaskValueMember _Member = TaskValueMember.VALUE;
        TaskValueDrives _Drives = TaskValueDrives.CONTENT;
        #region Friendly properties
        internal TaskValueSource Source { get { return _Source; } set { _Source = value; } }
        /// <summary>
        /// The setter also replaces the display name and the data type, so a SubDataType set
        /// earlier is overwritten. Set Moniker first and then SubDataType when a custom type is
        /// needed, as for UDF, which the table maps to Unkown.
        /// </summary>
        internal TaskValueName Moniker
        {
            get { return _Param; }
            set
            {
                _Param = value;
                _SimpleDisplayName = Langs.GT("TaskValueName_" + _Param.ToString());
                _BaseDataType = GetDefaultDataTypeForTaskValueName(value);
            }
        }
        internal TaskValueMember Member { get { return _Member; } set { _Member = value; } }
        internal TaskValueDrives Drives { get { return _Drives; } set { _Drives = value; } }
        /// <summary>
        /// Changed only by the Moniker setter, the string-array constructor and SubDataType.
        /// </summary>
        TaskValueDataType _BaseDataType = TaskValueDataType.Unkown;
        internal TaskValueDataType BaseDataType { get {return _BaseDataType;} }
        /// <summary>
        /// Reads and writes the same field as BaseDataType, so a value set here is what
        /// BaseDataType returns.
        /// </summary>
        internal TaskValueDataType SubDataType
        {
            get { return _BaseDataType; }
            set { _BaseDataType = value; }
        }
        private string _UserDisplayName="";
        /// <summary>
        /// Holds the fifth array entry, with the text "N/A" stored as an empty string.
        /// </summary>
        internal string Paramater = "";
        Teamplan.ppObjectType _SubUdfType = Teamplan.ppObjectType.ppTaskBase;
        internal Teamplan.ppObjectType SubudfType { get { return _SubUdfType; } set { _SubUdfType = value; } }

        private string _SimpleDisplayName;
        public string SimpleDisplayName { get { return _SimpleDisplayName; } }
        /// <summary>
        /// The only key used by CompareTo.
        /// </summary>
        public int Rank {get;set;}

        #endregion

        public bool DispalyInSummary { get; set; }      //This setting 'marks' the definition for possible display in our summaries
        public bool DisplayInCell { get; set; }      //This settings forces display of the cell in a drawing.
        /// <summary>
        /// Text that is empty or only whitespace counts as unset, so the getter falls back to the
        /// display name that Moniker produced. The setter stores the text as given.
        /// </summary>
        public string UserDisplayName {
            get {
                if (_UserDisplayName.Trim().Length == 0) return _SimpleDisplayName;
                else return _UserDisplayName;
            }
            set { _UserDisplayName = value; } }

        #region Constructors

        /// <summary>
        /// Both display flags start true here. Moniker stays BLANK and the display name stays unset
        /// until Moniker is assigned.
        /// </summary>
        public ProjectValueDefinition()
        {
            DispalyInSummary = true;
            DisplayInCell = true;
        }
        /// <summary>
        /// Expects indexes 0 to 10 in order: name, source, member, drives, parameter, two display
        /// flags, user name, data-type integer, rank and sub-type integer. A shorter array throws
        /// IndexOutOfRangeException, and bad boolean or integer text throws FormatException from
        /// Convert.
        /// </summary>
        public ProjectValueDefinition(string[] Vals)
        {
                               
            try
            {
                // _Param is assigned directly rather than through Moniker, so the default type
                // table is skipped and the data type comes from index 8 instead.
                _Param = GetTaskValueNameEnumFromTeamplanPropertyDescription(Vals[0]);
                _SimpleDisplayName = Langs.GT("TaskValueName_" + _Param.ToString());

                // An unmatched name falls back to BLANK without error, but an unmatched source
                // stops the whole import.
                _Source = GetTaskValueSourceEnumFromTeamplanPropertyDescription(Vals[1]);
                if (_Source == TaskValueSource.UNKNOWN) throw new Exception(String.Format("Cell allocation definition source '{0}' not recognised. This value will not be imported", _Source));

                // Unmatched member and drives text silently fall back to VALUE and CONTENT.
                _Member = GetTaskValueMemberEnumFromTeamplanPropertyDescription(Vals[2]);
                _Drives = GetTaskValueDrivesEnumFromTeamplanPropertyDescription(Vals[3]);
                // This writes into the caller's array, so the caller sees "" at index 4
                // afterwards.
                if (Vals[4] == "N/A") Vals[4] = "";
                Paramater = Vals[4];

                // Convert.ToBoolean accepts "True" or "False" in any letter case.
                DispalyInSummary = Convert.ToBoolean(Vals[5]);
                DisplayInCell = Convert.ToBoolean(Vals[6]);

                _UserDisplayName = Vals[7];

                // The integer is cast without a range check, as the enum's comment describes.
                _BaseDataType = (TaskValueDataType)Convert.ToInt32( Vals[8]);
                Rank = Convert.ToInt32(Vals[9]);

                // The stored integer is cast directly to the Teamplan object type.
                _SubUdfType = (Teamplan.ppObjectType)Convert.ToInt32(Vals[10]);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        #endregion
       
        /// <summary>
        /// Utility functions that convert Teamplan staright string values as arrived from the Propeties panel into ENUM values
        /// </summary>
        private TaskValueName GetTaskValueNameEnumFromTeamplanPropertyDescription(string description)
        {
            // The input must be non-null. The comparison upper-cases both sides, so "earlystart"
            // returns EarlyStart. Input with no match returns BLANK.
            description = description.ToUpper();
            foreach (TaskValueName tvn in Enum.GetValues(typeof(TaskValueName)))
            {
                if (tvn.ToString().ToUpper() == description) return tvn;
            }
            return TaskValueName.BLANK;
        }

        /// <summary>
        /// The same case-insensitive matching as the name lookup applies, with UNKNOWN returned
        /// when nothing matches.
        /// </summary>
        private TaskValueSource GetTaskValueSourceEnumFromTeamplanPropertyDescription(string description)
        {
            description = description.ToUpper();
            foreach (TaskValueSource tvs in Enum.GetValues(typeof(TaskValueSource)))
            {
                if (tvs.ToString().ToUpper() == description) return tvs;
            }
            return TaskValueSource.UNKNOWN;
        }

        private TaskValueMember GetTaskValueMemberEnumFromTeamplanPropertyDescription(string description)
        {
            description = description.ToUpper();
            foreach (TaskValueMember tvm in Enum.GetValues(typeof(TaskValueMember)))
            {
                if (tvm.ToString().ToUpper() == description) return tvm;
            }
            return TaskValueMember.VALUE;
        }

        private TaskValueDrives GetTaskValueDrivesEnumFromTeamplanPropertyDescription(string description)
        {
            description = description.ToUpper();
            foreach (TaskValueDrives tvd in Enum.GetValues(typeof(TaskValueDrives)))
            {
                if (tvd.ToString().ToUpper() == description) return tvd;
            }
            return TaskValueDrives.CONTENT;
        }

        /// <summary>
        /// Functions that convert user displayed item into ENUM Values (i.e. same as last 4 above but converts back from Culture specific string)
        /// </summary>
        internal TaskValueName GetTaskValueNameEnumFromLocalisedDescription(string description)
        {
            // Each enum member is turned into a key ("TaskValueName_" plus the member name),
            // passed to Langs.GT, upper-cased and compared. Members are tried in value order, so
            // if two keys return the same text, the lower value wins.
            description = description.ToUpper();
            foreach (TaskValueName tvn in Enum.GetValues(typeof(TaskValueName)))
            {
                if (Langs.GT("TaskValueName_" + tvn.ToString()).ToUpper() == description) return tvn;
            }
            return TaskValueName.BLANK;
        }

        /// <summary>
        /// Keys use the "TaskValueSource_" prefix. No match gives UNKNOWN.
        /// </summary>
        internal TaskValueSource GetTaskValueSourceEnumFromLocalisedDescription(string description)
        {
            description = description.ToUpper();
            foreach (TaskValueSource tvs in Enum.GetValues(typeof(TaskValueSource)))
            {
                if (Langs.GT("TaskValueSource_" + tvs.ToString()).ToUpper() == description) return tvs;
            }
            return TaskValueSource.UNKNOWN;
        }

        /// <summary>
        /// Keys use the "TaskValueMember_" prefix. No match gives VALUE.
        /// </summary>
        internal TaskValueMember GetTaskValueMemberEnumFromLocalisedDescription(string description)
        {
            description = description.ToUpper();
            foreach (TaskValueMember tvm in Enum.GetValues(typeof(TaskValueMember)))
            {
                if (Langs.GT("TaskValueMember_" + tvm.ToString()).ToUpper() == description) return tvm;
            }
            return TaskValueMember.VALUE;
        }

        /// <summary>
        /// Keys use the "TaskValueDrives_" prefix. No match gives CONTENT.
        /// </summary>
        internal TaskValueDrives GetTaskValueDrivesEnumFromLocalisedDescription(string description)
        {
            description = description.ToUpper();
            foreach (TaskValueDrives tvd in Enum.GetValues(typeof(TaskValueDrives)))
            {
                if (Langs.GT("TaskValueDrives_" + tvd.ToString()).ToUpper() == description) return tvd;
            }
            return TaskValueDrives.CONTENT;
        }



        /// <summary>
        /// Returns the Moniker-derived name, never the user override, so it stays unset until
        /// Moniker or the string-array constructor supplies a name.
        /// </summary>
        public override string ToString()
        {
                return _SimpleDisplayName;
        }

        public int CompareTo(ProjectValueDefinition other)
        {
            return Rank.CompareTo(other.Rank);
        }

        /// <summary>
        /// MemberwiseClone copies each field. The fields are enums, numbers, booleans and immutable
        /// strings, so setting properties on the copy leaves the original unchanged.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Gives the type assumed for each name when Moniker is set. BLANK, UDF and any value
        /// outside the list give Unkown.
        /// </summary>
        private TaskValueDataType GetDefaultDataTypeForTaskValueName(TaskValueName TVN)
        {
            switch (TVN)
            {
                case TaskValueName.BLANK:
                    return TaskValueDataType.Unkown;
                case TaskValueName.Name:
                    return TaskValueDataType.isString;
                case TaskValueName.Cost:
                    return TaskValueDataType.isFloat;
                case TaskValueName.Code:
                    return TaskValueDataType.isString;
                case TaskValueName.Critical:
                    return TaskValueDataType.isBool;
                case TaskValueName.Duration:
                    return TaskValueDataType.isDuration;
                case TaskValueName.EarlyEnd:
                    return TaskValueDataType.isDate;
                case TaskValueName.EarlyStart:
                    return TaskValueDataType.isDate;
                case TaskValueName.EndDate:
                    return TaskValueDataType.isDate;
                case TaskValueName.FIXEDITEM:
                    return TaskValueDataType.isInteger;
                case TaskValueName.FreeEnd:
                    return TaskValueDataType.isDate;
                case TaskValueName.FreeFloat:
                    return TaskValueDataType.isDuration;
                case TaskValueName.FreeStart:
                    return TaskValueDataType.isDate;
                case TaskValueName.ID:
                    return TaskValueDataType.isInteger;
                case TaskValueName.Income:
                    return TaskValueDataType.isFloat;
                case TaskValueName.LogicalPrecedence:
                    return TaskValueDataType.isInteger;
                case TaskValueName.LateStart:
                    return TaskValueDataType.isDate;
                case TaskValueName.LateEnd:
                    return TaskValueDataType.isDate;
                case TaskValueName.NetCost:
                    return TaskValueDataType.isFloat;
                case TaskValueName.NetIncome:
                    return TaskValueDataType.isFloat;
                case TaskValueName.Notes:
                    return TaskValueDataType.isString;
                case TaskValueName.ObjectType:
                    return TaskValueDataType.isInteger; 
                case TaskValueName.ParentTaskName:
                    return TaskValueDataType.isString;
                case TaskValueName.Pathname:
                    return TaskValueDataType.isString;
                case TaskValueName.Placement:
                    return TaskValueDataType.isBool;
                case TaskValueName.Progress:
                    return TaskValueDataType.isFloat;
                case TaskValueName.ProgressOPC:
                    return TaskValueDataType.isFloat;
                case TaskValueName.StartDate:
                    return TaskValueDataType.isDate;
                case TaskValueName.TotalFloat:
                    return TaskValueDataType.isDuration;
                case TaskValueName.TotalDuration:
                    return TaskValueDataType.isDuration;
                case TaskValueName.UniqueId:
                    return TaskValueDataType.isInteger;
                case TaskValueName.UDF:
                    return TaskValueDataType.Unkown;
                case TaskValueName.WBNCode:
                    return TaskValueDataType.isString;
                case TaskValueName.WBNPathname:
                    return TaskValueDataType.isString;
                case TaskValueName.WBSCode:
                    return TaskValueDataType.isString;
                case TaskValueName.WBSName:
                    return TaskValueDataType.isString;
                default:
                    return TaskValueDataType.Unkown;
            }
        }
    }

    /// <summary>
    /// Pairs a description with a slot index. ToString returns Description, so the object shows its
    /// description wherever it is rendered as text.
    /// </summary>
    internal class SearchableProjectValueDefinition
    {

        public SearchableProjectValueDefinition()
        {

        }
        internal string Description { get; set; }
        internal int SlotIndex { get; set; }
        public override string ToString()
        {
            return Description;
        }
    }
}
