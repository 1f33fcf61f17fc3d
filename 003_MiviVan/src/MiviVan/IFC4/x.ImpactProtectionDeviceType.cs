using Apex;
using Newtonsoft.Json.Linq;

namespace MiviVan.IFC4
{
    /// <summary>
    /// The impact protection device type is the type object for the impact protection device.
    /// </summary>
    [ApexResource(ClassID.IfcImpactProtectionDeviceType)]
    public class IfcImpactProtectionDeviceType : IfcElementComponentType
    {
        /// <summary>
        /// Entity name as written in model files.
        /// </summary>
        public const string TypeName = "IFCIMPACTPROTECTIONDEVICETYPE";

        // convenience
        [ApexResource(350)]
        public object PredefinedType => GetChild<IfcImpactProtectionDeviceTypeSelect>()?.Value;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // On the type object the select sits at slot 9, one past the occurrence's slot.
            IfcSelect.AssignAttributes<IfcImpactProtectionDeviceTypeSelect>(this, 9, context, compress);

            if (compress) CompressSubNodes();
        }
    }
}
