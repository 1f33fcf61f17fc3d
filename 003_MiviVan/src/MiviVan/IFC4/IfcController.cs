/*
 * Maps the IFC4 controller occurrence. Beyond its base it reads an optional predefined-type enum
 * from attribute 8 after an uncompressed base pass, compresses sub nodes only afterwards when
 * asked, and serializes that nullable value after the base data.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(Apex.ClassID.IfcController4)]
    public class IfcController : IfcDistributionControlElement, IBuildingControlsDomain
    {
        public new const string TypeName = "IFCCONTROLLER";
        private sbyte? predefinedType;

        [ApexResource(350)]
        public IfcControllerTypeEnum? PredefinedType { get { return (IfcControllerTypeEnum?)predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            predefinedType = GetOptionalEnum<IfcControllerTypeEnum>(8);

            if (compress)
                CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref predefinedType);
        }
    }
}
