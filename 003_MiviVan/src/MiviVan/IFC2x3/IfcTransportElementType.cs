/*
 * Element type that reads a required predefined transport type from attribute position 9. The
 * value is stored as an sbyte that PredefinedType casts back to IfcTransportElementTypeEnum.
 * Sub-nodes are compressed afterwards when asked, and the sbyte is written after the base data.
 */
namespace MiviVan.IFC2x3
{
    [Apex.ApexResource(Apex.ClassID.IfcTransportElementType)]
    public class IfcTransportElementType : IfcElementType
    {
        public const string TypeName = "IFCTRANSPORTELEMENTTYPE";

        private sbyte predefinedType;

        [Apex.ApexResource(340)]
        public IfcTransportElementTypeEnum PredefinedType
        {
            get
            {
                return (IfcTransportElementTypeEnum)predefinedType;
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            predefinedType = GetEnum<IfcTransportElementTypeEnum>(9);

            if (compress)
                CompressSubNodes();
        }

        public override void Serialize(Apex.Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
    }
}
