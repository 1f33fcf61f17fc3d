/*
 * Reads the sensor type's required predefined type from attribute index 9 after the base
 * attributes, stores it as an sbyte, and writes it to the archive after the base fields.
 */
namespace MiviVan.IFC4
{
    using Apex;

    [ApexResource(ClassID.IfcSensorType4)]
    public class IfcSensorType : IfcDistributionControlElementType, IBuildingControlsDomain
    {
        public const string TypeName = "IFCSENSORTYPE";
        /// <summary>
        /// Not nullable; the field holds zero until AssignAttributes sets it.
        /// </summary>
        private sbyte predefinedType;

        [ApexResource(350)]
        public IfcSensorTypeEnum PredefinedType { get { return (IfcSensorTypeEnum)this.predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            this.predefinedType =
                IfcNode.GetEnum<IfcSensorTypeEnum>(this, 9);

            if(compress)
            {
                IfcNode.CompressSubNodes(this);
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref this.predefinedType);
        }
    }
}
