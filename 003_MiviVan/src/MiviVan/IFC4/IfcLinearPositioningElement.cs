/*
 * Abstract positioning element whose Axis curve is read from the first child on every access.
 */
using Apex;
namespace MiviVan.IFC4
{
	// ABSTRACT SUPERTYPE OF (IfcAlignment) SUBTYPE OF IfcPositioningElement;
	// Axis : IfcCurve 
	[ApexResource(ClassID.IfcLinearPositioningElement)]
	public abstract partial class IfcLinearPositioningElement : IfcPositioningElement
	{
		public const string TypeName = "IFCLINEARPOSITIONINGELEMENT";

		#region Attributes

		[ApexResource(340)]
		public IfcCurve Axis
		{
			// Nothing is cached, so each read looks the child up again.
			get { return GetChild<IfcCurve>(this, 0); }
		}

		#endregion Attribuites

		#region Methods

		#endregion
	}
}
