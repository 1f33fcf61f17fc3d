/*
 * Reads the controller type's required predefined type from attribute index 9 after the base
 * attributes, stores it as an sbyte, and writes it to the archive after the base fields.
 */
namespace MiviVan.IFC4
{
    using Apex;

    [ApexResource(ClassID.IfcControllerType4)]
    public class IfcControllerType : IfcDistributionControlElementType, IBuildingControlsDomain
    {
        public const string TypeName = "IFCCONTROLLERTYPE";
        /// <summary>
        /// Unlike the element classes, this field is not nullable; it holds zero until
        /// AssignAttributes sets it.
        /// </summary>
        private sbyte predefinedType;

        [ApexResource(350)]
        public IfcControllerTypeEnum PredefinedType { get { return (IfcControllerTypeEnum)this.predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            this.predefinedType =
                IfcNode.GetEnum<IfcControllerTypeEnum>(this, 9);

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
