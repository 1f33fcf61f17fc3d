using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// The fill area style compresses a composite style to be applied to any area definition.
    /// </summary>
    /// <remarks>The filled area style is used with curves in order to generate hatching lines, table fills and similar visual geometry presentation.</remarks>
    [ApexResourceAttribute(ClassID.IfcFillAreaStyle)]
    public class IfcFillAreaStyle : IfcPresentationStyle
    {
        /// <summary>
        /// The IFC type name for this class: IfcFillAreaStyle.
        /// </summary>
        new public const string TypeName = "IFCFILLAREASTYLE";

        /// <summary>
        /// A list of IfcFillStyleSelect that make up the fill pattern of the fill area style.
        /// </summary>
        [ApexResourceAttribute(310)]
        public IfcFillStyleSelect[] FillStyles
        {
            get
            {
                return GetChilds<IfcFillStyleSelect>();
            }
        }


        /// <summary>
        /// Assigns attributes from an instance.
        /// </summary>
        /// <remarks>>This method is called on a given instance and its parent, and should assign  all values needed to recreate the details of a step clause.
        /// 
        /// </remarks>
        /// <param name="parent">The intance that is calling for this method.</param>
        /// <param name="context">The assigncontext that is holding all assigned instances during this stepclause is read by the Deserializer.</param>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);// the baseclass is intentionally not compressing its subnodes. Later on this class will compress both the baseclasses and its own subnodes.
            // Attribute 1 holds the list of fill styles.
            AssignAttributes<IfcFillStyleSelect>(1, context, compress);

            if (compress) CompressSubNodes();
        }
    }
}
