using Apex;
namespace MiviVan.IFC4x3rc2 {
    /// <summary>
    /// <para>
    /// The curve bounding a surface or a boundary shared between two adjacent surface patches.
    /// </para>
    /// <para>
    /// When used for non-generalized surface, the outer curve of the boundary must have the EXTERNAL domain. 
    /// When used to describe the outer boundary of the surface, only the first item in the segments of the IfcCompositeCurveOnSurface 
    /// can have the EXTERNAL domain. The remaining inner boundary curves, where the surface has holes, must have the INTERNAL domain. 
    /// Only the first and the last item in segments of the composite curve can have the PARAMETER domain, these two points break the 
    /// the boundary curve into an external and internal part.
    /// </para>
    /// <para>
    /// When used for generalized surface, the outer curve of the boundary must have the PARAMETER domain. Only the first and the last 
    /// item in segments of the composite curve can be bridged with an EXTERNAL or INTERNAL segment. 
    /// </para>
    /// </summary>
	[ApexResource(ClassID.IfcBoundaryCurve_4x3rc2)]
	public class IfcBoundaryCurve : IfcCompositeCurveOnSurface {
		public const string TypeName = "IFCBOUNDARYCURVE";

		public override void AssignAttributes(
			IfcNode parent, AssignContext context, bool compress) {
			// Passing false keeps the composite base from compressing before this level finishes,
			// so CompressSubNodes runs once, here.
			base.AssignAttributes(parent, context, false);

			if (compress) {
				CompressSubNodes(this);
			}
		}
	}
}
