/*
 * Work plan that adds nothing to the work-control reading. It compresses sub-nodes after the base
 * read only when asked.
 */
namespace MiviVan.IFC2x3
{
    [Apex.ApexResource(Apex.ClassID.IfcWorkPlan)]
    public class IfcWorkPlan : IfcWorkControl
    {
        public const string TypeName = "IFCWORKPLAN";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            if (compress)
                CompressSubNodes();
        }
    }
}
