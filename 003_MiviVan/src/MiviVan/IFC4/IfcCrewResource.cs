/*
 * Reads and archives one crew resource: the optional predefined type is taken from attribute 10
 * after the base attributes and is serialized after the base data.
 */
using System;
using Apex;

namespace MiviVan.IFC4
{
    [Serializable]
    [ApexResource(ClassID.IfcCrewResource4)]
    public class IfcCrewResource : IfcConstructionResource, IConstructionManagementDomain
    {
        /// <summary>
        /// IFCCREWRESOURCE
        /// </summary>
        public const string TypeName = "IFCCREWRESOURCE";

        /// <summary>
        /// Null when the attribute is absent; PredefinedType casts it back to the enum.
        /// </summary>
        private sbyte? predefinedType;

        [ApexResource(350)]
        public IfcCrewResourceTypeEnum? PredefinedType
        {
            get => (IfcCrewResourceTypeEnum?)predefinedType;
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Base compression is off so that this method decides when to compress.
            base.AssignAttributes(parent, context, false);

            predefinedType = (sbyte?)GetOptionalEnum<IfcCrewResourceTypeEnum>(this, 10);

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
