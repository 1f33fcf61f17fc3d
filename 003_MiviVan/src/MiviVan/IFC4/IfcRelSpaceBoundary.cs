/*
 * Boundary between a space and an element: the space comes through a select wrapped from attribute
 * index 4, while two required enums come from indices 7 and 8. Both enums are stored as sbytes and
 * archived after the base fields, and ToString appends the relating space.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcRelSpaceBoundary4)]
	public class IfcRelSpaceBoundary : IfcRelConnects
	{
		public const string TypeName = "IFCRELSPACEBOUNDARY";

		#region Attributes
		[ApexResource(320)]
		public IfcSpaceBoundarySelect RelatingSpace => GetChild<IfcSpaceBoundarySelect>(this);
		[ApexResource(321)]
		public IfcElement RelatedBuildingElement => GetChild<IfcElement>(this);
		[ApexResource(322)]
		public IfcConnectionGeometry ConnectionGeometry => GetOptionalChild<IfcConnectionGeometry>(this);
		[ApexResource(323)]
		public IfcPhysicalOrVirtualEnum PhysicalOrVirtualBoundary => (IfcPhysicalOrVirtualEnum)physicalOrVirtualBoundary;
		[ApexResource(324)]
		public IfcInternalOrExternalEnum InternalOrExternalBoundary => (IfcInternalOrExternalEnum)internalOrExternalBoundary;
		#endregion

		#region Methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			// Unlike the interference relation, this wrapping is done for every schema, not only
			// IFC4 and later.
			IfcSelect.AssignAttributes<IfcSpaceBoundarySelect>(this, 4, context, compress);
			physicalOrVirtualBoundary = GetEnum<IfcPhysicalOrVirtualEnum>(this, 7);
			internalOrExternalBoundary = GetEnum<IfcInternalOrExternalEnum>(this, 8);
			if(compress) {
				CompressSubNodes(this);
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// Physical-or-virtual comes before internal-or-external, the same order in which
			// AssignAttributes reads them.
			ar.Serialize(ref physicalOrVirtualBoundary);
			ar.Serialize(ref internalOrExternalBoundary);
		}
		public override string ToString()
		{
			return base.ToString() + " for " + RelatingSpace;
		}
		#endregion 

		#region Private

		/// <summary>
		/// Raw values that the public properties cast to their enums.
		/// </summary>
		sbyte physicalOrVirtualBoundary;
		sbyte internalOrExternalBoundary;
		#endregion
	}
}
