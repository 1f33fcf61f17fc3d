/*
 * Holds a stair flight's riser and tread counts, riser height, tread length and optional
 * predefined type. These are read from attributes 8 to 12 and written to the archive in that same
 * order after the base class data.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcStairFlight4)]
	public class IfcStairFlight : IfcBuildingElement, IBuildingElementsDomain
	{
		public const string TypeName = "IFCSTAIRFLIGHT";

		private int numberOfRiser; //  OPTIONAL : INTEGER;
		private int numberOfTreads; //  OPTIONAL : INTEGER;
		private double? riserHeight; //  OPTIONAL : IfcPositiveLengthMeasure;
		private double? treadLength; //  OPTIONAL : IfcPositiveLengthMeasure;
		private sbyte? predefinedType; // OPTIONAL : .IfcStairFlightTypeEnum.;

		[ApexResource(350)] public int NumberOfRisers { get { return numberOfRiser; } }
		[ApexResource(351)] public int NumberOfTreads { get { return numberOfTreads; } }
		[ApexResource(352)] public double? RiserHeight { get { return riserHeight; } }
		[ApexResource(353)] public double? TreadLength { get { return treadLength; } }
		[ApexResource(354)] public IfcStairFlightTypeEnum? PredefinedType { get { return (IfcStairFlightTypeEnum?)predefinedType; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// Passing false delays compression until all five attributes below are read.
			base.AssignAttributes(parent, context, false);

			// Missing counts default to 0, so an absent count and an explicit 0 look the same. The
			// two lengths stay nullable instead.
			numberOfRiser = GetOptionalInt(8, 0);
			numberOfTreads = GetOptionalInt(9, 0);
			riserHeight = GetOptionalDouble(10);
			treadLength = GetOptionalDouble(11);
			predefinedType = GetOptionalEnum<IfcStairFlightTypeEnum>(12);

			if (compress)
			{
				CompressSubNodes();
			}
		}

		public override void Serialize(Archive ar)
		{
			// Counts, then lengths, then type: reading must follow this exact sequence.
			base.Serialize(ar);

			ar.Serialize(ref numberOfRiser);
			ar.Serialize(ref numberOfTreads);
			ar.SerializeExFloat(ref riserHeight);
			ar.SerializeExFloat(ref treadLength);
			ar.Serialize(ref predefinedType);
		}
	}
}
