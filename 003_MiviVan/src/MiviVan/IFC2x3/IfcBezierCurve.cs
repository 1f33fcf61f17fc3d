/*
 * B-spline curve subtype that adds no attributes; AssignAttributes runs the base reader
 * uncompressed, then compresses sub-nodes only if requested.
 */
using System;
using Apex;

namespace MiviVan.IFC2x3
{
	[Serializable]
	[ApexResource(ClassID.IfcBezierCurve)]
	public class IfcBezierCurve : IfcBSplineCurve
	{
		public new const string TypeName = "IFCBEZIERCURVE";

		public override void AssignAttributes(IfcNode parent, AssignContext context, Boolean compress)
		{
			base.AssignAttributes(parent, context, false);

			if (compress) { IfcNode.CompressSubNodes(this); }
		}
	}
}
