using System.Linq;
using MiviVan.IFC4;

namespace MiviVan
{
	/// <summary>
	/// A node that is read from an IFC file.
	/// </summary>
	public class IfcFileNode : IfcNode
	{
	}
}
