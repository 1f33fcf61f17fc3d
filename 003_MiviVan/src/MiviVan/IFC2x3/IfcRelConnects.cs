namespace MiviVan.IFC2x3
{
    /// <summary>
    /// Connection of two objects.
    /// </summary>
    public abstract class IfcRelConnects : IfcRelationship
    {
    }
}
