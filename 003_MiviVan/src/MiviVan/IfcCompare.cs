/*
 * Compares two trees of Apex.INode objects and returns the first difference as a NodeMismatch, or
 * null when none is found. TreeCompare walks the child Nodes arrays and calls NodeCompare in
 * shallow mode on each pair of nodes. NodeCompare checks the runtime type and child count, then
 * each readable entity property chosen by the node's schema. It recurses into node-valued
 * properties, and a shared parents list holds the node pairs on the current path so that cycles
 * end the recursion. Floats are rounded to DecimalPrecision before they are compared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using static MiviVan.IfcCompare;

namespace MiviVan
{
    public static class IfcCompare
    {
        /// <summary>
        /// When comparing floating point values, round to this number of decimals to avoid constant
        /// mismatches due to aggrogated floating point errors
        /// </summary>
        public static int DecimalPrecision { get; set; }
        public static bool IfcStringCompare { get; set; }

        static IfcCompare()
        {
            // Six decimals by default, so 2.0000001f and 2.0000004f both round to 2.0 and count as
            // equal.
            DecimalPrecision = 6;
        }

        /// <summary>
        /// Holds the two nodes being compared, the values that differed (null for structural
        /// checks) and a label naming the failed check, such as "Type" or "Property: Name".
        /// </summary>
        public class NodeMismatch
        {
            public Apex.INode Node1 { get; set; }
            public Apex.INode Node2 { get; set; }
            public string message { get; set; }
            public object Value1 { get; set; }
            public object Value2 { get; set; }

            public NodeMismatch(Apex.INode n1, Apex.INode n2, object v1, object v2, string mess)
            {
                Node1 = n1;
                Node2 = n2;
                Value1 = v1;
                Value2 = v2;
                message = mess;
            }
        }

        public static NodeMismatch TreeCompare(Apex.INode n1, Apex.INode n2)
        {
            // Shallow mode only checks the lengths of node-array properties; the child Nodes are
            // compared by the loop below, and NodeCompare skips the property named "Nodes".
            NodeMismatch nm = NodeCompare(n1, n2, null, true);
            if (nm == null)
            {
                if (n1.Nodes != null && n1.Nodes.Length > 0 && n2.Nodes == null)
                    return new NodeMismatch(n1, n2, null, null, "Nodes");
                if (n1.Nodes != null)           
                    for (int i = 0; i < n1.Nodes.Length; i++)
                    {
                        // Indexing n2.Nodes by n1's count relies on NodeCompare having already
                        // rejected unequal Nodes lengths when both arrays exist.
                        nm = TreeCompare(n1.Nodes[i], n2.Nodes[i]);
                        if (nm != null) return nm;
                    }
            }
            return nm;
        }

        public static NodeMismatch NodeCompare(Apex.INode n1, Apex.INode n2, List<Apex.INode> parents, bool shallow = false)
        {
            // A top-level call seeds the path with the root pair; recursive calls pass in and
            // extend the same list.
            if (parents == null)
            {
                parents = new List<Apex.INode>(new Apex.INode[] { n1, n2 });
            }
            else
            {
                // A node already on the current path means a cycle, so the pair is treated as
                // equal instead of recursing forever.
                if (parents.Contains(n1) || parents.Contains(n2)) return null;
                parents.AddRange(new Apex.INode[] { n1, n2 });
            }

            if (n1.GetType() != n2.GetType())
                return new NodeMismatch(n1, n2, null, null, "Type");

            if (n1.Nodes != null && n2.Nodes != null && n1.Nodes.Length != n2.Nodes.Length)
                return new NodeMismatch(n1, n2, null, null, "Nodes");


            // The schema taken from n1 decides which properties GetEntityProperties returns for
            // comparison.
            IfcFileSchema.gs s = (n1 as IfcNode).Schema;

            PropertyInfo[] props = IfcNode.GetEntityProperties(n1.GetType(), s);
            foreach (PropertyInfo prop in props)
            {
                try
                {
                    if (!prop.CanRead || prop.Name == "Nodes") continue;

                    object o1 = prop.GetValue(n1, null),
                           o2 = prop.GetValue(n2, null);

                    if (o1 == null && o2 == null) continue;

                    // A null on one side and a blank or whitespace-only string on the other are
                    // treated as equal.
                    if (o1 == null && o2 is string && o2.ToString().Trim().Length == 0) continue;
                    if (o2 == null && o1 is string && o1.ToString().Trim().Length == 0) continue;
                    
                    
                    // Only o1 is checked here; when o2 alone is null, the later branches fail on
                    // Equals and report the property.
                    if (o1 == null)
                        return new NodeMismatch(n1, n2, o1, o2, "Property: " + prop.Name);
                    
                    else if (o1 is IfcNode && o2 is IfcNode)
                    {
                        NodeMismatch nm = NodeCompare((Apex.INode)o1, (Apex.INode)o2, parents, shallow);
                        if (nm != null) return nm;
                    }
                    else if (o1 is Apex.INode[] && o2 is Apex.INode[])
                    {
                        if (((Apex.INode[])o1).Length != ((Apex.INode[])o2).Length)
                            return new NodeMismatch(n1, n2, o1, o2, "Node Array Length: " + prop.Name);
                        if (shallow) continue;

                        for (int i = 0; i < ((Apex.INode[])o1).Length; i++)
                        {
                            // These recursive calls use the default non-shallow mode, so array
                            // elements are compared in full, including their own node arrays.
                            NodeMismatch nm = NodeCompare(((Apex.INode[])o1)[i], ((Apex.INode[])o2)[i], parents);
                            if (nm != null) return nm;
                        }
                    }
                    else if ((o1 is Array) && (o2 is Array))
                    {
                        // Null and empty strings are dropped before counting, so { "a", "", null }
                        // matches { "a" }.
                        if (o1 is string[])
                            o1 = ((string[])o1).Where<string>(s1 => !string.IsNullOrEmpty(s1)).ToArray();
                        if (o2 is string[])
                            o2 = ((string[])o2).Where<string>(s2 => !string.IsNullOrEmpty(s2)).ToArray();


                        if (((Array)o1).Length != ((Array)o2).Length)
                            return new NodeMismatch(n1, n2, o1, o2, "Property[]: " + prop.Name);
                        for (int i = 0; i < ((Array)o1).Length; i++)
                        {
                            object o1_i = ((Array)o1).GetValue(i),
                                    o2_i = ((Array)o2).GetValue(i);

                            // Array elements are compared with Equals, so float elements are not
                            // rounded the way single float properties are.
                            if (n1 is IfcNode && !o1_i.Equals(o2_i))
                                return new NodeMismatch(n1, n2, o1_i, o2_i, "Property: " + prop.Name);

                        }
                    }
                    else if (o1 is float && o2 is float)
                    {
                        double d1_cl = Math.Round(Convert.ToDouble((float)o1), IfcCompare.DecimalPrecision, MidpointRounding.AwayFromZero);
                        double d2_cl = Math.Round(Convert.ToDouble((float)o2), IfcCompare.DecimalPrecision, MidpointRounding.AwayFromZero);

                        if (d1_cl != d2_cl)
                            return new NodeMismatch(n1, n2, d1_cl, d2_cl, "Float Property: " + prop.Name);
                    }
                    else if (n1 is IfcNode)
                    {
                        if (!o1.Equals(o2))
                            return new NodeMismatch(n1, n2, o1, o2, "Property: " + prop.Name);

                    }
                }
                catch (Exception ex)
                {

                    throw ex;
                }
            }

            // Pops the pair pushed on entry, so a node shared by sibling branches is not mistaken
            // for a cycle later.
            parents.RemoveRange(parents.Count - 2, 2);
            return null;

        }


        /// <summary>
        /// Strips a leading "#" and the digits after it; for "#12 Wall" the scan stops at index 3
        /// and returns "Wall", while "#" alone or a name without "#" is returned as is.
        /// </summary>
        private static string RemoveStepID(string name)
        {
            if (name != null && name.Length > 1 && name.StartsWith("#"))
            {
                int id = 1;
                for (; id < name.Length; id++)
                {
                    if (!Char.IsDigit(name[id]))
                        break;
                }
                return name.Substring(id).TrimStart();
            }
            else
                return name;
        }
    }
}
