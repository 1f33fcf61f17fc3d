
/*
 * Vibration damper element and type, both holding an optional predefined-type enumeration as a
 * nullable signed byte: the element reads attribute slot 8 and the type slot 9. Each
 * AssignAttributes lets its base skip compression, reads its own slot, then compresses the
 * sub-nodes when asked; Serialize appends the byte after the base class data.
 */
using Apex;

namespace MiviVan.IFC4 {
	using DN = IfcNode;



	/// <summary>IFCVIBRATIONDAMPER</summary>
	[ApexResource(ClassID.IfcVibrationDamper)]
	public class IfcVibrationDamper : IfcElementComponent {
		
		/// <summary>IFC3x3 TypeName</summary>
		public new const string TypeName = "IFCVIBRATIONDAMPER";
	
		/// <summary>IFCVIBRATIONDAMPER.PredefinedType : OPTIONAL IfcVibrationDamperTypeEnum</summary>
		[ApexResource(360)]
		public IfcVibrationDamperTypeEnum? PredefinedType {
			get {
				// A missing attribute stays null; any stored byte is cast straight to the
				// enumeration.
				var r = predefinedType;
				return r == null ? default(IfcVibrationDamperTypeEnum?) : (IfcVibrationDamperTypeEnum)r.Value;
			}
		}
		sbyte? predefinedType;

		public override void AssignAttributes(DN parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			predefinedType = DN.GetOptionalEnum<IfcVibrationDamperTypeEnum>(this, 8);
			if (compress)
				DN.CompressSubNodes(this);
		}
		public override void Serialize(Archive ar) {
			base.Serialize(ar);
			ar.Serialize(ref predefinedType);
		}
	}

	
	/// <summary>IFCVIBRATIONDAMPERTYPE</summary>
	[ApexResource(ClassID.IfcVibrationDamperType)]
	public class IfcVibrationDamperType : IfcElementComponentType {
		
		/// <summary>IFC3x3 TypeName</summary>
		public new const string TypeName = "IFCVIBRATIONDAMPERTYPE";
	
		/// <summary>IFCVIBRATIONDAMPERTYPE.PredefinedType : OPTIONAL IfcVibrationDamperTypeEnum</summary>
		[ApexResource(360)]
		public IfcVibrationDamperTypeEnum? PredefinedType {
			get {
				var r = predefinedType;
				return r == null ? default(IfcVibrationDamperTypeEnum?) : (IfcVibrationDamperTypeEnum)r.Value;
			}
		}
		sbyte? predefinedType;

		public override void AssignAttributes(DN parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			// Unlike the bearing, caisson foundation and tendon conduit types, this value is
			// optional, so null is stored when it is absent.
			predefinedType = DN.GetOptionalEnum<IfcVibrationDamperTypeEnum>(this, 9);
			if (compress)
				DN.CompressSubNodes(this);
		}
		public override void Serialize(Archive ar) {
			base.Serialize(ar);
			ar.Serialize(ref predefinedType);
		}
	}

	
}
