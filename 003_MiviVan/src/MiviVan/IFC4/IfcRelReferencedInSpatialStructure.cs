/*
 * Reference relation between elements and a spatial structure; RelatedElements is built from child
 * nodes on each access, taking select values when there are any.
 */
using System.Linq;
using Apex;
using Newtonsoft.Json;


namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcRelReferencedInSpatialStructure4)]
	public class IfcRelReferencedInSpatialStructure : IfcRelConnects
	{
		public const string TypeName = "IFCRELREFERENCEDINSPATIALSTRUCTURE";
		#region Attributes
		[ApexResource(320)]
		public MiviVan.IfcEntity[] RelatedElements 
		{
			get {
				var relStructure = RelatingStructure;
				// Unwraps each IfcSpatialReferenceSelect and drops the relating structure by
				// reference comparison, so an entity that is equal to it but not the same object
				// is kept.
				var references = GetChilds<MiviVan.IFC4.IfcSpatialReferenceSelect>().Select(sel => { return sel.Value as IfcEntity; }).Where(val => { return (object)val != (object)relStructure; }).ToArray();
				if (references.Any())
					return references;

				// Fallback when no select values remain, for example under schemas before IFC4,
				// where AssignAttributes does not wrap index 4.
				var related = GetChilds<MiviVan.IFC4.IfcProduct>().Where(product => { return (object)product != (object)relStructure; }).ToArray();
				return related;
			}
		}
		[ApexResource(321)]
		public MiviVan.IFC4.IfcSpatialElement RelatingStructure => GetChild<MiviVan.IFC4.IfcSpatialElement>(this);
		#endregion
		#region Methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			if(context.Schema >= IfcFileSchema.gs.IFC4) {
				IfcSelect.AssignAttributes<IfcSpatialReferenceSelect>(this, 4, context, compress);
			}
			if(compress) {
				CompressSubNodes(this);
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
		}
		#endregion
	}
}
