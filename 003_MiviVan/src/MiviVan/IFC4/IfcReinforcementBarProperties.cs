/*
 * Reads reinforcement bar data from attributes 0 to 5 into fields and writes them to the archive
 * in the same order. Area and steel grade are read with defaults. The other optional values stay
 * null when absent, except the bar count, which falls back to 0.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcReinforcementBarProperties4)]
	public class IfcReinforcementBarProperties : IfcPreDefinedProperties
	{
		new public const string TypeName = "IFCREINFORCEMENTBARPROPERTIES";

		private string steelGrade;
		/// <summary>
		/// GetOptionalInt is given 0 as its default, so a missing count and an explicit 0 look the
		/// same.
		/// </summary>
		private int barCount;
		private double? effectiveDepth, nominalBarDiameter;
		private double totalCrossSectionArea;
		/// <summary>
		/// Kept as a nullable sbyte and cast back by BarSurface, which returns null when no surface
		/// was given.
		/// </summary>
		private sbyte? barSurface;

		[ApexResource(310)]
		public double TotalCrossSectionArea { get { return totalCrossSectionArea; } }

		[ApexResource(311)]
		public string SteelGrade { get { return steelGrade; } }

		[ApexResource(312)]
		public IfcReinforcingBarSurfaceEnum? BarSurface { get { if(!barSurface.HasValue) return null; return (IfcReinforcingBarSurfaceEnum?)barSurface; } }

		[ApexResource(313)]
		public double? EffectiveDepth { get { return effectiveDepth; } }

		[ApexResource(314)]
		public double? NominalBarDiameter { get { return nominalBarDiameter; } }

		[ApexResource(315)]
		public int BarCount { get { return barCount; } }

		#region IfcNode Interface

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			totalCrossSectionArea = IfcNode.GetDouble(this, 0, 0);
			steelGrade = IfcNode.GetValue(this, 1, "");
			barSurface = IfcNode.GetOptionalEnum<IfcReinforcingBarSurfaceEnum>(this, 2);
			effectiveDepth = IfcNode.GetOptionalDouble(this, 3);
			nominalBarDiameter = IfcNode.GetOptionalDouble(this, 4);
			barCount = IfcNode.GetOptionalInt(this, 5, 0);

			if (compress)
				IfcNode.CompressSubNodes(this);
		}
		#endregion


		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// This write order follows the read order of attributes 0 to 5 and forms the stored
			// layout.
			ar.SerializeExFloat(ref totalCrossSectionArea);
			ar.Serialize(ref steelGrade);
			ar.Serialize(ref barSurface);
			ar.SerializeExFloat(ref effectiveDepth);
			ar.SerializeExFloat(ref nominalBarDiameter);
			ar.Serialize(ref barCount);
		}
	}
}
