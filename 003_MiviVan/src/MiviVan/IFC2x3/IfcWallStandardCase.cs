/*
 * Adds only a type name and the building elements domain to IfcWall.
 */
using System;
using Apex;

namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcWallStandardCase)]
    public class IfcWallStandardCase : IfcWall, IBuildingElementsDomain
    {
        public const String TypeName = "IFCWALLSTANDARDCASE";
    }
}
