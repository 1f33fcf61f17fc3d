/*
 * Reads a conveyor segment's optional predefined-type enum from attribute 8, stores it as a
 * nullable signed byte and archives it after the inherited fields.
 */
using Apex;
using Newtonsoft.Json.Linq;
using System.Linq;

namespace MiviVan.IFC4
{
    /// <summary>
    /// A conveyor segment is a means for transporting objects from one location to another.
    /// </summary>
    [ApexResource(ClassID.IfcConveyorSegment)]
    public class IfcConveyorSegment : IfcFlowSegment, IPortsAndWaterwaysDomain
    {
        public const string TypeName = "IFCCONVEYORSEGMENT";

        /// <summary>
        /// Null when attribute 8 is absent; PredefinedType casts it back to the enum and keeps the
        /// null.
        /// </summary>
        private sbyte? predefinedType;

        // convenience
        [ApexResource(350)]
        public IfcConveyorSegmentTypeEnum? PredefinedType => (IfcConveyorSegmentTypeEnum?)predefinedType;

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// Compression waits until this read is done, because the base call above runs with
			// compress false.
			this.predefinedType = GetOptionalEnum<IfcConveyorSegmentTypeEnum>(8);

			if (compress) CompressSubNodes();
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref predefinedType);
		}
	}
}
