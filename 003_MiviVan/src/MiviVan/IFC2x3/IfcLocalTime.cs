using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// In coordination with the entity <see cref="IfcCalendarDate"/>, the <see cref="IfcLocalTime"/> defines a local time together with an optional designation of the difference between this indicated time zone and the Coordinated Universal Time (UTC).
    /// </summary>
    [ApexResource(ClassID.IfcLocalTime)]
    public class IfcLocalTime : IfcEntity
    {
        public new const string TypeName = "IFCLOCALTIME";

        private int minuteComponent;
        private double? secondComponent;
        /// <summary>
        /// This field is stored as int, so a missing offset cannot be told apart from 0 once it has
        /// been read.
        /// </summary>
        private int daylightSavingOffset;
        private int hourComponent;


        /// <summary>
        /// The integer value that identifies the hour.
        /// </summary>
        [ApexResource(310)]
        public int HourComponent
        {
            get { return this.hourComponent; }
        }

        /// <summary>
        /// The integer value that identifies the minute.
        /// </summary>
        [ApexResource(311)]
        public int MinuteComponent
        {
            get { return this.minuteComponent; }
        }

        /// <summary>
        /// The floating point value that identifies the second.
        /// </summary>
        [ApexResource(312)]
        public double? SecondComponent
        {
            get { return this.secondComponent; }
        }

        /// <summary>
        /// The optional reference to the actual time zone that is associated with the <see cref="IfcLocalTime"/>. This time zone is only used when the actual offset to Coordinated Universal Time (UTC) has been designated immediately.
        /// </summary>
        [ApexResource(313)]
        public IfcCoordinatedUniversalTimeOffset Zone
        {
            get { return this.GetOptionalChild<IfcCoordinatedUniversalTimeOffset>(); }
        }

        /// <summary>
        /// The integer value that identifies the difference in time for daylight saving time at the local time zone.
        /// </summary>
        /// <remarks>
        /// It is recommended to use only -1, 0 and 1 as the value range for the <see cref="DaylightSavingOffset"/> attribute. However nobody will need to cover the difference between the local time at the Sun (or some other planet) and Earth, and such differences will be in different ranges. Therefore the limitation to explicit values are removed.
        /// </remarks>
        [ApexResource(314)]
        public int DaylightSavingOffset
        {
            get { return this.daylightSavingOffset; }
        }

        /// <exclude/>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // The hour is required and read directly. The minute and the daylight offset fall back
            // to 0 when omitted, and the second stays null.
            this.hourComponent = (int)this.GetInt(0, 0);
            this.minuteComponent = this.GetOptionalInt(1, 0);
            this.secondComponent = this.GetOptionalDouble(2);
            this.daylightSavingOffset = this.GetOptionalInt(4, 0);
            if (compress)
                this.CompressSubNodes();
        }

        /// <exclude/>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref this.hourComponent);
            ar.Serialize(ref this.minuteComponent);
            ar.SerializeExFloat(ref this.secondComponent);
            ar.Serialize(ref this.daylightSavingOffset);
        }
    }
}
