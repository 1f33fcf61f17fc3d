using Apex;
using Newtonsoft.Json.Linq;

namespace MiviVan.IFC4
{
    /// <summary>
    /// An IfcImpactProtectionDevice identifies a fabricated element which helps in dissipating the impact of an event such as earthquake.
    /// </summary>
    [ApexResource(ClassID.IfcImpactProtectionDevice)]
    public class IfcImpactProtectionDevice : IfcElementComponent
    {
        /// <summary>
        /// Entity name as written in model files.
        /// </summary>
        public const string TypeName = "IFCIMPACTPROTECTIONDEVICE";

        // convenience
        [ApexResource(350)]
        public object PredefinedType => GetChild<IfcImpactProtectionDeviceTypeSelect>()?.Value;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // The select at slot 8 is stored as a child node, so there is no field to serialize
            // here.
            IfcSelect.AssignAttributes<IfcImpactProtectionDeviceTypeSelect>(this, 8, context, compress);

            if (compress) CompressSubNodes();
        }
    }
}
