/*
 * Chains its own relative axis placement onto an optional parent placement.
 * UncachedCumulativeTransform recurses up the PlacementRelTo chain: it applies the relative
 * transform first and then the parent's, and uses identity for any link that is missing.
 * CumulativeTransform appends the render context's root transform and stores the result on first
 * use, so later calls skip the walk up the chain.
 */
using Apex;


namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcLocalPlacement4)]
	public class IfcLocalPlacement : IfcObjectPlacement
	{
		public const string TypeName = "IFCLOCALPLACEMENT";

		[ApexResource(310)]
		public IfcObjectPlacement PlacementRelTo
		{
			get => GetOptionalChild<IfcObjectPlacement>(this);
		}

		[ApexResource(311)]
		public IfcAxis2Placement RelativePlacement => GetChild<IfcAxis2Placement>(this);

		/// <summary>
		/// Cache for CumulativeTransform, excluded from the serialize test and filled from
		/// whichever context is passed first.
		/// </summary>
		[DontSerializeTest]
		bool transformCalculated;
		[DontSerializeTest]
		WideMatrix43 cumulativeTransform;

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			IfcSelect.AssignAttributes<IfcAxis2Placement>(this, 1, context, compress);
			_ = Ax2Place3D;
			if(compress)
				CompressSubNodes(this);
			_ = Ax2Place3D;
		}
		public override void Serialize(Apex.Archive ar)
		{
			base.Serialize(ar);
		}

		/// <summary>
		/// The relative placement, then the placement it is relative to, in the model's own units.
		/// </summary>
		public override WideMatrix43 UncachedCumulativeTransform(RenderContext context)
		{
			var relative = RelativePlacement?.Transform(context) ?? WideMatrix43.Identity;
			// The relative placement is applied first and the parent chain's transform after it,
			// so nesting composes from the inside out.
			return relative.Then(PlacementRelTo?.UncachedCumulativeTransform(context) ?? WideMatrix43.Identity);
		}

		/// <summary>
		/// The combined placement followed by the context's root transform, worked out once.
		/// </summary>
		public override WideMatrix43 CumulativeTransform(RenderContext context)
		{
			// Once set, the cached value ignores any later context, including a different
			// RootTransform.
			if (!transformCalculated)
			{
				cumulativeTransform = UncachedCumulativeTransform(context).Then(context.RootTransform);
				transformCalculated = true;
			}
			return cumulativeTransform;
		}

		public override string ToString()
		{
			if(PlacementRelTo == null)
				return base.ToString() + "=" + RelativePlacement?.ToString();
			else
				return base.ToString() + "=[" + RelativePlacement?.ToString() + " rel to " + PlacementRelTo?.ToString() + "]";
		}

		IfcAxis2Placement3D Ax2Place3D => RelativePlacement.Value as IfcAxis2Placement3D;
	}
}
