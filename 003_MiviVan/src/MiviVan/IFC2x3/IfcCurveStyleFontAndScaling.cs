using System;
using System.Text;
using Apex;
using System.Linq;

namespace MiviVan.IFC2x3
{

    /// <summary>
    /// Definition of a curve style composed from a font and the scaling.
    /// </summary>
    /// <remarks>>The curve style font and scaling is used to combined a curve style font, for example a dot star pattern, with a scaling, for example the length of the generated curve.
    /// 
    /// NOTE The scaling of a curve style is also defined as part of a curve font.
    /// 
    /// </remarks>
    [ApexResourceAttribute(ClassID.IfcCurveStyleFontAndScaling)]
    public class IfcCurveStyleFontAndScaling : IfcEntity
    {
        /// <summary>
        /// The IFC type name for this class: IfcCurveStyleFontAndScaling.
        /// </summary>
        new public const string TypeName = "IFCCURVESTYLEFONTANDSCALING";

        double? curveFontScaling;

        /// <summary>
        /// Gets the ParentTypes.
        /// </summary>
        /// <remarks>>The optional ParentTypes for an entity provides an indicator of the legal uses of the entity in the context of other entities in the IFC specification. This includes the parent type for an entity, the type of entities to which an entity may aggregate, and the value type for a type definition.</remarks>
        public override Type[] ParentTypes
        {
            get
            {
                return new Type[] { typeof(IfcCurveFontOrScaledCurveFontSelect) };
            }
        }


        /// <summary>
        /// Optional name for this font style composition.
        /// </summary>
        [ApexResourceAttribute(304)]
        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }


        /// <summary>
        /// A reference to the curve font used.
        /// </summary>
        [ApexResourceAttribute(305)]
        public IfcCurveStyleFontSelect CurveFont
        {
            get
            {
                return GetChild<IfcCurveStyleFontSelect>(0);
            }
        }


        /// <summary>
        /// A scaling factor that applyes to the associated curve font.
        /// </summary>
        [ApexResourceAttribute(306)]
        public double? CurveFontScaling
        {
            get
            {
                return curveFontScaling;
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
            // The base AssignAttributes is not called, so this class reads all of its own
            // attributes from index 0.
            Name = GetOptionalValue(0);
            AssignAttributes<IfcCurveStyleFontSelect>(1, context, compress);
            // The scaling is optional and stays null when it is absent.
            curveFontScaling = GetOptionalDouble(2);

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
            // Only the scaling is written after the base data; the name and the curve font are
            // handled elsewhere.
            ar.SerializeExFloat(ref curveFontScaling);
        }

        /// <summary>
        /// Serves as string representation.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(base.ToString());

            if (!string.IsNullOrEmpty(Name))
            {
                sb.Append("=");
                sb.Append(Name);
            }

            return sb.ToString();
        }


    }
}
