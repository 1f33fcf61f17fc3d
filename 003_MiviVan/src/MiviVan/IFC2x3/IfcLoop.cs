namespace MiviVan.IFC2x3
{
	using static Apex.DirectX;
	using static Apex.DirectX;
	using Apex;

	[ApexResource(ClassID.IfcLoop)]
	public partial class IfcLoop : IfcTopologicalRepresentationItem
	{
		public new const string TypeName = "IFCLOOP";

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// Compressing happens only when the caller asks for it, unlike the unconditional
			// compression in sibling types.
			base.AssignAttributes(parent, context, false);
			// Every IfcLoop is involved in exactly one nodes inheritance chain, and so can be compressed.
			if (compress)
				IfcNode.CompressSubNodes(this);
		}



		/// <summary>
		/// The base returns null, and GetLoopPoints on a plain IfcLoop leads to a
		/// NullReferenceException in IfcFaceBound.
		/// </summary>
		public virtual WideVector3[] GetLoopPoints(RenderContext context)
		{
			return null;
		}
	}
}
