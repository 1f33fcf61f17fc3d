namespace MiviVan
{
	/// <summary>
	/// A node that's not contained within a single line of IFC data, nor even in any single file.
	/// </summary>
	public class IfcNonFileNode : IfcNode
	{
	}
}
