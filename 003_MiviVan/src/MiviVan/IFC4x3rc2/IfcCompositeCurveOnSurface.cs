using Apex;
namespace MiviVan.IFC4x3rc2 {
    /// <summary>
    /// <para>
    /// A composite curve, i.e. a collection of composite curve segments, that is mapped onto the surface of the
    /// related surface. A constraint where CurveDim = 2 shall apply.
    /// </para>
    /// <para>
    /// Whether the curve has SELFINTERSECT = .T. or SELFINTERSECT = .F. shall not have any
    /// influence on the evaluation of the function.
    /// </para>
    /// <para>
    /// The mapping of the curve onto the surface SHALL be done in the
    /// following order:
    /// </para>
    /// <para>
    /// The segments within segments shall be mapped one after another in the order
    /// specified by segments.
    /// </para>
    /// <para>
    /// For each composite segment:
    /// 1. The underlying curve shall be mapped onto the surface by evaluation of the
    /// underlying geometry's parent curve in its own parameter space. Each of
    /// the curve's domain definition (EXTERNAL, INTERNAL, or PARAMETER) shall
    /// be cared of by the rendering tool.
    /// 2. The SameSense indicator decides whether the result curves shall be used as it
    /// is or whether the result shall be flipped.
    /// </para>
    /// <para>
    /// The IfcCompositeCurveOnSurface is part of both, the IfcProductDefinitionShape
    /// and the IfcStyledItem. Only one of the two curve representations shall be created,
    /// the CurveStyle shall be used as controlling mechanism to get the curves rendered.
    /// Providing both, a curve representation as well as a IfcStyledItem, will most
    /// probably lead to render the curve twice.
    /// </para>
    /// </summary>
	[ApexResource(ClassID.IfcCompositeCurveOnSurface_4x3rc2)]
	public class IfcCompositeCurveOnSurface : IfcCompositeCurve {
		public const string TypeName = "IFCCOMPOSITECURVEONSURFACE";

		public override void AssignAttributes(
			IfcNode parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			// Passing false to the base defers compression until after this level.
			if (compress) {
				CompressSubNodes(this);
			}
		}
	}
}
