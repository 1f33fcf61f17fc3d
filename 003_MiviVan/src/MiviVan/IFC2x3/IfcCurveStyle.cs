using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// The curve style is used to represent either the geometric or annotational curve shape.
    /// </summary>
    /// <remarks> >The curve style determines whether the curve is characterized by its specific curve font, the bodyWidth, and the body colour.
    /// 
    /// NOTE: This entity is multi-purpose and will be applied in two different contexts:
    /// As an annotative style if applied to an annotative curve. Then this entity defines how a curve is drawn. The geometric curve is used to define where the annotation if placed.
    /// As a styling style if applied to a geometric curve. Then this entity defines how the geometric curve is rendered
    /// 
    /// HISTORY New entity in IFC Release 2.0
    ///  
    /// EXAMPLES Examples print output are generated using both, the definition of a curve style (invisible, thin, thick lines), curve style font (solid, dotted, or dashed/dotted line), and curve colour (red, blue, green).</remarks>
    [ApexResourceAttribute(ClassID.IfcCurveStyle)]
    public class IfcCurveStyle : IfcPresentationStyle
    {
        /// <summary>
        /// The IFC type name for this class: IfcCurveStyle.
        /// </summary>
        new public const string TypeName = "IFCCURVESTYLE";

        /// <summary>
        /// The font used to create the curve emphasis. For example a dotted line or other curve element.
        /// </summary>
        [ApexResourceAttribute(301)]
        public IfcCurveFontOrScaledCurveFontSelect CurveFont
        {
            get
            {
                return GetChild<IfcCurveFontOrScaledCurveFontSelect>(0);
            }
        }


        /// <summary>
        /// The width of the curve to be drawn.
        /// </summary>
        [ApexResourceAttribute(302)]
        public IfcSizeSelect CurveWidth
        {
            get
            {
                return GetChild<IfcSizeSelect>(0);
            }
        }


        /// <summary>
        /// The colour of the curve to be drawn.
        /// </summary>
        [ApexResourceAttribute(303)]
        public IfcColour CurveColour
        {
            get
            {
                return GetChild<IfcColour>(0);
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
            // The base reads the name at attribute 0; then the curve font, width and colour follow
            // at 1 to 3. Each getter asks for index 0 of its own child type.
            base.AssignAttributes(parent, context, compress);
            AssignAttributes<IfcCurveFontOrScaledCurveFontSelect>(1, context, compress);
            AssignAttributes<IfcSizeSelect>(2, context, compress);
            AssignAttributes<IfcColour>(3, context, compress);

            // Subnodes are always compressed, whatever the compress flag says.
            CompressSubNodes();
        }

    }
}
