/*
 * A file node type marked IIfcDontSave that adds no members.
 */
using Apex;
using MiviVan.IFC2x3;

namespace MiviVan {
[ApexResource(ClassID.IfcFileGroups)]
public class IfcFileGroups : IfcFileNode, IIfcDontSave
{
}
}
