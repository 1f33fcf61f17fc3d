/*
 * Abstract base for property sets, adding only the IIfcPropertySetDefinition interface.
 */
using Apex;


namespace MiviVan.IFC2x3
{
    public abstract class IfcPropertySetDefinition : IfcPropertyDefinition, IIfcPropertySetDefinition
    {
        protected IfcPropertySetDefinition()
            : base()
        {
        }
    }
}
