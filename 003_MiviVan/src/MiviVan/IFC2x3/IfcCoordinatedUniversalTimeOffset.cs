using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// A time zone as an offset from universal time (IFC2x3): hours, optional minutes, and whether
	/// the zone is ahead or behind.
	/// </summary>
	[ApexResource(ClassID.IfcCoordinatedUniversalTimeOffset)]
	public class IfcCoordinatedUniversalTimeOffset : IfcEntity
	{
		public new const string TypeName = "IFCCOORDINATEDUNIVERSALTIMEOFFSET";

		private int hourOffset;
		private int? minuteOffset;
		private sbyte sense;

		[ApexResource(301)]
		public int HourOffset { get { return hourOffset; } }

		[ApexResource(302)]
		public int? MinuteOffset { get { return minuteOffset; } }

		[ApexResource(303)]
		public IfcAheadOrBehind Sense { get { return (IfcAheadOrBehind)sense; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			hourOffset = (int)GetInt(0, 0);
			minuteOffset = GetOptionalInt(1);
			sense = GetEnum<IfcAheadOrBehind>(2);
			if (compress)
				CompressSubNodes();
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref hourOffset);
			ar.Serialize(ref minuteOffset);
			ar.Serialize(ref sense);
		}
	}
}
