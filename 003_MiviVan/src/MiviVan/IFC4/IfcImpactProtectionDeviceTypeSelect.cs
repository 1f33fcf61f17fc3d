/*
 * Declares an empty select type whose members all come from IfcSelect.
 */
using Apex;

namespace MiviVan.IFC4
{
    public class IfcImpactProtectionDeviceTypeSelect : IfcSelect
    {
    }
}
