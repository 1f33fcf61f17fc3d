using System;

using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// The IfcBoundaryNodeConditionWarping is a subtype of IfcBoundaryNodeCondition. In addition the translational and rotational stiffness the warping stiffness property can be specified. Such a condition can be used in either a global or local coordinate system.
	/// </summary>
	[ApexResource(ClassID.IfcBoundaryNodeConditionWarping)]
	public class IfcBoundaryNodeConditionWarping : IfcBoundaryNodeCondition
	{
		/// <summary>
		/// Name of this class (or its subclass) if not further specified.
		/// </summary>
		public new const string TypeName = "IFCBOUNDARYNODECONDITIONWARPING";

		private Nullable<double> warpingStiffness;

		/// <summary>
		/// [IfcWarpingStiffnessMeasure] The stiffness for warping constraints of trans- and rotational dof.
		/// </summary>
		[ApexResource(320)]
		public Nullable<double> WarpingStiffness
		{
			get { return warpingStiffness; }
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// Must only call up to base, not parent class, as attributes transcendence
			base.AssignAttributes(parent, context, false);
			// Attribute 7 comes after the seven inherited boundary condition attributes and stays
			// null when unset.
			this.warpingStiffness = GetOptionalDouble(7);

			// Non attribute children
			if (compress)
				CompressSubNodes();
		}

		#region Serialization

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// Written after the base fields; a null value survives the round trip.
			ar.SerializeExFloat(ref warpingStiffness);
		}
		#endregion
	}
}
