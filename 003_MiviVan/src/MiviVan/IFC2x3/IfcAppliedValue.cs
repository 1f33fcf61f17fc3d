/*
 * Holds an applied value's attributes. The name and description are kept as strings, while the
 * value select, unit basis and the two date selects are looked up among child nodes on each read.
 * AssignAttributes fills the strings from attribute positions 0 and 1 and builds child nodes from
 * positions 2, 4 and 5. Serialize then writes only the description after the base data.
 */
namespace MiviVan.IFC2x3
{
    public abstract class IfcAppliedValue : IfcEntity
    {
        private string description;

        /// <summary>
        /// The override only attaches the resource attribute; the value itself is still stored and
        /// returned by the base Name.
        /// </summary>
        [Apex.ApexResource(309)]
        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }

        [Apex.ApexResource(310)]
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        [Apex.ApexResource(311)]
        public IfcAppliedValueSelect AppliedValue
        {
            get
            {
                return GetOptionalChild<IfcAppliedValueSelect>();
            }
        }

        [Apex.ApexResource(312)]
        public IfcMeasureWithUnit UnitBasis
        {
            get
            {
                return GetOptionalChild<IfcMeasureWithUnit>();
            }
        }

        /// <summary>
        /// The applicable date and the fixed-until date are the first and second date selects;
        /// each slot keeps its select even when the date is absent.
        /// </summary>
        [Apex.ApexResource(313)]
        public IfcDateTimeSelect ApplicableDate
        {
            get
            {
                return GetOptionalChild<IfcDateTimeSelect>();
            }
        }

        [Apex.ApexResource(314)]
        public IfcDateTimeSelect FixedUntilDate
        {
            get
            {
                return GetChild<IfcDateTimeSelect>(1);
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            Name = GetOptionalValue(0);
            description = GetOptionalValue(1);
            // The caller's compress flag is passed on to each child build, while the base call
            // above always gets false.
            AssignAttributes<IfcAppliedValueSelect>(2, context, compress);
            AssignAttributes<IfcDateTimeSelect>(4, context, compress);
            AssignAttributes<IfcDateTimeSelect>(5, context, compress);
        }

        public override void Serialize(Apex.Archive ar)
        {
            base.Serialize(ar);
            // Only the description is written here, since the value select, unit basis and dates
            // are child nodes rather than fields.
            ar.Serialize(ref description);
        }
    }
}
