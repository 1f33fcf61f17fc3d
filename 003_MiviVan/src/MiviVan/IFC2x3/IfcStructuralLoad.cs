/*
 * Abstract load base whose only behaviour of its own is reading an optional Name from slot 0,
 * defaulting to an empty string.
 */
namespace MiviVan.IFC2x3
{
	public abstract class IfcStructuralLoad : IfcEntity
	{
		[Apex.ApexResource(300)] public override string Name { get => base.Name; set => base.Name = value; }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			this.Name = IfcNode.GetOptionalValue(this, 0, "");
		}

		public override void Serialize(Apex.Archive ar)
		{
			base.Serialize(ar);
		}
	}
}
