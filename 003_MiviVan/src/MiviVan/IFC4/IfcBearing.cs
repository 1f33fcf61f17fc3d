
/*
 * Two entity classes each read one predefined-type enumeration from the parsed node, keep it as a
 * signed byte, and append it to the archive after the base class data. The element's value is
 * optional and comes from attribute slot 8; the type's is required and comes from slot 9. Each
 * AssignAttributes tells its base not to compress, reads its own slot, and only then compresses
 * the sub-nodes when asked.
 */
using Apex;

namespace MiviVan.IFC4 {
	using DN = IfcNode;



	
	/// <summary>IFCBEARING</summary>
	[ApexResource(ClassID.IfcBearing)]
	public class IfcBearing : IfcBuildingElement {
		
		/// <summary>IFC3x3 TypeName</summary>
		public new const string TypeName = "IFCBEARING";
	
		/// <summary>IFCBEARING.PredefinedType : OPTIONAL IfcBearingTypeEnum</summary>
		[ApexResource(360)]
		public IfcBearingTypeEnum? PredefinedType {
			get {
				// A missing value stays null; any stored byte is cast straight to the enumeration
				// without a range check.
				var r = predefinedType;
				return r == null ? default(IfcBearingTypeEnum?) : (IfcBearingTypeEnum)r.Value;
			}
		}
		sbyte? predefinedType;

		public override void AssignAttributes(DN parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			predefinedType = DN.GetOptionalEnum<IfcBearingTypeEnum>(this, 8);
			if (compress)
				DN.CompressSubNodes(this);
		}
		public override void Serialize(Archive ar) {
			base.Serialize(ar);
			ar.Serialize(ref predefinedType);
		}
	}

	
	/// <summary>IFCBEARINGTYPE</summary>
	[ApexResource(ClassID.IfcBearingType)]
	public class IfcBearingType : IfcBuildingElementType {
		
		/// <summary>IFC3x3 TypeName</summary>
		public new const string TypeName = "IFCBEARINGTYPE";
	
		/// <summary>IFCBEARINGTYPE.PredefinedType : IfcBearingTypeEnum</summary>
		[ApexResource(360)]
		public IfcBearingTypeEnum PredefinedType { get { return (IfcBearingTypeEnum)predefinedType; } }
		sbyte predefinedType;

		public override void AssignAttributes(DN parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			predefinedType = DN.GetEnum<IfcBearingTypeEnum>(this, 9);
			if (compress)
				DN.CompressSubNodes(this);
		}
		public override void Serialize(Archive ar) {
			base.Serialize(ar);
			ar.Serialize(ref predefinedType);
		}
	}
}
