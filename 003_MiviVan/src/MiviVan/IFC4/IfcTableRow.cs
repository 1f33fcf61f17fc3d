/*
 * Table row: attribute 0 is resolved as IfcValue cell selects and attribute 1 as an optional bool
 * heading flag. Sub-nodes are compressed afterwards when asked to. RowCells fetches the cells with
 * GetOptionalChilds. Serialize stores only the heading flag, because the cells persist as child
 * nodes.
 */
using Apex;
using System;
using System.Runtime.CompilerServices;

namespace MiviVan.IFC4
{
	[ApexResource(Apex.ClassID.IfcTableRow4)]
	public class IfcTableRow : IfcEntity
	{
		public const string TypeName = "IFCTABLEROW";

		private Nullable<bool> isHeading;

		[ApexResource(310)]
		public IfcValue[] RowCells
		{
			get
			{
				return IfcNode.GetOptionalChilds<IfcValue>(this);
			}
		}

		[ApexResource(311)]
		public Nullable<bool> IsHeading
		{
			get
			{
				return this.isHeading;
			}
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			IfcSelect.AssignAttributes<IfcValue>(this, 0, context, compress);
			this.isHeading = IfcNode.GetOptionalBool(this, 1);
			if (compress)
			{
				IfcNode.CompressSubNodes(this);
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref this.isHeading);
		}
	}
}
