using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// An <see cref="IfcObjective"/> is a <see cref="IfcConstraint"/> that defines a desired application condition for the achievement of a level of quality in relation to other processes. An <see cref="IfcObjective"/> expresses a universal pre-requisite, and should relate to the experimental method if it has been similarly tested. The level of quality expected is expressed by both benchmark values and result values.
    /// </summary>
    [ApexResource(ClassID.IfcObjective)]
    public class IfcObjective : IfcConstraint
    { // ENTITY
        public new const string TypeName = "IFCOBJECTIVE";

        /// <summary>
        /// Two fields are written to the archive: the qualifier enum and the user-defined text. The
        /// metric fields are read from the model only.
        /// </summary>
        private string userDefinedQualifier;
        private sbyte objectiveQualifier;
        private IfcMetric benchmarkValues;
        private IfcMetric resultValues;

        /// <summary>
        /// A specific metric for the level of quality for the <see cref="IfcObjective"/> that shall not be exceeded, and should not be undershot. For example 500 Lux would be a typical benchmark value for light intensity.
        /// </summary>
        [ApexResource(320)]
        public IfcMetric BenchmarkValues
        {
            get { return this.benchmarkValues; }
        }

        /// <summary>
        /// A mandatory metric for the level of quality that constitutes that intended achievement. For latitude the result value might typically be expressed as X &lt;plus or minus&gt; Y, where X is the benchmark value and Y is the allowance.
        /// </summary>
        [ApexResource(321)]
        public IfcMetric ResultValues
        {
            get { return this.resultValues; }
        }

        /// <summary>
        /// Qualifier of this Objective. For example, this objective is the customer requirement.
        /// </summary>
        [ApexResource(322)]
        public IfcObjectiveEnum ObjectiveQualifier
        {
            // The enum is stored as sbyte to keep the archive compact, and it is cast back on
            // every access.
            get { return (IfcObjectiveEnum)this.objectiveQualifier; }
        }

        /// <summary>
        /// Additional qualifier for an <see cref="IfcObjective"/> that is of type <see cref="IfcObjectiveEnum.USERDEFINED"/>.
        /// </summary>
        [ApexResource(323)]
        public string UserDefinedQualifier
        {
            get { return this.userDefinedQualifier; }
        }

        /// <exclude/>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // An omitted metric at positions 7 or 8 yields null through the `as` cast. Callers
            // must handle a null BenchmarkValues or ResultValues.
            this.benchmarkValues = IfcNull.SetOptionalValueAsNull<IfcMetric>(this, 7) as IfcMetric;
            resultValues = IfcNull.SetOptionalValueAsNull<IfcMetric>(this, 8) as IfcMetric;
            // Position 9 is required, while position 10 only carries text when the qualifier is
            // USERDEFINED, so it is read as optional.
            this.objectiveQualifier = this.GetEnum<IfcObjectiveEnum>(9);
            this.userDefinedQualifier = this.GetOptionalValue(10);
            if (compress)
                this.CompressSubNodes();

        }

        /// <exclude/>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref this.objectiveQualifier);
            ar.Serialize(ref this.userDefinedQualifier);
        }
    }
}
