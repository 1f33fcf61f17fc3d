/*
 * Holds seven integer exponents and exposes each through a read-only property. AssignAttributes
 * fills them from positional attributes 0 through 6 of the parsed node, reading each through
 * GetInt with 0 as its last argument, and then compresses sub-nodes when asked to. Serialize
 * passes the same seven fields to the archive by reference, in a fixed order, after the base data.
 * The properties only return the stored fields, so they reflect whatever the last assignment or
 * archive read put there.
 */
using Apex;
using System.Runtime.CompilerServices;

namespace MiviVan.IFC4
{
	[ApexResource(Apex.ClassID.IfcDimensionalExponents4)]
	public class IfcDimensionalExponents : IfcEntity
	{
		public const string TypeName = "IFCDIMENSIONALEXPONENTS";

		private int lengthExponent;

		private int massExponent;

		private int timeExponent;

		private int electricCurrentExponent;

		private int thermodynamicTemperatureExponent;

		private int amountOfSubstanceExponent;

		private int luminousIntensityExponent;

		[ApexResource(310)]
		public int LengthExponent
		{
			get
			{
				return this.lengthExponent;
			}
		}

		[ApexResource(311)]
		public int MassExponent
		{
			get
			{
				return this.massExponent;
			}
		}

		[ApexResource(312)]
		public int TimeExponent
		{
			get
			{
				return this.timeExponent;
			}
		}

		[ApexResource(313)]
		public int ElectricCurrentExponent
		{
			get
			{
				return this.electricCurrentExponent;
			}
		}

		[ApexResource(314)]
		public int ThermodynamicTemperatureExponent
		{
			get
			{
				return this.thermodynamicTemperatureExponent;
			}
		}

		[ApexResource(315)]
		public int AmountOfSubstanceExponent
		{
			get
			{
				return this.amountOfSubstanceExponent;
			}
		}

		[ApexResource(316)]
		public int LuminousIntensityExponent
		{
			get
			{
				return this.luminousIntensityExponent;
			}
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// The base is called with false, so sub-node compression runs at most once, after this
			// class has read its own attributes.
			base.AssignAttributes(parent, context, false);
			this.lengthExponent = IfcNode.GetInt(this, 0, 0);
			this.massExponent = IfcNode.GetInt(this, 1, 0);
			this.timeExponent = IfcNode.GetInt(this, 2, 0);
			this.electricCurrentExponent = IfcNode.GetInt(this, 3, 0);
			this.thermodynamicTemperatureExponent = IfcNode.GetInt(this, 4, 0);
			this.amountOfSubstanceExponent = IfcNode.GetInt(this, 5, 0);
			this.luminousIntensityExponent = IfcNode.GetInt(this, 6, 0);
			if (compress)
			{
				IfcNode.CompressSubNodes(this);
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// This field order is the archive layout. Reordering, adding or removing a field
			// changes how existing archives line up with the fields.
			ar.Serialize(ref this.lengthExponent);
			ar.Serialize(ref this.massExponent);
			ar.Serialize(ref this.timeExponent);
			ar.Serialize(ref this.electricCurrentExponent);
			ar.Serialize(ref this.thermodynamicTemperatureExponent);
			ar.Serialize(ref this.amountOfSubstanceExponent);
			ar.Serialize(ref this.luminousIntensityExponent);
		}
	}
}
