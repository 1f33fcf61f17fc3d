/*
 * Builds on the general boolean result and adds a readable CSG description that ToString appends.
 * CSGResult recurses through boolean results nested in the first operand until it reaches a swept
 * area solid, and wraps each level as "(first minus second)".
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcBooleanClippingResult4)]
	public class IfcBooleanClippingResult : IfcBooleanResult
	{
		public const string TypeName = "IFCBOOLEANCLIPPINGRESULT";

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
		}
		public override string ToString()
		{
			var Result = CSGResult();
			return base.ToString() + ": " + Result;
		}
		/// <summary>
		/// For a result whose first operand is itself a clipping of A by B, clipped again by C,
		/// this gives "((A minus B) minus C)".
		/// </summary>
		internal override string CSGResult()
		{
			var op1 = FirstOperand.Value;  
			if(op1 is IfcSweptAreaSolid)
				return "(" + op1 + " minus " + SecondOperand.Value + ")";
			var res = op1 as IfcBooleanResult;
			return "(" + res.CSGResult() + " minus " + SecondOperand.Value + ")";
		}
		public override Geometry BuildFaceList(uint representationDiffuse, double scaleGuideline, RenderContext context)
		{
			return base.BuildFaceList(representationDiffuse, scaleGuideline, context);
		}

	}
}
