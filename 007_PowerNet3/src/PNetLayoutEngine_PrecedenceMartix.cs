using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PowerNet3 {
    //-----------------------------------------------
    public class PNetLayoutEngine_PrecedenceMartix {

        List<TaskBaseData> _MainIndex = new List<TaskBaseData>();
        List<NetworkNode> _StartsIndex = new List<NetworkNode>();
        List<NetworkNode> _EndsIndex = new List<NetworkNode>();
        List<LinkData> _linkIndex = new List<LinkData>();
        List<NetworkNode> NetworkMatrix = new List<NetworkNode>();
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
            IssueItems = null;
        }

        public List<IssueLinkPair> IssueItems = new List<IssueLinkPair>();


        public PNetLayoutEngine_PrecedenceMartix(List<TaskBaseData> Tasks, List<LinkData> Links) {

            int TasksWithOutgoingLinks, i;
            try {

                if (Tasks == null | Links == null) return;

                // Copy to internal lists
                _MainIndex.AddRange(Tasks);

                // The default sort by task id is what lets BinarySearch in ApplyLink and
                // FollowPrecedenceChain find tasks.
                _MainIndex.Sort();

                // Index all tasks integer ids 
                for (i = 0; i < _MainIndex.Count; i++) {
                    _MainIndex[i].InternalId = i;
                    NetworkMatrix.Add(new NetworkNode(i, _MainIndex[i].MirilioId));
                    // The task's row in NetworkMatrix is the NetworkID that GetTaskOutlinkIDs and
                    // GetTaskInlinkIDs expect.
                    _MainIndex[i].PrecedenceNetworkID = i;
                }

                // Take a sorted copy of all links
                _linkIndex.AddRange(Links);
                _linkIndex.Sort();

                // Index all sorted links, and apply links to core matrix
                TasksWithOutgoingLinks = 0;
                for (i = 0; i < _linkIndex.Count; i++) {
                    _linkIndex[i].InternalId = i;
                    // ApplyLink returns 1 for each link whose two tasks are both found, so this
                    // sum counts applied links, not distinct tasks.
                    TasksWithOutgoingLinks += ApplyLink(_linkIndex[i]);
                }

                for (i = 0; i < NetworkMatrix.Count; i++) {
                    if (NetworkMatrix[i].InLinkCount == 0) _StartsIndex.Add(NetworkMatrix[i]);

                    if (NetworkMatrix[i].OutLinkCount == 0) _EndsIndex.Add(NetworkMatrix[i]);
                }



                ///////////////////////////////////////////////////////////////////
                /// Display Grid - Logical Sequence based layout.
                //
                // Very first pass - simply figures out the calculatedprecedence based on making sure that the maximum chain limit is not exceeded 
                
                // Before we start lets clear down some flags
                for (i = 0; i < NetworkMatrix.Count; i++) {
                    NetworkMatrix[i].isProcessed = false;
                }

                var ChainIds = new List<int>();
                IssueItems.Clear();
                // for each chain of dependancies - start with root node (start nodes )
                for (i = 0; i < _StartsIndex.Count; i++) {
                    int CurPrecedence = 1;
                    // The path list must start empty for each start node, since it is used to spot
                    // cycles along the current path.
                    ChainIds.Clear();
                    FollowPrecedenceChain(_StartsIndex[i], CurPrecedence, 0,ChainIds);
                }

            } catch (Exception e) {

                // Any failure, including the depth limit, is logged here. The constructor then
                // returns with whatever precedences were set so far.
                Logging.Msg(
                    Logging.MessageType.EXCEPTION
                    , Langs.GT("PrecedenceFail")
                    , e.Message.ToString()
                    , "PNetLayoutEngine_PrecedenceMartix"
                    );
            }
        }

        private void FollowPrecedenceChain(NetworkNode CurNode, int CurPrecedence, int depth, List<int> IDchain) {
            // Links deeper than 3000 raise an exception, which the constructor catches, rather
            // than running the recursion out.
            if (depth >= 3000) throw new Exception("Manual Stack Overflow");
            int ThisIDnode;
            var NToUse = new TaskBaseData();
            // The task is already on the current path, so following it again would loop for ever.
            if (IDchain.Contains(CurNode.MirilioTaskID)) return; // We have a circular dependancy  
            NToUse.MirilioId = CurNode.MirilioTaskID;
            ThisIDnode = _MainIndex.BinarySearch(NToUse);
            if (ThisIDnode < 0) return;

            TaskBaseData CurPone = _MainIndex[ThisIDnode];
            IDchain.Add(CurNode.MirilioTaskID);
            depth = depth + 1;
            // Stop following the chain if we have deja vu
            if (CurPone.CalculatedPrecedence > CurPrecedence) {
                IDchain.RemoveAt(IDchain.Count - 1);
                return; // deja vu
            }

            // otherwise tasks have different immediate precedences
            // we need to allow for this by taking the largest immediate precedence that we have
            if (CurPone.ProcessState != Teamplan.ppTaskProcessState.ppTpsCompleted) { // Mirilio Bug - if task is dec or completed it is not dependant on immediate links anymore...
                // For tasks that are not completed, the task's own logical precedence can push it
                // later. For example, an arrival at 2 with a logical value of 5 sets 5, and its
                // successors get 6.
                if (CurPone.MirilioLogicalPrecedence > CurPrecedence) {
                    CurPrecedence = CurPone.MirilioLogicalPrecedence;
                }
            }
            CurPone.CalculatedPrecedence = CurPrecedence;
            CurNode.CalculatedPrecedence = CurPrecedence;
            CurPrecedence++;
            
            for (int t = 0; t < CurNode.OutLinkCount; t++) {
                FollowPrecedenceChain(CurNode.OutLinks[t], CurPrecedence,depth, IDchain);
            }
            // The node is popped so that sibling branches see only their own path.
            IDchain.RemoveAt(IDchain.Count - 1);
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

        public List<int> GetTaskOutlinkIDs(int NetworkID, int Depth = 1) {

            // NetworkID must be a valid NetworkMatrix row, that is PrecedenceNetworkID. An id out
            // of range throws.
            var TheParent = NetworkMatrix[NetworkID];
            var result = new List<int>();
            GetOutlinkIDs(ref result, TheParent, Depth);
            return result;
        }

        private void GetOutlinkIDs(ref List<int> LinkIds, NetworkNode CurNetNode, int LevelsRemaining) {
            if (CurNetNode.OutLinks != null)
                LinkIds.AddRange(CurNetNode.OutLinkIDs);

            // A Depth of 1 or less gives only the node's own links. Each further level adds the
            // links of the next tasks. There is no visited check, so where paths meet, the same
            // link ids can be added more than once.
            if ((LevelsRemaining = LevelsRemaining - 1) <= 0) return;

            if (CurNetNode.OutLinks == null) return;
            foreach (var item in CurNetNode.OutLinks) {
                GetOutlinkIDs(ref LinkIds, item, LevelsRemaining);
            }

        }

        public List<int> GetTaskInlinkIDs(int NetworkID, int Depth = 1) {

            var TheParent = NetworkMatrix[NetworkID];
            var result = new List<int>();
            GetInlinkIDs(ref result, TheParent, Depth);
            return result;
        }

        private void GetInlinkIDs(ref List<int> LinkIds, NetworkNode CurNetNode, int LevelsRemaining) {
            if (CurNetNode.InLinks != null)
                LinkIds.AddRange(CurNetNode.InLinkIDs);


            // This works the same as the out-link walk: a depth of 1 or less gives only direct
            // in-links, and repeats are kept.
            if ((LevelsRemaining = LevelsRemaining - 1) <= 0) return;

            if (CurNetNode.InLinks == null) return;
            foreach (var item in CurNetNode.InLinks) {
                GetInlinkIDs(ref LinkIds, item, LevelsRemaining);
            }

        }
    }
}
