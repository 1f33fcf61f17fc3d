/*
 * Empty select type registered under its class ID; everything comes from IfcSelect.
 */
using System;
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcSegmentIndexSelect)]
    [Serializable]
    public class IfcSegmentIndexSelect : IfcSelect
    {
    }
}
