/*
 * Annotation occurrence subtype that adds no attributes; AssignAttributes runs the base reader
 * uncompressed, then compresses sub-nodes only if the caller requested compression.
 */
using System;
using Apex;

namespace MiviVan.IFC2x3
{
	[Serializable]
	[ApexResource(ClassID.IfcAnnotationSymbolOccurrence)]
	public class IfcAnnotationSymbolOccurrence : IfcAnnotationOccurrence
	{
		public new const string TypeName = "IFCANNOTATIONSYMBOLOCCURRENCE";

		#region Attributes

		#region Nested Getters


		#endregion

		#endregion

		public override void AssignAttributes(IfcNode parent, AssignContext context, Boolean compress)
		{
			base.AssignAttributes(parent, context, false);

			if (compress) { IfcNode.CompressSubNodes(this); }
		}
	}
}
