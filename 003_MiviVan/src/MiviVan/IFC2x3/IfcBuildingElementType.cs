/*
 * Adds no attributes; the shown subclasses read their predefined type at attribute 9.
 */
using System;
using Apex;


namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcBuildingElementType)]
    public class IfcBuildingElementType : IfcElementType
    {
        public const String TypeName = "IFCBUILDINGELEMENTTYPE";
    }
}
