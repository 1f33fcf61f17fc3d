/*
 * Keeps a B-spline curve's scalar attributes in fields: degree, curve form, and the closed and
 * self-intersect flags. Its control points stay as child point nodes. AssignAttributes reads the
 * scalars from attribute positions 0, 2, 3 and 4, and Serialize writes them in that same order
 * after the base data. The protected vector array converts the child points to WideVector3 once
 * and caches them for derived curves.
 */
using Apex;
using System.Linq;

namespace MiviVan.IFC2x3
{
    public abstract class IfcBSplineCurve : IfcBoundedCurve
    {
        private bool closedCurve;

        private bool selfIntersect;

        private int degree;

        /// <summary>
        /// The curve form enum is stored as an sbyte and cast to IfcBSplineCurveForm on each read
        /// of CurveForm.
        /// </summary>
        private sbyte curveForm;

        private WideVector3[] ControlPoints = null;

        [Apex.ApexResource(310)]
        public int Degree
        {
            get
            {
                return degree;
            }
        }

        [Apex.ApexResource(311)]
        public IfcCartesianPoint[] ControlPointsList
        {
            get
            {
                return GetChilds<IfcCartesianPoint>();
            }
        }

        /// <summary>
        /// The dimension of the control points, as for a polyline.
        /// </summary>
        public override int Dim => ControlPointsList.First().Dim;

        [Apex.ApexResource(312)]
        public IfcBSplineCurveForm CurveForm
        {
            get
            {
                return (IfcBSplineCurveForm)curveForm;
            }
        }

        [Apex.ApexResource(313)]
        public bool ClosedCurve
        {
            get
            {
                return closedCurve;
            }
        }

        [Apex.ApexResource(314)]
        public bool SelfIntersect
        {
            get
            {
                return selfIntersect;
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // Position 1 is not read as a value here; the control points are reached as child
            // nodes through ControlPointsList.
            degree = GetInt(0);
            curveForm = GetEnum<IfcBSplineCurveForm>(2);
            closedCurve = GetValue(3, false);
            selfIntersect = GetValue(4, false);
        }

        public override void Serialize(Apex.Archive ar)
        {
            base.Serialize(ar);
            // The four fields follow the base data in this fixed order: degree, curve form, closed
            // flag, self-intersect flag.
            ar.Serialize(ref degree);
            ar.Serialize(ref curveForm);
            ar.Serialize(ref closedCurve);
            ar.Serialize(ref selfIntersect);
        }
        protected WideVector3[] ControlPointWideVector3Array
        {
            get
            {
                // The cache is not written by Serialize, so each new instance builds it on first
                // access and then returns the same array on every later read.
                if (ControlPoints == null)
                {
                    ControlPoints = ControlPointsList.Select(cartesianPoint => cartesianPoint.ToWideVector3()).ToArray();
                }
                
                return ControlPoints;
            }

        }
    }
}
