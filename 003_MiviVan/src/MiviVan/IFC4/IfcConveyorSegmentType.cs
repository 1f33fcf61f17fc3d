/*
 * Reads a conveyor segment type's required predefined-type enum from attribute 9 of its parsed
 * node, keeps it as a signed byte, and archives it after the inherited fields.
 */
using Apex;
using Newtonsoft.Json.Linq;

namespace MiviVan.IFC4
{
    /// <summary>
    /// The conveyor segment type is the type object for the conveyor segment.
    /// </summary>
    [ApexResource(ClassID.IfcConveyorSegmentType)]
    public class IfcConveyorSegmentType : IfcFlowSegmentType, IPortsAndWaterwaysDomain
    {
        public const string TypeName = "IFCCONVEYORSEGMENTTYPE";

        private sbyte predefinedType;

        // convenience
        [ApexResource(350)]
        public IfcConveyorSegmentTypeEnum PredefinedType => (IfcConveyorSegmentTypeEnum)predefinedType;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // Stored as an sbyte and cast back to the enum by PredefinedType. The base call above
            // runs with compress false, so sub-nodes are compressed once, after this read.
            this.predefinedType = GetEnum<IfcConveyorSegmentTypeEnum>(9);

            if (compress) CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
    }
}
