/*
 * Maps an IFC2x3 task onto five fields: identifier, status, work method, milestone flag and
 * priority, read from positions 5 to 9 after the base attributes. Serialize streams them after the
 * base fields in the same order, strings first, then the bool and the int.
 */
using Apex;


namespace MiviVan.IFC2x3
{
    ////////////////////////////////////////
    // IfcTask INSTANCES
    ////////////////////////////////////////

    [ApexResource(ClassID.IfcTask)]
    public class IfcTask : IfcProcess
    {
        public const string TypeName = "IFCTASK";

        private string taskId;
        private string status;
        private string workMethod;
        /// <summary>
        /// Plain bool, not nullable; GetValue at position 8 is given false as its fallback.
        /// </summary>
        private bool isMilestone;
        /// <summary>
        /// Plain int, so the optional position 9 has to collapse to a value; 0 is passed as the
        /// fallback for that.
        /// </summary>
        private int priority;

        #region attributes

        [ApexResource(320)]
        public string TaskId { get { return taskId; } }

        [ApexResource(321)]
        public string Status { get { return status; } }

        [ApexResource(322)]
        public string WorkMethod { get { return workMethod; } }

        [ApexResource(323)]
        public bool IsMilestone { get { return isMilestone; } }

        [ApexResource(324)]
        public int Priority { get { return priority; } }

        #endregion attributes

        #region initialization overrides

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // False defers compression until all five values are read.
            base.AssignAttributes(parent, context, false);

            // The identifier uses GetValue, while status and work method use GetOptionalValue; all
            // three pass an empty-string fallback.
            this.taskId = GetValue(this, 5, "");
            this.status = GetOptionalValue(this, 6, "");
            this.workMethod = GetOptionalValue(this, 7, "");
            this.isMilestone = GetValue(this, 8, false);
            this.priority = GetOptionalInt(this, 9, 0);

            if (compress)
                CompressSubNodes(this);
        }

        #endregion initialization overrides
        #region serialization overrides

        public override void Serialize(Apex.Archive ar)
        {
            base.Serialize(ar);
        {
            // The five blocks follow reading order, and reading an archive back depends on this
            // order matching what was written.
            string localValue = this.taskId;
            ar.Serialize(ref localValue);
            this.taskId = localValue;
        }
        {
            string localValue = this.status;
            ar.Serialize(ref localValue);
            this.status = localValue;
        }
        {
            string localValue = this.workMethod;
            ar.Serialize(ref localValue);
            this.workMethod = localValue;
        }
        {
            bool localValue = this.isMilestone;
            ar.Serialize(ref localValue);
            this.isMilestone = localValue;
        }
        {
            int localValue = this.priority;
            ar.Serialize(ref localValue);
            this.priority = localValue;
        }
        }
        #endregion serialization overrides
    }
}
