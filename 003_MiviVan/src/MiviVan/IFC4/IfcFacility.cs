
/*
 * Facility and facility-part spatial elements; the part adds a schema-dependent predefined type
 * and a usage type.
 */
using Apex;

namespace MiviVan.IFC4 {
	using DN = IfcNode;

	/// <summary>IFCFACILITY</summary>
	[ApexResource(ClassID.IfcFacility)]
	public class IfcFacility : IfcSpatialStructureElement {
		/// <summary>IFC3x3 TypeName</summary>
		public new const string TypeName = "IFCFACILITY";
	}

	
	/// <summary>IFCFACILITYPART</summary>
	[ApexResource(ClassID.IfcFacilityPart)]
	public class IfcFacilityPart : IfcSpatialStructureElement {
		/// <summary>IFC3x3 TypeName</summary>
		public new const string TypeName = "IFCFACILITYPART";

		/// <summary>
		/// Meaningful only from IFC4x3_RC1 on, when AssignAttributes has attached the select child;
		/// the getter throws when that child is absent.
		/// </summary>
		[ApexResource(360, MinSchema = IfcFileSchema.gs.IFC4x3_RC1)]
		public virtual object PredefinedType { get { return this.GetChild<IfcFacilityPartTypeSelect>().Value; } }

		/// <summary>
		/// Read from slot 10 on every access rather than kept in a field.
		/// </summary>
		[ApexResource(362, MinSchema = IfcFileSchema.gs.IFC4x3_RC1)]
		public IfcFacilityUsageEnum UsageType { get { return (IfcFacilityUsageEnum)DN.GetEnum<IfcFacilityUsageEnum>(this, 10); } }

		public override void AssignAttributes(DN parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			// Older schemas leave slot 9 unassigned here; IfcBridgePart reads them as its own
			// enumeration.
			if (context.Schema >= IfcFileSchema.gs.IFC4x3_RC1)
				IfcSelect.AssignAttributes<IfcFacilityPartTypeSelect>(this, 9, context, compress);
			if (compress)
				DN.CompressSubNodes(this);
		}
	}
}
