/*
 * Adds a numeric conversion offset to a conversion-based unit: the value is read from attribute
 * index 4 after the base attributes, falling back to 0.0, and archived with SerializeExFloat after
 * the base class's fields.
 */
namespace MiviVan.IFC4
{
	using Apex;

	[ApexResource(ClassID.IfcConversionBasedUnitWithOffset4)]
	public class @IfcConversionBasedUnitWithOffset : @IfcConversionBasedUnit
	{
		public new const string TypeName = "IFCCONVERSIONBASEDUNITWITHOFFSET";

		double m_ConversionOffset;

		[ApexResource(330)]	// attrIfcConversionBasedUnitWithOffset__ConversionOffset
		public double ConversionOffset { get { return m_ConversionOffset; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// Passes false so compression waits until this level has read its own attribute.
			base.AssignAttributes(parent, context, false);
			m_ConversionOffset = GetDouble(4, 0.0);

			if (compress) CompressSubNodes();
		}
		public override void Serialize(Archive ar) {
			base.Serialize(ar);

			ar.SerializeExFloat(ref m_ConversionOffset);
		}
	}
}
