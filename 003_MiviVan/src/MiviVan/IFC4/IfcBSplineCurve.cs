/*
 * Base for B-spline curves. It reads the degree, curve form, closed flag and self-intersect flag
 * from the node's attributes, and the archive stores them after the base fields in that fixed
 * order. Control points are not stored as fields but are fetched as child nodes on each read of
 * ControlPointsList. Derived classes get them as WideVector3s through a cache that is filled on
 * first use.
 */
using Apex;
using System.Linq;

namespace MiviVan.IFC4
{
    //ENTITY IfcBSplineCurve
    //SUBTYPE OF (IfcBoundedCurve)

    public abstract class IfcBSplineCurve : IfcBoundedCurve
    {
        private int degree;

        [ApexResource(310)]
        public int Degree { get { return degree; } }

        [ApexResource(311)]
        public IfcCartesianPoint[] ControlPointsList
        {
            get { return GetChilds<IfcCartesianPoint>(this); }
        }

        private sbyte curveForm;

        [ApexResource(312)]
        public IfcBSplineCurveForm CurveForm { get { return (IfcBSplineCurveForm)curveForm; } }

        private bool closedCurve;

        [ApexResource(313)]
        public bool ClosedCurve { get { return closedCurve; } }

        private bool selfIntersect;

        [ApexResource(314)]
        public bool SelfIntersect { get { return selfIntersect; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // Attribute 1, the control points, lives in child nodes, so only positions 0, 2, 3 and
            // 4 are read here, with false given as the default for the two flags.
            this.degree = IfcNode.GetInt(this, 0);
            //ControlPoints = 1
            this.curveForm = IfcNode.GetEnum<IfcBSplineCurveForm>(this, 2);
            this.closedCurve = IfcNode.GetValue(this, 3, false);
            this.selfIntersect = IfcNode.GetValue(this, 4, false);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // Reading and writing share this sequence, so the field order here fixes the archive
            // layout: degree, form, closed, self-intersect.
            ar.Serialize(ref degree);
            ar.Serialize(ref curveForm);
            ar.Serialize(ref closedCurve);
            ar.Serialize(ref selfIntersect);
        }

        /// <summary>
        /// Something nasty to avoid having to change everything to use IfcCartesianPoints rather than naked WV3s.
        /// </summary>
        WideVector3[] ControlPoints;
        protected WideVector3[] ControlPointWideVector3Array
        {
            get
            {
                // The conversion runs once and is then reused, so the array shows the child points
                // as they were on first access.
                if (ControlPoints == null)
                {
                    ControlPoints = ControlPointsList.Select(cartesianPoint => cartesianPoint.ToWideVector3()).ToArray();
                }
                return ControlPoints;
            }
        }
    }
}
