/*
 * Connects a document to applied values. Position 0 goes to the document select handler, and the
 * applied values are read back from the child nodes. The optional name and description come from
 * positions 2 and 3.
 */
namespace MiviVan.IFC2x3
{
	using Apex;

	[ApexResource(ClassID.IfcReferencesValueDocument)]
	public class IfcReferencesValueDocument : IfcEntity
	{
		public const string TypeName = "IFCREFERENCESVALUEDOCUMENT";

		#region Attributes

		private string description;

		#endregion

		#region Properties

		[ApexResource((ushort)310)]
		public IfcDocumentSelect ReferencedDocument
		{
			get
			{
				return IfcNode.GetChild<IfcDocumentSelect>(this);
			}
		}

		[ApexResource((ushort)311)]
		public IfcAppliedValue[] ReferencingValues
		{
			get
			{
				return IfcNode.GetChilds<IfcAppliedValue>(this);
			}
		}

		[ApexResource((ushort)312)]
		public override string Name
		{
			get
			{
				return base.Name;
			}
			set
			{
				base.Name = value;
			}
		}

		[ApexResource((ushort)313)]
		public string Description
		{
			get
			{
				return this.description;
			}
		}

		#endregion

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			// No attribute at position 1 is read here; ReferencingValues instead collects the
			// IfcAppliedValue children.
			IfcSelect.AssignAttributes<IfcDocumentSelect>(this, 0, context, compress);
			this.Name = IfcNode.GetOptionalValue(this, 2, "");
			this.description = IfcNode.GetOptionalValue(this, 3, "");
			if (compress)
				IfcNode.CompressSubNodes(this);
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// Only the description is archived; the name goes through the base Name property.
			ar.Serialize(ref this.description);
		}
	}
}
