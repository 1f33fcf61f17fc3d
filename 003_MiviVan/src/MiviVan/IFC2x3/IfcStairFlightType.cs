/*
 * Adds a predefined stair-flight enumeration to an IFC2x3 building element type. GetEnum reads it
 * from position 9, and Serialize writes it as one sbyte after the base fields.
 */
using Apex;


namespace MiviVan.IFC2x3
{
    ////////////////////////////////////////
    // IfcStairFlightType INSTANCES
    ////////////////////////////////////////

    [ApexResource(ClassID.IfcStairFlightType)]
    public class IfcStairFlightType : IfcBuildingElementType
    {
        public const string TypeName = "IFCSTAIRFLIGHTTYPE";

        /// <summary>
        /// Stored raw; the getter casts it to IfcStairFlightTypeEnum on each access.
        /// </summary>
        private sbyte predefinedType;

        #region attributes

        [ApexResource(340)]
        public IfcStairFlightTypeEnum PredefinedType {  get { return (IfcStairFlightTypeEnum)predefinedType; } }

        #endregion attributes

        #region initialization overrides

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Compression is held back here and done once, after position 9 is read.
            base.AssignAttributes(parent, context, false);

            this.predefinedType = GetEnum<IfcStairFlightTypeEnum>(this, 9);

            if (compress)
                CompressSubNodes(this);
        }

        #endregion initialization overrides
        #region serialization overrides

        public override void Serialize(Apex.Archive ar)
        {
            base.Serialize(ar);
        {
            // Must stay after base.Serialize so the base fields keep their place in the stream.
            sbyte localValue = this.predefinedType;
            ar.Serialize(ref localValue);
            this.predefinedType = localValue;
        }
        }
        #endregion serialization overrides
    }
}
