/*
 * Holds the properties of a set of reinforcement bars, read from attribute positions 0 to 5: the
 * required area and steel grade, then the optional surface, effective depth, nominal diameter and
 * bar count. Serialize writes these six fields in the same order after the base class's data, with
 * the floating values going through the extended-float path.
 */
namespace MiviVan.IFC2x3
{
	using Apex;
	using System.Collections.Generic;

	[ApexResource(ClassID.IfcReinforcementBarProperties)]
	public class IfcReinforcementBarProperties : IfcEntity
	{
		public const string TypeName = "IFCREINFORCEMENTBARPROPERTIES";

		#region Attributes

		private string steelGrade;
		private int barCount;
		private double? effectiveDepth;
		private double? nominalBarDiameter;
		private double totalCrossSectionArea;
		/// <summary>
		/// Null means no surface was given; otherwise this holds the enum value as an sbyte.
		/// </summary>
		private sbyte? barSurface;

		#endregion

		#region Properties

		[ApexResource((ushort)310)]
		public double TotalCrossSectionArea
		{
			get
			{
				return this.totalCrossSectionArea;
			}
		}

		[ApexResource((ushort)311)]
		public string SteelGrade
		{
			get
			{
				return this.steelGrade;
			}
		}

		[ApexResource((ushort)312)]
		public IfcReinforcingBarSurfaceEnum? BarSurface
		{
			get
			{
				// A null stored value stays null instead of being cast, so callers can tell an
				// absent surface from any enum value.
				sbyte? nullable = this.barSurface;
				if (nullable == null)
					return null;
				else
					return new IfcReinforcingBarSurfaceEnum?((IfcReinforcingBarSurfaceEnum)nullable.GetValueOrDefault());
			}
		}

		[ApexResource((ushort)313)]
		public double? EffectiveDepth
		{
			get
			{
				return this.effectiveDepth;
			}
		}

		[ApexResource((ushort)314)]
		public double? NominalBarDiameter
		{
			get
			{
				return this.nominalBarDiameter;
			}
		}

		[ApexResource((ushort)315)]
		public int BarCount
		{
			get
			{
				return this.barCount;
			}
		}

		#endregion

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			this.totalCrossSectionArea = IfcNode.GetDouble(this, 0, 0d);
			this.steelGrade = IfcNode.GetValue(this, 1, "");
			this.barSurface = IfcNode.GetOptionalEnum<IfcReinforcingBarSurfaceEnum>(this, 2);
			this.effectiveDepth = IfcNode.GetOptionalDouble(this, 3);
			this.nominalBarDiameter = IfcNode.GetOptionalDouble(this, 4);
			// A missing bar count becomes 0 and is stored as a plain int, so an absent count and
			// an explicit 0 cannot be told apart later.
			this.barCount = IfcNode.GetOptionalInt(this, 5, 0);
			if (compress)
				IfcNode.CompressSubNodes(this);
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.SerializeExFloat(ref this.totalCrossSectionArea);
			ar.Serialize(ref this.steelGrade);
			ar.Serialize(ref this.barSurface);
			ar.SerializeExFloat(ref this.effectiveDepth);
			ar.SerializeExFloat(ref this.nominalBarDiameter);
			ar.Serialize(ref this.barCount);
		}
	}
}
