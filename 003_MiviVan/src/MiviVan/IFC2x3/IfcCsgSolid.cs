/*
 * Models a constructive solid whose shape comes from a single tree-root child, which is read as a
 * select from attribute index 0. BuildFaceList turns that root into geometry by passing the call
 * to the boolean result or the primitive the select holds. For any other value it falls back to
 * the base builder.
 */
using System;
using Apex;

namespace MiviVan.IFC2x3
{
	[Serializable]
	[ApexResource(ClassID.IfcCsgSolid)]
	public class IfcCsgSolid : IfcSolidModel
	{
		public new const string TypeName = "IFCCSGSOLID";

		#region Attributes

		#region Nested Getters

		[ApexResource(310)] // Json: TreeRootExpression
		public IfcCsgSelect TreeRootExpression { get { return IfcNode.GetChild<IfcCsgSelect>(this); } }

		#endregion

		#endregion

		public override void AssignAttributes(IfcNode parent, AssignContext context, Boolean compress)
		{
			base.AssignAttributes(parent, context, false);

			IfcSelect.AssignAttributes<IfcCsgSelect>(this, 0, context, compress);

			if (compress) { IfcNode.CompressSubNodes(this); }
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
		}

		public override Geometry BuildFaceList(uint representationDiffuse, RenderContext context)
		{
			var val = TreeRootExpression.Value;
			// The branch is chosen by the runtime type of the select's value, and the first match
			// wins; a root that is neither type reaches the base call at the end.
			if(val is IfcBooleanResult br)
			{
				return br.BuildFaceList(representationDiffuse, context);
			}
			else if(val is IfcCsgPrimitive3D cp3)
			{
				return cp3.BuildFaceList(representationDiffuse, context);
			}
			return base.BuildFaceList(representationDiffuse, context);
		}
	}
}
