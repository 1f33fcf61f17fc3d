/*
 * Maps texture vertices onto a face. It stores no fields: the vertices and the face are looked up
 * among its child nodes on each access, so Serialize adds nothing after the base data.
 */
using Apex;

namespace MiviVan.IFC4 {
	[ApexResource(ClassID.IfcTextureMap4)]
	public class IfcTextureMap : IfcTextureCoordinate {
		public const string TypeName = "IFCTEXTUREMAP";

		[ApexResource(320)]
		public IfcTextureVertex[] Vertices{get{return this.GetChilds<IfcTextureVertex>();}}

		[ApexResource(321)]
		public IfcFace MappedTo{get{return this.GetChild<IfcFace>();}}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			if(compress) {
				this.CompressSubNodes();
			} //if
		} //

		public override void Serialize(Archive ar) {
			base.Serialize (ar);
		} //
	} //
} //
