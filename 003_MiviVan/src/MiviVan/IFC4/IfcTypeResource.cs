using Apex;
using System.Linq;

namespace MiviVan.IFC4
{
    /// <summary>
    /// The IfcTypeResource provides an ability to specify type information for resources that shall be available with instances created from it.
    /// </summary>
    public abstract class IfcTypeResource : IfcTypeObject
    {
        private string identification;

        /// <summary>
        /// Identification serves as an optional name for the resource, such that a specific instance may be identified. This might be for example a serial number to make an object unique if ever needed if other resources are the same.
        /// </summary>
        [ApexResource(330)]
        public string Identification
        {
            get
            {
                return this.identification;
            }
        }

        private string longDescription;

        /// <summary>
        /// LongDescription gives the detailed description for the type, if required to add additional specific information above the possibility of the attribute set assigned and their enumerations.
        /// </summary>
        [ApexResource(331)]
        public string LongDescription
        {
            get
            {
                return this.longDescription;
            }
        }

        private string resourceType;

        /// <summary>
        /// ResourceType attribute allows setting a specification for the sub-type using resource type enumeration.
        /// </summary>
        [ApexResource(332)]
        public string ResourceType
        {
            get
            {
                return this.resourceType;
            }
        }

        /// <summary>
        /// Positions 6 to 8 hold identification, long description and resource type; absent values
        /// become empty strings.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            this.identification = this.GetOptionalValue(6, "");
            this.longDescription = this.GetOptionalValue(7, "");
            this.resourceType = this.GetOptionalValue(8, "");
        }

        /// <summary>
        /// Field order must match between storing and loading.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref this.identification);
            ar.Serialize(ref this.longDescription);
            ar.Serialize(ref this.resourceType);
        }

    }
}
