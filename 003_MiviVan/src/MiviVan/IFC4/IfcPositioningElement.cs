using Apex;
namespace MiviVan.IFC4
{
	// ABSTRACT SUPERTYPE OF (ONEOF (IfcAlignment, IfcLinearPositioningElement, IfcReferent) SUBTYPE OF OF IfcProduct;
	[ApexResource(ClassID.IfcPositioningElement)]
	public abstract partial class IfcPositioningElement : IfcProduct
	{
		public const string TypeName = "IFCPOSITIONINGELEMENT";

		#region Attributes

		#endregion Attribuites

		#region Methods

		#endregion
	}
}
