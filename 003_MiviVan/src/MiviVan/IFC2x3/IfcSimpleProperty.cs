/*
 * Abstract simple property that adds nothing to IfcProperty's name and description.
 */
using Apex;


namespace MiviVan.IFC2x3
{
    public abstract class IfcSimpleProperty : IfcProperty
    {
        protected IfcSimpleProperty()
            : base()
        {
        }
    }
}
