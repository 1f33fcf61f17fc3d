
/*
 * Bridge entities built on the facility classes. IfcBridge stores an optional enumeration from
 * slot 9 as a byte. IfcBridgePart chooses its source by schema: files older than IFC4x3_RC1 give a
 * bridge-specific enumeration, newer ones give a select node attached as a child, and the
 * PredefinedType getter reads whichever is present.
 */
using Apex;

namespace MiviVan.IFC4 {
	using DN = IfcNode;



	// Product Extension


	
	/// <summary>IFCBRIDGE</summary>
	[ApexResource(ClassID.IfcBridge)]
	public class IfcBridge : IfcFacility {
		/// <summary>IFC3x3 TypeName</summary>
		public new const string TypeName = "IFCBRIDGE";

		/// <summary>IFCBRIDGE.PredefinedType : OPTIONAL IfcBridgeTypeEnum</summary>
		[ApexResource(360)]
		public IfcBridgeTypeEnum? PredefinedType {
			get {
				var r = predefinedType;
				return r == null ? default(IfcBridgeTypeEnum?) : (IfcBridgeTypeEnum)r.Value;
			}
		}
		sbyte? predefinedType;

		public override void AssignAttributes(DN parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			predefinedType = DN.GetOptionalEnum<IfcBridgeTypeEnum>(this, 9);
			if (compress)
				DN.CompressSubNodes(this);
		}
		public override void Serialize(Archive ar) {
			base.Serialize(ar);
			ar.Serialize(ref predefinedType);
		}
	}

	
	/// <summary>IFCBRIDGEPART</summary>
	[ApexResource(ClassID.IfcBridgePart)]
	public class IfcBridgePart : IfcFacilityPart {
		
		/// <summary>IFC3x3 TypeName</summary>
		public new const string TypeName = "IFCBRIDGEPART";

		/// <summary>IFCBRIDGEPART.PredefinedType : OPTIONAL IfcBridgePartTypeEnum</summary>
		public override object PredefinedType {
			get {
				// A select child takes precedence; only without one does the getter fall back to
				// the stored byte, returning null when that is also missing.
				var select = this.GetChild<IfcFacilityPartTypeSelect>();
				if (select == null) {
					var r = predefinedType;
					return r == null ? default(IfcBridgePartTypeEnum?) : (IfcBridgePartTypeEnum)r.Value;
				}
				return select.Value;
			}
		}
		sbyte? predefinedType;

		public override void AssignAttributes(DN parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			if (context.Schema < IfcFileSchema.gs.IFC4x3_RC1)
				predefinedType = DN.GetOptionalEnum<IfcBridgePartTypeEnum>(this, 9);
			else
				IfcSelect.AssignAttributes<IfcFacilityPartTypeSelect>(this, 9, context, compress);
			if (compress)
				DN.CompressSubNodes(this);
		}
		public override void Serialize(Archive ar) {
			base.Serialize(ar);
			// In newer schemas the byte is never assigned, so a null value is written here.
			ar.Serialize(ref predefinedType);
		}
	}
}
