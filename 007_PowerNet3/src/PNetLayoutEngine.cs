using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace PowerNet3 {
    //-----------------------------------------------
    public class PNetLayoutEngine_CodeBasedSummaryBanding : PNetLayoutEngine {

        List<TaskBaseData> _TasksByBarRow = new List<TaskBaseData>();
        List<LinkData> _linkIndex = new List<LinkData>();
        List<NetworkNode> NetworkMatrix = new List<NetworkNode>();

        GraphDispalyGrid GGrid = null;

        PNLayoutCommonRoutines util = new PNLayoutCommonRoutines();

        /// <summary>
        /// Clean-up memory.
        /// </summary>
        public void Clear() {
            _TasksByBarRow = null; // Simple list of all tasks - they are represented by row indexes in the "NetworkMatrix" list
            _linkIndex = null; // Simple list of all links - they are represented by row indexes in the "NetworkMatrix" list
            NetworkMatrix = null; // Main matrix - references rows in tasks, and all links to create a non-Ragged network of all tasks and links
            util = null;
        }




        public PNetLayoutEngine_CodeBasedSummaryBanding(List<TaskBaseData> Tasks, List<LinkData> Links, List<GroupData> Summaries) {

            // The bitwise | evaluates both operands. On a null list the constructor returns early,
            // GGrid stays null, GetGrid returns null and no bands are added to Summaries.
            if (Tasks == null | Links == null) return;

            // Copy to internal lists
            _TasksByBarRow.AddRange(Tasks);

            // Sort to our required sequence then fix the order that we are comparing on...

            TaskBaseData_CompareByCodeSortandTaskOrder addy = new TaskBaseData_CompareByCodeSortandTaskOrder();
            // The band loop below opens a new band each time GroupCodeId changes, so this order
            // must keep each group's tasks together. Otherwise one group would get several bands
            // and several Summaries entries.
            _TasksByBarRow.Sort(addy);




            // The grid is made half again as wide as the largest precedence, and then the smallest
            // precedence is taken off. For example, a largest precedence of 20 gives 30. A
            // smallest of 4 then gives a width of 26, and columns start at precedence 4.
            int GMaxX = (int)(util.FindLargestPrecedence(_TasksByBarRow) * 1.5);
            int GMin = util.FindSmallestPrecedence(_TasksByBarRow, GMaxX);
            GMaxX = GMaxX - GMin;
            // Height comes from the deepest bar row plus 10 spare rows, which leaves room for band
            // header rows.
            int GYMax = util.FindLargestBarLineRownumber(_TasksByBarRow) + 10;
            GGrid = new GraphDispalyGrid(GMaxX, GYMax);



            int CurX = 0;
            int CurY = 0;
            int TabRow = -1;

            foreach (TaskBaseData item in _TasksByBarRow) {

                // Only a positive CalculatedPrecedence is shifted left by GMin. The fallback
                // MirilioLogicalPrecedence is used without the shift.
                if (item.CalculatedPrecedence > 0) CurX = item.CalculatedPrecedence - GMin;
                else CurX = item.MirilioLogicalPrecedence;

                // CurY is never reset, so rows only move down. A task goes on the first free row
                // at or below the previous task's row, and the sort order decides the vertical
                // order.
                while (GGrid.isOccupiedWithExtend(CurX, CurY)) {
                    CurY++;
                }

                // A change of group starts a band. Every band except the first is preceded by a
                // blank row, then a header row that holds the band marker.
                if (TabRow != item.GroupCodeId) {
                    if (TabRow != -1) CurY++;
                    TabRow = item.GroupCodeId;
                    CodeOrderData mysummary = new CodeOrderData();
                    mysummary.EntryID = item.GroupCodeId;
                    mysummary.EntryName = item.GroupCodeName;
                    // Summaries belongs to the caller and is appended to, never cleared. It must
                    // not be null whenever Tasks is non-empty.
                    Summaries.Add(mysummary);
                    // The marker sits in column 0 and holds the negated group id, which keeps it
                    // apart from positive task ids.
                    GGrid.SetSpecialMarker(0, CurY, TabRow * -1);
                    CurY++;
                }

                GGrid.SetItem(CurX, CurY, item.MirilioId);
                item.GridX = CurX;
                item.GridY = CurY;

            }

            GGrid.ShrinkUnusedSpace();
        }

        public GraphDispalyGrid GetGrid() {
            return GGrid;
        }


    }


    //-----------------------------------------------
    public class PNetLayoutEngine_PrecedenceBased : PNetLayoutEngine {

        List<TaskBaseData> _TasksByBarRow = new List<TaskBaseData>();
        List<LinkData> _linkIndex = new List<LinkData>();
        List<NetworkNode> NetworkMatrix = new List<NetworkNode>();

        GraphDispalyGrid GGrid = null;

        PNLayoutCommonRoutines util = new PNLayoutCommonRoutines();

        /// <summary>
        /// Clean-up memory.
        /// </summary>
        public void Clear() {
            _TasksByBarRow = null; // Simple list of all tasks - they are represented by row indexes in the "NetworkMatrix" list
            _linkIndex = null; // Simple list of all links - they are represented by row indexes in the "NetworkMatrix" list
            NetworkMatrix = null; // Main matrix - references rows in tasks, and all links to create a non-Ragged network of all tasks and links
            GGrid = null;
            util = null;
        }




        public PNetLayoutEngine_PrecedenceBased(List<TaskBaseData> Tasks, List<LinkData> Links) {

            if (Tasks == null | Links == null) return;

            // Copy to internal lists
            _TasksByBarRow.AddRange(Tasks);

            // Sort to our required sequence then fix the order that we are comparing on...

            TaskBaseData_CompareByBarandTaskOrder addy = new TaskBaseData_CompareByBarandTaskOrder();
            // The placement loop below puts tasks downward in this sorted order, so the comparer
            // decides which task gets the higher row.
            _TasksByBarRow.Sort(addy);




            int GMaxX = (int)(util.FindLargestPrecedence(_TasksByBarRow) * 1.5);
            int GMin = util.FindSmallestPrecedence(_TasksByBarRow, GMaxX);
            GMaxX = GMaxX - GMin;
            int GYMax = util.FindLargestBarLineRownumber(_TasksByBarRow) + 10;
            GGrid = new GraphDispalyGrid(GMaxX, GYMax);



            int CurX = 0;
            int CurY = 0;

            foreach (TaskBaseData item in _TasksByBarRow) {

                // Only a positive CalculatedPrecedence is shifted left by GMin. The fallback
                // MirilioLogicalPrecedence is used as it stands.
                if (item.CalculatedPrecedence > 0) CurX = item.CalculatedPrecedence - GMin;
                else CurX = item.MirilioLogicalPrecedence;

                // CurY only grows. Each task lands on the first free row at or below the row of
                // the one before it.
                while (GGrid.isOccupiedWithExtend(CurX, CurY)) {
                    CurY++;
                }
                GGrid.SetItem(CurX, CurY, item.MirilioId);
                item.GridX = CurX;
                item.GridY = CurY;

            }

            GGrid.ShrinkUnusedSpace();
        }

        public GraphDispalyGrid GetGrid() {
            return GGrid;
        }

    }



    //-----------------------------------------------
    public class PNetLayoutEngine_PrecedenceBasedWithSummaryBanding : PNetLayoutEngine {

        List<TaskBaseData> _TasksByBarRow = new List<TaskBaseData>();
        List<LinkData> _linkIndex = new List<LinkData>();
        List<NetworkNode> NetworkMatrix = new List<NetworkNode>();

        GraphDispalyGrid GGrid = null;

        PNLayoutCommonRoutines util = new PNLayoutCommonRoutines();

        /// <summary>
        /// Clean-up memory.
        /// </summary>
        public void Clear() {
            _TasksByBarRow.Clear();
            _TasksByBarRow = null; // Simple list of all tasks - they are represented by row indexes in the "NetworkMatrix" list
            NetworkMatrix.Clear();
            _linkIndex = null; // Simple list of all links - they are represented by row indexes in the "NetworkMatrix" list
            NetworkMatrix = null; // Main matrix - references rows in tasks, and all links to create a non-Ragged network of all tasks and links
            GGrid = null;
        }




        public PNetLayoutEngine_PrecedenceBasedWithSummaryBanding(List<TaskBaseData> Tasks, List<LinkData> Links, List<GroupData> Summaries) {

            if (Tasks == null | Links == null) return;

            // Copy to internal lists
            _TasksByBarRow.AddRange(Tasks);

            // Sort to our required sequence then fix the order that we are comparing on...


            TaskBaseData_CompareBySummary_BarandTaskOrder addy = new TaskBaseData_CompareBySummary_BarandTaskOrder();
            // Tasks must come out grouped by SummaryID, because a band is opened on each change of
            // SummaryID below.
            _TasksByBarRow.Sort(addy);




            int GMaxX = (int)(util.FindLargestPrecedence(_TasksByBarRow) * 1.5);
            int GMin = util.FindSmallestPrecedence(_TasksByBarRow, GMaxX);
            GMaxX = GMaxX - GMin;
            int GYMax = util.FindLargestBarLineRownumber(_TasksByBarRow) + 10;
            GGrid = new GraphDispalyGrid(GMaxX, GYMax);



            int CurX = 0;
            int CurY = 0;
            int TabRow = -1;

            foreach (TaskBaseData item in _TasksByBarRow) {

                if (item.CalculatedPrecedence > 0) CurX = item.CalculatedPrecedence - GMin;
                else CurX = item.MirilioLogicalPrecedence;

                while (GGrid.isOccupiedWithExtend(CurX, CurY)) {
                    CurY++;
                }

                // A new summary starts a band: one blank row unless this is the first band, then a
                // header row with the marker, then the tasks.
                if (TabRow != item.SummaryID) {
                    if (TabRow != -1) CurY++;
                    TabRow = item.SummaryID;
                    SummaryData mysummary = new SummaryData();
                    mysummary.SummaryID = item.SummaryID;
                    mysummary.SummaryName = item.SummaryName;
                    mysummary.SummaryPath = item.SummaryPath;
                    mysummary.SummaryNaturalOrder = item.SummaryNaturalOrder;
                    // Summaries is the caller's list and is only added to. One entry is added per
                    // band, in band order.
                    Summaries.Add(mysummary);
                    // The negated SummaryID goes in column 0 so that the header can be told apart
                    // from task ids.
                    GGrid.SetSpecialMarker(0, CurY, TabRow * -1);
                    CurY++;
                }

                GGrid.SetItem(CurX, CurY, item.MirilioId);
                item.GridX = CurX;
                item.GridY = CurY;

            }

            GGrid.ShrinkUnusedSpace();
        }

        public GraphDispalyGrid GetGrid() {
            return GGrid;
        }
    }



    //-----------------------------------------------
    public class PNetLayoutEngine_ChainBased : PNetLayoutEngine {

        List<TaskBaseData> _MainIndex = new List<TaskBaseData>();
        List<NetworkNode> _StartsIndex = new List<NetworkNode>();
        List<NetworkNode> _EndsIndex = new List<NetworkNode>();
        List<LinkData> _linkIndex = new List<LinkData>();
        List<NetworkNode> NetworkMatrix = new List<NetworkNode>();

        GraphDispalyGrid GGrid = null;

        Stack<int> DataToUnflag = new Stack<int>();

        /// <summary>
        /// Clean-up memory.
        /// </summary>
        public void Clear() {
            _MainIndex = null;      // Simple list of all tasks - they are represented by row indexes in the "NetworkMatrix" list
            _StartsIndex = null;    // Quick link to the rows in the "NetworkMatrix" list that define tasks that have No incomming links
            _EndsIndex = null;      // Quick link to the rows in the "NetworkMatrix" list that define tasks that have No outgoing links
            _linkIndex = null;      // Simple list of all links - they are represented by row indexes in the "NetworkMatrix" list
            NetworkMatrix = null;   // Main matrix - references rows in tasks, and all links to create a non-Ragged network of all tasks and links
            DataToUnflag = null;    //The chain based engine uses this to unflag nodes once they have been moved.
        }




        public PNetLayoutEngine_ChainBased(List<TaskBaseData> Tasks, List<LinkData> Links) {

            if (Tasks == null | Links == null) return;

            // Copy to internal lists
            _MainIndex.AddRange(Tasks);

            // Sort to our required sequence then fix the order that we are comparing on...
            _MainIndex.Sort();


            // Index all tasks integer ids 
            for (int i = 0; i < _MainIndex.Count; i++) {
                // List index i is the same in _MainIndex and NetworkMatrix. InternalId and node
                // ids depend on that one-to-one row match.
                _MainIndex[i].InternalId = i;
                NetworkMatrix.Add(new NetworkNode(i, _MainIndex[i].MirilioId));
            }

            // Take a sorted copy of all links
            _linkIndex.AddRange(Links);
            _linkIndex.Sort();

            // Index all sorted links, and apply links to core matrix
            int q = 0;
            for (int i = 0; i < _linkIndex.Count; i++) {
                _linkIndex[i].InternalId = i;
                // ApplyLink returns 1 only when both ends resolve, so q counts the applied links.
                // Links to unknown tasks are skipped.
                q = q + ApplyLink(_linkIndex[i]);
            }

            // Find all start nodes form core matrix
            for (int i = 0; i < NetworkMatrix.Count; i++) {
                // A task with no links at all is both a start and an end.
                if (NetworkMatrix[i].InLinkCount == 0) {
                    _StartsIndex.Add(NetworkMatrix[i]);
                }
                if (NetworkMatrix[i].OutLinkCount == 0) _EndsIndex.Add(NetworkMatrix[i]);
            }



            ///////////////////////////////////////////////////////////////////
            /// Display Grid - Logical Sequence based layout.
            //
            // Find the main area of the grid
            int GMaxX = 1;
            int GMaxY = 1;
            int GMinLines = 10;
            int GMinX = 5;
            // GMaxX is reset for each chain while GMaxY keeps growing across chains. FindExtents
            // sets isProcessed, so a node reached from two starts is counted only once. That is
            // why the flags are cleared again before each later pass.
            for (int i = 0; i < _StartsIndex.Count; i++) {
                GMaxX = 1;
                GMaxY++;
                // The grid begins at least 10 wide and 5 high, whatever the extents turn out to
                // be.
                FindExtents(_StartsIndex[i], ref GMaxX, ref GMaxY);
                if (GMinLines < GMaxX) GMinLines = GMaxX;
                if (GMinX < GMaxY) GMinX = GMaxY;
            }
            GGrid = new GraphDispalyGrid(GMinLines, GMinX);

            // Very first pass - simply figures out the calculatedprecedence
            for (int t = 0; t < NetworkMatrix.Count; t++) {
                NetworkMatrix[t].isProcessed = false;
            }
            for (int i = 0; i < _StartsIndex.Count; i++) {
                int CurPrecedence = 1;
                FollowPrecedenceChain_Compact(_StartsIndex[i], CurPrecedence);
            }

            // Map the rows out to the display grid
            for (int t = 0; t < NetworkMatrix.Count; t++) {
                NetworkMatrix[t].isProcessed = false;
            }
            GMaxX = 1;
            int Down = 0;
            for (int i = 0; i < _StartsIndex.Count; i++) {
                GMaxX = 1;
                MaptoGrid(_StartsIndex[i], GMaxX, Down);
                Down++;
                if (GMinLines < GMaxX) GMinLines = GMaxX;
                if (GMinX < Down) GMinX = Down;
            }

            GGrid.ShrinkUnusedSpace();

        }

        ////////////////////////////////////////////////////////////////
        private void FollowPrecedenceChain_Compact(NetworkNode CurNode, int CurPrecedence) {
            if (CurNode == null) return;

            // Precedence only ever rises, so each node ends at its longest path from any start. A
            // node reached again with an equal value is walked again, with its descendants.
            if (CurNode.CalculatedPrecedence > CurPrecedence)
                return;

            CurNode.CalculatedPrecedence = CurPrecedence;
            CurPrecedence++;

            for (int t = 0; t < CurNode.OutLinkCount; t++) {
                FollowPrecedenceChain_Compact(CurNode.OutLinks[t], CurPrecedence);
            }
        }
        ////////////////////////////////////////////////////////////////



        private int ApplyLink(LinkData LD) {

            TaskBaseData TD = new TaskBaseData();

            TD.MirilioId = LD.FromTaskID;
            int tfrom = _MainIndex.BinarySearch(TD);
            if (tfrom < 0) return 0;

            TD.MirilioId = LD.ToTaskID;
            int tto = _MainIndex.BinarySearch(TD);
            if (tto < 0) return 0;

            NetworkMatrix[tto].AddINlink(NetworkMatrix[tfrom], LD.MirilioLinkId);
            NetworkMatrix[tfrom].AddOutlink(NetworkMatrix[tto], LD.MirilioLinkId);

            return 1;
        }


        /////////////////////////////////////
        private void FindExtents(NetworkNode first, ref int X, ref int Y) {

            // The flag stops a node shared by several branches from adding to the extents more
            // than once.
            if (first.isProcessed) return;
            first.isProcessed = true;
            for (int i = 0; i < first.OutLinkCount; i++) {
                // The first out-link adds a column and each further out-link adds a row, which
                // estimates a tree laid out rightward and then downward.
                if (i > 0) { Y++; } else { X++; };
                FindExtents(first.OutLinks[i], ref X, ref Y);
            }
        }


        /////////////////////////////////////
        private void MaptoGrid(NetworkNode first, int X, int Y) {

            if (first.isProcessed) return;
            first.isProcessed = true;
            // The X passed in is replaced by the node's precedence. Y is passed by value, so
            // moving down here does not shift the caller's siblings.
            X = first.CalculatedPrecedence;
            while (GGrid.isOccupiedWithExtend(X, Y)) {
                Y++;
            }
            GGrid.SetItem(X, Y, first.MirilioTaskID);
            _MainIndex[first.InternalTaskId].GridX = X;
            _MainIndex[first.InternalTaskId].GridY = Y;
            for (int i = 0; i < first.OutLinkCount; i++) {
                // The first child goes one column right. Later children go one row down from the
                // previous branch.
                if (i > 0) { Y++; } else { X++; };

                // If the cell is taken, the search steps down and left one at a time. The child's
                // own precedence then sets its real column in the call below.
                while (GGrid.isOccupiedWithExtend(X, Y)) {
                    Y++;
                    X--;
                }

                MaptoGrid(first.OutLinks[i], X, Y);
            }
        }


        /////////////////////////////////////
        private void MaptoGridTraditional(NetworkNode first, ref int X, ref int Y) {

            // TRADITIONAL - THIS IS THE OLD METHOD - WE DON'T DO THIS ANYMORE
            if (first.isProcessed) return;
            first.isProcessed = true;
            GGrid.SetItem(X, Y, first.MirilioTaskID);
            _MainIndex[first.InternalTaskId].GridX = X;
            _MainIndex[first.InternalTaskId].GridY = Y;
            for (int i = 0; i < first.OutLinkCount; i++) {
                if (GGrid.isOccupied(X + 1, Y)) { Y = Y + 1; } else { X = X + 1; };
                MaptoGridTraditional(first.OutLinks[i], ref X, ref Y);
            }
        }

        ////////////////////////////////////////////
        public string[] getGridAsText() {
            string[] X = new string[GGrid.YMax];
            StringBuilder M = new StringBuilder(GGrid.YMax);
            for (int y = 0; y < GGrid.YMax; y++) {
                M.Clear();
                for (int x = 0; x < GGrid.XMax; x++) {
                    if (GGrid.isOccupied(x, y))
                        M.Append("1");
                    else
                        M.Append(" ");
                }
                X[y] = M.ToString();
            }
            return X;
        }
        public GraphDispalyGrid GetGrid() {

            return GGrid;
        }


        /////////////////////////////////////////////////////////////
        /// Moves each following chain up by the smallest free vertical gap of the chain above it
        ///
        private void VerticallyCompressGrid(int MinSpace) {
            for (int t = 0; t < NetworkMatrix.Count; t++) {
                NetworkMatrix[t].isProcessed = false;
            }
            DataToUnflag.Clear();

            // Each chain moves the start that comes after it in _StartsIndex, so the last chain
            // moves nothing and the loop stops one short.
            int CurrentSmallestHorizontalGap = int.MaxValue;
            for (int i = 0; i < _StartsIndex.Count - 1; i++) {
                CurrentSmallestHorizontalGap = int.MaxValue;
                FindSmallestYGap(_StartsIndex[i], ref CurrentSmallestHorizontalGap);
                if (CurrentSmallestHorizontalGap < int.MaxValue) {
                    // MAX Y gap is from the start of all nodes to the next start node.
                    MoveSeries(_StartsIndex[1 + i], CurrentSmallestHorizontalGap - 1);
                    // Flags set by FindSmallestYGap stay set, so a node shared by chains is
                    // measured only once. Only the flags of moved nodes are cleared.
                    ClearFlagsOnMovedItems();
                }
            }
        }

        /////////////////////////////////////////////////////////////
        private void FindSmallestYGap(NetworkNode curNode, ref int SmallestVerticalGap) {
            if (curNode.isProcessed) return;
            curNode.isProcessed = true;

            int CurrentX = _MainIndex[curNode.InternalTaskId].GridX;
            int CurrentY = _MainIndex[curNode.InternalTaskId].GridY;
            int lastY = 0;

            lastY = (CurrentY + 1);
            // This scans down the node's column for the next occupied cell, stopping at YMax.
            for (; lastY < GGrid.YMax; lastY++) {
                if (GGrid.isOccupied(CurrentX, lastY)) {
                    break;
                }
            }
            lastY -= (CurrentY + 1);
            // A gap under 2 counts as no gap, so a free run of 0 or 1 rows never limits the move.
            // Example: a node at row 3 with the next taken cell at row 7 has a gap of 3.
            if (lastY < 2) lastY = int.MaxValue;

            if (SmallestVerticalGap > lastY) {
                SmallestVerticalGap = lastY;
            }

            // do the children
            for (int i = 0; i < curNode.OutLinkCount; i++) {
                FindSmallestYGap(curNode.OutLinks[i], ref SmallestVerticalGap);
            }
        }

        /////////////////////////////////////////////////////////////////////////
        private void MoveSeries(NetworkNode NItem, int Amount) {
            if (NItem.isProcessed) return;

            NItem.isProcessed = true;
            // Moved nodes are recorded so that ClearFlagsOnMovedItems resets only these and leaves
            // the measuring flags alone.
            DataToUnflag.Push(NItem.InternalTaskId);
            TaskBaseData T = _MainIndex[NItem.InternalTaskId];
            // The cell is cleared before the move, so a node moving into a cell just left by its
            // chain does not wipe out another node.
            GGrid.ClearItem(T.GridX, T.GridY);
            T.GridY -= Amount;
            GGrid.SetItem(T.GridX, T.GridY, T.MirilioId);
            for (int i = 0; i < NItem.OutLinkCount; i++) {
                MoveSeries(NItem.OutLinks[i], Amount);
            }
        }

        /////////////////////////////////////////////////////////////////////////
        private void ClearFlagsOnMovedItems() {
            while (DataToUnflag.Count > 0) {
                int i = DataToUnflag.Pop();
                NetworkMatrix[i].isProcessed = false;
            }
        }

    }



    //-----------------------------------------------
    [Obsolete("Use PNetLayoutEngine_PrecedenceBasedWithSummaryBanding", true)]
    public class PNetLayoutEngine_OrigonalPrecedenceBasedUnmodified : PNetLayoutEngine {

        List<TaskBaseData> _TasksByBarRow = new List<TaskBaseData>();
        List<LinkData> _linkIndex = new List<LinkData>();
        List<NetworkNode> NetworkMatrix = new List<NetworkNode>();

        GraphDispalyGrid GGrid = null;

        /// <summary>
        /// Clean-up memory.
        /// </summary>
        public void Clear() {
            _TasksByBarRow = null;
            _linkIndex = null;
            NetworkMatrix = null;
            GGrid = null;
        }


        public PNetLayoutEngine_OrigonalPrecedenceBasedUnmodified(List<TaskBaseData> Tasks, List<LinkData> Links) {

            if (Tasks == null | Links == null) return;

            // Copy to internal lists
            _TasksByBarRow.AddRange(Tasks);

            TaskBaseData_CompareByBarandTaskOrder addy = new TaskBaseData_CompareByBarandTaskOrder();
            _TasksByBarRow.Sort(addy);

            int GMaxX = (int)(FindLargestPrecedence(_TasksByBarRow) * 1.5);
            int GMin = FindSmallestPrecedence(_TasksByBarRow, GMaxX);
            GMaxX = GMaxX - GMin;
            int GYMax = FindLargestBarLineRownumber(_TasksByBarRow) + 10;
            GGrid = new GraphDispalyGrid(GMaxX, GYMax);

            int CurX = 0;
            int CurY = 0;

            foreach (TaskBaseData item in _TasksByBarRow) {

                if (item.CalculatedPrecedence > 0) CurX = item.CalculatedPrecedence - GMin;
                else CurX = item.MirilioLogicalPrecedence;

                while (GGrid.isOccupiedWithExtend(CurX, CurY)) {
                    CurY++;
                }
                GGrid.SetItem(CurX, CurY, item.MirilioId);
                item.GridX = CurX;
                item.GridY = CurY;

            }

            GGrid.ShrinkUnusedSpace();
        }

        public GraphDispalyGrid GetGrid() {
            return GGrid;
        }

        private int FindLargestPrecedence(List<TaskBaseData> ALLTASKS) {
            int largest = 1;
            foreach (TaskBaseData item in ALLTASKS) {
                if (item.CalculatedPrecedence > largest)
                    largest = item.CalculatedPrecedence;
            }
            return largest;
        }

        private int FindSmallestPrecedence(List<TaskBaseData> ALLTASKS, int HighBound) {
            int smallest = HighBound;
            foreach (TaskBaseData item in ALLTASKS) {
                if (item.CalculatedPrecedence < smallest)
                    smallest = item.CalculatedPrecedence;
            }
            return smallest;
        }

        private int FindLargestBarLineRownumber(List<TaskBaseData> ALLTASKS) {
            int largest = 1;
            foreach (TaskBaseData item in ALLTASKS) {
                if (item.BarRowOrder > largest)
                    largest = item.BarRowOrder;
            }
            return largest;
        }
    }
}
