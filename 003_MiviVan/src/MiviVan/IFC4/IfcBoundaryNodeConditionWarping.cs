/*
 * Maps the IFC4 boundary node condition that adds warping stiffness on top of the base condition.
 * The stiffness is a select-typed value, so it is resolved into a child node during attribute
 * assignment and fetched back by type, and Serialize writes nothing of its own.
 */
using Apex;
using ClassID = Apex.ClassID;

// ReSharper disable once CheckNamespace
namespace MiviVan.IFC4
{
    // ENTITY IfcBoundaryNodeConditionWarping
    [ApexResource( ClassID.IfcBoundaryNodeConditionWarping4 )]
    public class IfcBoundaryNodeConditionWarping
        :
        IfcBoundaryNodeCondition
    {
        public const string TypeName = "IFCBOUNDARYNODECONDITIONWARPING";

        // ATTRIBUTES

        [ApexResource( 320 )]
        public IfcWarpingStiffnessSelect WarpingStiffness // WarpingStiffness : OPTIONAL IfcWarpingStiffnessSelect
        {
            get
            {
                // Looks up the child that the select reader stored for slot 7 during
                // AssignAttributes.
                return GetOptionalChild <IfcWarpingStiffnessSelect>();
            }
        }

        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            // The base is told not to compress, so CompressSubNodes runs once here, after slot 7
            // is read.
            base.AssignAttributes( parent, context, false );

            // Reads slot 7 as whichever select member it holds and passes the caller's compress
            // flag through.
            IfcSelect.AssignAttributes <IfcWarpingStiffnessSelect>( this, 7, context, compress );

            if( compress ) {
                CompressSubNodes();
            }
        }

        public override void Serialize( Archive ar )
        {
            base.Serialize( ar );
        }
    }
}
