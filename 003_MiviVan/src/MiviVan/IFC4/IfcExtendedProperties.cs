/*
 * Abstract base that reads an optional name and description from attributes 0 and 1 and exposes
 * its properties as child nodes looked up on demand.
 */
using Apex;

namespace MiviVan.IFC4
{
	public abstract class IfcExtendedProperties : IfcPropertyAbstraction
	{
		private string description;

		/// <summary>
		/// The getter and setter only delegate to the base Name; what differs is the resource
		/// attribute attached here.
		/// </summary>
		[ApexResource(309)]
		public override string Name
		{
			get { return base.Name; }
			set { base.Name = value;}
		}

		[ApexResource(310)]
		public string Description { get { return description; }}

		[ApexResource(311)]
		public IfcProperty[] Properties { get { return IfcNode.GetChilds<IfcProperty>(this); } }

		#region IfcNode Interface

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			Name = IfcNode.GetOptionalValue(this, 0, "");
			description = IfcNode.GetOptionalValue(this, 1, "");
		}
		#endregion
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref description);
		}
	}
}
