/*
 * Relates a depending property to a dependant one, picking them by child index. It reads optional
 * name, description and expression strings from attribute positions 2 to 4.
 */
namespace MiviVan.IFC2x3
{
	using Apex;

	[ApexResource(ClassID.IfcPropertyDependencyRelationship)]
	public class IfcPropertyDependencyRelationship : IfcEntity
	{
		public const string TypeName = "IFCPROPERTYDEPENDENCYRELATIONSHIP";

		#region Attributes

		private string description;
		private string expression;

		#endregion

		#region Properties

		[ApexResource((ushort)310)]
		public IfcProperty DependingProperty
		{
			get
			{
				// Index 0 gives the depending property and index 1 the dependant one, so the order
				// of the child nodes decides which is which.
				return IfcNode.GetChild<IfcProperty>(this, 0);
			}
		}

		[ApexResource((ushort)311)]
		public IfcProperty DependantProperty
		{
			get
			{
				return IfcNode.GetChild<IfcProperty>(this, 1);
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

		[ApexResource((ushort)314)]
		public string Expression
		{
			get
			{
				return this.expression;
			}
		}

		#endregion

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			this.Name = IfcNode.GetOptionalValue(this, 2, "");
			this.description = IfcNode.GetOptionalValue(this, 3, "");
			this.expression = IfcNode.GetOptionalValue(this, 4, "");
			if (compress)
				IfcNode.CompressSubNodes(this);
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref this.description);
			// Description and expression are archived in this order after the base data; the name
			// goes through the base Name property instead.
			ar.Serialize(ref this.expression);
		}
	}
}
