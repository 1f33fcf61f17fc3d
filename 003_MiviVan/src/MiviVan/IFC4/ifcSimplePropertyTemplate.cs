/*
 * Holds an IFC4 simple property template. AssignAttributes stores the optional template type, the
 * measure type names, the expression and the access state from slots 4 to 6, 10 and 11, and turns
 * unit slots 8 and 9 into child selects. Enumerators and units are reached as child nodes, so
 * Serialize writes only the five stored fields after the base data, in declaration order.
 */
using System.Xml.Serialization;
using System.ServiceModel;
using System.Windows;
using Apex;
namespace MiviVan.IFC4 {
	[Apex.ApexResource(Apex.ClassID.IfcSimplePropertyTemplate4)]
	public class IfcSimplePropertyTemplate : IfcPropertyTemplate {
		public new const string	TypeName = "IFCSIMPLEPROPERTYTEMPLATE";
		/// <summary>
		/// Nullable so an absent enum stays distinct from the member whose value is zero.
		/// TemplateType and AccessState map null to null and cast any other byte.
		/// </summary>
		private sbyte? templateType;
		private string primaryMeasureType;
		private string secondaryMeasureType;
		private string expression;
		private sbyte? accessState;
		[Apex.ApexResource(320)]
		public System.Nullable<IfcSimplePropertyTemplateTypeEnum> TemplateType	{	get { return templateType == null ? (IfcSimplePropertyTemplateTypeEnum?)null : (IfcSimplePropertyTemplateTypeEnum)templateType; }		}
		[Apex.ApexResource(321)]
		public string PrimaryMeasureType	{	get { return primaryMeasureType; }		}
		[Apex.ApexResource(322)]
		public string SecondaryMeasureType	{	get { return secondaryMeasureType; }		}
		[Apex.ApexResource(323)]
		public IfcPropertyEnumeration Enumerators	{	get { return IfcNode.GetOptionalChild<IfcPropertyEnumeration>(this); }		}
		/// <summary>
		/// Primary and secondary unit are the IfcUnit children 0 and 1; each slot keeps a select,
		/// empty when the unit is unset.
		/// </summary>
		[Apex.ApexResource(324)]
		public IfcUnit PrimaryUnit	{	get { return IfcNode.GetChild<IfcUnit>(this, 0); }		}
		[Apex.ApexResource(325)]
		public IfcUnit SecondaryUnit	{	get { return IfcNode.GetChild<IfcUnit>(this, 1); }		}
		[Apex.ApexResource(326)]
		public string Expression	{	get { return expression; }		}
		[Apex.ApexResource(327)]
		public IfcStateEnum? AccessState	{	get { return accessState == null ? (IfcStateEnum?)null : (IfcStateEnum)accessState; }		}
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			templateType	= IfcNode.GetOptionalEnum<IfcSimplePropertyTemplateTypeEnum>(this, 4);
			primaryMeasureType	= IfcNode.GetOptionalValue((IfcNode)this, 5, "");
			secondaryMeasureType	= IfcNode.GetOptionalValue((IfcNode)this, 6, "");
			// Slot 8 is the primary unit and slot 9 the secondary one, matching children 0 and 1
			// read by the unit properties. Slot 7 is not read here; Enumerators is found among the
			// children instead.
			IfcSelect.AssignAttributes<IfcUnit>(this, 8, context, compress);
			IfcSelect.AssignAttributes<IfcUnit>(this, 9, context, compress);
			expression	= IfcNode.GetOptionalValue((IfcNode)this, 10, "");
			accessState	= IfcNode.GetOptionalEnum<IfcStateEnum>(this, 11);
			if(compress) {
				IfcNode.CompressSubNodes((IfcNode)this);
			}
		}
		public override void Serialize(Archive ar) {
			base.Serialize(ar);
			ar.Serialize(ref templateType);
			ar.Serialize(ref primaryMeasureType);
			ar.Serialize(ref secondaryMeasureType);
			ar.Serialize(ref expression);
			ar.Serialize(ref accessState);
		}
	}
}
