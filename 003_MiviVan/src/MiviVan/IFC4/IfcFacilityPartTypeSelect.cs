/*
 * Declares an empty select type whose members all come from IfcSelect.
 */
using Apex;

namespace MiviVan.IFC4
{
    [Apex.ApexResource(Apex.ClassID.IfcFacilityPartTypeSelect)]
    public class IfcFacilityPartTypeSelect : IfcSelect
    {
    }
}
