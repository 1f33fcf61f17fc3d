/*
 * Path connection between elements that adds two priority lists from attribute indices 7 and 8 and
 * two connection type enums from indices 9 and 10. Serialize switches on the archive version for
 * the priority lists but handles both enums afterwards in every case.
 */
using System;
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcRelConnectsPathElements4)]
	public class IfcRelConnectsPathElements : IfcRelConnectsElements
	{
		public const string TypeName = "IFCRELCONNECTSPATHELEMENTS";

		#region Attributes
		[ApexResource(330)]
		public double[] RelatingPriorities => relatingPriorities;
		[ApexResource(331)]
		public double[] RelatedPriorities => relatedPriorities;
		[ApexResource(332)]
		public IfcConnectionTypeEnum RelatedConnectionType => (IfcConnectionTypeEnum)relatedConnectionType;
		[ApexResource(333)]
		public IfcConnectionTypeEnum RelatingConnectionType => (IfcConnectionTypeEnum)relatingConnectionType;
		#endregion 

		#region Methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			relatingPriorities = GetDoubleList(this, 7);
			relatedPriorities = GetDoubleList(this, 8);
			relatedConnectionType = GetEnum<IfcConnectionTypeEnum>(this, 9);
			relatingConnectionType = GetEnum<IfcConnectionTypeEnum>(this, 10);
			if(compress) {
				CompressSubNodes(this);
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// From V11 on, the priorities are handled as upgraded float arrays.
			if(ar.Version >= ApexVersion.V11) {
				ar.SerializeUpgradedFloatArray(ref relatingPriorities);
				ar.SerializeUpgradedFloatArray(ref relatedPriorities);
			}
			else {
				// Older archives hold integer priorities; they pass through this scratch array and
				// are discarded, so both priority fields keep whatever value they already had.
				int[] priorities = null;
				ar.Serialize(ref priorities);
				ar.Serialize(ref priorities);
			}
			ar.Serialize(ref relatedConnectionType);
			ar.Serialize(ref relatingConnectionType);
		}
		#endregion 

		#region Private

		double[] relatingPriorities;
		double[] relatedPriorities;
		sbyte relatedConnectionType, relatingConnectionType;
		#endregion
	}
}
