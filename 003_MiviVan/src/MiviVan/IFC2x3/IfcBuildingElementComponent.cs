/*
 * Abstract component element marked with the structural elements domain, adding no attributes.
 */
using Apex;

namespace MiviVan.IFC2x3
{
    public abstract class IfcBuildingElementComponent : IfcBuildingElement, IStructuralElementsDomain
    {
        protected IfcBuildingElementComponent()
            : base()
        {
        }
    }
}
