/*
 * Models a directional light whose orientation is a child direction node. The child is looked up
 * on each read of Orientation. Nothing extra is read or serialized beyond the base.
 */
using System;
using Apex;

namespace MiviVan.IFC2x3
{
	[Serializable]
	[ApexResource(ClassID.IfcLightSourceDirectional)]
	public class IfcLightSourceDirectional : IfcLightSource
	{
		public new const string TypeName = "IFCLIGHTSOURCEDIRECTIONAL";

		#region Attributes

		#region Nested Getters

		[ApexResource(320)] // Json: Orientation
		public IfcDirection Orientation { get { return IfcNode.GetChild<IfcDirection>(this); } }

		#endregion

		#endregion

		public override void AssignAttributes(IfcNode parent, AssignContext context, Boolean compress)
		{
			base.AssignAttributes(parent, context, false);

			if (compress) { IfcNode.CompressSubNodes(this); }
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
		}
	}
}
