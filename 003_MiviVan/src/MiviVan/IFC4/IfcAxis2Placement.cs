/*
 * Placement select that casts its Value to IfcPlacement and forwards the dimension and the
 * transform for a render context.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(Apex.ClassID.IfcAxis2Placement4)]
	public class IfcAxis2Placement : IfcSelect
	{
		public int Dim
		{
			get
			{
				return (this.Value as IfcPlacement).Dim;
			}
		}

		public WideMatrix43 Transform(RenderContext context)
		{
			return (this.Value as IfcPlacement).Transform(context);
		}
	}
}
