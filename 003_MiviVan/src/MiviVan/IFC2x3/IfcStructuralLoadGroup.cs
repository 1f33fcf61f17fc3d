/*
 * Describes an IFC2x3 structural load group. It has three enumerations at positions 5 to 7, an
 * optional coefficient at 8 and an optional purpose text at 9. AssignAttributes reads them after
 * the base attributes, and Serialize streams them after the base fields in that order, which
 * differs from the order the fields are declared.
 */
using Apex;


namespace MiviVan.IFC2x3
{
    ////////////////////////////////////////
    // IfcStructuralLoadGroup INSTANCES
    ////////////////////////////////////////

    [ApexResource(ClassID.IfcStructuralLoadGroup)]
    public class IfcStructuralLoadGroup : IfcGroup, IStructuralAnalysisDomain
    {
        public const string TypeName = "IFCSTRUCTURALLOADGROUP";

        private string purpose;
        /// <summary>
        /// Nullable because position 8 is read with GetOptionalDouble, which takes no fallback
        /// here.
        /// </summary>
        private double? coefficient;
        /// <summary>
        /// The three enumerations are kept as raw sbyte values and cast in their getters.
        /// </summary>
        private sbyte predefinedType;
        private sbyte actionType;
        private sbyte actionSource;

        #region attributes

        [ApexResource(320)]
        public IfcLoadGroupTypeEnum PredefinedType {  get { return (IfcLoadGroupTypeEnum)predefinedType; } }

        [ApexResource(321)]
        public IfcActionTypeEnum ActionType {  get { return (IfcActionTypeEnum)actionType; } }

        [ApexResource(322)]
        public IfcActionSourceTypeEnum ActionSource {  get { return (IfcActionSourceTypeEnum)actionSource; } }

        [ApexResource(323)]
        public double? Coefficient {  get { return coefficient; } }

        [ApexResource(324)]
        public string Purpose {  get { return purpose; } }

        #endregion attributes

        #region initialization overrides

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // False defers sub-node compression until all five values are read.
            base.AssignAttributes(parent, context, false);

            this.predefinedType = GetEnum<IfcLoadGroupTypeEnum>(this, 5);
            this.actionType = GetEnum<IfcActionTypeEnum>(this, 6);
            this.actionSource = GetEnum<IfcActionSourceTypeEnum>(this, 7);
            this.coefficient = GetOptionalDouble(this, 8);
            // GetOptionalValue gets an empty-string fallback for the optional text at position 9.
            this.purpose = GetOptionalValue(this, 9, "");

            if (compress)
                CompressSubNodes(this);
        }

        #endregion initialization overrides
        #region serialization overrides

        public override void Serialize(Apex.Archive ar)
        {
            base.Serialize(ar);
        {
            // The enums go first, then the coefficient through the nullable float overload, then
            // the purpose string; this order is the stream layout.
            sbyte localValue = this.predefinedType;
            ar.Serialize(ref localValue);
            this.predefinedType = localValue;
        }
        {
            sbyte localValue = this.actionType;
            ar.Serialize(ref localValue);
            this.actionType = localValue;
        }
        {
            sbyte localValue = this.actionSource;
            ar.Serialize(ref localValue);
            this.actionSource = localValue;
        }
        {
            double? localValue = this.coefficient;
            ar.SerializeExFloat(ref localValue);
            this.coefficient = localValue;
        }
        {
            string localValue = this.purpose;
            ar.Serialize(ref localValue);
            this.purpose = localValue;
        }
        }
        #endregion serialization overrides
    }
}
