
/*
 * Tendon conduit element and type, each storing a required predefined-type enumeration read from
 * attribute slot 9 as a signed byte and appended after the base class data when serialized.
 */
using Apex;

namespace MiviVan.IFC4 {
	using DN = IfcNode;


	
	/// <summary>IFCTENDONCONDUIT</summary>
	[ApexResource(ClassID.IfcTendonConduit)]
	public class IfcTendonConduit : IfcReinforcingElement {
		
		/// <summary>IFC3x3 TypeName</summary>
		public new const string TypeName = "IFCTENDONCONDUIT";
	
		/// <summary>IFCTENDONCONDUIT.PredefinedType : IfcTendonConduitTypeEnum</summary>
		[ApexResource(360)]
		public IfcTendonConduitTypeEnum PredefinedType { get { return (IfcTendonConduitTypeEnum)predefinedType; } }
		sbyte predefinedType;

		public override void AssignAttributes(DN parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			// GetEnum is used rather than GetOptionalEnum, so the field is a plain byte with no
			// null state.
			predefinedType = DN.GetEnum<IfcTendonConduitTypeEnum>(this, 9);
			if (compress)
				DN.CompressSubNodes(this);
		}
		public override void Serialize(Archive ar) {
			base.Serialize(ar);
			// The byte follows the base data directly, so reading and writing must keep this
			// order.
			ar.Serialize(ref predefinedType);
		}
	}
	/// <summary>IFCTENDONCONDUITTYPE</summary>
	[ApexResource(ClassID.IfcTendonConduitType)]
	public class IfcTendonConduitType : IfcReinforcingElementType {
		
		/// <summary>IFC3x3 TypeName</summary>
		public new const string TypeName = "IFCTENDONCONDUITTYPE";
	
		/// <summary>IFCTENDONCONDUITTYPE.PredefinedType : IfcTendonConduitTypeEnum</summary>
		[ApexResource(360)]
		public IfcTendonConduitTypeEnum PredefinedType { get { return (IfcTendonConduitTypeEnum)predefinedType; } }
		sbyte predefinedType;

		public override void AssignAttributes(DN parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			// Sub-node compression waits until this slot has been read; the base is always called
			// with compress false.
			predefinedType = DN.GetEnum<IfcTendonConduitTypeEnum>(this, 9);
			if (compress)
				DN.CompressSubNodes(this);
		}
		public override void Serialize(Archive ar) {
			base.Serialize(ar);
			ar.Serialize(ref predefinedType);
		}
	}
}
