/*
 * Abstract product tagged with IStructuralAnalysisDomain, adding no members.
 */
namespace MiviVan.IFC2x3
{
    public abstract class IfcStructuralItem : IfcProduct, IStructuralAnalysisDomain
    {
    }
}
