/*
 * Declares the linear element product type, adding only its type name.
 */
namespace MiviVan.IFC4x3rc2;

[Apex.ApexResource(Apex.ClassID.IfcLinearElement_4x3rc4)]
public class IfcLinearElement : MiviVan.IFC4.IfcProduct
{
    public const string TypeName = "IFCLINEARELEMENT";
}
