/*
 * Adds the optional SkillSet string to IfcConstructionResource. The value is read once at parse
 * time and appended to the archive after the base fields.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC2x3
{
	// INSTANCE IFCLABORRESOURCE
	[ApexResource(ClassID.IfcLaborResource)]
	public class IfcLaborResource : IfcConstructionResource, IConstructionManagementDomain
	{
		// CONSTANTS
		public new const string TypeName = @"IFCLABORRESOURCE";

		// ATTRIBUTES
		private string skillSet;

		#region Properties
		/// <summary>ATTRIBUTE 10: SkillSet: string*</summary>
		[ApexResource(330)]
		public string SkillSet { get => skillSet; }
		#endregion

		#region Overrides
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// Zero-based index 9 is ATTRIBUTE 10. The value is optional and read with an
			// empty-string fallback argument.
			skillSet = GetOptionalValue(9, "");
			if (compress) CompressSubNodes();
		}
		public override void Serialize(Archive ar) { base.Serialize(ar); ar.Serialize(ref skillSet); }
		#endregion
	}
}
