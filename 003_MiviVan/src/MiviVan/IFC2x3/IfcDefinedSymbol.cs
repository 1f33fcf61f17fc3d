/*
 * Models a defined symbol made of a symbol definition and a 2D transformation target. Both are
 * child nodes that are fetched whenever their properties are read. The definition is a select
 * type, so AssignAttributes assigns it through IfcSelect before any compression.
 */
using System;
using Apex;

namespace MiviVan.IFC2x3
{
	[Serializable]
	[ApexResource(ClassID.IfcDefinedSymbol)]
	public class IfcDefinedSymbol : IfcGeometricRepresentationItem
	{
		public const string TypeName = "IFCDEFINEDSYMBOL";

		#region Attributes

		#region Nested Getters

		[ApexResource(310)] // Json: Definition
		public IfcDefinedSymbolSelect Definition { get { return IfcNode.GetChild<IfcDefinedSymbolSelect>(this); } }
		[ApexResource(311)] // Json: Target
		public IfcCartesianTransformationOperator2D Target { get { return IfcNode.GetChild<IfcCartesianTransformationOperator2D>(this); } }

		#endregion

		#endregion

		public override void AssignAttributes(IfcNode parent, AssignContext context, Boolean compress)
		{
			base.AssignAttributes(parent, context, false);

			// The select is read from attribute index 0, and the caller's compress flag is passed
			// on to it, while this node's own sub-node compression waits until afterwards.
			IfcSelect.AssignAttributes<IfcDefinedSymbolSelect>(this, 0, context, compress);

			if (compress) { IfcNode.CompressSubNodes(this); }
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
		}
	}
}
