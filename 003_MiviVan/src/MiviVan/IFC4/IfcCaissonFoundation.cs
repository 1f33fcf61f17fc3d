
/*
 * Caisson foundation element and type, both deriving from the deep foundation classes. Each reads
 * its predefined-type enumeration from the parsed node in AssignAttributes, keeps it as a signed
 * byte, and writes it after the base data in Serialize; the element's value is optional (slot 8),
 * the type's required (slot 9).
 */
using Apex;

namespace MiviVan.IFC4 {
	using DN = IfcNode;

	/// <summary>IFCCAISSONFOUNDATION</summary>
	[ApexResource(ClassID.IfcCaissonFoundation)]
	public class IfcCaissonFoundation : IfcDeepFoundation {

		/// <summary>IFC3x3 TypeName</summary>
		public new const string TypeName = "IFCCAISSONFOUNDATION";

		/// <summary>IFCCAISSONFOUNDATION.PredefinedType : OPTIONAL IfcCaissonFoundationTypeEnum</summary>
		[ApexResource(360)]
		public IfcCaissonFoundationTypeEnum? PredefinedType {
			get {
				var r = predefinedType;
				// Null maps to null; otherwise the byte is cast back to the enumeration.
				return r == null ? default(IfcCaissonFoundationTypeEnum?) : (IfcCaissonFoundationTypeEnum)r.Value;
			}
		}
		sbyte? predefinedType;

		public override void AssignAttributes(DN parent, AssignContext context, bool compress) {
			// Base compression is suppressed so that compression runs once, after slot 8 has been
			// read.
			base.AssignAttributes(parent, context, false);
			predefinedType = DN.GetOptionalEnum<IfcCaissonFoundationTypeEnum>(this, 8);
			if (compress)
				DN.CompressSubNodes(this);
		}
		public override void Serialize(Archive ar) {
			base.Serialize(ar);
			ar.Serialize(ref predefinedType);
		}
	}

	
	/// <summary>IFCCAISSONFOUNDATIONTYPE</summary>
	[ApexResource(ClassID.IfcCaissonFoundationType)]
	public class IfcCaissonFoundationType : IfcDeepFoundationType {
		
		/// <summary>IFC3x3 TypeName</summary>
		public new const string TypeName = "IFCCAISSONFOUNDATIONTYPE";
	
		/// <summary>IFCCAISSONFOUNDATIONTYPE.PredefinedType : IfcCaissonFoundationTypeEnum</summary>
		[ApexResource(360)]
		public IfcCaissonFoundationTypeEnum PredefinedType { get { return (IfcCaissonFoundationTypeEnum)predefinedType; } }
		sbyte predefinedType;

		public override void AssignAttributes(DN parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			predefinedType = DN.GetEnum<IfcCaissonFoundationTypeEnum>(this, 9);
			if (compress)
				DN.CompressSubNodes(this);
		}
		public override void Serialize(Archive ar) {
			base.Serialize(ar);
			// The byte follows the base data directly, so writing and reading must keep this
			// order.
			ar.Serialize(ref predefinedType);
		}
	}
}
