using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// TypeID: 225<br></br>
	/// Usage: concrete<br></br>
	/// Documentation: It
	/// is the entity for which condition the slackness requirements were tested negative, and the mechanism fails. See
	/// IfcStructuralConnectionCondition for further explanation.
	///
	/// IfcStructuralConnectionCondition is used in the following context:
	/// For a deformable connection (e.g. a pinned connection) where a given stiffness is simulated by a linear elastic spring support without
	/// slackness or non linearity
	/// involved, use the IfcBoundaryNodeCondition. The IfcBoundaryNodeCondition also uses the optional attribute StiffnessFactor for simulating
	/// a given stiffness (e.g. the
	/// stiffness of a pinned connection is 2/3 of the considered steel part stiffness). Both approaches, using the IfcBoundaryNodeCondition
	/// with a given or estimated
	/// translational and rotational stiffness, or alternatively using the StiffnessFactor attribute with a value approximating the final
	/// stiffness, may also be acceptable. In
	/// contrast to the IfcBoundaryNodeCondition, the subtype IfcStructuralConnectionCondition optionally allows specifying a non linearity, due
	/// to slackness or due
	/// an softening plastic stress-strain relationship, and even failure in tension and/or compression.
	///
	/// </summary>
	[ApexResource(ClassID.IfcFailureConnectionCondition)]
	public class IfcFailureConnectionCondition : IfcStructuralConnectionCondition
	{
		/// <summary>
		/// The type name code as defined in ISO 10303-21.
		/// </summary>
		public const string TypeName = "IFCFAILURECONNECTIONCONDITION";

		// Fields
		private double? tensionFailureX;
		private double? tensionFailureY;
		private double? tensionFailureZ;
		private double? compressionFailureX;
		private double? compressionFailureY;
		private double? compressionFailureZ;


		// Properties
		/// <summary>
		/// Fail force along the X axis in tension
		/// </summary>
		[ApexResource(310)]
		public double? TensionFailureX
		{
			get
			{
				return this.tensionFailureX;
			}
		}
		/// <summary>
		/// Fail force along the Y axis in tension
		/// </summary>
		[ApexResource(311)]
		public double? TensionFailureY
		{
			get
			{
				return this.tensionFailureY;
			}
		}
		/// <summary>
		/// Fail force along the Z axis in tension
		/// </summary>
		[ApexResource(312)]
		public double? TensionFailureZ
		{
			get
			{
				return this.tensionFailureZ;
			}
		}
		/// <summary>
		/// Fail force along the X axis in compression
		/// </summary>
		[ApexResource(313)]
		public double? CompressionFailureX
		{
			get
			{
				return this.compressionFailureX;
			}
		}
		/// <summary>
		/// Fail force along the Y axis in compression
		/// </summary>
		[ApexResource(314)]
		public double? CompressionFailureY
		{
			get
			{
				return this.compressionFailureY;
			}
		}
		/// <summary>
		/// Fail force along the Z axis in compression
		/// </summary>
		[ApexResource(315)]
		public double? CompressionFailureZ
		{
			get
			{
				return this.compressionFailureZ;
			}
		}


		// Methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// Attribute 0 is read by the base connection condition, so the six failure values
			// start at index 1: first tension X, Y, Z, then compression X, Y, Z.
			this.tensionFailureX = GetOptionalDouble(1);
			this.tensionFailureY = GetOptionalDouble(2);
			this.tensionFailureZ = GetOptionalDouble(3);
			this.compressionFailureX = GetOptionalDouble(4);
			this.compressionFailureY = GetOptionalDouble(5);
			this.compressionFailureZ = GetOptionalDouble(6);
			if (compress)
			{
				CompressSubNodes();
			}
		}
		/// <summary>
		/// implements Serialize for topology navigation
		/// </summary>
		/// <param name="ar"></param>
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// Each value is nullable, so a value that was never given stays empty after a save and
			// restore and is not turned into zero. The order has to match loading.
			ar.SerializeExFloat(ref this.tensionFailureX);
			ar.SerializeExFloat(ref this.tensionFailureY);
			ar.SerializeExFloat(ref this.tensionFailureZ);
			ar.SerializeExFloat(ref this.compressionFailureX);
			ar.SerializeExFloat(ref this.compressionFailureY);
			ar.SerializeExFloat(ref this.compressionFailureZ);
		}
	}
}
