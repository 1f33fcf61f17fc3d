/*
 * Reads a liquid terminal type's required predefined-type enum from attribute 9, stores it as a
 * signed byte and archives it after the inherited flow terminal type fields.
 */
using Apex;
using Newtonsoft.Json.Linq;
using System.Linq;

namespace MiviVan.IFC4
{
    /// <summary>
    /// The type inherits from the IfcTypeObject and does not have an ObjectPlacement and Representation.
    /// </summary>
    [ApexResource(ClassID.IfcLiquidTerminalType)]
    public class IfcLiquidTerminalType : IfcFlowTerminalType, IPortsAndWaterwaysDomain
    {
        public const string TypeName = "IFCLIQUIDTERMINALTYPE";

        private sbyte predefinedType;

        // convenience
        [ApexResource(350)]
        public IfcLiquidTerminalTypeEnum PredefinedType => (IfcLiquidTerminalTypeEnum)predefinedType;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // Uses GetEnum rather than GetOptionalEnum, so this field is non-nullable, unlike
            // IfcLiquidTerminal's. Compression waits until this read is done.
            predefinedType = GetEnum<IfcLiquidTerminalTypeEnum>(9);

            if (compress) CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
    }
}
