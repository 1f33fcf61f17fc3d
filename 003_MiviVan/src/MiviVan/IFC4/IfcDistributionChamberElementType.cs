/*
 * Reads the chamber type's required predefined type from attribute index 9 once the base
 * attributes are read, stores it as an sbyte, and writes it to the archive after the base fields.
 */
namespace MiviVan.IFC4
{
    using Apex;

    [ApexResource(ClassID.IfcDistributionChamberElementType4)]
    public class IfcDistributionChamberElementType : IfcDistributionFlowElementType
    {
        public const string TypeName = "IFCDISTRIBUTIONCHAMBERELEMENTTYPE";
        private sbyte predefinedType;

        [ApexResource(350)]
        public IfcDistributionChamberElementTypeEnum PredefinedType { get { return (IfcDistributionChamberElementTypeEnum)this.predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // This type class uses index 9, while IfcDistributionChamberElement uses index 8.
            this.predefinedType =
                IfcNode.GetEnum<IfcDistributionChamberElementTypeEnum>(this, 9);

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
