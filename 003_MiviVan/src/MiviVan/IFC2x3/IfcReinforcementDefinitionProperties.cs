using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// The label for the <see cref="IfcReinforcementDefinitionProperties"/> that applies to the defining type of a set of reinforcing bar occurrences. It is a named set of <see cref="IfcPropertySetDefinition"/> that applies to the <see cref="IfcTypeProduct"/>
    /// </summary>
    [ApexResource(ClassID.IfcReinforcementDefinitionProperties)]
    public class IfcReinforcementDefinitionProperties : IfcPropertySetDefinition
    { // ENTITY
        public new const string TypeName = "IFCREINFORCEMENTDEFINITIONPROPERTIES";

        private string definitionType;

        /// <summary>
        /// Additional label for the role of the property set.
        /// </summary>
        [ApexResource(310)]
        public string DefinitionType
        {
            get { return this.definitionType; }
        }

        /// <summary>
        /// Set of  symbols of reinforcement attached to the reference element.
        ///   &lt;p /&gt;
        ///   At least one tag should be attached to describe the semantic of rebar occurrence at the current location.
        ///   When no symbol is attached the tag of the next higher hierarchical level is applicable (e.g. a symbol for
        ///   stirrup at a location of reinforcement along the beam axis will be valid for all the section descriptions
        ///   located at that location).
        /// </summary>
        [ApexResource(311)]
        public IfcSectionReinforcementProperties[] ReinforcementSectionDefinitions
        {
            // Like the other child-backed lists, this builds a new array from child nodes on each
            // access.
            get { return this.GetChilds<IfcSectionReinforcementProperties>(); }
        }

        /// <exclude/>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // Position 4 follows the base property set attributes and may be omitted, in which
            // case the value stays null.
            this.definitionType = this.GetOptionalValue(4);
            if (compress)
                this.CompressSubNodes();

        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // Only the definition type is appended after the base data.
            ar.Serialize(ref this.definitionType);
        }
    }
}
