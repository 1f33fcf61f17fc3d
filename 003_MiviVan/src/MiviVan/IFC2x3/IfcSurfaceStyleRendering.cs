using System;
using System.Linq;
using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// A rendering style as it might be assigned to a list of items of an elementary surface, e.g. to those belonging to a set which is created from an object selection list.
    /// </summary>
    /// <remarks>A rendering style is defined by the colours and the reflectance method, that might be used to adjust an interactive colour model for perspective rendering. The direct assignment to an elementary surface overrides the assignment to a face set, to a shell or colour to a colour specification etc. The surface style is only overridden for the item(s) it is assigned to, not for the whole face set or shell.
    /// HISTORY: New entity in IFC Release 2.0. 
    /// Optional color attributes (SpecularHighlight, DiffuseTransmissionColour, ReflectionColour, TransmissionColour, DiffuseColour, SpecularColour, and Transmittance) specifies the characteristics of the CAD internal shading model in exchange level 1 and might be mapped to some equivalent and more specific, but not necessarily compatible characteristics provided by commercial rendering systems. No attempt has been made to supply any default values, as this might differ on the receiving site.</remarks>
    [ApexResourceAttribute(ClassID.IfcSurfaceStyleRendering)]
    public class IfcSurfaceStyleRendering : IfcSurfaceStyleShading
    {
        /// <summary>
        /// The IFC type name for this class: IfcSurfaceStyleRendering.
        /// </summary>
        new public const string TypeName = "IFCSURFACESTYLERENDERING";

        double? transparency;
        sbyte reflectanceMethod;


        /// <summary>
        /// Optional factor of the transparency of the style.
        /// </summary>
        [ApexResourceAttribute(310)]
        public double? Transparency
        {
            get
            {
                return transparency;
            }
        }

        /// <summary>
        /// Optional diffuse colour of the style.
        /// </summary>
        [ApexResourceAttribute(311)]
        public IfcColourOrFactor DiffuseColour
        {
            get
            {
                return GetChild<IfcColourOrFactor>(0);
            }
        }


        /// <summary>
        /// Optional transmission colour of the style.
        /// </summary>
        [ApexResourceAttribute(312)]
        public IfcColourOrFactor TransmissionColour
        {
            get
            {
                return GetChild<IfcColourOrFactor>(1);
            }
        }


        /// <summary>
        /// Optional diffuse transmission colour of the style.
        /// </summary>
        [ApexResourceAttribute(313)]
        public IfcColourOrFactor DiffuseTransmissionColour
        {
            get
            {
                return GetChild<IfcColourOrFactor>(2);
            }
        }


        /// <summary>
        /// Optional reflection colour of the style.
        /// </summary>
        [ApexResourceAttribute(314)]
        public IfcColourOrFactor ReflectionColour
        {
            get
            {
                return GetChild<IfcColourOrFactor>(3);
            }
        }


        /// <summary>
        /// Optional specular colour of the style.
        /// </summary>
        [ApexResourceAttribute(315)]
        public IfcColourOrFactor SpecularColour
        {
            get
            {
                return GetChild<IfcColourOrFactor>(4);
            }
        }


        /// <summary>
        /// Optional specular highlight of the style.
        /// </summary>
        [ApexResourceAttribute(316)]
        public IfcColourOrFactor SpecularHighlight
        {
            get
            {
                return GetChild<IfcColourOrFactor>(5);
            }
        }


        /// <summary>
        /// Reflectance model used to render the style.
        /// </summary>
        [ApexResourceAttribute(317)]
        public IfcReflectanceMethodEnum ReflectanceMethod
        {
            get
            {
                return (IfcReflectanceMethodEnum)reflectanceMethod;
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
            // The base reads the surface colour from attribute 0, so rendering values start at
            // index 1.
            base.AssignAttributes(parent, context, compress);
        
            transparency = GetOptionalDouble(1);
            // Transparency is clamped into 0.0 to 1.0: for example 1.4 becomes 1.0 and -0.2
            // becomes 0.0. A null value fails both comparisons and stays null.
            if (transparency > 1)
                transparency = 1.0;
            if (transparency < 0)
                transparency = 0.0;
        
            // The six colour-or-factor attributes (2 to 7) are assigned in this order, and the
            // getters rely on it to find them by position: 0 is diffuse, 1 transmission, 2 diffuse
            // transmission, 3 reflection, 4 specular and 5 specular highlight.
            AssignAttributes<IfcColourOrFactor>(2, context, compress);
        
            AssignAttributes<IfcColourOrFactor>(3, context, compress);
        
            AssignAttributes<IfcColourOrFactor>(4, context, compress);
        
            AssignAttributes<IfcColourOrFactor>(5, context, compress);
        
            AssignAttributes<IfcColourOrFactor>(6, context, compress);
        
            AssignAttributes<IfcColourOrFactor>(7, context, compress);
        
            // The enum is kept as an sbyte and cast back in the ReflectanceMethod getter.
            reflectanceMethod = GetEnum<IfcReflectanceMethodEnum>(8);

            // Subnodes are always compressed here, whatever the compress flag says.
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
            ar.Serialize(ref reflectanceMethod);

            // Archives below version 6 hold no transparency, so loading stops here and leaves it
            // null; storing always writes it.
            if (!ar.Storing && ar.Version < 6)
                return;

            ar.SerializeExFloat(ref transparency);
        }

    }
}
