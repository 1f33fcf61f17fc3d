/*
 * Reads the unitary control element's optional predefined type from attribute index 8 into a
 * nullable sbyte after the base attributes, exposes it cast back to the enum, and writes it to the
 * archive after the base fields.
 */
namespace MiviVan.IFC4
{
    using System;
    using Apex;

    [ApexResource(ClassID.IfcUnitaryControlElement4)]
    public class IfcUnitaryControlElement : IfcDistributionControlElement, IBuildingControlsDomain
    {
        public const string TypeName = "IFCUNITARYCONTROLELEMENT";
        private System.Nullable<sbyte> predefinedType;

        [ApexResource(350)]
        public System.Nullable<IfcUnitaryControlElementTypeEnum> PredefinedType { get { return this.predefinedType.HasValue ? (IfcUnitaryControlElementTypeEnum?)this.predefinedType.Value : null; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            this.predefinedType =
                IfcNode.GetOptionalEnum<IfcUnitaryControlElementTypeEnum>(this, 8);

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
