/*
 * A scheduling time with an optional recurrence pattern child and start and finish strings from
 * attributes 4 and 5, which are empty when absent. After reading, sub-nodes are compressed on
 * request, and the archive holds start, then finish, after the base data.
 */
namespace MiviVan.IFC4
{
    using Apex;

    [ApexResource(ClassID.IfcWorkTime4)]
    // ReSharper disable once InconsistentNaming
    public class IfcWorkTime : IfcSchedulingTime
    {
        public const string TypeName = "IFCWORKTIME";

        private string start;
        private string finish;

        [ApexResource(320)]
        public IfcRecurrencePattern RecurrencePattern => this.GetOptionalChild<IfcRecurrencePattern>();

        [ApexResource(321)]
        public string Start => this.start;

        [ApexResource(322)]
        public string Finish => this.finish;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            this.start = this.GetOptionalValue(4, string.Empty);
            this.finish = this.GetOptionalValue(5, string.Empty);
            if (compress)
            {
                this.CompressSubNodes();
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // Reading and writing use the same order, so start must stay before finish.
            ar.Serialize(ref this.start);
            ar.Serialize(ref this.finish);
        }
    }
}
