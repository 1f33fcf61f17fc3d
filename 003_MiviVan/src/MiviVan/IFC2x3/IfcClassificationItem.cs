using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// One item of a classification (IFC2x3): its notation, the classification it belongs to and
	/// its title.
	/// </summary>
	[ApexResource(ClassID.IfcClassificationItem)]
	public class IfcClassificationItem : IfcEntity
	{
		public new const string TypeName = "IFCCLASSIFICATIONITEM";

		private string title;

		[ApexResource(301)]
		public IfcClassificationNotationFacet Notation { get { return GetChild<IfcClassificationNotationFacet>(); } }

		[ApexResource(302)]
		public IfcClassification ItemOf { get { return GetOptionalChild<IfcClassification>(); } }

		[ApexResource(303)]
		public string Title { get { return title; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			title = GetValue(2);
			if (compress)
				CompressSubNodes();
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref title);
		}
	}
}
