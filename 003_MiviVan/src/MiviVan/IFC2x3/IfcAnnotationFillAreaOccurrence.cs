/*
 * Models an annotation occurrence that adds a fill style target point and an optional
 * global-or-local flag. The target point is a child node looked up each time the property is read.
 * AssignAttributes reads the flag from attribute index 4 after the base has read its attributes,
 * and Serialize appends the flag after the base's data.
 */
using System;
using System.Collections.Generic;
using Apex;

namespace MiviVan.IFC2x3
{
	[Serializable]
	[ApexResource(ClassID.IfcAnnotationFillAreaOccurrence)]
	public class IfcAnnotationFillAreaOccurrence : IfcAnnotationOccurrence
	{
		public new const string TypeName = "IFCANNOTATIONFILLAREAOCCURRENCE";

		#region Attributes

		/// <summary>
		/// Stored as a nullable signed byte rather than as the enum; the GlobalOrLocal getter casts
		/// it back and gives null when no value was read.
		/// </summary>
		private sbyte? globalOrLocal; // : OPTIONAL IfcGlobalOrLocalEnum

		#region Nested Getters

		[ApexResource(310)] // Json: FillStyleTarget
		public IfcPoint FillStyleTarget { get { return IfcNode.GetOptionalChild<IfcPoint>(this); } }
		[ApexResource(311)] // Json: GlobalOrLocal
		public IfcGlobalOrLocalEnum? GlobalOrLocal { get { var val = globalOrLocal; return val != null ? (IfcGlobalOrLocalEnum)val.GetValueOrDefault() : (IfcGlobalOrLocalEnum?)null; } }

		#endregion

		#endregion

		public override void AssignAttributes(IfcNode parent, AssignContext context, Boolean compress)
		{
			// The base gets compress false, so sub-nodes are compressed once, at the end, after
			// this class has read attribute 4.
			base.AssignAttributes(parent, context, false);

			globalOrLocal = IfcNode.GetOptionalEnum<IfcGlobalOrLocalEnum>(this, 4);

			if (compress) { IfcNode.CompressSubNodes(this); }
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);

			ar.Serialize(ref globalOrLocal);
		}
	}
}
