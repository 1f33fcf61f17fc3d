using Apex;
using System;
using System.Linq;

namespace MiviVan.IFC4
{
    //ENTITY IfcPolygonalBoundedHalfSpace

    [ApexResource(ClassID.IfcPolygonalBoundedHalfSpace4)]
    public class IfcPolygonalBoundedHalfSpace : IfcHalfSpaceSolid
    {
        public const string TypeName = "IFCPOLYGONALBOUNDEDHALFSPACE";

        [ApexResource(320)]
        public IfcAxis2Placement3D Position { get { return IfcNode.GetChild<IfcAxis2Placement3D>((IfcNode)this); } }

        [ApexResource(321)]
        public IfcBoundedCurve PolygonalBoundary { get { return IfcNode.GetChild<IfcBoundedCurve>((IfcNode)this); } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            if (compress)
                IfcNode.CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }

        /// <summary>
        /// The bounded half-space is built as the extruded boundary prism minus the base surface
        /// geometry; both use 100,000 units each way.
        /// </summary>
        public override Geometry BuildFaceList(uint representationDiffuse, double scaleGuideline, RenderContext context)
        {
            var hsp = BuildHalfSpaceGeometry(representationDiffuse, scaleGuideline, context, 100000); // Extrude each way by 100,000 hopefully enough
            var plp = BuildExtrudedPolyLineGeometry(representationDiffuse, context, 100000);//extrude each way by 100,000 hopefully enough
            context.BadStats = true;
            return IfcBooleanResult.AOpB(this, plp, IfcBooleanOperator.DIFFERENCE, this, hsp, context.BSPRandom, this,context);
        }

        #region check
        /// <summary>
        /// extrudeEachWay is unused here; the face list is flipped when AgreementFlag is false so
        /// the kept side matches the flag.
        /// </summary>
        Geometry BuildHalfSpaceGeometry(uint representationDiffuse, double scaleGuideline, RenderContext context, double extrudeEachWay)
        {
            var result = BaseSurface.BuildFaceList(representationDiffuse, scaleGuideline, context);
            if (!AgreementFlag)
                foreach (var item in result)
                    item.Reverse();
            return result;
        }

        /// <summary>
        /// Builds only the side walls of the prism, one quad per boundary segment from z =
        /// -extrudeEachWay to +extrudeEachWay in local space; with fewer than two points the result
        /// is empty.
        /// </summary>
        Geometry BuildExtrudedPolyLineGeometry(uint representationDiffuse, RenderContext context, double extrudeEachWay)
        {
            var result = new Geometry();

            var bc = PolygonalBoundary;
            if (bc == null)
                return result;

            var points = bc.AntiClockwiseCurvePoints2D(context); // curves with opposite parameterisation all have the same solid

            var matTransform = Position.Transform(context);

            // If the polygon is defined Anticlockwise around the z axis, then the polygon below will appear clockwise in the view
            // When the polygon is subtracted away from a solid, the solid will get cutaway on the left side from your point of view
            var up = new WideVector3(0, 0, 1);
            // This result is not stored, so up is unchanged after this call.
            matTransform.TransformNorm(in up);
            {
                var use = DiffuseOr(representationDiffuse);
                for (var j = 1; j < points.Length; ++j)
                {
                    var prevA = new WideVector3(points[j - 1].X,points[j - 1].Y,-extrudeEachWay) ;
                    var prevB = new WideVector3(points[j - 1].X,points[j - 1].Y,extrudeEachWay) ;
                    var currA = new WideVector3(points[j].X,points[j].Y,-extrudeEachWay) ;
                    var currB = new WideVector3(points[j].X,points[j].Y,extrudeEachWay);
                    var extruded = new Geometry.LoopyFace(prevA, prevB, currB, currA) { Colour = use };
                    extruded.Transform(matTransform);
                    result.Add(extruded);
                }
            }
            return result;
        }
        #endregion
    }
}
