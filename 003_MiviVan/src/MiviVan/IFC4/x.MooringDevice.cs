using Apex;
using Newtonsoft.Json.Linq;

namespace MiviVan.IFC4
{
    /// <summary>
    /// An IfcMooringDevice identifies fabricated mooring equipment that are used to secure ships and barges to structures or in place within a body of water.
    /// </summary>
    [ApexResource(ClassID.IfcMooringDevice)]
    public class IfcMooringDevice : IfcBuiltElement, IPortsAndWaterwaysDomain
    {
        /// <summary>
        /// Entity name as written in model files.
        /// </summary>
        public const string TypeName = "IFCMOORINGDEVICE";

        /// <summary>
        /// Nullable, so a missing optional mooring type reads back as null.
        /// </summary>
        private sbyte? predefinedType;

        // convenience
        [ApexResource(350)]
        public IfcMooringDeviceTypeEnum? PredefinedType => (IfcMooringDeviceTypeEnum?)predefinedType;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // Optional enum at slot 8; CompressSubNodes runs only after this read, because base is
            // called with compress false.
            predefinedType = GetOptionalEnum<IfcMooringDeviceTypeEnum>(8);

            if (compress) CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
    }
}
