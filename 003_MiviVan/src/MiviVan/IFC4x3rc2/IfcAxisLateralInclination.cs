/*
 * Registers a geometric representation item under its resource ID and the IFC name
 * IFCAXISLATERALINCLINATION, declaring nothing else.
 */
using Apex;
using MiviVan.IFC4;

namespace MiviVan.IFC4x3rc2
{
    [ApexResource(ClassID.IfcAxisLateralInclination_4x3rc2)]
    public partial class IfcAxisLateralInclination : IfcGeometricRepresentationItem
    {
        public new const string TypeName = "IFCAXISLATERALINCLINATION";
    }
}
