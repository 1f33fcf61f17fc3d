/*
 * Structural result group holding a required theory type from attribute index 5, an optional load
 * group child and a linearity flag from index 7 that defaults to false.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcStructuralResultGroup4)]
	public class IfcStructuralResultGroup : IfcGroup, IStructuralAnalysisDomain
	{
		public const string TypeName = "IFCSTRUCTURALRESULTGROUP";

		#region Attributes
		[ApexResource(330)]
		public IfcAnalysisTheoryTypeEnum TheoryType => (IfcAnalysisTheoryTypeEnum)theoryType;
		[ApexResource(331)]
		public IfcStructuralLoadGroup ResultForLoadGroup => GetOptionalChild<IfcStructuralLoadGroup>(this);
		[ApexResource(332)]
		public bool IsLinear => isLinear;
		#endregion

		#region Methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			theoryType = GetEnum<IfcAnalysisTheoryTypeEnum>(this, 5);
			isLinear = GetValue(this, 7, defaultValue: false);
			if (compress)
			{
				CompressSubNodes(this);
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// The theory type is written before the linearity flag even though the fields are
			// declared the other way round; the order of these calls is what sets the layout.
			ar.Serialize(ref theoryType);
			ar.Serialize(ref isLinear);
		}
		#endregion

		#region Private
		bool isLinear;
		sbyte theoryType;
		#endregion 
	}

}
