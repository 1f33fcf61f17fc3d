using System;
using System.Collections.Generic;

namespace PowerNet3
{
    /// <summary>
    /// A task vertex in the link graph. The task lists and the link ID lists stay parallel: entry i
    /// of InLinks goes with InLinkIDs[i], and the same holds for the out lists.
    /// </summary>
    internal class NetworkNode
    {
        public int MirilioTaskID { get; set;}
        public int InternalTaskId { get; set; }
        public bool isProcessed { get; set; }
        public int InLinkCount { get { return _InLinkCount; } }
        public int OutLinkCount { get { return _OutLinkCount; } }

        private int _InLinkCount = 0;
        private int _OutLinkCount = 0;

        /// <summary>
        ///Array linking IDs of tasks INTO this node
        /// </summary>
        public List<NetworkNode> InLinks = null;


        /// <summary>
        ///Array linking IDs of links INTO this node
        /// </summary>
        public List<Int32> InLinkIDs = null;
        /// <summary>
        ///Array linking IDs of links OUT of this node
        /// </summary>
        public List<Int32> OutLinkIDs = null;
        /// <summary>
        ///Array linking IDs of tasks OUT of this node
        /// </summary>
        public List<NetworkNode> OutLinks = null;
        /// <summary>
        /// Used to calculate and store the precedence of a task for use in PNet calculations
        /// </summary>
        public int CalculatedPrecedence = -1;

        public NetworkNode(Int32 taskinternalid, Int32 mirilioId)
        { 
            MirilioTaskID = mirilioId; InternalTaskId = taskinternalid;
        }


        /// <summary>
        /// The lists are created on the first add, so a node with no links keeps null lists, not
        /// empty ones. Callers must check InLinkCount or check for null. Duplicates are not
        /// rejected.
        /// </summary>
        public void AddINlink(NetworkNode Inlink, Int32 LinkID)
        {
            if (Inlink == null) throw new Exception("Link is null");
            if (InLinks == null) InLinks = new List<NetworkNode>(); ;
            if (InLinkIDs == null) InLinkIDs = new List<Int32>();
            InLinks.Add(Inlink);
            InLinkIDs.Add(LinkID);
            _InLinkCount++;
        }

        public void AddOutlink(NetworkNode OutLink, Int32 LinkID)
        {
            if (OutLink == null) throw new Exception("Link is null");
            if (OutLinks == null) OutLinks = new List<NetworkNode>(); ;
            if (OutLinkIDs == null) OutLinkIDs = new List<Int32>();
            OutLinks.Add(OutLink);
            OutLinkIDs.Add(LinkID);
            _OutLinkCount++;
        }
    }
}
