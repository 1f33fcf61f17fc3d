using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// The IfcPropertyEnumeratedValue allows to define a property in which the [IfcValue]s are defined by an textual enumeraton outside of IFC. The IfcPropertyEnumeratedValue can either be defined generically inline, or by referencing the IfcPropertyEnumeration entity (which has been introduced in IFC Release 2.0).
	///
	/// Usage can be seen at:
	/// An [IfcExternalReferenceRelationship] <orange>defines</orange> how an external text or numerical reference is realized in IFC. An external reference can be assigned to types or occurrences of:
	///
	///   - [IfcObject]
	///   - [IfcMaterial] and [IfcMaterialLayer]
	///   - [IfcProperty]
	///   - [IfcProfileDef]
	///
	/// Where does it occur in other resource schemas
	/// <para>HISTORY: New Entity in IFC Release 2.0</para>
	/// </summary>
	[ApexResource(ClassID.IfcPropertyEnumeratedValue)]
	public class IfcPropertyEnumeratedValue : IfcSimpleProperty
	{
		/// <summary>
		/// Name of this class (or its subclass) if not further specified.
		/// </summary>
		public new const string TypeName = "IFCPROPERTYENUMERATEDVALUE";

		/// <summary>
		/// [SELECT IfcValue] Contains the values. The number of values <red>depends</red> on the number of enumeration values declared for this property. The number of values shall match the number of enumeration values exactly.
		/// <para>Cardinality: [0:*]</para>
		/// </summary>
		[ApexResource(310)]
		public IfcValue[] EnumerationValues
		{
			get { return GetChilds<IfcValue>(); }
		}

		/// <summary>
		/// If the values are taken from an externally defined textual enumeration, then EnumerationReference points to that enumeration.
		/// </summary>
		[ApexResource(311)]
		public IfcPropertyEnumeration EnumerationReference
		{
			// Null when no external enumeration is referenced.
			get { return GetOptionalChild<IfcPropertyEnumeration>(); }
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// Must only call up to base, not parent class, as attributes transcendence
			base.AssignAttributes(parent, context, false);
			// Attribute 2 is a SELECT list of IfcValue, so IfcSelect builds the value children
			// instead of reading a plain field.
			IfcSelect.AssignAttributes<IfcValue>(this, 2, context, compress); // enumerationValues

			// Non attribute children
			if (compress)
				CompressSubNodes();
		}

		#region Serialization

		/// <summary>
		/// The values exist only as child nodes, so nothing extra is written past the base.
		/// </summary>
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
		}
		#endregion
	}
}
