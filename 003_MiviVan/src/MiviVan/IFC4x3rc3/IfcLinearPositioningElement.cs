/*
 * Abstract linear positioning element that adds no members to its positioning element base, only
 * its own registered class ID.
 */
using Apex;
using static System.Math;

namespace MiviVan.IFC4x3rc3
{
	[ApexResource(ClassID.IfcLinearPositioningElement_4x3rc3)]
	public abstract class IfcLinearPositioningElement : IFC4.IfcPositioningElement
	{
		public const string TypeName = "IFCLINEARPOSITIONINGELEMENT";

		protected IfcLinearPositioningElement() { }
	}
}
