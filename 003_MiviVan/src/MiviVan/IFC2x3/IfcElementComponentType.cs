/*
 * Abstract element type that also implements IBuildingComponentsDomain and adds no members.
 */
namespace MiviVan.IFC2x3
{
    public abstract class IfcElementComponentType : IfcElementType, IBuildingComponentsDomain
    {
    }
}
