/*
 * Represents an IFC Cartesian point whose coordinates are its IfcDefinedType child nodes, and
 * converts between those nodes and a WideVector3.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcCartesianPoint4)]
    public class IfcCartesianPoint : IfcPoint
    {
        public new const string TypeName = "IFCCARTESIANPOINT";

        /// <summary>
        /// The dimension is the child count, so a point with two coordinates reports 2.
        /// </summary>
        public override int Dim => GetChilds<IfcDefinedType>().Length;

        [ApexResource(350)]
        public IfcDefinedType[] Coordinates => GetChilds<IfcDefinedType>();

        public override string ToString()
        {
            return ToWideVector3().ToString();
        }

        /// <summary>
        /// Reads the first three children as X, Y and Z. IfcReal and IfcInteger values are taken,
        /// other child types and missing axes leave the default, and children past the third are
        /// ignored. Example: (IfcInteger 5, IfcReal 2.5) gives (5, 2.5, 0).
        /// </summary>
        public WideVector3 ToWideVector3()
        {
            WideVector3 vec = new WideVector3();

            var points = GetChilds<IfcDefinedType>();
            for (int i = 0, len = points.Length; i < len; i++)
            {
                switch (points[i])
                {
                    case IfcReal realNum:
                        switch (i)
                        {
                            case 0:
                                vec.X = realNum.Value;
                                break;
                            case 1:
                                vec.Y = realNum.Value;
                                break;
                            case 2:
                                vec.Z = realNum.Value;
                                break;
                        }
                        break;
                    case IfcInteger intNum:
                        switch (i)
                        {
                            case 0:
                                vec.X = intNum.Value;
                                break;
                            case 1:
                                vec.Y = intNum.Value;
                                break;
                            case 2:
                                vec.Z = intNum.Value;
                                break;
                        }
                        break;
                }
            }

            return vec;
        }

        public IfcCartesianPoint()
        {
        }

        /// <summary>
        /// Builds the child nodes from a float vector widened to double. dim 3 adds Z, and any
        /// other dim yields only X and Y.
        /// </summary>
        public IfcCartesianPoint(in Vector3 point, int dim)
        {
            var realX = new IfcReal((double)point.X);
            var realY = new IfcReal((double)point.Y);

            if (dim == 3)
            {
                var realZ = new IfcReal((double)point.Z);
                Nodes = new IfcReal[] { realX, realY, realZ };
            }
            else
                Nodes = new IfcReal[] { realX, realY };
        }
    }
}
