/*
 * Stores a relaxation value and an initial stress, both read as required doubles from attribute
 * positions 0 and 1 and archived in that order after the base class's data.
 */
namespace MiviVan.IFC2x3
{
	using Apex;

	[ApexResource(ClassID.IfcRelaxation)]
	public class IfcRelaxation : IfcEntity
	{
		public const string TypeName = "IFCRELAXATION";

		#region Attributes

		private double relaxationValue;
		private double initialStress;

		#endregion

		#region Properties

		[ApexResource((ushort)310)]
		public double RelaxationValue
		{
			get
			{
				return this.relaxationValue;
			}
		}

		[ApexResource((ushort)311)]
		public double InitialStress
		{
			get
			{
				return this.initialStress;
			}
		}

		#endregion

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			// The 0 default applies when a value is missing, so an absent value and a real zero
			// look the same afterwards.
			this.relaxationValue = IfcNode.GetDouble(this, 0, 0d);
			this.initialStress = IfcNode.GetDouble(this, 1, 0d);
			if (compress)
				IfcNode.CompressSubNodes(this);
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.SerializeExFloat(ref this.relaxationValue);
			ar.SerializeExFloat(ref this.initialStress);
		}
	}
}
