namespace MiviVan.IFC2x3
{
using static Apex.DirectX;
using Apex;
using static Apex.DirectX;

[ApexResource(ClassID.IfcArbitraryClosedProfileDef)]
public class IfcArbitraryClosedProfileDef : IfcProfileDef
{
	public new const string TypeName = "IFCARBITRARYCLOSEDPROFILEDEF";

	///<summary>
	/// Explicit values or references to an IfcBoundedCurve that defines the outer loop of the arbitrary profile
	/// definition. The curve shall be a closed curve with edges not intersecting each other, except at end points,
	/// that defines the enclosing geometry (outer boundary), which the profile represents. The curve shall be
	/// made up be IfcGeneralisedCircleConic (no uHull/vHull allowed)
	///</summary>
	[Apex.ApexResource(310)] public IfcCurve OuterCurve { get { return IfcNode.GetOptionalChild<IfcCurve>(this) ?? IfcNode.GetReferenceChild<IfcCurve>(this); } }

	public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
	{
		base.AssignAttributes(parent, context, compress);
		// Every IfcArbitraryClosedProfileDef is involved in exactly one nodes inheritance chain, and so no mutations.
		IfcNode.CompressSubNodes(this);
	}

	public override void Serialize(Apex.Archive ar)
	{
		base.Serialize(ar);
	}

	internal override FlatTriangleSoup DefineCrossSection(RenderContext context)
	{
		var file = context.DDC;
		var result = new FlatTriangleSoup(false, 9);
		var edges = this.OuterCurve;
		// With no outer curve the result is an empty soup rather than an exception.
		if (edges == null)
			return result;
		uint windingType = 100;
		int boundaryOnly = 0;
		// StartTess and EndTess bracket the curve's contours, and AddToMesh must run between them.
		file.dc.StartTess(windingType, boundaryOnly, false);
		edges.AddToMesh(context);
		file.dc.EndTess(result);
		int vertexCount = result.VertexCount;
		return result;
	}
}
}
