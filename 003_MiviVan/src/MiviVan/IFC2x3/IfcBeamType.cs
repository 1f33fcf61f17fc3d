/*
 * Beam type that reads a required predefined type at attribute 9, keeps it as an SByte, archives
 * it after the base data and casts it back to IfcBeamTypeEnum on access.
 */
using System;
using Apex;


namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcBeamType)]
    public class IfcBeamType : IfcBuildingElementType
    {
        public const String TypeName = "IFCBEAMTYPE";

        private SByte predefinedType;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            // Index 9 follows the inherited tag (7) and element type (8), and compression comes
            // afterwards whatever the flag says.
            predefinedType = GetEnum<IfcBeamTypeEnum>(9);
            CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }

        [ApexResource(340)]
        public IfcBeamTypeEnum PredefinedType => (IfcBeamTypeEnum)predefinedType;
    }
}
