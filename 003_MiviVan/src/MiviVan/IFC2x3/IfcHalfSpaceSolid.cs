using Apex;
using System.Collections.Generic;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// Part of IfcGeometricModelResource type.
    /// An IfcHalfSpaceSolid is an infinitely extended space being cut at its boundary by the inner side of this boundary.<br />
    /// Definition from ISO 10303-42: A half space solid specializes a boundary plane into an unbounded space. 
    /// The plane forms the boundaries of the solid.<br />
    /// 
    /// <seealso cref="IfcHalfSpaceSolid"/> <br />
    /// XML: http://www.buildingsmart-tech.org/ifc/IFC2x3/TC1/html/ifcgeometricmodelresource/lexical/ifchalfspacesolid.htm
    /// </summary>
    [ApexResource( ClassID.IfcHalfSpaceSolid )]
    public class IfcHalfSpaceSolid: IfcGeometricRepresentationItem
    {
        public new const string TypeName = "IFCHALFSPACESOLID";

        public override System.Type[] ParentTypes => new[] { typeof( IfcRepresentation ), typeof( IfcBooleanOperand ) };

        /// <summary>
        /// Part of IfcHalfSpaceSolid type definitions.
        /// Surface element. The boundary plane is used in reversed sense.
        /// If the subtype IfcPolygonalBoundedHalfSpace is used, only boundary planes of type IfcPlane are valid.
        /// </summary>
        [ApexResource( 301 )]
		public IfcSurface BaseSurface => GetChild<IfcSurface>(this);

        private bool agreementFlag;

        /// <summary>
        /// Part of IfcHalfSpaceSolid type definitions.
        /// If TRUE - the half space lies below the BaseSurface, If FALSE - the half space lies above the BaseSurface.
        /// </summary>
        [ApexResource( 302 )]
        public bool AgreementFlag => agreementFlag;

        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            // Attribute 1 is the agreement flag; it defaults to false when the value is absent.
            agreementFlag = GetValue( this, 1, false );
            CompressSubNodes( this );
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // The flag is written after the base data, in the same order in which it is restored.
            ar.Serialize(ref agreementFlag);
        }

        public override Geometry BuildFaceList(uint representationDiffuse, RenderContext context)
        {
            var r = BaseSurface.BuildFaceList(representationDiffuse, context);
            // When the flag is true, the plane faces are reversed so the solid lies on the other
            // side.
            if (AgreementFlag)
                foreach (var face in r) face.Reverse();

            foreach (var face in r)
                context.EdgesOfInfinityObjectSpace.AddRange(face.Edges());
            return r;
        }
    }
}
