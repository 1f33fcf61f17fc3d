using System.Collections.Generic;
using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// A time series that contains values that change over time and for which the time distance can vary between individually recorded or calculated values. The individual values will be held in values of type <see cref="IfcIrregularTimeSeriesValue"/>.
    /// </summary>
    [ApexResource(ClassID.IfcIrregularTimeSeries)]
    public class IfcIrregularTimeSeries : IfcTimeSeries
    { // ENTITY
        public new const string TypeName = "IFCIRREGULARTIMESERIES";

        /// <summary>
        /// List of values as <see cref="IfcIrregularTimeSeriesValue"/> for the irregular time series. Each time value is associated with a list of the actual observed or calculated time series values and may contain also a list of quality metrices of these values.
        /// </summary>
        [ApexResource(320)]
        public IfcIrregularTimeSeriesValue[] Values
        {
            get
            {
                return this.GetChilds<IfcIrregularTimeSeriesValue>();
            }
        }

        /// <exclude/>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            if (compress)
                this.CompressSubNodes();

        }

        /// <summary>
        /// Nothing beyond the base data is written. The values travel as child nodes, not as fields
        /// in the archive.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }

    }
}
