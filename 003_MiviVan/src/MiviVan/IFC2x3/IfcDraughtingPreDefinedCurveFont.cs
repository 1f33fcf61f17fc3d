using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// TypeID: 166<br></br>
	/// Usage: concrete<br></br>
	/// </summary>
	[ApexResource(ClassID.IfcDraughtingPreDefinedCurveFont)]
	public class IfcDraughtingPreDefinedCurveFont : IfcPreDefinedCurveFont
	{
		/// <summary>
		/// The type name code as defined in ISO 10303-21.
		/// </summary>
		public const string TypeName = "IFCDRAUGHTINGPREDEFINEDCURVEFONT";

		// Methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// Adds no attributes; the base predefined curve font reads them all.
			base.AssignAttributes(parent, context, false);
			if (compress)
			{
				CompressSubNodes();
			}
		}
	}
}
