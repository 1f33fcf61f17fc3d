/*
 * Abstract structural item that repeats the IStructuralAnalysisDomain tag and adds no members.
 */
namespace MiviVan.IFC2x3
{
    public abstract class IfcStructuralMember : IfcStructuralItem, IStructuralAnalysisDomain
    {
    }
}
