/*
 * Abstract placement entity filed under the Placements sub-bucket. By default its uncached
 * cumulative transform is the identity and its cumulative transform is the render context's root
 * transform; subclasses can override both.
 */
using Apex;
using System.Runtime.CompilerServices;

namespace MiviVan.IFC4
{
	public abstract class IfcObjectPlacement : IfcEntity
	{
		internal override SubBucket SubBucket
		{
			get
			{
				return SubBucket.Placements;
			}
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
		}

		public virtual WideMatrix43 UncachedCumulativeTransform(RenderContext context)
		{
			return WideMatrix43.Identity;
		}

		public virtual WideMatrix43 CumulativeTransform(RenderContext context)
		{
			return context.RootTransform;
		}
	}
}
