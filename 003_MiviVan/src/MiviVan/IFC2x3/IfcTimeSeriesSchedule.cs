/*
 * Control that reads applicable dates as child nodes from attribute position 5 and a schedule type
 * enum from position 6. The type is kept as an sbyte, and only that is written after the base
 * data. The time series itself is a child node looked up on each access.
 */
namespace MiviVan.IFC2x3
{
    [Apex.ApexResource(Apex.ClassID.IfcTimeSeriesSchedule)]
    public class IfcTimeSeriesSchedule : IfcControl
    {
        public const string TypeName = "IFCTIMESERIESSCHEDULE";

        private sbyte timeSeriesScheduleType;

        [Apex.ApexResource(320)]
        public IfcDateTimeSelect[] ApplicableDates
        {
            get
            {
                return GetChilds<IfcDateTimeSelect>();
            }
        }

        [Apex.ApexResource(321)]
        public IfcTimeSeriesScheduleTypeEnum TimeSeriesScheduleType
        {
            get
            {
                return (IfcTimeSeriesScheduleTypeEnum)timeSeriesScheduleType;
            }
        }

        [Apex.ApexResource(322)]
        public IfcTimeSeries TimeSeries
        {
            get
            {
                return GetChild<IfcTimeSeries>();
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // The caller's compress flag goes to the date children here and is used again below
            // for CompressSubNodes.
            AssignAttributes<IfcDateTimeSelect>(5, context, compress);
            timeSeriesScheduleType = GetEnum<IfcTimeSeriesScheduleTypeEnum>(6);

            if (compress)
                CompressSubNodes();
        }

        public override void Serialize(Apex.Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref timeSeriesScheduleType);
        }
    }
}
