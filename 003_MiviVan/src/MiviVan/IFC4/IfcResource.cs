using Apex;
using System;

namespace MiviVan.IFC4
{
    /// <summary>
    /// An IfcResource is used to identify:
    /// <ul>
    /// <li>in the project breakdown, what resources are being used (physically or nonphysically) by a construction operation or resource assembly,</li>
    /// <li>which objects are used as input and output to that operation, and</li>
    /// <li>what operations/processes are represented by this resource.</li>
    /// </ul>
    /// An IfcProcess has an optional associations to the following objects:
    /// <ul>
    /// <li>objects required as a resource to this operation or process construction n IfcRelAssignsToProcess or type IfcResourceConstraintRelationship,</li>
    /// <li>products as the input material for processing, or the tools used to define the parameters for the operation or the set of operational directives that constrain how the process is effected, or control under which it operates. n IfcRelAssignsToProcess or type IfcResourceConstraintRelationship,</li>
    /// <li>products as the controls (outputs) related to the process or activity in IfcRelAssignsToProcess, and</li>
    /// <li>products as the results (outputs) of the process or activity in IfcRelAssignsToProcess.</li>
    /// </ul>
    /// The IFC Object model defines a hierarchy between resources which assigns these products of construction to defined processes. The process hierarchy allows the allocation of resources to be structured in groups for assembly, preparation, and installation.
    /// </summary>
    public abstract class IfcResource : IfcObject, IIfcResource
    {
        /// <summary>
        /// Missing optional values are stored as empty strings, never null.
        /// </summary>
        private string identification;
        private string longDescription;

        /// <summary>
        /// This might be for example a serial number to make an object unique if ever needed if other resources are the same.
        /// </summary>
        [ApexResource(330)]
        public string Identification
        {
            get
            {
                return this.identification;
            }
        }

        /// <summary>
        /// The detailed description of a resource to be used, if required to add additional specific information above the possibility of the entity attributes available.
        /// </summary>
        [ApexResource(331)]
        public string LongDescription
        {
            get
            {
                return this.longDescription;
            }
        }

        /// <summary>
        /// Identification and long description sit at attribute positions 5 and 6, after the
        /// inherited ones.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Attributes are assigned index numbers sequentially
            base.AssignAttributes(parent, context, false);
            // Each has an extraction method to simplify the intricate, but tedious attribute structure of IFC
            this.identification = this.GetOptionalValue(5, "");
            this.longDescription = this.GetOptionalValue(6, "");
        }

        /// <summary>
        /// The order of fields must be the same for storing and loading.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref this.identification);
            ar.Serialize(ref this.longDescription);
        }

        internal override Bucket Bucket
        {
            get { return MiviVan.Bucket.Resources; }
        }
    }

}
