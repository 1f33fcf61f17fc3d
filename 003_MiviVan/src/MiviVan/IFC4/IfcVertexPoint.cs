/*
 * A vertex placed by a point geometry; its Position converts that point to a WideVector3.
 */
using Apex;



namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcVertexPoint4)]
	public class IfcVertexPoint : IfcVertex
	{
		public new const string TypeName = "IFCVERTEXPOINT";

		// associated instances
		[ApexResource(310)]
		public IfcPoint VertexGeometry { get { return GetChild<IfcPoint>(this); } }

		// methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			
			if (compress)
				CompressSubNodes(this);
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
		}

		/// <summary>
		/// Position is read from the child point on each access, with no cached copy.
		/// </summary>
		public override WideVector3 Position => (VertexGeometry as IfcCartesianPoint).ToWideVector3();

	}
}
