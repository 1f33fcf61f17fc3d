using System;
using Apex;
using System.Linq;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// Font information used for generating 3-D representation of text
    /// </summary>
    /// <remarks>>The defined type IfcTextStyleFontModel resembles the FontStyle parameter in the entity TextStyle.
    /// 
    /// HISTORY New type in IFC4
    /// 
    /// </remarks>
    [ApexResourceAttribute(ClassID.IfcTextStyleFontModel)]
    public class IfcTextStyleFontModel : IfcPreDefinedTextFont
    {
        /// <summary>
        /// The IFC type name for this class: IfcTextStyleFontModel.
        /// </summary>
        new public const string TypeName = "IFCTEXTSTYLEFONTMODEL";

        string fontStyle;
        string fontVariant;
        string fontWeight;
        string[] fontFamily;


        /// <summary>
        /// Pronounceable name used to identify the font family, as for example: 'TIMES NEW ROMAN'. This attribute is retained for compatibility. Its use is superseded by the attribute FontFamily, but it still may be required in older implementations.
        /// </summary>
        [ApexResourceAttribute(310)]
        public string[] FontFamily
        {
            get
            {
                return fontFamily;
            }
        }


        /// <summary>
        /// Font style as defined for Cascaded Style Sheets (CSS), as for example 'ITALIC'.
        /// </summary>
        [ApexResourceAttribute(311)]
        public string FontStyle
        {
            get
            {
                return fontStyle;
            }
        }


        /// <summary>
        /// Font variant as defined for Cascaded Style Sheets (CSS), as for example 'BOLD'.
        /// </summary>
        [ApexResourceAttribute(312)]
        public string FontVariant
        {
            get
            {
                return fontVariant;
            }
        }


        /// <summary>
        /// Font weight as defined for Cascaded Style Sheets (CSS).
        /// </summary>
        [ApexResourceAttribute(313)]
        public string FontWeight
        {
            get
            {
                return fontWeight;
            }
        }


        /// <summary>
        /// Font typesetting size.
        /// </summary>
        [ApexResourceAttribute(314)]
        public IfcSizeSelect FontSize
        {
            get
            {
                return GetChild<IfcSizeSelect>();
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
            // The base is called with compress false, so the subnodes stay expanded until the font
            // size below has been assigned; they are compressed together at the end.
            base.AssignAttributes(parent, context, false);
            // Attribute 1 is read as a string list, so the font family can hold several names.
            fontFamily = GetStringList(1);
            fontStyle = GetOptionalValue(2);
            fontVariant = GetOptionalValue(3);
            fontWeight = GetOptionalValue(4);
            AssignAttributes<IfcSizeSelect>(5, context, compress);

            if (compress) CompressSubNodes();
        }


        /// <summary>
        /// Exchanges the persistent data.
        /// </summary>
        /// <remarks>>For sharing the details of an instance with another archive. Base should be called first.
        /// 
        /// </remarks>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // Archives below version 6 hold no font data, so these fields are neither read nor
            // written for them and stay null after loading such an archive.
            if (ar.Version >= 6)
            {
                ar.Serialize(ref fontFamily);
                ar.Serialize(ref fontStyle);
                ar.Serialize(ref fontVariant);
                ar.Serialize(ref fontWeight);
            }
        }


    }
}
