/*
 * Adds a subcontractor selection and an optional job description to an IFC2x3 construction
 * resource. The selection at position 9 goes through IfcSelect.AssignAttributes and is looked up
 * with GetOptionalChild on access. Only the description, from position 10, is kept in a field and
 * written by Serialize.
 */
using Apex;


namespace MiviVan.IFC2x3
{
    ////////////////////////////////////////
    // IfcSubContractResource INSTANCES
    ////////////////////////////////////////

    [ApexResource(ClassID.IfcSubContractResource)]
    public class IfcSubContractResource : IfcConstructionResource, IConstructionManagementDomain
    {
        public const string TypeName = "IFCSUBCONTRACTRESOURCE";

        private string jobDescription;

        #region attributes

        [ApexResource(330)]
        public IfcActorSelect SubContractor {
            get
            {
                // Not stored; the lookup runs on every read of SubContractor.
                return GetOptionalChild<IfcActorSelect>(this);
            }
        }

        [ApexResource(331)]
        public string JobDescription {  get { return jobDescription; } }

        #endregion attributes

        #region initialization overrides

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // Receives the caller's compress flag directly, while the base call above gets false.
            IfcSelect.AssignAttributes<IfcActorSelect>(this, 9, context, compress);
            // The optional text is read with an empty-string fallback.
            this.jobDescription = GetOptionalValue(this, 10, "");

            if (compress)
                CompressSubNodes(this);
        }

        #endregion initialization overrides
        #region serialization overrides

        public override void Serialize(Apex.Archive ar)
        {
            base.Serialize(ar);
        {
            string localValue = this.jobDescription;
            ar.Serialize(ref localValue);
            this.jobDescription = localValue;
        }
        }
        #endregion serialization overrides
    }
}
