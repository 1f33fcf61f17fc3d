/*
 * Maps the IFC4 material relationship. All of its materials are child nodes, and each one's role
 * comes from its position: the first child is the relating material and the rest are the related
 * ones. Only the optional expression is copied into a field and serialized.
 */
using System.Linq;
using Apex;
using ClassID = Apex.ClassID;

// ReSharper disable once CheckNamespace
namespace MiviVan.IFC4
{
    // ENTITY IfcMaterialRelationship
    [ApexResource( ClassID.IfcMaterialRelationship4 )]
    public class IfcMaterialRelationship
        :
        IfcResourceLevelRelationship
    {
        public const string TypeName = "IFCMATERIALRELATIONSHIP";

        /// <summary>
        /// Holds slot 4, or an empty string when that slot is absent.
        /// </summary>
        private string expression; // (ptCString)

        // ATTRIBUTES

        [ApexResource( 320 )]
        public IfcMaterial RelatingMaterial // RelatingMaterial : IfcMaterial
        {
            get
            {
                // Position 0 is the relating side, and RelatedMaterials skips exactly this one
                // child.
                return GetChild <IfcMaterial>( 0 );
            }
        }

        [ApexResource( 321 )]
        public IfcMaterial [] RelatedMaterials // RelatedMaterials : SET[1:?] OF IfcMaterial
        {
            get
            {
                // For example, children A, B and C give RelatingMaterial A and RelatedMaterials
                // [B, C], and a single child gives an empty array.
                return GetChilds <IfcMaterial>().Skip( 1 ).ToArray();
            }
        }

        [ApexResource( 322 )]
        public string Expression // Expression : OPTIONAL IfcLabel
        {
            get
            {
                return expression;
            }
        }

        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            // Compression is deferred until after the expression has been read.
            base.AssignAttributes( parent, context, false );

            // A missing slot 4 yields "".
            expression = GetOptionalValue( 4, "" );

            if( compress ) {
                CompressSubNodes();
            }
        }

        public override void Serialize( Archive ar )
        {
            base.Serialize( ar );

            ar.Serialize( ref expression );
        }
    }
}
