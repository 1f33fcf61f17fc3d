/*
 * Holds a complex physical quantity. A required discrimination string and optional quality and
 * usage strings come from attribute positions 3 to 5. The nested quantities are read from the
 * child nodes on each access.
 */
namespace MiviVan.IFC2x3
{
	using Apex;

	[ApexResource(ClassID.IfcPhysicalComplexQuantity)]
	public class IfcPhysicalComplexQuantity : IfcPhysicalQuantity
	{
		public const string TypeName = "IFCPHYSICALCOMPLEXQUANTITY";

		#region Attributes

		private string discrimination;
		private string quality;
		private string usage;

		[ApexResource((ushort)310)]
		public IfcPhysicalQuantity[] HasQuantities
		{
			get
			{
				return IfcNode.GetChilds<IfcPhysicalQuantity>(this);
			}
		}

		[ApexResource((ushort)311)]
		public string Discrimination
		{
			get
			{
				return this.discrimination;
			}
		}

		[ApexResource((ushort)312)]
		public string Quality
		{
			get
			{
				return this.quality;
			}
		}

		[ApexResource((ushort)313)]
		public string Usage
		{
			get
			{
				return this.usage;
			}
		}

		#endregion

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			this.discrimination = IfcNode.GetValue(this, 3, "");
			this.quality = IfcNode.GetOptionalValue(this, 4, "");
			this.usage = IfcNode.GetOptionalValue(this, 5, "");
			if (compress)
				IfcNode.CompressSubNodes(this);
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// These calls set the stored layout after the base class's data: discrimination, then
			// quality, then usage. Their order must stay fixed for archives to stay readable.
			ar.Serialize(ref this.discrimination);
			ar.Serialize(ref this.quality);
			ar.Serialize(ref this.usage);
		}
	}
}
