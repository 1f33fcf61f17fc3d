/*
 * The shape form of a product representation. It only compresses sub-nodes after the base reads
 * the name and description, and it renders through the base, which renders all child
 * representations.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcProductDefinitionShape4)]
    public class IfcProductDefinitionShape : IfcProductRepresentation, IIfcProductDefinitionShape
    {
        public const string TypeName = "IFCPRODUCTDEFINITIONSHAPE";

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            if (compress)
                CompressSubNodes();
		}

		protected override void Render(RenderContext context)
		{
			base.Render(context);
		}
	}
}
