/*
 * Models an annotation surface whose geometric item and optional texture coordinates are child
 * nodes, looked up on every property access rather than kept in fields. It has no attributes of
 * its own, so AssignAttributes only runs the base reader and then compresses sub-nodes if asked,
 * and Serialize adds nothing to the base's data.
 */
using System;
using Apex;

namespace MiviVan.IFC2x3
{
	[Serializable]
	[ApexResource(ClassID.IfcAnnotationSurface)]
	public class IfcAnnotationSurface : IfcGeometricRepresentationItem
	{
		public const string TypeName = "IFCANNOTATIONSURFACE";

		#region Attributes

		#region Nested Getters

		[ApexResource(310)] // Json: Item
		public IfcGeometricRepresentationItem Item { get { return IfcNode.GetChild<IfcGeometricRepresentationItem>(this); } }
		[ApexResource(311)] // Json: TextureCoordinates
		public IfcTextureCoordinate TextureCoordinates { get { return IfcNode.GetOptionalChild<IfcTextureCoordinate>(this); } }

		#endregion

		#endregion

		public override void AssignAttributes(IfcNode parent, AssignContext context, Boolean compress)
		{
			base.AssignAttributes(parent, context, false);

			if (compress) { IfcNode.CompressSubNodes(this); }
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
		}
	}
}
