/*
 * Links a constraint to a set of properties. Both are read back from the child nodes on each
 * access, while the name and description come from attribute positions 2 and 3.
 */
namespace MiviVan.IFC2x3
{
	using Apex;

	[ApexResource(ClassID.IfcPropertyConstraintRelationship)]
	public class IfcPropertyConstraintRelationship : IfcEntity
	{
		public const string TypeName = "IFCPROPERTYCONSTRAINTRELATIONSHIP";

		#region Attributes

		private string description;

		#endregion

		#region Properties

		[ApexResource((ushort)310)]
		public IfcConstraint RelatingConstraint
		{
			get
			{
				return IfcNode.GetChild<IfcConstraint>(this);
			}
		}

		[ApexResource((ushort)311)]
		public IfcProperty[] RelatedProperties
		{
			get
			{
				return IfcNode.GetChilds<IfcProperty>(this);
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
			// Name is set through the overridden property, which forwards to the base class, so
			// this class archives only the description.
			this.Name = IfcNode.GetOptionalValue(this, 2, "");
			this.description = IfcNode.GetOptionalValue(this, 3, "");
			if (compress)
				IfcNode.CompressSubNodes(this);
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// The description is the only field written, and it follows the base class's data.
			ar.Serialize(ref this.description);
		}
	}
}
