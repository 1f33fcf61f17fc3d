using System.Linq;
using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary lang="en">
    /// The subtype of <see cref="IfcConnectionPointGeometry"/> that describes the linear position of a connection point (<see cref="IfcConnectionPointEccentricity"/>) or the actual location where structural elements are connected with respect to the reference curve (e.g. axis) of a structural member (e.g. shifting the location of a connection from the neutral axis of a beam).
    /// </summary>
    /// <remarks lang="en">
    /// IfcCartesianPoint is a three dimensional coordinate, within <see cref="IfcConnectionPointEccentricity"/> normally the value for z will be equal to '1.0' and the x, y values relative to the relevant axis of the element to which the connection relates, such as the axis of a curve <see cref="IfcCurveMemberTypeEnum"/> or center of gravity for an area member <see cref="IfcAreaMemberTypeEnum"/>
    /// <token name="Example">
    /// Usage Examples:
    /// Column of width 5m and depth 3m.  Connection point at eccentricity 1.2 m out from center of column, but 0.2m positive in y
    /// <code>
    /// #335= IFCCONNECTIONPOINTECCENTRICITY((), $, #338, $,  1.2000000000, .2000000000, $);
    /// #337= IFCPROJECTEDORTRUEENUM(.PROJECTED.);
    /// #338= IFCAXIS2PLACEMENT2D(#340, #339);
    /// #339= IFCDIRECTION((1.0000000000, -0.0000000000));
    /// #340= IFCCARTESIANPOINT(( 0.0000000000,  0.0000000000));
    /// #341= IFCCONNECTIONPOINTGEOMETRY(#335, $);
    /// </code>
    /// </token>
    /// <token name="NOTE">
    /// {bs}Room for future expansions
    /// <p/>
    /// </token>
    /// <token name="HISTORY">
    /// {bs: 2.0.1 + --}
    /// New entity added for IFC2 .
    /// <p/>
    /// {bs: 2.0.2 + --}
    /// Query rule {cb#IfcConnectionPointEccentricity#WR31} added to permit only 2D for <see cref="IfcCurveMemberTypeEnum">ReferenceCurve type of structural member</see> and only 3D for <see cref="IfcAreaMemberTypeEnum">ReferenceSurface type of structural member</see>. Attributes EccentricityInX and EccentricityInY are now only permitted for <see cref="IfcCurveMemberTypeEnum">ReferenceCurve type of structural member</see> and EccentricityInZ for <see cref="IfcAreaMemberTypeEnum">ReferenceSurface type of structural member</see>.
    /// <p/>
    /// </token>
    /// </remarks>
    [ApexResource(ClassID.IfcConnectionPointEccentricity)]
    public class IfcConnectionPointEccentricity : IfcConnectionPointGeometry
    {
        /// <summary>
        /// Record keyword for this entity in the model file. The `new` modifier hides the base
        /// class constant, so the class must be named for its own keyword to be found.
        /// </summary>
        public new const string TypeName = "IFCCONNECTIONPOINTECCENTRICITY";

        private double? eccentricityInX;
        private double? eccentricityInY;
        private double? eccentricityInZ;

        /// <summary lang="en">
        /// Eccentricity against connection point curve type element in global (3D representation) x direction.
        /// </summary>
        [ApexResource(320)]
        public double? EccentricityInX
        {
            get { return this.eccentricityInX; }
        }

        /// <summary lang="en">
        /// Eccentricity against connection point curve type element in global (3D representation) y direction.
        /// </summary>
        [ApexResource(321)]
        public double? EccentricityInY
        {
            get { return this.eccentricityInY; }
        }

        /// <summary lang="en">Eccentricity against connection point surface type element in global (3D representation) z direction.</summary>
        [ApexResource(322)]
        public double? EccentricityInZ
        {
            get { return this.eccentricityInZ; }
        }

        /// <exclude/>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // Positions 2 to 4 follow the base attributes. Each eccentricity is optional, so an
            // omitted value stays null rather than becoming 0.0.
            this.eccentricityInX = this.GetOptionalDouble(2);
            this.eccentricityInY = this.GetOptionalDouble(3);
            this.eccentricityInZ = this.GetOptionalDouble(4);

            // Compression runs last, after every attribute has been read from the node.
            if (compress)
                this.CompressSubNodes();
        }

        /// <exclude/>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.SerializeExFloat(ref this.eccentricityInX);
            ar.SerializeExFloat(ref this.eccentricityInY);
            ar.SerializeExFloat(ref this.eccentricityInZ);
        }
    }
}
