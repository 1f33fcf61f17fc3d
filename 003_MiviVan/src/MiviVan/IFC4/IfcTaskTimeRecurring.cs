/*
 * A task time with a required recurrence pattern child, exposed through Recurrence. It reads only
 * the base attributes, compresses sub-nodes when asked and serializes nothing beyond the base.
 */
namespace MiviVan.IFC4
{
    using Apex;

    [ApexResource(ClassID.IfcTaskTimeRecurring4)]
    // ReSharper disable once InconsistentNaming
    public class IfcTaskTimeRecurring : IfcTaskTime
    {
        public const string TypeName = "IFCTASKTIMERECURRING";

        [ApexResource(340)]
        public IfcRecurrencePattern Recurrence => this.GetChild<IfcRecurrencePattern>();

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            if (compress)
            {
                this.CompressSubNodes();
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }
    }
}
