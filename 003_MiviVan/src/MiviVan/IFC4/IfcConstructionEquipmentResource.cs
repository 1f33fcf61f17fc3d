/*
 * Reads and archives one construction equipment resource: AssignAttributes fills the base
 * attributes, takes the optional predefined type from attribute 10, then compresses once;
 * Serialize writes that type after the base data.
 */
using System;
using Apex;

namespace MiviVan.IFC4
{
    [Serializable]
    [ApexResource(ClassID.IfcConstructionEquipmentResource4)]
    public class IfcConstructionEquipmentResource : IfcConstructionResource, IConstructionManagementDomain
    {
        /// <summary>
        /// IFCCONSTRUCTIONEQUIPMENTRESOURCE
        /// </summary>
        public const string TypeName = "IFCCONSTRUCTIONEQUIPMENTRESOURCE";

        /// <summary>
        /// Stored as one signed byte, so the enum's values must fit in -128 to 127; null when
        /// attribute 10 is absent.
        /// </summary>
        private sbyte? predefinedType;

        [ApexResource(350)]
        public IfcConstructionEquipmentResourceTypeEnum? PredefinedType
        {
            get => (IfcConstructionEquipmentResourceTypeEnum?)predefinedType;
        }
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Passing false keeps the base from compressing before attribute 10 is read.
            base.AssignAttributes(parent, context, false);
            
            predefinedType = (sbyte?)GetOptionalEnum<IfcConstructionEquipmentResourceTypeEnum>(this, 10);
            
            if (compress)
                CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            
            ar.Serialize(ref predefinedType);
        }
    }
}
