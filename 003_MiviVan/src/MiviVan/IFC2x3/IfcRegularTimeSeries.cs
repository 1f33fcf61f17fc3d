using System.Collections.Generic;
using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// A time series that contains values that change over time and for which the time distance is equidistant between each individual recorded or calculated value. The individual values will be held in values of type <see cref="IfcTimeSeriesValue"/>.
    /// </summary>
    [ApexResource(ClassID.IfcRegularTimeSeries)]
    public class IfcRegularTimeSeries : IfcTimeSeries
    { // ENTITY
        public new const string TypeName = "IFCREGULARTIMESERIES";

        /// <summary>
        /// This field is required and stored as a plain double, with its unit given by the series
        /// data type.
        /// </summary>
        private double timeStep;

        /// <summary>
        /// Time step that is the time between two consecutive observations.
        ///   The actual unit is defined in <see cref="IfcTimeSeries.TimeSeriesDataType"/>.
        /// </summary>
        [ApexResource(320)]
        public double TimeStep
        {
            get { return timeStep; }
        }

        /// <summary>
        /// List of values as <see cref="IfcTimeSeriesValue"/> for the regular time series.
        ///   &lt;p/&gt;
        ///   At least the start time (<see cref="IfcTimeSeries.StartTime"/>) and all single value (held in subordinated
        ///   entities of type <see cref="IfcTimeSeriesValue"/>) should be given.
        /// </summary>
        [ApexResource(321)]
        public IfcTimeSeriesValue[] Values
        {
            get { return this.GetChilds<IfcTimeSeriesValue>(); }
        }

        /// <exclude/>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // Position 8 follows the base series attributes. GetDouble is used because the
            // standard requires a time step here.
            this.timeStep = this.GetDouble(8);
            if (compress)
                this.CompressSubNodes();

        }

        /// <exclude/>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.SerializeExFloat(ref this.timeStep);
        }
    }
}
