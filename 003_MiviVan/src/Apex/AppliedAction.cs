using System;

namespace Apex
{
    /// <summary>
    /// One action applied to a site object, with its owner and its start and end placements.
    /// </summary>
    public class AppliedAction : Node
    {

        /// <summary>
        /// AppliedActions finds, renames and removes actions by this value, so give each action its
        /// own identity.
        /// </summary>
        private Guid identity = Guid.NewGuid();

        public Guid Identity
        {
            get { return identity; }
            set { identity = value; }
        }

        private string name = "";

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private Guid siteObjectID = new Guid();

        public Guid SiteObjectID
        {
            get { return siteObjectID; }
            set { siteObjectID = value; }
        }

        private WideMatrix43 startO2W = new WideMatrix43();

        public WideMatrix43 StartO2W
        {
            get { return startO2W; }
            set { startO2W = value; }
        }

        private WideMatrix43 endO2W = new WideMatrix43();

        public WideMatrix43 EndO2W
        {
            get { return endO2W; }
            set { endO2W = value; }
        }


        public AppliedAction() : base() 
        {

        }

        public enum ActionType
        {
            SetHomeToCurrent,
            MoveFlatOnInclinedPath,
        }

        public ActionType Type { get; set; }

        /// <summary>
        /// Where the site object stands at the fraction (0..1) of the action: moving flat on an
        /// inclined path goes in a straight line from the start to the end position and keeps the
        /// start's orientation; setting home stays at the start.
        /// </summary>
        public WideMatrix43 GetPositionMatrixAtFraction(double fraction)
        {
            var placement = startO2W;
            if (Type == ActionType.MoveFlatOnInclinedPath)
                placement.Translation = startO2W.Translation + (endO2W.Translation - startO2W.Translation) * fraction;
            return placement;
        }


    }
}
