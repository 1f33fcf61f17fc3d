/*
 * Models a sectioned spine: a composite spine curve, a list of profile cross-sections and a list
 * of 3D placements for them. All of them are child lookups, and nothing beyond the base is read or
 * serialized.
 */
using System;
using Apex;

namespace MiviVan.IFC2x3
{
	[Serializable]
	[ApexResource(ClassID.IfcSectionedSpine)]
	public class IfcSectionedSpine : IfcGeometricRepresentationItem
	{
		public new const string TypeName = "IFCSECTIONEDSPINE";

		#region Attributes

		#region Nested Getters

		[ApexResource(310)] // Json: SpineCurve
		public IfcCompositeCurve SpineCurve { get { return IfcNode.GetChild<IfcCompositeCurve>(this); } }
		[ApexResource(311)] // Json: CrossSections
		public IfcProfileDef[] CrossSections { get { return IfcNode.GetChilds<IfcProfileDef>(this); } }
		[ApexResource(312)] // Json: CrossSectionPositions
		public IfcAxis2Placement3D[] CrossSectionPositions { get { return IfcNode.GetChilds<IfcAxis2Placement3D>(this); } }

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
