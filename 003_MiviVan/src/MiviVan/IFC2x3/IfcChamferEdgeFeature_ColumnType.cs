/*
 * Defines a chamfer edge feature with optional width and height, and a column type with one
 * predefined-type byte. Each is loaded by position after the base attributes and archived after
 * the base state.
 */
using Apex;

namespace MiviVan.IFC2x3
{
    #region IfcChamferEdgeFeature
    [ApexResource(ClassID.IfcChamferEdgeFeature)]
    public class IfcChamferEdgeFeature : IfcEdgeFeature, IBuildingComponentsDomain
    {
        public const string TypeName = "IFCCHAMFEREDGEFEATURE";

        /// <summary>
        /// Held as double? so that an absent value can be represented, and Serialize passes the
        /// nullable itself to SerializeExFloat.
        /// </summary>
        private double? width;  // optional
        [ApexResource((int)IfcChamferEdgeFeatureResource.Width)]
        public double? Width { get { return width; } }
        private double? height;  // optional
        [ApexResource((int)IfcChamferEdgeFeatureResource.Height)]
        public double? Height { get { return height; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // Width comes from position 9 and height from position 10, and Serialize writes them
            // in that same order.
            width = GetOptionalDouble(this, 9);
            height = GetOptionalDouble(this, 10);
            if (compress) CompressSubNodes(this);
        }
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.SerializeExFloat(ref width);
            ar.SerializeExFloat(ref height);
        }
    }
	#endregion

    #region IfcColumnType
    [ApexResource(ClassID.IfcColumnType)]
    public class IfcColumnType : IfcBuildingElementType
    {
        public const string TypeName = "IFCCOLUMNTYPE";

        /// <summary>
        /// Read from position 9 into a signed byte; the getter casts it back without a check.
        /// </summary>
        private sbyte predefinedType; // IfcColumnTypeEnum , optional
        [ApexResource((int)IfcColumnTypeResource.PredefinedType)]
        public IfcColumnTypeEnum PredefinedType { get { return (IfcColumnTypeEnum)predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            predefinedType = GetEnum<IfcColumnTypeEnum>(this, 9);
            if (compress) CompressSubNodes(this);
        }
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // Written after the base state, matching the order in which AssignAttributes fills the
            // object.
            ar.Serialize(ref predefinedType);
        }
    }
    #endregion
}
