/*
 * Describes the IFC4 valve occurrence and valve type, flow controllers in the HVAC domain. Each
 * stores an IfcValveTypeEnum as an sbyte, optional at attribute 8 for the valve and required at
 * attribute 9 for the type. Population runs the base uncompressed, reads the enum, and compresses
 * sub nodes last when asked; Serialize appends the enum after the base.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(Apex.ClassID.IfcValve4)]
    public class IfcValve : IfcFlowController, IHVACDomain
    {
        public new const string TypeName = "IFCVALVE";
        private sbyte? predefinedType;

        /// <summary>
        /// A null field casts to a null enum, so callers must handle a missing predefined type.
        /// </summary>
        [ApexResource(350)]
        public IfcValveTypeEnum? PredefinedType { get { return (IfcValveTypeEnum?)predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            predefinedType = GetOptionalEnum<IfcValveTypeEnum>(8);

            if (compress)
                CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref predefinedType);
        }
    }

    [ApexResource(Apex.ClassID.IfcValveType4)]
    public class IfcValveType : IfcFlowControllerType, IHVACDomain
    {
        public new const string TypeName = "IFCVALVETYPE";
        private sbyte predefinedType;

        [ApexResource(350)]
        public IfcValveTypeEnum PredefinedType { get { return (IfcValveTypeEnum)predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            predefinedType = GetEnum<IfcValveTypeEnum>(9);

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
