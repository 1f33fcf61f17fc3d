using Apex;
using System.Linq;

namespace MiviVan.IFC4
{
    /// <summary>
    /// The IfcTypeProcess provides an ability to specify type information for processes that shall be available with instances created from it.
    /// </summary>
    public abstract class IfcTypeProcess : IfcTypeObject
    {
        private string identification;

        /// <summary>
        /// The Identification tag of the process that serves there, if required, and only for the purpose of human intervention.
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
        /// The Description of the process that serves there, if required, to add additional information above the Description, Name, and ObjectType.
        /// </summary>
        [ApexResource(331)]
        public string LongDescription
        {
            get
            {
                return this.longDescription;
            }
        }

        private string processType;

        /// <summary>
        /// ProcessType serves as the subtype for process definitions and using the IfcProcessType enumeration.
        /// </summary>
        [ApexResource(332)]
        public string ProcessType
        {
            get
            {
                return this.processType;
            }
        }

        /// <summary>
        /// Attribute positions 6 to 8 follow the inherited type-object attributes; absent values
        /// become empty strings.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            this.identification = this.GetOptionalValue(6, "");
            this.longDescription = this.GetOptionalValue(7, "");
            this.processType = this.GetOptionalValue(8, "");
        }

        /// <summary>
        /// Field order must match between storing and loading.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref this.identification);
            ar.Serialize(ref this.longDescription);
            ar.Serialize(ref this.processType);
        }
    }
}
