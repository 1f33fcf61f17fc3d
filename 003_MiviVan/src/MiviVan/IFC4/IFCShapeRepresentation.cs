/*
 * A shape representation has no attributes beyond its base, so it only compresses sub-nodes after
 * the base chain has read them.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcShapeRepresentation4)]
    public class IfcShapeRepresentation : IfcShapeModel, IIfcShapeRepresentation
    {
        public const string TypeName = "IFCSHAPEREPRESENTATION";

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            if (compress)
                CompressSubNodes();
		}
	}
}
