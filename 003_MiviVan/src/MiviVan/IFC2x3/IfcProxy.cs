/*
 * Adds ProxyType and Tag to IfcProduct. They are read from zero-based indices 7 and 8 and archived
 * in that order after the base data.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC2x3
{
	// INSTANCE IFCPROXY
	[ApexResource(ClassID.IfcProxy)]
	public class IfcProxy : IfcProduct
	{
		// CONSTANTS
		public new const string TypeName = @"IFCPROXY";

		// ATTRIBUTES
		private string tag;
		private sbyte proxyType;

		#region Properties
		/// <summary>ATTRIBUTE 8: ProxyType: IfcObjectTypeEnum</summary>
		[ApexResource(330)]
		public IfcObjectTypeEnum ProxyType { get { return (IfcObjectTypeEnum)proxyType; } }

		/// <summary>ATTRIBUTE 9: Tag: string*</summary>
		[ApexResource(331)]
		public string Tag { get => tag; }
		#endregion

		#region Overrides
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// Index 7 (ATTRIBUTE 8) is a required enum stored as sbyte. Index 8 (ATTRIBUTE 9) is
			// an optional string read with an empty-string fallback argument.
			proxyType = GetEnum<IfcObjectTypeEnum>(7);
			tag = GetOptionalValue(8, "");
			if (compress) CompressSubNodes();
		}
		/// <summary>
		/// Archive order is proxyType then tag, which matches the read order, not the field
		/// declarations.
		/// </summary>
		public override void Serialize(Archive ar) { base.Serialize(ar); ar.Serialize(ref proxyType); ar.Serialize(ref tag); }
		#endregion
	}
}
