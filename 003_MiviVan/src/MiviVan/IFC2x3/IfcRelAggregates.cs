using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// An aggregate relationship.
    /// </summary>
    /// <seealso cref="IfcSite"/>
    [ApexResourceAttribute(ClassID.IfcRelAggregates)]
    public class IfcRelAggregates : IfcRelDecomposes
    {
        /// <summary>
        /// The IFC type name for this class: IfcRelAggregates.
        /// </summary>
        new public const string TypeName = "IFCRELAGGREGATES";

        /// <summary>
        /// Assigns attributes from an instance.
        /// </summary>
        /// <param name="parent">The intance that is calling for this method.</param>
        /// <param name="context">The context.</param>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            // The relationship's subnodes are always compressed, whatever the compress flag says.
            CompressSubNodes(true, true);
        }

        /// <summary>
        /// Renders the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        protected override void Render(RenderContext context)
        {
            // The related objects are rendered as subnodes of this relationship.
            RenderAsSubNodes(context, RelatedObjects);
        }


    }
}
