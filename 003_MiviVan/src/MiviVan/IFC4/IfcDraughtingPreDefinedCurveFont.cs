/*
 * A predefined draughting curve font with no attributes beyond the base; assignment defers to the
 * base uncompressed and compresses afterwards on request.
 */
using Apex;
using MiviVan;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcDraughtingPreDefinedCurveFont4)]
	public class IfcDraughtingPreDefinedCurveFont : IfcPreDefinedCurveFont
	{
		public const string TypeName = "IFCDRAUGHTINGPREDEFINEDCURVEFONT";
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			if (compress)
			{
				CompressSubNodes();
			}
		}
	}
}
