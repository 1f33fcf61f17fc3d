using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// The symbol style controls presentation attributes of symbol used for representation of specific points, e.g. the survey points.
    /// </summary>
    /// <remarks>The symbol style holds a selection with a symbol depicted by either textual symbol as supplied by predefined symbols or a symbol specified by an external symbol library which may either be given by a geometric element or a mapped item.</remarks>
    [ApexResourceAttribute(ClassID.IfcSymbolStyle)]
    public class IfcSymbolStyle : IfcPresentationStyle
    {
        /// <summary>
        /// The IFC type name for this class: IfcSymbolStyle.
        /// </summary>
        new public const string TypeName = "IFCSYMBOLSTYLE";

        /// <summary>
        /// Symbolic representation being used when displaying the point or points.
        /// </summary>
        [ApexResourceAttribute(310)]
        public IfcSymbolStyleSelect StyleOfSymbol
        {
            get
            {
                return GetChild<IfcSymbolStyleSelect>();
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
            base.AssignAttributes(parent, context, false);
            // Attribute 1 holds the symbol select, which becomes the single child returned by
            // StyleOfSymbol.
            AssignAttributes<IfcSymbolStyleSelect>(1, context, compress);

            if (compress) CompressSubNodes();
        }

    }
}
