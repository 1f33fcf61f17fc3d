using System;
using System.Text;
using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// This specifies a RGB colour that may be represented as CMYK colour at a later stage. Red, Green, and Blue are intensities, in the range 0.0 to 1.0.
    /// </summary>
    /// <remarks>The RGB colour builds the base for the interpretation, evaluation and exchange of pre-defined attributes only, since it has not been shared between all CAD systems Therefore if any pre-defined item is evaluated for  a surface texture or colour, it is always first be tested against any colour or surface style assigned to a step line. 
    /// 
    /// <para>Implementation Level: Level 2 - Setting styles easier.</para></remarks>
    [ApexResourceAttribute(ClassID.IfcColourRgb)]
    public class IfcColourRgb : IfcColourSpecification
    {
        /// <summary>
        /// The IFC type name for this class: IfcColourRgb.
        /// </summary>
        new public const string TypeName = "IFCCOLOURRGB";

        double red;
        double green;
        double blue;
    
        /// <summary>
        /// Intensity value of the red colour component in range 0.0 to 1.0.
        /// </summary>
        [ApexResourceAttribute(310)]
        public double Red
        {
            get
            {
                return red;
            }
        }
    

        /// <summary>
        /// Intensity value of the green colour component in range 0.0 to 1.0.
        /// </summary>
        [ApexResourceAttribute(311)]
        public double Green
        {
            get
            {
                return green;
            }
        }
    

        /// <summary>
        /// Intensity value of the blue colour component in range 0.0 to 1.0.
        /// </summary>
        [ApexResourceAttribute(312)]
        public double Blue
        {
            get
            {
                return blue;
            }
        }


        /// <summary>
        /// Gets the ParentTypes.
        /// </summary>
        /// <remarks>IFCPARENTATTRIBUTEORDER
        /// 
        /// </remarks>
        public override Type[] ParentTypes
        {
            get
            {
                // An RGB colour may hang directly under a curve style or a rendering, or inside a
                // colour select.
                return new Type[] { typeof(IfcCurveStyle) , typeof(IfcSurfaceStyleRendering), typeof(IfcColour) };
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
            // The base reads the optional name from attribute 0, so the components start at index
            // 1.
            base.AssignAttributes(parent, context, compress);
        
            // The components are read as given; unlike transparency, they are not clamped to 0.0
            // to 1.0.
            red = GetDouble(1);
        
            green = GetDouble(2);
        
            blue = GetDouble(3);

            // Compress the instance
            CompressSubNodes();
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
            // The three components are written in red, green, blue order, and reading must follow
            // the same order.
            ar.SerializeExFloat(ref red);
            ar.SerializeExFloat(ref green);
            ar.SerializeExFloat(ref blue);
        }


        /// <summary>
        /// Serves as string representation.
        /// </summary>
        public override string ToString()
        {
            // This gives text such as "IfcColourRgb= (1,0.5,0)", using base.ToString for the
            // prefix and the current culture's number format.
            StringBuilder sb = new StringBuilder();
            sb.Append(base.ToString());
            sb.Append("= ");
            sb.Append("(");
            sb.Append(red);
            sb.Append(",");
            sb.Append(green);
            sb.Append(",");
            sb.Append(blue);
            sb.Append(")");
            return sb.ToString();
        }
    }
}
