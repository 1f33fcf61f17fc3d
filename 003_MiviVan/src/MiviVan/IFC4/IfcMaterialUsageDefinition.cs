/*
 * Abstract entity that must supply an IfcMaterial and reports the Material bucket. During
 * attribute assignment it only calls the base, with compression turned off.
 */
using Apex;
using System.Runtime.CompilerServices;

namespace MiviVan.IFC4
{
	public abstract class IfcMaterialUsageDefinition : IfcEntity, IIfcMaterialProvider
	{
		internal override Bucket Bucket
		{
			get
			{
				return Bucket.Material;
			}
		}

		public abstract IfcMaterial ProvideMaterial();

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
		}
	}
}
