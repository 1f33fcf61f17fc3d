/*
 * An IfcFileGroupingByClass subtype that declares nothing further.
 */
using Apex;

namespace MiviVan {
[ApexResource(ClassID.IfcFileLibraryInformation)]
public class IfcFileLibraryInformation : IfcFileGroupingByClass
{
}
}
