/*
 * A concrete styled representation with no attributes of its own; it compresses sub-nodes once the
 * base chain has read them.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcStyledRepresentation4)]
    public class IfcStyledRepresentation : IfcStyleModel
    {
        public const string TypeName = "IFCSTYLEDREPRESENTATION";

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            if (compress)
                CompressSubNodes();
		}
	}
}
