using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// The IfcRelAssociatesApproval allows for the attachment of external approval information. 
	/// An approval could be applied to IfcObject (that means all its occurrences) but could as well be applied to IfcObjectType, such as IfcWallType.
	/// </summary>
	/// HISTORY: New Entity in IFC Release 2.0
	/// <remarks>
	/// Definition from IAI:
	/// Usage of IfcRelAssociatesApproval:
	///	The attribute RelatedObjects can point a to objects from definitions schemas.
	///	This is the definition for the base class of these relationship classes in the IFC object kernel:
	///	- IfcProfileDef
	///	- IfcMaterial
	///	- IfcProperty (and its subtypes)
	///	- IfcPropertyDefinition (and its subtypes)
	///	- IfcPhysicalSimpleQuantity (and its subtypes)
	///	- IfcClassificationItem (and its subtypes)
	///	- IfcObject (and its subtypes)
	///	- IfclabelValue
	///	- IfcTextValue
	///	- IfcTimeValue
	///	- IfcMeasureValue
	/// </remarks>
	[ApexResource(ClassID.IfcRelAssociatesApproval)]
	public class IfcRelAssociatesApproval : IfcRelAssociates
	{
		/// <summary>
		/// Name of this class (or its subclass) if not further specified.
		/// </summary>
		public new const string TypeName = "IFCRELASSOCIATESAPPROVAL";

		/// <summary>
		/// RelatingApproval, the specification of the normative entity to the IfcRelAssociatesApproval relationship. It can be a specified by a [IfcLibraryReference] as well as an inline entity of type [IfcApproval].
		/// NOTE: this was originally an inverse relationship which has been made a local relationship to CPIC as defined by IAI
		/// </summary>
		[ApexResource(320)]
		public IfcApproval RelatingApproval
		{
			// GetChild is used, since the approval attribute is required.
			get { return GetChild<IfcApproval>(); }
		}

		/// <summary>
		/// Nothing beyond the base attributes is read; the approval is reached as a child node.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// Must only call up to base, not parent class, as attributes transcendence
			base.AssignAttributes(parent, context, false);

			// Non attribute children
			if (compress)
				CompressSubNodes();
		}

		#region Serialization

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
		}
		#endregion
	}
}
