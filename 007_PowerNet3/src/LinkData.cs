/*
 * Holds one dependency link between two tasks, ready for drawing: its endpoints, link kind, path
 * and state flags, colours, lag text, world-space hot spots and drawing commands. Instances are
 * XML-serialized and can be cloned without their drawing commands. They sort by link ID through
 * CompareTo or through the IComparer classes below. Each of those comparers puts null entries
 * first, and for flag keys it places links with the flag set after those without it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace PowerNet3
{
    /// <summary>
    /// XmlInclude registers these types with XmlSerializer, so they are known when a serializer is
    /// built for LinkData.
    /// </summary>
    [XmlInclude(typeof(DrawingCommand))] //So it serialized properly
    [XmlInclude(typeof(PowerNet3.Area))]
    public class LinkData : IComparable<LinkData>, ICloneable
    {
        public LinkData() { }

        public int InternalId { get; set; }

        public int SortOverload { get; set; }
        public Color Identitycolour { get; set; }
        public int MirilioLinkId { get; set; }
        public int FromTaskID { get; set; }
        public string FromTaskIdentifier { get; set; }
        public int ToTaskID { get; set; }
        public string ToTaskIdentifier { get; set; }

        public Teamplan.ppLinkKind LinkType { get; set; }
        public bool isDriving { get; set; }
        public bool isCritical { get; set; }
        public bool isNearCritical { get; set; }
        public bool isOnLongestPath { get; set; }
        public bool isImplied { get; set; }
        public bool isOffChart { get; set; }
        public bool isLocalLink { get; set; }
        public bool isComplete { get; set; }
        public bool isHidden { get; set; }
        public int MirilioLinkCategoryID { get; set; }
        public bool EmphasizeFlag { get; set; }
        public Color AssignedRandomColourARGB { get; set; }
        
        /// <summary>
        /// Internal members such as Lag and WorldSpaceDrawingCommands are skipped by XmlSerializer,
        /// which handles only public fields and properties.
        /// </summary>
        internal string Lag { get; set; }
        public string LagDays { get; set; }
        public string Slope { get; set; }

        public System.Drawing.Point WorldAnnotationHotSpot { get; set; }
        public System.Drawing.Point WorldTerminusHotSpot { get; set; }

        /// <summary>
        /// Starts as null. Clone sets it back to null in the copy, so the copy never shares this
        /// list with the original.
        /// </summary>
        internal List<DrawingCommand> WorldSpaceDrawingCommands = null;
        public Area MaxExtents;

        #region Sorting

        /// <summary>
        /// Default Sort order: Link ID
        /// </summary>
        public int CompareTo(LinkData other)
        {
            // Orders by link ID ascending; for example, IDs 12 and 7 sort as 7 then 12.
            return this.MirilioLinkId.CompareTo(other.MirilioLinkId);
        }
        #endregion
        #region Readonly
        /// <summary>
        /// Returns a key string rather than display text. Any value outside the four handled kinds
        /// gets the same key as ppFs.
        /// </summary>
        public string LinkTypeShortName
        {
            get
            {
                switch (LinkType)
                {
                    case Teamplan.ppLinkKind.ppFf:
                        return "LinkType_Ff";
                    case Teamplan.ppLinkKind.ppFs:
                        return "LinkType_Fs";
                    case Teamplan.ppLinkKind.ppSf:
                        return "LinkType_Sf";
                    case Teamplan.ppLinkKind.ppSs:
                        return "LinkType_Ss";
                    default:
                        return "LinkType_Fs";
                }
            }
        }

        /// <summary>
        /// Uses the same mapping as LinkTypeShortName but returns the longer keys, with the same
        /// ppFs fallback.
        /// </summary>
        public string LinkTypeLongName
        {
            get
            {
                switch (LinkType)
                {
                    case Teamplan.ppLinkKind.ppFf:
                        return "LinkType_FinFin";
                    case Teamplan.ppLinkKind.ppFs:
                        return "LinkType_FinStar";
                    case Teamplan.ppLinkKind.ppSf:
                        return "LinkType_StarFin";
                    case Teamplan.ppLinkKind.ppSs:
                        return "LinkType_StarStar";
                    default:
                        return "LinkType_FinStar";
                }
            }
        }
        #endregion

        public object Clone()
        {
            // MemberwiseClone copies fields shallowly, so reference-type members are shared
            // between original and copy, except the drawing command list, which is cleared.
            LinkData copy = (LinkData)this.MemberwiseClone();
            copy.WorldSpaceDrawingCommands = null; //We don't save this
            return copy;
        }
    }

    #region Sorts
    public class LinkDataSort_ByFromTask : System.Collections.Generic.IComparer<LinkData>
    {
        public int Compare(LinkData A, LinkData B)
        {
            // Nulls sort before any link, and two nulls are equal. Non-null links compare by
            // FromTaskID only, so links from the same task tie.
            if (A == null && B == null) return 0;
            else if (A == null) return -1;
            else if (B == null) return 1;
            else return A.FromTaskID.CompareTo(B.FromTaskID);
        }   
    }
    public class LinkDataSort_ByToTask : System.Collections.Generic.IComparer<LinkData>
    {
        public int Compare(LinkData A, LinkData B)
        {
            // Uses the same null handling as the from-task comparer, keyed on ToTaskID.
            if (A == null && B == null) return 0;
            else if (A == null) return -1;
            else if (B == null) return 1;
            else return A.ToTaskID.CompareTo(B.ToTaskID);
        }   
    }
   
    public class LinkDataSort_ByOverloadValue : System.Collections.Generic.IComparer<LinkData>
    {
        public int Compare(LinkData A, LinkData B)
        {
            if (A == null && B == null) return 0;
            else if (A == null) return -1;
            else if (B == null) return 1;
            else
            {
                // The primary key is SortOverload ascending. On a tie, bool.CompareTo puts false
                // before true, so non-implied links come first; with both at overload 2, a
                // non-implied link sorts before an implied one.
                int cmp = A.SortOverload.CompareTo(B.SortOverload);

                if (cmp == 0) //Same layer
                {
                    //Get obvious one at top
                    cmp = A.isImplied.CompareTo(B.isImplied);
                }
                return cmp;
            }
        }
    }
    public class LinkDataSort_ByCritical : System.Collections.Generic.IComparer<LinkData>
    {
        public int Compare(LinkData A, LinkData B)
        {
            
            // Critical links sort after non-critical ones. Links with equal flags compare as 0,
            // and because List.Sort is not stable their relative order may change.
            if (A == null && B == null) return 0;
            else if (A == null) return -1;
            else if (B == null) return 1;

            else if (A.isCritical && !B.isCritical) return 1;
            else if (!A.isCritical && B.isCritical) return -1;

            else return 0;
        }
    }
    public class LinkDataSort_ByNearCritical : System.Collections.Generic.IComparer<LinkData>
    {
        public int Compare(LinkData A, LinkData B)
        {
            // Gives three tiers in ascending order: neither flag, near-critical only, then
            // critical. isCritical is checked first, so a critical link outranks a near-critical
            // one whatever its own isNearCritical value.
            if (A == null && B == null) return 0;
            else if (A == null) return -1;
            else if (B == null) return 1;

            else if (A.isCritical && !B.isCritical) return 1;
            else if (!A.isCritical && B.isCritical) return -1;

            else if (A.isNearCritical && !B.isNearCritical) return 1;
            else if (!A.isNearCritical && B.isNearCritical) return -1;

            else return 0;
        }
    }
    public class LinkDataSort_ByLongestPath : System.Collections.Generic.IComparer<LinkData>
    {
        public int Compare(LinkData A, LinkData B)
        {
            // Links on the longest path sort after the others, and ties compare as 0.
            if (A == null && B == null) return 0;
            else if (A == null) return -1;
            else if (B == null) return 1;

            else if (A.isOnLongestPath && !B.isOnLongestPath) return 1;
            else if (!A.isOnLongestPath && B.isOnLongestPath) return -1;

            else return 0;
        }
    }
    public class LinkDataSort_ByEmphasisFlag : System.Collections.Generic.IComparer<LinkData>
    {
        public int Compare(LinkData A, LinkData B)
        {
            // Emphasized links sort after the rest. Among links with the same flag, non-implied
            // ones come before implied ones, as in the overload comparer.
            if (A == null && B == null) return 0;
            else if (A == null) return -1;
            else if (B == null) return 1;

            else if (A.EmphasizeFlag && !B.EmphasizeFlag) return 1;
            else if (!A.EmphasizeFlag && B.EmphasizeFlag) return -1;

            else return A.isImplied.CompareTo(B.isImplied);
        }
    }
    #endregion
}
