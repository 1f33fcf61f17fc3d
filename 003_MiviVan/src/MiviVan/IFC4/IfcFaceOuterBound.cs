/*
 * Marks a face bound as the outer one; it adds no attributes, and IfcFace looks it up by type when
 * choosing the face normal.
 */
using Apex;


namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcFaceOuterBound4)]
	public class IfcFaceOuterBound : IfcFaceBound
	{
		public new const string TypeName = "IFCFACEOUTERBOUND";
		
		
		// methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			
			if (compress)
				CompressSubNodes(this);
		}

	}
}
