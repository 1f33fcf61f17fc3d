using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// Encoded text may be given a text style.
    /// </summary>
    /// <remarks>Text has a text style, as text style is assigned, for text colour and size is shared among all decorative text attributes as qualification by text string value (e.g. dimensions). Text styles are assigned to style annotation occurrences by the IfcPresentationStyleAssignment. As many different fonts can be used to describe the same text literal, different styles can be applied to the same text in order to produce special purpose results.
    /// 
    /// HISTORY: Removed attributes TextIndent, TextAlign, TextDecoration, LetterSpacing, WordSpacing, and TextTransform in favour of use TextStyleForDefinedFont,Text Style and TextFontSelect.</remarks>
    [ApexResourceAttribute(ClassID.IfcTextStyle)]
    public class IfcTextStyle : IfcPresentationStyle
    {
        /// <summary>
        /// The IFC type name for this class: IfcTextStyle.
        /// </summary>
        new public const string TypeName = "IFCTEXTSTYLE";

        

        /// <summary>
        /// A set of pre-defined text font values that applied to the rendering of characters, as size of text (height and/or width), box shape for text and in case of convex fonts slant and thickness.
        /// </summary>
        [ApexResourceAttribute(310)]
        public IfcTextStyleForDefinedFont TextCharacterAppearance
        {
            get
            {
                return GetOptionalChild<IfcTextStyleForDefinedFont>();
            }
        }

        /// <summary>
        /// Attributes of this style that allow free determination of text style regardless whether the composition is based on a defined font or a font model as basis.
        /// </summary>
        [ApexResourceAttribute(311)]
        public IfcTextStyleTextModel TextStyle
        {
            get
            {
                return GetOptionalChild<IfcTextStyleTextModel>();
            }
        }


        /// <summary>
        /// Font selection to determine the shape of characters being rendered (including those from a font model).
        /// </summary>
        [ApexResourceAttribute(312)]
        public IfcTextFontSelect TextFontStyle
        {
            get
            {
                return GetChild<IfcTextFontSelect>();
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
            // The base is called with compress false so that compression is done once, after the
            // font select has been added.
            base.AssignAttributes(parent, context, false);
            // Only attribute 3 becomes a child here. TextCharacterAppearance and TextStyle look
            // for optional children, which this method never assigns.
            AssignAttributes<IfcTextFontSelect>(3, context, compress);

            if (compress) CompressSubNodes();
        }

    } 
}
