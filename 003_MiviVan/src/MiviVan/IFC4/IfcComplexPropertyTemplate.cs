/*
 * Maps the IFC4 complex property template. The usage name and the template kind are copied from
 * slots 4 and 5 into fields during AssignAttributes. The nested templates stay as child nodes and
 * are gathered by type on access. Serialize writes only the two fields, after the base data.
 */
using Apex;
using ClassID = Apex.ClassID;

// ReSharper disable once CheckNamespace
namespace MiviVan.IFC4
{
    // ENTITY IfcComplexPropertyTemplate
    [ApexResource( ClassID.IfcComplexPropertyTemplate4 )]
    public class IfcComplexPropertyTemplate
        :
        IfcPropertyTemplate
    {
        public const string TypeName = "IFCCOMPLEXPROPERTYTEMPLATE";

        private string usageName; // OPTIONAL IfcLabel;
        /// <summary>
        /// Kept as a nullable sbyte rather than the enum, so the getter has to cast back; null
        /// means nothing was read from slot 5.
        /// </summary>
        private sbyte? templateType; // OPTIONAL IfcComplexPropertyTemplateTypeEnum

        // ATTRIBUTES

        [ApexResource( 320 )]
        public string UsageName // UsageName : OPTIONAL IfcIdentifier
        {
            get
            {
                return usageName;
            }
        }

        [ApexResource( 321 )]
        public IfcComplexPropertyTemplateTypeEnum? TemplateType // TemplateType : OPTIONAL IfcComplexPropertyTemplateTypeEnum
        {
            get
            {
                // Casting a null sbyte? gives a null enum value, so an absent kind stays absent
                // instead of turning into the enum's zero member.
                return ( IfcComplexPropertyTemplateTypeEnum? )templateType;
            }
        }

        [ApexResource( 322 )]
        public IfcPropertyTemplate [] HasPropertyTemplates // HasPropertyTemplates : OPTIONAL SET[1:?] OF IfcPropertyTemplate
        {
            get
            {
                // Comes from the child nodes rather than a stored field, which is why Serialize
                // does not write it.
                return GetOptionalChilds <IfcPropertyTemplate>();
            }
        }

        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            // Compression is held back in the base so that it happens once, at the end of this
            // method.
            base.AssignAttributes( parent, context, false );

            // An absent slot 4 yields an empty string, not null.
            usageName = GetOptionalValue( 4, "" );

            templateType = GetOptionalEnum <IfcComplexPropertyTemplateTypeEnum>( 5 );

            if( compress ) {
                CompressSubNodes();
            }
        }

        public override void Serialize( Archive ar )
        {
            base.Serialize( ar );

            ar.Serialize( ref usageName );

            // Written after usageName, which follows the base data; any reader of the archive has
            // to take them in this order.
            ar.Serialize( ref templateType );
        }
    }
}
