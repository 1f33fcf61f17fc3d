/*
 * An IfcFileGroupingByClass subtype that adds no members of its own.
 */
using Apex;
using MiviVan.IFC2x3;

namespace MiviVan {
[ApexResource(ClassID.IfcFileClassification)]
public class IfcFileClassification : IfcFileGroupingByClass
{
}
}
