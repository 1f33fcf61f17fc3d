/*
 * Interference between two items, each of which may be wrapped in an IfcInterferenceSelect under
 * IFC4 and later schemas or be a plain element. It also stores an interference type string and an
 * implied order flag, both read in AssignAttributes and archived after the base fields.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcRelInterferesElements4)]
	public class IfcRelInterferesElements : IfcRelConnects
	{
		public const string TypeName = "IFCRELINTERFERESELEMENTS";

		#region Attributes
		[ApexResource(320)]
		public object RelatingElement
		{
			get {
				var interferenceSelect = GetChild<IfcInterferenceSelect>(this, 0);
				// Prefers the value inside the select at position 0 and falls back to the
				// IfcElement child at that position when no select exists.
				return interferenceSelect != null ? interferenceSelect.Value : GetChild<IfcElement>(this, 0);
			}
		}
		[ApexResource(321)]
		public object RelatedElement
		{
			get {
				var interferenceSelect = GetChild<IfcInterferenceSelect>(this, 1);
				return interferenceSelect != null ? interferenceSelect.Value : GetChild<IfcElement>(this, 1);
			}
		}
		[ApexResource(322)]
		public IfcConnectionGeometry InterferenceGeometry => GetOptionalChild<IfcConnectionGeometry>(this);
		[ApexResource(323)]
		public string InterferenceType => interferenceType;
		[ApexResource(324)]
		public bool ImpliedOrder => impliedOrder;
		#endregion 

		#region Methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			// Only IFC4 and later schemas wrap attribute indices 4 and 5 in select nodes; under
			// older schemas they stay plain children, which the getters fall back to.
			if(context.Schema >= IfcFileSchema.gs.IFC4) {
				IfcSelect.AssignAttributes<IfcInterferenceSelect>(this, 4, context, compress);
				IfcSelect.AssignAttributes<IfcInterferenceSelect>(this, 5, context, compress);
			}
			// Attribute index 7 is optional and defaults to an empty string. Attribute index 8
			// defaults to false.
			interferenceType = GetOptionalValue(this, 7, "");
			impliedOrder = GetValue(this, 8, defaultValue: false);
			if(compress) {
				CompressSubNodes(this);
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref interferenceType);
			ar.Serialize(ref impliedOrder);
		}
		#endregion 

		#region Private

		string interferenceType;
		bool impliedOrder;
		#endregion
	}
}
