using System.ServiceModel;
using System.Runtime.Serialization.Json;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// IfcMaterialProperties provides a base class for the definition of material properties.
	/// It provides a common structure for the association of material properties tables to different subtypes of IfcMaterial.
	/// </summary>
	public abstract class IfcMaterialProperties : IfcEntity
	{
		/// <summary>
		/// Specifies to which IfcElement this material property table belongs to.
		/// </summary>
		[Apex.ApexResource(310)] public IfcMaterial Material => IfcNode.GetChild<IfcMaterial>(this);

		/// <summary>
		/// Only forwards to the base with compress false. Each subclass reads its own attributes
		/// from position 1 onward and handles compression itself.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
		}

		public override void Serialize(Apex.Archive ar)
		{
			base.Serialize(ar);
		}
	}
}
