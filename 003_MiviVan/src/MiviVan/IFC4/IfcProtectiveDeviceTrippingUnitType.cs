/*
 * Reads the tripping unit type's required predefined type from attribute index 9 after the base
 * attributes, stores it as an sbyte, and writes it to the archive after the base fields.
 */
namespace MiviVan.IFC4
{
    using Apex;

    [ApexResource(ClassID.IfcProtectiveDeviceTrippingUnitType4)]
    public class IfcProtectiveDeviceTrippingUnitType : IfcDistributionControlElementType, IElectricalDomain
    {
        public const string TypeName = "IFCPROTECTIVEDEVICETRIPPINGUNITTYPE";
        /// <summary>
        /// Not nullable, unlike the field in IfcProtectiveDeviceTrippingUnit; it holds zero until
        /// AssignAttributes assigns it.
        /// </summary>
        private sbyte predefinedType;

        [ApexResource(350)]
        public IfcProtectiveDeviceTrippingUnitTypeEnum PredefinedType { get { return (IfcProtectiveDeviceTrippingUnitTypeEnum)this.predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            this.predefinedType =
                IfcNode.GetEnum<IfcProtectiveDeviceTrippingUnitTypeEnum>(this, 9);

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
