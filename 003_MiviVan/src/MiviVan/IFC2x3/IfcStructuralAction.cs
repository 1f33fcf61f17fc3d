namespace MiviVan.IFC2x3
{
	/// <summary>
	/// The IfcStructuralAction represents an actor in the form of a directly exerted action (applied action) or an indirectly exerted action (imposed deformation).
	/// </summary>
	public abstract class IfcStructuralAction : IfcStructuralActivity, IStructuralAnalysisDomain
	{
		private bool destabilizingLoad;

		/// <summary>
		/// If TRUE, this action captures effects of amplification by deformation resulting from
		/// additional internal forces acting on the overall geometry of the structure. If FALSE,
		/// such amplification effects are not captured by the structural actions.
		/// </summary>
		[Apex.ApexResource(340)] public bool DestabilizingLoad => this.destabilizingLoad;

		/// <summary>
		/// Reference to the structural reaction causing the action effect. The structural
		/// action results from an application on specific boundary conditions or specific other
		/// connection conditions, indicated by the inverse relationship from the related
		/// reaction&#39;s CausedBy attribute.
		/// </summary>
		[Apex.ApexResource(341)] public IfcStructuralReaction CausedBy => IfcNode.GetOptionalChild<IfcStructuralReaction>(this);

		/// <summary>
		/// Reads attribute 9, which follows the attributes read by IfcStructuralActivity, whose
		/// last one is at position 8.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			// The destabilizing flag is required, and false is the default passed to GetValue.
			this.destabilizingLoad = IfcNode.GetValue(this, 9, false);
		}

		/// <summary>
		/// The flag is written after the base data, so the base class order decides where it sits
		/// in the archive.
		/// </summary>
		public override void Serialize(Apex.Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref this.destabilizingLoad);
		}
	}
}
