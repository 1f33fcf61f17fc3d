/*
 * Abstract IfcEntity subtype with no members or state of its own.
 */
using System.ServiceModel;
using System.Runtime.Serialization.Json;

namespace MiviVan.IFC2x3
{
	public abstract class IfcTextureCoordinate : IfcEntity
	{
	}
}
