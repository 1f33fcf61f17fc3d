/*
 * Reads the chamber element's optional predefined type from attribute index 8 after the base
 * attributes, stores it in a nullable sbyte, and writes it to the archive after the base fields.
 */
namespace MiviVan.IFC4
{
    using System;
    using Apex;

    [ApexResource(ClassID.IfcDistributionChamberElement4)]
    public class IfcDistributionChamberElement : IfcDistributionFlowElement
    {
        public const string TypeName = "IFCDISTRIBUTIONCHAMBERELEMENT";
        private System.Nullable<sbyte> predefinedType;

        [ApexResource(350)]
        public System.Nullable<IfcDistributionChamberElementTypeEnum> PredefinedType { get { return this.predefinedType.HasValue ? (IfcDistributionChamberElementTypeEnum?)this.predefinedType.Value : null; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            this.predefinedType =
                IfcNode.GetOptionalEnum<IfcDistributionChamberElementTypeEnum>(this, 8);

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
