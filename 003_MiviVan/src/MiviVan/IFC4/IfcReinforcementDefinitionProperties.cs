/*
 * Maps the IFC4 reinforcement definition properties. The optional definition type is copied from
 * slot 4 into a field and serialized. The section reinforcement properties stay as child nodes and
 * are gathered by type.
 */
using Apex;
using ClassID = Apex.ClassID;

// ReSharper disable once CheckNamespace
namespace MiviVan.IFC4
{
    // ENTITY IfcReinforcementDefinitionProperties
    [ApexResource( ClassID.IfcReinforcementDefinitionProperties4 )]
    public class IfcReinforcementDefinitionProperties
        :
        IfcPreDefinedPropertySet
    {
        public const string TypeName = "IFCREINFORCEMENTDEFINITIONPROPERTIES";

        private string definitionType; // OPTIONAL IfcLabel;

        // ATTRIBUTES

        [ApexResource( 320 )]
        public string DefinitionType // DefinitionType : OPTIONAL IfcLabel
        {
            get
            {
                return definitionType;
            }
        }

        [ApexResource( 321 )]
        public IfcSectionReinforcementProperties [] ReinforcementSectionDefinitions // ReinforcementSectionDefinitions : SET[1:?] OF IfcSectionReinforcementProperties;
        {
            get
            {
                // Read from the children on each access, so it is not part of Serialize.
                return GetChilds <IfcSectionReinforcementProperties>();
            }
        }

        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            // Compression is deferred until this level has read slot 4.
            base.AssignAttributes( parent, context, false );

            // A missing slot 4 gives an empty string rather than null.
            definitionType = GetOptionalValue( 4, "" );

            if( compress ) {
                CompressSubNodes();
            }
        }

        public override void Serialize( Archive ar )
        {
            base.Serialize( ar );

            // Written after the base data.
            ar.Serialize( ref definitionType );
        }
    }
}
