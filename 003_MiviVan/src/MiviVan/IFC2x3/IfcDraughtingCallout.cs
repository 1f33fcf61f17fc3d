/*
 * Models a draughting callout whose contents are a list of callout elements. AssignAttributes
 * resolves them as select values from attribute index 0, and the Contents property returns them as
 * an array built from the child nodes on each call.
 */
using System;
using Apex;

namespace MiviVan.IFC2x3
{
	[Serializable]
	[ApexResource(ClassID.IfcDraughtingCallout)]
	public class IfcDraughtingCallout : IfcGeometricRepresentationItem
	{
		public new const string TypeName = "IFCDRAUGHTINGCALLOUT";

		#region Attributes

		#region Nested Getters

		[ApexResource(310)] // Json: Contents
		public IfcDraughtingCalloutElement[] Contents { get { return IfcNode.GetChilds<IfcDraughtingCalloutElement>(this); } }

		#endregion

		#endregion

		public override void AssignAttributes(IfcNode parent, AssignContext context, Boolean compress)
		{
			base.AssignAttributes(parent, context, false);

			IfcSelect.AssignAttributes<IfcDraughtingCalloutElement>(this, 0, context, compress);

			if (compress) { IfcNode.CompressSubNodes(this); }
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
		}
	}
}
