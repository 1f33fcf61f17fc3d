/*
 * Models a relationship between organizations. The name and optional description come from
 * attribute positions 0 and 1. The organizations come from the child node list: the first is the
 * relating one and the rest are the related ones.
 */
namespace MiviVan.IFC2x3
{
	using Apex;
	using System.Linq;

	[ApexResource(ClassID.IfcOrganizationRelationship)]
	public class IfcOrganizationRelationship : IfcEntity
	{
		public const string TypeName = "IFCORGANIZATIONRELATIONSHIP";

		#region Attributes

		private string description;

		#endregion

		#region Properties

		[ApexResource((ushort)309)]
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

		[ApexResource((ushort)310)]
		public string Description
		{
			get
			{
				return this.description;
			}
		}

		[ApexResource((ushort)311)]
		public IfcOrganization RelatingOrganization
		{
			get
			{
				// First throws when there is no organization child, so this getter fails on a
				// relationship without organizations.
				return IfcNode.GetChilds<IfcOrganization>(this).First<IfcOrganization>();
			}
		}

		[ApexResource((ushort)312)]
		public IfcOrganization[] RelatedOrganizations
		{
			get
			{
				// Skipping one child leaves out the relating organization; with a single child the
				// result is an empty array.
				return IfcNode.GetChilds<IfcOrganization>(this).Skip<IfcOrganization>(1).ToArray<IfcOrganization>();
			}
		}

		#endregion

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			this.Name = IfcNode.GetValue(this, 0, "");
			this.description = IfcNode.GetOptionalValue(this, 1, "");
			if (compress)
				IfcNode.CompressSubNodes(this);
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref this.description);
		}
	}
}
