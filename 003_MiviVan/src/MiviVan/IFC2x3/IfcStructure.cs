/*
 * Covers structural analysis entities: an analysis model with an enum byte, a result group with an
 * enum byte and a bool, and a varying curve member with no data of its own. Scalar values are read
 * by position and archived after the base state. References to other entities, such as placements
 * and load groups, are fetched from child nodes in the getters, and these Serialize overrides do
 * not write them.
 */
using Apex;

namespace MiviVan.IFC2x3
{
	#region IfcStructuralAnalysisModel
	[ApexResource(ClassID.IfcStructuralAnalysisModel)]
	public class IfcStructuralAnalysisModel : IfcSystem, IStructuralAnalysisDomain
	{
		public const string TypeName = "IFCSTRUCTURALANALYSISMODEL";

		private sbyte predefinedType;
		[ApexResource((int)IfcStructuralAnalysisModelResource.PredefinedType)]
		public IfcAnalysisModelTypeEnum PredefinedType { get { return (IfcAnalysisModelTypeEnum)predefinedType; } }
		[ApexResource((int)IfcStructuralAnalysisModelResource.OrientationOf2DPlane)]
		public IfcAxis2Placement3D OrientationOf2DPlane { get { return GetOptionalChild<IfcAxis2Placement3D>(this); } }
		[ApexResource((int)IfcStructuralAnalysisModelResource.LoadedBy)]
		public IfcStructuralLoadGroup[] LoadedBy { get { return GetChilds<IfcStructuralLoadGroup>(this); } }
		[ApexResource((int)IfcStructuralAnalysisModelResource.HasResults)]
		public IfcStructuralResultGroup[] HasResults { get { return GetChilds<IfcStructuralResultGroup>(this); } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// Read from position 5 of this entity's attribute list.
			predefinedType = GetEnum<IfcAnalysisModelTypeEnum>(this, 5);
			if (compress) CompressSubNodes(this);
		}
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref predefinedType);
		}
	}
	#endregion

	#region IfcStructuralResultGroup
	[ApexResource(ClassID.IfcStructuralResultGroup)]
	public class IfcStructuralResultGroup : IfcGroup, IStructuralAnalysisDomain
	{
		public const string TypeName = "IFCSTRUCTURALRESULTGROUP";

		private sbyte theoryType;
		[ApexResource((int)IfcStructuralResultGroupResource.TheoryType)]
		public IfcAnalysisTheoryTypeEnum TheoryType { get { return (IfcAnalysisTheoryTypeEnum)theoryType; } }
		[ApexResource((int)IfcStructuralResultGroupResource.ResultForLoadGroup)]
		public IfcStructuralLoadGroup ResultForLoadGroup { get { return GetOptionalChild<IfcStructuralLoadGroup>(this); } }
		private bool isLinear;
		[ApexResource((int)IfcStructuralResultGroupResource.IsLinear)]
		public bool IsLinear { get { return isLinear; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)	// v6.3
		{
			base.AssignAttributes(parent, context, false);
			// Theory type is read from position 5 and the linear flag from position 7. The load
			// group is not read here; its getter looks it up as a child node.
			theoryType = GetEnum<IfcAnalysisTheoryTypeEnum>(this, 5);
			isLinear = GetValue(this, 7, false);
			if (compress) CompressSubNodes(this);
		}
		public override void Serialize(Archive ar)	// v6.3
		{
			base.Serialize(ar);
			// Byte then bool, the same order in which AssignAttributes fills them; changing it
			// changes the archive layout.
			ar.Serialize(ref theoryType);
			ar.Serialize(ref isLinear);
		}
	}
	#endregion

	#region IfcStructuralCurveMemberVarying
	[ApexResource(ClassID.IfcStructuralCurveMemberVarying)]
	public class IfcStructuralCurveMemberVarying : IfcStructuralCurveMember, IStructuralAnalysisDomain
	{
		public const string TypeName = "IFCSTRUCTURALCURVEMEMBERVARYING";

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			if (compress) CompressSubNodes(this);
		}
	}
	#endregion
}
