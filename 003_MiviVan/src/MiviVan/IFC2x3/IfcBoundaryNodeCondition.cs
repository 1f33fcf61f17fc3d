using System;
using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// The stiffnesses of a structural point connection (IFC2x3): three linear and three rotational,
	/// each optional, after the boundary condition's name.
	/// </summary>
	[ApexResource(ClassID.IfcBoundaryNodeCondition)]
	public class IfcBoundaryNodeCondition : IfcBoundaryCondition
	{
		public new const string TypeName = "IFCBOUNDARYNODECONDITION";

		/// <summary>
		/// Null means the stiffness is absent from the file, which is not the same as a stiffness
		/// of 0.
		/// </summary>
		private Nullable<double> linearStiffnessX;
		private Nullable<double> linearStiffnessY;
		private Nullable<double> linearStiffnessZ;
		private Nullable<double> rotationalStiffnessX;
		private Nullable<double> rotationalStiffnessY;
		private Nullable<double> rotationalStiffnessZ;

		[ApexResource(301)]
		public Nullable<double> LinearStiffnessX { get { return linearStiffnessX; } }
		[ApexResource(302)]
		public Nullable<double> LinearStiffnessY { get { return linearStiffnessY; } }
		[ApexResource(303)]
		public Nullable<double> LinearStiffnessZ { get { return linearStiffnessZ; } }
		[ApexResource(304)]
		public Nullable<double> RotationalStiffnessX { get { return rotationalStiffnessX; } }
		[ApexResource(305)]
		public Nullable<double> RotationalStiffnessY { get { return rotationalStiffnessY; } }
		[ApexResource(306)]
		public Nullable<double> RotationalStiffnessZ { get { return rotationalStiffnessZ; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// The base gets false so that sub-nodes are compressed only once, below, after this
			// class's own values are read.
			base.AssignAttributes(parent, context, false);
			// Positions 1 to 6 follow the name at position 0.
			linearStiffnessX = GetOptionalDouble(1);
			linearStiffnessY = GetOptionalDouble(2);
			linearStiffnessZ = GetOptionalDouble(3);
			rotationalStiffnessX = GetOptionalDouble(4);
			rotationalStiffnessY = GetOptionalDouble(5);
			rotationalStiffnessZ = GetOptionalDouble(6);
			if (compress)
				CompressSubNodes();
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// Reading fills the fields in the order they were written, so this order must stay.
			// Each value keeps its null state in the archive.
			ar.SerializeExFloat(ref linearStiffnessX);
			ar.SerializeExFloat(ref linearStiffnessY);
			ar.SerializeExFloat(ref linearStiffnessZ);
			ar.SerializeExFloat(ref rotationalStiffnessX);
			ar.SerializeExFloat(ref rotationalStiffnessY);
			ar.SerializeExFloat(ref rotationalStiffnessZ);
		}
	}
}
