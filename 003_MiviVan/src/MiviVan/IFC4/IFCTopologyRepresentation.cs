/*
 * A topology representation adds no attributes to the shape model; it only compresses sub-nodes
 * after the base chain has read them.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcTopologyRepresentation4)]
    public class IfcTopologyRepresentation : IfcShapeModel
    {
        public const string TypeName = "IFCTOPOLOGYREPRESENTATION";

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            if (compress)
                CompressSubNodes();
		}
	}
}
