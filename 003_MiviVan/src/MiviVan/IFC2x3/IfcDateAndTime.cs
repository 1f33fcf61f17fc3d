using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// The <see cref="IfcDateAndTime"/> entity, in coordination with the associated entities <see cref="IfcCalendarDate"/> and <see cref="IfcLocalTime"/>, defines a moment in time using the Gregorian calendar, together with an optional designation of the difference between the indicated time zone and the Coordinated Universal Time (UTC).
    /// </summary>
    [ApexResource(ClassID.IfcDateAndTime)]
    public class IfcDateAndTime : IfcEntity
    { // ENTITY
        public new const string TypeName = "IFCDATEANDTIME";

        /// <summary>
        /// The <see cref="IfcCalendarDate"/> consisting of year, month and day of the month.
        /// </summary>
        [ApexResource(310)]
        public IfcCalendarDate DateComponent
        {
            // The date and time parts are both required children looked up on access. No fields
            // are kept.
            get { return this.GetChild<IfcCalendarDate>(); }
        }

        /// <summary>
        /// The <see cref="IfcLocalTime"/> containing the hours, minutes and seconds.
        /// </summary>
        [ApexResource(311)]
        public IfcLocalTime TimeComponent
        {
            get { return this.GetChild<IfcLocalTime>(); }
        }

        /// <exclude/>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            if (compress)
                this.CompressSubNodes();

        }

        /// <summary>
        /// Nothing is added beyond the base data, because both components are child nodes.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }
    }
}
