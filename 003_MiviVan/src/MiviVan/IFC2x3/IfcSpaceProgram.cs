/*
 * Holds an IFC2x3 space program. An identifier, optional maximum and minimum areas and a standard
 * area are read from positions 5, 6, 7 and 9, then streamed after the base fields in that order.
 * The requested location is not stored; its getter looks up a child IfcSpatialStructureElement
 * each time.
 */
using Apex;


namespace MiviVan.IFC2x3
{
    ////////////////////////////////////////
    // IfcSpaceProgram INSTANCES
    ////////////////////////////////////////

    [ApexResource(ClassID.IfcSpaceProgram)]
    public class IfcSpaceProgram : IfcControl, IArchitectureDomain
    {
        public const string TypeName = "IFCSPACEPROGRAM";

        /// <summary>
        /// Read with GetValue and an empty-string fallback, and streamed as a string.
        /// </summary>
        private string spaceProgramIdentifier;
        private double? maxRequiredArea;
        private double? minRequiredArea;
        private double standardRequiredArea;

        #region attributes

        [ApexResource(320)]
        public string SpaceProgramIdentifier {  get { return spaceProgramIdentifier; } }

        [ApexResource(321)]
        public double? MaxRequiredArea {  get { return maxRequiredArea; } }

        [ApexResource(322)]
        public double? MinRequiredArea {  get { return minRequiredArea; } }

        /// <summary>
        /// Not backed by a field and not written by Serialize; the child lookup happens on every
        /// access.
        /// </summary>
        [ApexResource(323)]
        public IfcSpatialStructureElement RequestedLocation { get { return GetOptionalChild<IfcSpatialStructureElement>(this); } }

        [ApexResource(324)]
        public double StandardRequiredArea {  get { return standardRequiredArea; } }

        #endregion attributes

        #region initialization overrides

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // False defers sub-node compression until all four values are read.
            base.AssignAttributes(parent, context, false);

            // Position 8 is not read into a field; the reads jump from the minimum area at 7 to
            // the standard area at 9.
            this.spaceProgramIdentifier = GetValue(this, 5, "");
            this.maxRequiredArea = GetOptionalDouble(this, 6);
            this.minRequiredArea = GetOptionalDouble(this, 7);
            this.standardRequiredArea = GetDouble(this, 9, 0.0);

            if (compress)
                CompressSubNodes(this);
        }

        #endregion initialization overrides
        #region serialization overrides

        public override void Serialize(Apex.Archive ar)
        {
            base.Serialize(ar);
        {
            // The string uses Serialize and the three areas use SerializeExFloat. This order must
            // match for reading and writing.
            string localValue = this.spaceProgramIdentifier;
            ar.Serialize(ref localValue);
            this.spaceProgramIdentifier = localValue;
        }
        {
            double? localValue = this.maxRequiredArea;
            ar.SerializeExFloat(ref localValue);
            this.maxRequiredArea = localValue;
        }
        {
            double? localValue = this.minRequiredArea;
            ar.SerializeExFloat(ref localValue);
            this.minRequiredArea = localValue;
        }
        {
            double localValue = this.standardRequiredArea;
            ar.SerializeExFloat(ref localValue);
            this.standardRequiredArea = localValue;
        }
        }
        #endregion serialization overrides
    }
}
