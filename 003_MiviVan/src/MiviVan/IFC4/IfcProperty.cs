/*
 * Abstract base of the properties here. It reads the name from attribute 0 with GetValue and an
 * optional description from attribute 1, stores the description, and files every property in the
 * Properties sub-bucket.
 */
using Apex;

namespace MiviVan.IFC4
{
	public abstract class IfcProperty : IfcPropertyAbstraction
	{
		private string description;

		[ApexResource(300)]
		public override string Name
		{
			get { return base.Name; }
			set { base.Name = value;}
		}

		[ApexResource(310)]
		public string Description { get { return description; }}

		#region IfcNode Interface

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			Name = IfcNode.GetValue(this, 0, "");
			description = IfcNode.GetOptionalValue(this, 1, "");
		}
		#endregion
		
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref description);
		}
		internal override SubBucket SubBucket { get { return SubBucket.Properties; } }
	}
}
