/*
 * Base for B-spline surfaces. It reads the u and v degrees, surface form and three flags from the
 * node's attributes and archives them after the base fields in that order. The control grid is not
 * a field: ControlPointsList fetches attribute 2 as a jagged array of points on each read.
 * ControlPointsAs2DArray converts that grid into WideVector3 rows for the geometry code.
 */
using Apex;

namespace MiviVan.IFC4
{
    //ENTITY IfcBSplineSurface
    //SUBTYPE OF (IfcBoundedSurface)

    public abstract class IfcBSplineSurface : IfcBoundedSurface
    {
        private int uDegree;

        [ApexResource(310)]
        public int UDegree { get { return uDegree; } }

        private int vDegree;

        [ApexResource(311)]
        public int VDegree { get { return vDegree; } }

        [ApexResource(312)]
        public IfcCartesianPoint[][] ControlPointsList
        {
            get
            {
                // Because required is false, the grid may be missing; ControlPointsAs2DArray
                // treats a null grid or null row as empty.
                return GetJaggedArray<IfcCartesianPoint>((IfcNode)this, 2, required: false);
            }
        }

        private sbyte surfaceForm;

        [ApexResource(313)]
        public IfcBSplineSurfaceForm SurfaceForm { get { return (IfcBSplineSurfaceForm)surfaceForm; } }

        private bool uClosed;

        [ApexResource(314)]
        public bool UClosed { get { return uClosed; } }

        private bool vClosed;

        [ApexResource(315)]
        public bool VClosed { get { return vClosed; } }

        private bool selfIntersect;

        [ApexResource(316)]
        public bool SelfIntersect { get { return selfIntersect; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // Position 2, the control grid, is read on demand through ControlPointsList, so it is
            // skipped here.
            this.uDegree = IfcNode.GetInt(this, 0);
            this.vDegree = IfcNode.GetInt(this, 1);
            // CntrlPointList = 2
            this.surfaceForm = IfcNode.GetEnum<IfcBSplineSurfaceForm>(this, 3);
            this.uClosed = IfcNode.GetValue(this, 4, false);
            this.vClosed = IfcNode.GetValue(this, 5, false);
            this.selfIntersect = IfcNode.GetValue(this, 6, false);

        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // The same order is used for reading and writing, so it must not change without
            // changing the archive layout.
            ar.Serialize(ref uDegree); ;
            ar.Serialize(ref vDegree);
            ar.Serialize(ref surfaceForm);
            ar.Serialize(ref uClosed);
            ar.Serialize(ref vClosed);
            ar.Serialize(ref selfIntersect);
        }

        /// <summary>
        /// Builds one output row for each source row, converting each point; a null grid gives an
        /// empty array and a null row an empty row. Example: rows of 4 points, null and 3 points
        /// give rows of lengths 4, 0 and 3.
        /// </summary>
        public WideVector3[][] ControlPointsAs2DArray()
        {
            var source = ControlPointsList;
            int n = source?.Length ?? 0;
            var result = new WideVector3[n][];
            for (int j = 0; j < n; j++)
            {
                int m = source[j]?.Length ?? 0;
                var subResult = result[j] = new WideVector3[m];
                for (int i = 0; i < m; i++)
                {
                    subResult[i] = source[j][i].ToWideVector3();
                }
            }
            return result;
        }
    }
}
