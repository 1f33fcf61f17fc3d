/*
 * Provides a point with double coordinates, built from two numbers, another DoublePoint or an
 * IntPoint. It also provides a PolyTree root node that tracks nodes in m_AllPolys alongside its
 * own direct children in m_Childs. Clear empties both lists. GetFirst returns the first child, or
 * null when there are no children.
 */
using System.Collections.Generic;

namespace ClipperLib
{
    public struct DoublePoint
    {
        public double X;
        public double Y;

        public DoublePoint(double x = 0, double y = 0) { X = x; Y = y; }
        public DoublePoint(DoublePoint dp) { X = dp.X; Y = dp.Y; }
        public DoublePoint(IntPoint ip) { X = ip.X; Y = ip.Y; }
    };

    // PolyTree & PolyNode classes

    public class PolyTree : PolyNode
    {
        internal List<PolyNode> m_AllPolys = new List<PolyNode>();

        public void Clear()
        {
            // Each entry is set to null before the list is cleared, which drops the references
            // held in the list.
            for (int i = 0; i < m_AllPolys.Count; i++)
                m_AllPolys[i] = null;
            m_AllPolys.Clear();
            m_Childs.Clear();
        }

        public PolyNode GetFirst()
        {
            if (m_Childs.Count > 0)
                return m_Childs[0];
            else
                return null;
        }

        public int Total
        {
            get
            {
                int result = m_AllPolys.Count;
                //with negative offsets, ignore the hidden outer polygon ...
                if (result > 0  && m_Childs[0] != m_AllPolys[0]) result--;
                return result;
            }
        }
    }

}
