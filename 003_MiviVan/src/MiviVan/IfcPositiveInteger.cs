using Apex;

namespace MiviVan
{
	/// <summary>
	/// Represents the IfcPositiveInteger node, which wraps this type name around a int value.
	/// </summary>
	/// <remarks>
	/// @link: https://standards.buildingsmart.org/IFC/DEV/IFC4_2/FINAL/HTML/schema/ifcmeasureresource/lexical/ifcpositiveinteger.htm
	/// </remarks>
	[ApexResource(ClassID.IfcPositiveInteger)]
	public class IfcPositiveInteger : IfcInteger
	{
		/// <summary>
		/// The type name of the value property, as it appears in file.
		/// </summary>
		public const string TypeName = "IFCPOSITIVEINTEGER";
	}
}
