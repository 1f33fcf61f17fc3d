/*
 * Maps an IFC2x3 schedule time control. It covers nine date-and-time selections, handled at
 * positions 5 to 12 and 19, and nine scalar fields for durations, floats, criticality and
 * completion. The selections are not kept in fields: AssignAttributes hands each position to
 * IfcSelect.AssignAttributes, and the getters fetch values with GetOptionalChild. Serialize writes
 * only the scalars, after the base fields and in the order they are read.
 */
using Apex;


namespace MiviVan.IFC2x3
{
    ////////////////////////////////////////
    // IfcScheduleTimeControl INSTANCES
    ////////////////////////////////////////

    [ApexResource(ClassID.IfcScheduleTimeControl)]
    public class IfcScheduleTimeControl : IfcControl
    {
        public const string TypeName = "IFCSCHEDULETIMECONTROL";

        /// <summary>
        /// Every scalar except isCritical is a nullable double, filled from an optional position
        /// through GetOptionalDouble.
        /// </summary>
        private double? scheduleDuration;
        private double? actualDuration;
        private double? remainingTime;
        private double? freeFloat;
        private double? totalFloat;
        /// <summary>
        /// Three-state field, filled from position 18.
        /// </summary>
        private bool? isCritical;
        private double? startFloat;
        private double? finishFloat;
        private double? completion;

        #region attributes

        /// <summary>
        /// Not backed by a field. Each access looks the value up with
        /// GetOptionalChild&lt;IfcDateTimeSelect&gt;, as do the other date-and-time getters below.
        /// </summary>
        [ApexResource(320)]
        public IfcDateTimeSelect ActualStart { get { return GetOptionalChild<IfcDateTimeSelect>(this); } }
        [ApexResource(321)]
        public IfcDateTimeSelect EarlyStart { get { return GetOptionalChild<IfcDateTimeSelect>(this); } }
        [ApexResource(322)]
        public IfcDateTimeSelect LateStart { get { return GetOptionalChild<IfcDateTimeSelect>(this); } }
        [ApexResource(323)]
        public IfcDateTimeSelect ScheduleStart { get { return GetOptionalChild<IfcDateTimeSelect>(this); } }
        [ApexResource(324)]
        public IfcDateTimeSelect ActualFinish { get { return GetOptionalChild<IfcDateTimeSelect>(this); } }
        [ApexResource(325)]
        public IfcDateTimeSelect EarlyFinish { get { return GetOptionalChild<IfcDateTimeSelect>(this); } }
        [ApexResource(326)]
        public IfcDateTimeSelect LateFinish { get { return GetOptionalChild<IfcDateTimeSelect>(this); } }
        [ApexResource(327)]
        public IfcDateTimeSelect ScheduleFinish { get { return GetOptionalChild<IfcDateTimeSelect>(this); } }

        /// <summary>
        /// Durations, floats and completion are plain nullable doubles read from positions 13 to 17
        /// and 20 to 22.
        /// </summary>
        [ApexResource(328)]
        public double? ScheduleDuration { get { return scheduleDuration; } }

        [ApexResource(329)]
        public double? ActualDuration { get { return actualDuration; } }

        [ApexResource(330)]
        public double? RemainingTime { get { return remainingTime; } }

        [ApexResource(331)]
        public double? FreeFloat { get { return freeFloat; } }

        [ApexResource(332)]
        public double? TotalFloat { get { return totalFloat; } }

        [ApexResource(333)]
        public bool? IsCritical { get { return isCritical; } }

        /// <summary>
        /// Looked up with GetOptionalChild like the start and finish getters, not stored in a
        /// field.
        /// </summary>
        [ApexResource(334)]
        public IfcDateTimeSelect StatusTime { get { return GetOptionalChild<IfcDateTimeSelect>(this); } }

        [ApexResource(335)]
        public double? StartFloat { get { return startFloat; } }

        [ApexResource(336)]
        public double? FinishFloat { get { return finishFloat; } }

        [ApexResource(337)]
        public double? Completion { get { return completion; } }

        #endregion attributes

        #region initialization overrides

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // The base gets false, while the select calls below receive the caller's compress flag
            // directly.
            base.AssignAttributes(parent, context, false);

            // Positions 5 to 12 go to IfcSelect.AssignAttributes instead of a field read. The
            // eight calls run in position order before the scalar reads start at 13.
            IfcSelect.AssignAttributes<IfcDateTimeSelect>(this, 5, context, compress);
            IfcSelect.AssignAttributes<IfcDateTimeSelect>(this, 6, context, compress);
            IfcSelect.AssignAttributes<IfcDateTimeSelect>(this, 7, context, compress);
            IfcSelect.AssignAttributes<IfcDateTimeSelect>(this, 8, context, compress);
            IfcSelect.AssignAttributes<IfcDateTimeSelect>(this, 9, context, compress);
            IfcSelect.AssignAttributes<IfcDateTimeSelect>(this, 10, context, compress);
            IfcSelect.AssignAttributes<IfcDateTimeSelect>(this, 11, context, compress);
            IfcSelect.AssignAttributes<IfcDateTimeSelect>(this, 12, context, compress);
            this.scheduleDuration = GetOptionalDouble(this, 13);
            this.actualDuration = GetOptionalDouble(this, 14);
            this.remainingTime = GetOptionalDouble(this, 15);
            this.freeFloat = GetOptionalDouble(this, 16);
            this.totalFloat = GetOptionalDouble(this, 17);
            // GetOptionalBool fills the three-state field.
            this.isCritical = GetOptionalBool(this, 18);
            // The ninth selection, at position 19, is handled between the boolean and the last
            // three doubles.
            IfcSelect.AssignAttributes<IfcDateTimeSelect>(this, 19, context, compress);
            this.startFloat = GetOptionalDouble(this, 20);
            this.finishFloat = GetOptionalDouble(this, 21);
            this.completion = GetOptionalDouble(this, 22);

            // Runs once, after every position from 5 to 22 has been handled.
            if (compress)
                CompressSubNodes(this);
        }

        #endregion initialization overrides
        #region serialization overrides

        public override void Serialize(Apex.Archive ar)
        {
            // Base fields come first, then the nine scalars in reading order. None of the
            // date-and-time selections is written by this method.
            base.Serialize(ar);
        {
            double? localValue = this.scheduleDuration;
            ar.SerializeExFloat(ref localValue);
            this.scheduleDuration = localValue;
        }
        {
            double? localValue = this.actualDuration;
            ar.SerializeExFloat(ref localValue);
            this.actualDuration = localValue;
        }
        {
            double? localValue = this.remainingTime;
            ar.SerializeExFloat(ref localValue);
            this.remainingTime = localValue;
        }
        {
            double? localValue = this.freeFloat;
            ar.SerializeExFloat(ref localValue);
            this.freeFloat = localValue;
        }
        {
            double? localValue = this.totalFloat;
            ar.SerializeExFloat(ref localValue);
            this.totalFloat = localValue;
        }
        {
            // The nullable bool goes through Serialize, not SerializeExFloat like its neighbours.
            bool? localValue = this.isCritical;
            ar.Serialize(ref localValue);
            this.isCritical = localValue;
        }
        {
            double? localValue = this.startFloat;
            ar.SerializeExFloat(ref localValue);
            this.startFloat = localValue;
        }
        {
            double? localValue = this.finishFloat;
            ar.SerializeExFloat(ref localValue);
            this.finishFloat = localValue;
        }
        {
            double? localValue = this.completion;
            ar.SerializeExFloat(ref localValue);
            this.completion = localValue;
        }
        }
        #endregion serialization overrides
    }
}
