/*
 * Abstract work control that keeps the identifier, purpose, duration, total float, control type
 * and user-defined control type in fields. Its three dates and its creators come from child nodes.
 * AssignAttributes reads positions 5, 8 to 10, and 13 to 14 as values and builds date-select
 * children from positions 6, 11 and 12. CreationDate, StartTime and FinishTime then pick
 * date-select children 0, 1 and 2. Serialize writes the six fields after the base data, with
 * duration and total float going through SerializeExFloat.
 */
namespace MiviVan.IFC2x3
{
    public abstract class IfcWorkControl : IfcControl
    {
        private string identifier;

        private string purpose;

        private string userDefinedControlType;

        /// <summary>
        /// Duration and total float are nullable, so values missing from the source stay without a
        /// value instead of becoming 0.
        /// </summary>
        private double? duration;

        private double? totalFloat;

        private sbyte? workControlType;

        [Apex.ApexResource(320)]
        public string Identifier
        {
            get
            {
                return identifier;
            }
        }

        [Apex.ApexResource(321)]
        public IfcDateTimeSelect CreationDate
        {
            get
            {
                return GetChild<IfcDateTimeSelect>(0);
            }
        }

        [Apex.ApexResource(322)]
        public IfcPerson[] Creators
        {
            get
            {
                return GetChilds<IfcPerson>();
            }
        }

        [Apex.ApexResource(323)]
        public string Purpose
        {
            get
            {
                return purpose;
            }
        }

        [Apex.ApexResource(324)]
        public double? Duration
        {
            get
            {
                return duration;
            }
        }

        [Apex.ApexResource(325)]
        public double? TotalFloat
        {
            get
            {
                return totalFloat;
            }
        }

        [Apex.ApexResource(326)]
        public IfcDateTimeSelect StartTime
        {
            get
            {
                return GetChild<IfcDateTimeSelect>(1);
            }
        }

        [Apex.ApexResource(327)]
        public IfcDateTimeSelect FinishTime
        {
            get
            {
                var dateTimeSelects = GetChilds<IfcDateTimeSelect>();

                // With two or fewer date children there is no third one. For example, only a
                // creation date and a start date give Length 2 and a null result.
                if (dateTimeSelects.Length <= 2)
                    return null;

                return dateTimeSelects[2];
            }
        }

        [Apex.ApexResource(328)]
        public IfcWorkControlTypeEnum? WorkControlType
        {
            get
            {
                // No stored type means the property is null; otherwise the sbyte is cast to
                // IfcWorkControlTypeEnum.
                if (!workControlType.HasValue)
                    return null;

                return (IfcWorkControlTypeEnum)workControlType.GetValueOrDefault();
            }
        }

        [Apex.ApexResource(329)]
        public string UserDefinedControlType
        {
            get
            {
                return userDefinedControlType;
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // The identifier uses GetValue rather than GetOptionalValue; it is the one string read
            // here that is not optional.
            identifier = GetValue(5);
            AssignAttributes<IfcDateTimeSelect>(6, context, compress);

            purpose = GetOptionalValue(8);
            duration = GetOptionalDouble(9);
            totalFloat = GetOptionalDouble( 10);
            AssignAttributes<IfcDateTimeSelect>(11, context, compress);
            AssignAttributes<IfcDateTimeSelect>(12, context, compress);
            workControlType = GetOptionalEnum<IfcWorkControlTypeEnum>(13);
            userDefinedControlType = GetOptionalValue(14);
        }

        public override void Serialize(Apex.Archive ar)
        {
            base.Serialize(ar);
            // Only field-backed values are written; the dates and creators live in child nodes.
            ar.Serialize(ref identifier);
            ar.Serialize(ref purpose);
            ar.SerializeExFloat(ref duration);
            ar.SerializeExFloat(ref totalFloat);
            ar.Serialize(ref workControlType);
            ar.Serialize(ref userDefinedControlType);
        }
    }
}
