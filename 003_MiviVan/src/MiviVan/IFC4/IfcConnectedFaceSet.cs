/*
 * Turns a set of faces into one geometry list: each face appends its own flat geometry into a
 * shared list, with colour resolved from the face, then the set, then the representation.
 */
using Apex;



namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcConnectedFaceSet4)]
	public class IfcConnectedFaceSet : IfcTopologicalRepresentationItem
	{
		public new const string TypeName = "IFCCONNECTEDFACESET";

		// associated instances
		[ApexResource(310)]
		public IfcFace[] CfsFaces { get { return GetChilds<IfcFace>(this); } }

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

		public override Geometry BuildFaceList(uint representationDiffuse, double scaleGuideline, RenderContext context)
		{
			Geometry faceList = new Geometry();

			var diff = DiffuseOr(representationDiffuse);

			// Faces are appended in CfsFaces order; each face may add a single loop face or a
			// tessellated triangle soup.
			foreach (var face in CfsFaces) {
				var  faceColour = face.DiffuseOr(diff);
				face.AppendPointsTo(scaleGuideline, context, faceList, faceColour);
			}
			return faceList;
		}

    }
}
