using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.Reflection;
using System.Threading;
using System.Diagnostics;
using System.Globalization;

namespace ScheduleFromIFC
{
    ///***************************************************
    /// INTERNATIONALISATION - language / culture utilities
    ///***************************************************
    static class Langs
    {
        /// <summary>
        /// Makes resource lookups ignore the case of the key.
        /// </summary>
        internal static void InitaliseModule()
        {
            RM.IgnoreCase = true;
        }
        public static void ChangeCulture(string CIString)
        {
            // Changes only the calling thread's UI culture. Resource lookups on other threads
            // still use their own culture.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(CIString);
        }

        ///<summary> Returns text markers barring secondary culture  </summary> 
        internal static string GT(string TextCode, string Default = null)
        {
            // Uses the current UI culture and falls back through parent cultures to the neutral
            // resources.
            string Tx = RM.GetString(TextCode);

            if (Tx == null) Tx = Default;

            // '~' in resource text marks a line break. If the key is missing and no default is
            // given, Tx is null and this call throws.
            return Tx.Replace('~', '\n');
        }

        internal static string BoolToPassFail(bool Val)
        {
            if (Val) return Langs.GT("Pass");

            return Langs.GT("Fail");
        }

        /// <summary>
        /// Kept separate from the thread culture, so ChangeCulture does not update it.
        /// </summary>
        public static CultureInfo CurrentCulture = new CultureInfo("en-GB");

        static System.Resources.ResourceManager RM = new System.Resources.ResourceManager("ScheduleFromIFC.LangRes",
                                                    System.Reflection.Assembly.GetExecutingAssembly());
    }


    ///***************************************************
    /// LOGGING - create and manage message log
    ///***************************************************

    class Logging
    {
        // declaration of class level variables
        ///***************************************************
        internal bool filter_ShowInfo { get; set; }
        internal bool filter_ShowWarnings { get; set; }
        internal bool filter_ShowErrors { get; set; }
        internal bool filter_ShowChanges { get; set; }
        internal bool filter_ShowDebug { get; set; }

        List<LogItem> _Logs = new List<LogItem>();      //store all loaded logitems for fast internal display

        internal int TotalMessageCount { get { return _Logs.Count; } }

        internal string LoggedOnuser { get; set; }

        LogSettings Settings_Internal;
        private DateTime c_StartTime = DateTime.Now;

        int StatusMsgCounter = 0;
        int ProgressCount = 0;              //progress bar counter
        int ProgressInterval = 1;           //progress counter increment interval
        int ProgressValue = 0;

        ///***************************************************
        /// CONSTRUCTOR
        ///***************************************************
        internal Logging()
        {
            // declaration and instanciation of class level variables

            this.filter_ShowInfo = true;
            this.filter_ShowWarnings = true;
            this.filter_ShowErrors = true;
            this.filter_ShowChanges = true;
            this.filter_ShowDebug = true;

            LoggedOnuser = Environment.UserName;
        }


        ///***************************************************
        /// Auxilliary methods
        ///***************************************************
        internal class LogSettings
        {
            internal bool AppVisible = false;
            internal string DBconnectionString = null;
            internal bool DebugMode = false;
            internal System.Windows.Forms.ListView ListViewOutputControl = null;
            internal System.Windows.Forms.Label StatusLabelControl = null;
            internal System.Windows.Forms.ProgressBar PBar = null;
        }

        //Prevents memory leak
        ///<summary>Destroy  </summary> 
        ~Logging()
        {
            // Finalizers run on the finalizer thread in an unknown order, so any failure here is
            // swallowed.
            try          //caller may have been shutdown and thus been destroyed first
            {
                _Logs.Clear();
                _Logs = null;

                if (Settings_Internal != null)
                    Settings_Internal.ListViewOutputControl = null;
            }
            catch (Exception) { return; }
        }

        ///<summary>Clear the main log </summary> 
        public void ClearLog()
        {
            _Logs.Clear();

            RefreshDisplay();
        }

        ///<summary>Initialise the logging system  </summary> 
        internal void SetupLogging(LogSettings ApplicationValues)
        {
            Settings_Internal = ApplicationValues;
        }

        //-----------------------------

        delegate void StatusLabel(string Message);
        ///<summary>Progressively provide feedback for long processes </summary> 
        internal void StatusMsg(string Message)
        {
            if (Settings_Internal == null) return;

            if (Settings_Internal.StatusLabelControl == null)
                return;

            if (!Settings_Internal.StatusLabelControl.InvokeRequired)
            {
                Settings_Internal.StatusLabelControl.Text = Message;

                // Pumps the message loop only on the 1st, 11th, 21st and so on message. This keeps
                // the label repainting during long work without paying for DoEvents on every call.
                if (++StatusMsgCounter % 10 == 1)
                    System.Windows.Forms.Application.DoEvents();
            }
            else
            {
                // When called from a worker thread, this re-enters the same method on the label's
                // own thread, where InvokeRequired is false.
                StatusLabel MyD = new StatusLabel(StatusMsg);
                Settings_Internal.StatusLabelControl.Invoke(MyD, Message);
            }
        }

        //-----------------------------

        ///<summary>NPlace a message in the central list  </summary> 
        internal void AddMsg(string msg, string detail = "", MessageType MsgType = MessageType.eSeriousError)
        {         //only incident logged in report - only error raised in message box

            // Reads Settings_Internal.DebugMode, so SetupLogging must have run before any debug
            // message is added. Debug messages are dropped here and never stored, so turning debug
            // mode on later cannot show them.
            if ((MsgType == MessageType.eDebug) && (!Settings_Internal.DebugMode))          //don't even store debug messages if debug not active
                return;

            //msg may contain ' markers which MUST be removed - and if none are removed (nSkipped undergatherdata to SQL) then upload fails

            msg = CleanForSQL(msg);
            detail = CleanForSQL(detail);

            LogItem LI = new LogItem(msg, detail, MsgType);
            _Logs.Add(LI);

            AppendToLogDisplay(LI);
            // Updates the status line even when the type filter hides the item from the list.
            StatusMsg(msg + " " + detail);
        }

        private string CleanForSQL(string txt)
        {
            txt = txt.Replace("'", "");

            txt = txt.Replace("\r", "");
            txt = txt.Replace("\n", "");

            return txt;
        }

        ///<summary>Add a new message to list and display </summary> 

        delegate void ClearListview(bool ClearGroups = true);
        delegate void AddToLog(LogItem LI);

        ///<summary>Redraw the full display </summary> 
        internal void RefreshDisplay()          //used with filter updates
        {
            if (Settings_Internal == null) return;

            if (Settings_Internal.ListViewOutputControl == null) return;

            // The argument is passed through to the invoked delegate, but the clearing branch
            // always clears only the items.
            ClearDisplay(false);                        //false means no clearing of groups -- ALTHOUGH, IT MAKES NO DIFFERENCE
            try
            {
                // Rebuilds the list from every stored item, so the filters apply again to the
                // whole history. An exception partway through leaves the list only partly filled.
                foreach (LogItem LI in _Logs)
                    AppendToLogDisplay(LI);
            }
            catch (Exception) { }
        }

        ///<summary>Remove all messages from display </summary> 
        private void ClearDisplay(bool ClearGroups = true)
        {
            if (Settings_Internal == null) return;

            if (Settings_Internal.ListViewOutputControl == null)
                return;

            if (!Settings_Internal.ListViewOutputControl.InvokeRequired)
            {                 //proceed as normal
                Settings_Internal.ListViewOutputControl.Items.Clear();
            }
            else
            {
                ClearListview MyD = new ClearListview(ClearDisplay);
                Settings_Internal.ListViewOutputControl.Invoke(MyD, ClearGroups);
            }
        }

        private void AppendToLogDisplay(LogItem LI)
        {
            if (Settings_Internal == null) return;

            if (Settings_Internal.ListViewOutputControl == null)
                return;

            // Items hidden by the filter are still kept in _Logs, so RefreshDisplay can show them
            // again once the filter changes.
            if (!PassesTypeFilter(LI.Mtype))
                return;

            if (!Settings_Internal.ListViewOutputControl.InvokeRequired)
            {                 //proceed as normal
                string MTypeIcon = getMessageTypeAsIconText(LI.Mtype);
                // The icon is chosen by image key, so the control's image list must contain keys
                // matching getMessageTypeAsIconText.
                ListViewItem LVI = new ListViewItem("", MTypeIcon);            //add an empty item - initial '.Text' is in imagelist as well as raw listviewitem at least - testing both is required

                // Stored text has no '\n' after CleanForSQL, so this replacement only matters for
                // LogItems created elsewhere.
                LVI.SubItems.Add(" " + LI.Message.Replace('\n', '~'));         //space is placeholder for new line - but multiple spaces will not register - insert later IF needed
                LVI.SubItems.Add(" " + LI.Details.Replace('\n', '~'));         //space is placeholder for new line

                Settings_Internal.ListViewOutputControl.Items.Add(LVI);

                // Scrolls so that the newest entry becomes the top row.
                Settings_Internal.ListViewOutputControl.TopItem = LVI;              //Scroll to opitem.  EnsureVisible.  
            }
            else
            {
                AddToLog MyD = new AddToLog(AppendToLogDisplay);
                Settings_Internal.ListViewOutputControl.Invoke(MyD, LI);
            }

            // Runs after both branches, including when called from a worker thread that has just
            // invoked onto the UI thread.
            Application.DoEvents();
        }

        ///<summary>Progress bar increment </summary> 
        internal void IncrementProgressBar()
        {
            ProgressCount++;
            if (ProgressCount >= ProgressInterval)
            {
                ProgressValue++;
                // Resets to 1 rather than 0 because the counter is tested after it is incremented.
                // After the first step, each further step therefore takes ProgressInterval - 1
                // more calls.
                ProgressCount = 1;
                SetProgressBarValue(ProgressValue);
            }
        }

        ///<summary>Progress bar initial size taken from a collection count</summary> 
        internal void SetProgressBarSetSize(dynamic ListCollection)             // list.count - should be integer but compiler wants object
        {
            // The runtime cast throws if the argument does not implement non-generic ICollection.
            SetProgressBarSetSize(((ICollection)ListCollection).Count);
        }

        ///<summary>Progress bar initial size</summary> 
        internal void SetProgressBarSetSize(int value)
        {
            ProgressInterval = 1;
            ProgressCount = 0;
            ProgressValue = 0;

            // With zero or negative sizes the interval stays at 1, so every increment moves the
            // bar by one until it reaches the cap.
            if (value <= 0) return;

            // Splits the count into about 30 steps so the bar never passes its maximum of 30. For
            // example, 100 items gives an interval of 4, so the value goes up once every 4
            // increments.
            ProgressInterval = (value / 30) + 1;            //+1 gives one less but logically done so value 31 with interval of 1 produces one jump from 29 to 30

            SetProgressBarValue(0);
        }

        delegate void SendInteger(int i);                   //delegate needs defining

        ///<summary>Progress bar update </summary> 
        internal void SetProgressBarValue(int Value)
        {
            Application.DoEvents();

            // Clamps the value to 30 before any marshalling, because 30 is the upper bound the
            // rest of this class works to. A larger value sent to the bar would be out of range.
            if (Value > 30) Value = 30;         //progress bar max

            if (Settings_Internal == null) return;

            if (Settings_Internal.PBar == null)
                return;

            if (Settings_Internal.PBar.InvokeRequired)
            {
                SendInteger MyD = new SendInteger(SetProgressBarValue);
                Settings_Internal.PBar.Invoke(MyD, Value);
            }
            else
                Settings_Internal.PBar.Value = Value;
        }

        internal void SetProgressBarComplete()
        {
            SetProgressBarValue(30);
        }

        private bool PassesTypeFilter(MessageType Mtype)
        {
            switch (Mtype)
            {
                case MessageType.eError:
                case MessageType.eSeriousError: return filter_ShowErrors;
                case MessageType.eWarning: return filter_ShowWarnings;
                case MessageType.eInformation: return filter_ShowInfo;
                case MessageType.eChange: return filter_ShowChanges;
                case MessageType.eSummary: return true;
                case MessageType.eDebug: return filter_ShowDebug;
                default: return true;
            }
        }

        ///<summary>Count message types  </summary> 
        internal LogStats CountMessageTypes()
        {
            // A struct whose fields must all be assigned before it is returned. Debug messages are
            // not counted, and summary messages count as information.
            LogStats Res;
            Res.ChangeCount = 0;
            Res.ErrorCount = 0;
            Res.MessageCount = 0;
            Res.WarnignCount = 0;

            //apply type filter
            foreach (LogItem LI in _Logs)
            {
                switch (LI.Mtype)
                {
                    case MessageType.eSeriousError:
                    case MessageType.eError: Res.ErrorCount++; break;

                    case MessageType.eWarning: Res.WarnignCount++; break;
                    case MessageType.eSummary:
                    case MessageType.eInformation: Res.MessageCount++; break;
                    case MessageType.eChange: Res.ChangeCount++; break;
                    case MessageType.eDebug: break;
                }
            }

            return Res;
        }

        private string getMessageTypeAsIconText(MessageType Mtype)
        {
            switch (Mtype)
            {
                case MessageType.eSeriousError:
                case MessageType.eError: return "LogError";
                case MessageType.eWarning: return "LogWarning";
                case MessageType.eSummary:
                case MessageType.eInformation: return "LogInfo";
                case MessageType.eChange:
                // Debug and change messages share one icon.
                case MessageType.eDebug: return "LogChange";
                default: return "LogError";
            }
        }

        private int getMessageTypeAsIconIndex(MessageType Mtype)
        {
            switch (Mtype)
            {
                case MessageType.eSeriousError:
                case MessageType.eError: return 0;
                case MessageType.eWarning: return 1;
                case MessageType.eSummary:
                case MessageType.eInformation: return 2;
                case MessageType.eDebug: return 4;
                case MessageType.eChange: return 3;
                default: return 4;
            }
        }

        ///<summary>Apply correct string format to date  </summary> 
        private string sqlDateTimeFormat(DateTime InDate)
        {
            //must have a variable that equates to Nothing IE DateTime.MinValue
            if (InDate == DateTime.MinValue)
                return "1900-1-1T00:00:00";

            return InDate.ToString("yyyy-MM-ddTHH:mm:ss");
        }

        private string GetMessageTypeAsText(MessageType MsgType)
        {
            switch (MsgType)
            {
                case MessageType.eDebug: return "Debug";
                case MessageType.eSeriousError:
                case MessageType.eError: return "Errors";
                case MessageType.eSummary:
                case MessageType.eInformation: return "Information";
                case MessageType.eWarning: return "Warnings";
                default: return "Unknown";
            }
        }

        private void LogInternal(string Message, string Details = "", MessageType mType = MessageType.eSeriousError)
        {
            // Writes to the shared logger, not necessarily to this instance.
            Shared.LG.AddMsg(Message, Details, mType);
        }

        internal void SendTestLogMessages()
        {
            LogInternal("Error1 ", "m1", MessageType.eError);
            LogInternal("Error2 ", "ms", MessageType.eSeriousError);
            LogInternal("Warning 1 ", "m2", MessageType.eWarning);
            LogInternal("Information ", "m3", MessageType.eInformation);
            LogInternal("Change ", "m4", MessageType.eChange);
            LogInternal("Summary ", "tell me all", MessageType.eSummary);
            LogInternal("Debug ", "Should not be shown unless debug mode is on", MessageType.eDebug);
        }

        internal static void CopyListViewToClipBoard(ListView LSV)
        {
            // The clipboard is emptied even when there is nothing to copy, so a null or empty
            // control leaves the clipboard blank.
            Clipboard.Clear();

            if (LSV == null) return;

            StringBuilder sb = new StringBuilder();

            //iterate items
            foreach (ListViewItem LI in LSV.Items)
            {
                // Each row ends with a trailing tab before the newline, giving tab-separated text
                // suited to pasting into a spreadsheet.
                sb.Append(LI.Text + "\t");

                for (int i = 1; i < LI.SubItems.Count; i++)
                    sb.Append(LI.SubItems[i].Text + "\t");

                sb.Append(Environment.NewLine);
            }

            if (sb.Length == 0) return;                  //ensure has content

            Clipboard.SetText(sb.ToString());
        }

        internal static void CopyDataGridToClipBoard(DataGridView DGV)
        {
            Clipboard.Clear();

            if (DGV == null) return;

            StringBuilder sb = new StringBuilder();

            //iterate items
            foreach (DataGridViewRow row in DGV.Rows)
            {
                foreach (DataGridViewCell cel in row.Cells)
                {
                    // A null cell becomes an empty field, so the columns stay aligned.
                    sb.Append(cel.Value?.ToString() + "\t");
                }

                sb.Append(Environment.NewLine);
            }

            if (sb.Length == 0) return;                  //ensure has content

            Clipboard.SetText(sb.ToString());
        }

        internal static void CopyListBoxToClipBoard(ListBox LSV)
        {
            Clipboard.Clear();

            if (LSV == null) return;

            StringBuilder sb = new StringBuilder();

            //iterate items
            foreach (string str in LSV.Items)
            {
                sb.AppendLine(str);
            }

            if (sb.Length == 0) return;                  //ensure has content

            Clipboard.SetText(sb.ToString());
        }

        //END CLASS
    }

    ///***************************************************
    /// LOGITEM - create and manage silent log 
    ///***************************************************
    class LogItem
    {
        internal int RunNumber;                     //identifier for entire log entry per entire process if known (for test runs) - for grouping unless (-1)
        internal DateTime DateStamp;
        internal string Details;
        internal string Message;
        internal MessageType Mtype;
        internal string CurUserID;

        ///<summary>Blank LogItem </summary> 
        public LogItem()
        {
            SetDefaults();
        }

        ///<summary>Log item constructor (empty mtype constructor  </summary> 
        public LogItem(string msg, string detail, MessageType MsgType)
        {
            Message = msg;
            Details = detail;
            DateStamp = DateTime.Now;
            Mtype = MsgType;
            RunNumber = -1;         //IEnumerable run numbers is -1 unless they specifically supply one
        }

        ///<summary>Blank LogItem defaults </summary> 
        private void SetDefaults()
        {
            Message = String.Empty;
            Details = String.Empty;
            DateStamp = DateTime.Now;
            Mtype = MessageType.eDebug;
            CurUserID = String.Empty;
            RunNumber = -1;         //IEnumerable run numbers is -1 unless they specifically supply one
        }

        //END CLASS
    }


    ///***************************************************
    /// FIND FITTING TEXT - provide list of matching text ranked in order of fit
    ///***************************************************

    static class NameMatching
    {
        private static void ExampleTQLQuery()
        {
        }

        ///<summary>Ranks names from Res closest fitting to SearchItem </summary> 
        internal static List<RankedName> RankNames(string SearchItem, List<string> Res)
        {
            List<RankedName> refinedItems = new List<RankedName>();

            foreach (string rstring in Res)
            {
                RankedName RN = new RankedName();
                RN.Name = rstring;

                // our first guess will be the similarity right to left ... hopefully we will find "SearchItem" in "result"
                RN.PrimaryScore = SimilarityScore(SearchItem, rstring);

                // this is a last-ditch effort. it tries to match up start letters. this is useful in case our search terms
                // are grossly misspelled - but only begin with the same few letters
                int AlternateScore = LevenshteinDistance(SearchItem, rstring);

                // again, we want to pick the lowest score... one of these options should work
                if (AlternateScore < RN.PrimaryScore)
                {
                    RN.SecondaryScore = RN.PrimaryScore;
                    RN.PrimaryScore = AlternateScore;
                }
                else
                    RN.SecondaryScore = AlternateScore;

                refinedItems.Add(RN);
            }

            // Sorts ascending by PrimaryScore, then by SecondaryScore. List.Sort is not stable, so
            // names with equal scores may change order.
            refinedItems.Sort();

            return refinedItems;
        }

        static RankedName_compareByInitialValue InitialRankComparison = new RankedName_compareByInitialValue();

        ///<summary>Ranks names initial default to match order loaded </summary> 
        internal static void DefaultRankNames(List<RankedName> Res)
        { //reset default order
            // Restores the original order only if InitialOrder was set by the caller, since
            // RankNames never assigns it.
            Res.Sort(InitialRankComparison);
        }

        ///<summary>Re-Ranks names from Res closest fitting to SearchItem </summary> 
        internal static void ReRankNames(string SearchItem, List<RankedName> Res)
        {
            foreach (RankedName rstring in Res)
            {
                // our first guess will be the similarity right to left ... hopefully we will find "SearchItem" in "result"
                rstring.PrimaryScore = SimilarityScore(SearchItem, rstring.Name);

                // this is a last-ditch effort. it tries to match up start letters. this is useful in case our search terms
                // are grossly misspelled - but only begin with the same few letters
                int AlternateScore = LevenshteinDistance(SearchItem, rstring.Name);

                // again, we want to pick the lowest score... one of these options should work
                if (AlternateScore < rstring.PrimaryScore)
                {
                    rstring.SecondaryScore = rstring.PrimaryScore;
                    rstring.PrimaryScore = AlternateScore;
                }
                else
                    rstring.SecondaryScore = AlternateScore;
            }

            Res.Sort();
        }

        ///<summary>Self explanatory  </summary> 
        private static int LevenshteinDistance(string source, string target)
        {
            // Throws on a null argument. The comparison is case-insensitive, using the current
            // culture.
            source = source.ToLower();
            target = target.ToLower();

            if (String.IsNullOrEmpty(source))
            {
                if (String.IsNullOrEmpty(target)) return 0;
                return target.Length;
            }

            if (String.IsNullOrEmpty(target))
            {
                return source.Length;
            }

            // Swaps the strings so the shorter one drives the outer loop and the row width follows
            // the longer one.
            if (source.Length > target.Length)
            {
                var temp = target;
                target = source;
                source = temp;
            }

            var m = target.Length;
            var n = source.Length;
            // Keeps only two rows, alternating on the parity of i, so memory is O(m). Example:
            // "kitten" and "sitting" give 3.
            var distance = new int[2, m + 1];

            // initialize the distance 'matrix'
            for (var j = 1; j <= m; j++) distance[0, j] = j;

            var currentRow = 0;
            for (var i = 1; i <= n; ++i)
            {
                currentRow = i & 1;
                distance[currentRow, 0] = i;
                var previousRow = currentRow ^ 1;
                for (var j = 1; j <= m; j++)
                {
                    var cost = (target[j - 1] == source[i - 1] ? 0 : 1);
                    distance[currentRow, j] = Math.Min(Math.Min(
                    distance[previousRow, j] + 1, distance[currentRow, j - 1] + 1),
                        distance[previousRow, j - 1] + cost);
                }
            }
            // currentRow is the row written last; n is at least 1 here.
            return distance[currentRow, m];

        }

        ///<summary>Self explanatory  </summary> 
        private static int SimilarityScore(string source, string target)
        {
            // let's not worry about case sensitivity for now.
            source = source.ToLower();
            target = target.ToLower();

            // we need to try the algorithm from both right to left and left to right
            // and pick the lowest score of the two. (usually, right to left is superior... but in cases where
            // we are grossly mis-spelling a word left to right will sometimes be more forgiving - e.g. if search
            // items_array1 are incorrectly cased. (conscience != consCIEnce - but "CIE" will match "ece"
            int rightToLeft = SimilarityRightToLeft(source, target);
            int leftToRight = SimilarityLeftToRight(source, target);

            // whichever is lowest, we shall use.
            if (rightToLeft < leftToRight)
                return rightToLeft;
            else
                return leftToRight;
        }

        ///<summary>Self explanatory  </summary> 
        private static int SimilarityRightToLeft(string source, string target)
        {
            // Tries ever shorter prefixes of source, down to 2 characters, inside target. The
            // score is the number of characters left unmatched, for example "wall" in "walls"
            // gives 0.
            int score = source.Length;                     // this is our starting score

            string sourceRightPortion;
            for (int i = score; i > 1; i--)
            {
                // Despite the name, this takes a prefix, not a right-hand portion.
                sourceRightPortion = source.Substring(0, i);

                if (target.Contains(sourceRightPortion))
                {
                    // subtract the matching # of letters
                    return score - i;
                }
            }

            // if code gets to this point - the entire source (search) could not be matched in the target at all
            // return the entire length of the search string.
            return score;
        }

        ///<summary>Self explanatory  </summary> 
        private static int SimilarityLeftToRight(string source, string target)
        {
            // Tries ever shorter suffixes of source. The score is the smallest start index whose
            // suffix appears in target, so "xwall" in "wall" gives 1.
            int score = source.Length;              // this is our starting score

            string sourceLeftPortion;
            int AccumulatedScore = score;
            for (int i = 0; i < score; i++)
            {
                sourceLeftPortion = source.Substring(i);

                if ((target.Contains(sourceLeftPortion)) && (AccumulatedScore > i))
                    AccumulatedScore = i;
            }

            return AccumulatedScore;
        }

        //END CLASS
    }

    [DebuggerDisplay("{PrimaryScore},{SecondaryScore},  {Name}")]
    public class RankedName : IComparable
    {
        public string Name;
        public int PrimaryScore;
        public int SecondaryScore;

        public int InitialOrder;                                   //include initial order - can resort for chosen definition - ranking is only decided at this point and can change everytime

        public String ScoredDescription()
        {
            return String.Format("({0})({1})  {2}", PrimaryScore, SecondaryScore, Name);
        }

        public int CompareTo(Object obj)                        // initial order is set before ranking occurs
        {
            RankedName db = obj as RankedName;
            // A non-RankedName object sorts after this item.
            if (db == null) return -1;         // observed compare nulls sink?

            // first compare the primary score
            if (this.PrimaryScore == db.PrimaryScore)               // equal primary scores appeared, same ElementCode could be which colour CAP/FLOOR etc, so sort on secondary
                return this.SecondaryScore.CompareTo(db.SecondaryScore);
            else
                return this.PrimaryScore.CompareTo(db.PrimaryScore);

        }

        public override string ToString()
        {
            return Name;
        }
    }

    // used with specific rank order, sort by default initial value
    public class RankedName_compareByInitialValue : IComparer<RankedName>
    {
        public int Compare(RankedName x, RankedName y)
        {
            // Throws if either argument is null.
            return x.InitialOrder.CompareTo(y.InitialOrder);
        }
    }
}
