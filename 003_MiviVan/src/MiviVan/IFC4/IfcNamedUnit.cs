/*
 * Abstract named unit that keeps its unit-type enum as an sbyte, read from attribute 1 and written
 * by Serialize, and fetches its dimensions as a child node. CalculateScale produces a scale factor
 * in two stages. It first takes a base factor: the numeric conversion factor for a
 * conversion-based unit, or 1 for any other unit. It then multiplies in the power of ten given by
 * the prefix of the SI unit involved.
 */
using Apex;

namespace MiviVan.IFC4
{
	public abstract class IfcNamedUnit : IfcEntity
	{
		private sbyte unitType;

		[ApexResource(310)]
		public virtual IfcDimensionalExponents Dimensions
		{
			get
			{
				return IfcNode.GetChild<IfcDimensionalExponents>(this);
			}
		}

		[ApexResource(311)]
		public IfcUnitEnum UnitType
		{
			get
			{
				return (IfcUnitEnum)this.unitType;
			}
			set
			{
				this.unitType = (sbyte)value;
			}
		}

		/// <summary>
		/// For a conversion-based unit whose factor is the IfcReal 0.3048 and whose unit component
		/// is an unprefixed IfcSIUnit, the exponent is 0, so the result is 0.3048 × 1 = 0.3048.
		/// </summary>
		public double CalculateScale()
		{
			double scale;
			IfcSIUnit ifcSIUnit;
			if (this is IfcConversionBasedUnit ifcConversionBasedUnit)
			{
				IfcMeasureWithUnit conversionFactor = ifcConversionBasedUnit.ConversionFactor;
				ifcSIUnit = (conversionFactor.UnitComponent.Value as IfcSIUnit);
				IfcNode value = conversionFactor.ValueComponent.Value;
				if (value is IfcReal)
				{
					scale = (value as IfcReal).Value;
				}
				else
				{
					// A factor value that is neither IfcReal nor IfcInteger leaves the base factor
					// at 1.
					scale = 1.0;
					if (value is IfcInteger)
					{
						scale = (value as IfcInteger).Value;
					}
				}
			}
			else
			{
				ifcSIUnit = (this as IfcSIUnit);
				scale = 1.0;
			}
			// This is null when the unit component is not an IfcSIUnit, or when this unit is
			// neither conversion-based nor SI. In that case no prefix power is applied.
			if (ifcSIUnit != null)
			{
				int prefixExponent = ifcSIUnit.Prefix == IfcSIPrefix.DECA ? 1 : ifcSIUnit.Prefix.HasValue ? (int)ifcSIUnit.Prefix.Value : 0;
				// The prefix enum's numeric value is the exponent, so a prefix stored as -3
				// multiplies by 0.001; DECA alone is stored as 0 and stands for exponent 1. The
				// float cast rounds the power to single precision.
				scale *= (double)(float)10.0.Pow((double)prefixExponent);
			}
			return scale;
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			this.unitType = (sbyte)IfcNode.GetEnum<IfcUnitEnum>(this, 1);
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref this.unitType);
		}
	}
}
