using Apex;
using Newtonsoft.Json.Linq;

namespace MiviVan.IFC4
{
    /// <summary>
    /// A liquid terminal is a means of connecting a liquid flow network to the liquid-using unit.
    /// </summary>
    [ApexResource(ClassID.IfcLiquidTerminal)]
    public class IfcLiquidTerminal : IfcFlowTerminal, IPortsAndWaterwaysDomain
    {
        /// <summary>
        /// Entity name as written in model files.
        /// </summary>
        public const string TypeName = "IFCLIQUIDTERMINAL";

        /// <summary>
        /// Nullable, so an absent optional predefined type stays distinct from the first enum
        /// value.
        /// </summary>
        private sbyte? predefinedType;

        // convenience
        [ApexResource(350)]
        public IfcLiquidTerminalTypeEnum? PredefinedType => (IfcLiquidTerminalTypeEnum?)predefinedType;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // Optional enum at slot 8; it must be read before CompressSubNodes runs.
            predefinedType = GetOptionalEnum<IfcLiquidTerminalTypeEnum>(8);

            if (compress) CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
    }
}
