/*
 * Holds one CSG boolean of two operands and turns it into faces through BSP trees.
 * AssignAttributes reads the operator into op and attaches the two operands, which later come back
 * as children 0 and 1. BuildFaceList asks BuildBSP for a tree. BuildBSP recurses down nested
 * boolean results and builds a tree for each other operand from that operand's own face list. It
 * then joins the two trees with the static AOpB, which changes the first tree in place. CSGResult
 * and FindMaterialStyleItems walk the same operand tree to give a text form and the style items
 * found.
 */
namespace MiviVan.IFC4
{
    using Apex;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    [ApexResource(ClassID.IfcBooleanResult4)]
    public class IfcBooleanResult : IfcGeometricRepresentationItem
    {
        public const string TypeName = "IFCBOOLEANRESULT";
        /// <summary>
        /// Operator kept as its sbyte value; Operator and BuildBSP cast it back to
        /// IfcBooleanOperator, and it is the only field Serialize writes past the base.
        /// </summary>
        private sbyte op;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // Attribute 0 is the operator; attributes 1 and 2 are the operands, read as selects
            // with compression forced on whatever compress says.
            op = GetEnum<IfcBooleanOperator>(this, 0);
            IfcSelect.AssignAttributes<IfcBooleanOperand>(this, 1, context, true);
            IfcSelect.AssignAttributes<IfcBooleanOperand>(this, 2, context, true);
            if (compress)
            {
                CompressSubNodes(this);
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref op);
        }

        public override string ToString()
        {
            return this.CSGResult();
        }

        /// <summary>
        /// Builds text such as DIFFERENCE(A and B) recursively: an operand that is a solid model,
        /// half space or CSG primitive prints through its own ToString, and any other operand is
        /// expanded as a nested boolean result.
        /// </summary>
        internal virtual string CSGResult()
        {
            IfcNode first = FirstOperand.Value;
            IfcNode second = SecondOperand.Value;
            string firstText = ((!(first is IfcSolidModel) && !(first is IfcHalfSpaceSolid)) && !(first is IfcCsgPrimitive3D)) ? (first as IfcBooleanResult).CSGResult() : first.ToString();
            return string.Format("{0}({1} and {2})", Operator, firstText, (second is IfcSolidModel) || (second is IfcHalfSpaceSolid) || (second is IfcCsgPrimitive3D) ? second.ToString() : (second as IfcBooleanResult).CSGResult());
        }

        public override Geometry BuildFaceList(uint representationDiffuse, double scaleGuideline, RenderContext context)
        {
            BSPTree tree = null;
            Geometry geometry;
            // Rebuilds the tree up to five times while it comes back leaky; construction draws on
            // context.BSPRandom, so a later attempt can split differently. The last tree is used
            // even if it is still leaky, and a null tree stops the loop at once.
            for (int attempt = 0; attempt < 5; attempt++)
            {
                tree = this.BuildBSP(representationDiffuse, scaleGuideline, context);
                if (tree == null || !tree.IsLeaky())
                {
                    break;
                }
            }
            context.BadStats = true;
            if (tree == null)
            {
                geometry = new Geometry();
            }
            else
            {
                // Colours the faces with the item's own diffuse or the representation's, gathers
                // faces from all tree nodes, then ends the smoothing group of each face group.
                tree.ColourSubtree(DiffuseOr(representationDiffuse));
                geometry = new Geometry(tree.FacesInAllNodes());
                foreach (FlatGeometry faceGroup in geometry)
                {
                    faceGroup.EndSmoothingGroup();
                }
            }
            return geometry;
        }

        /// <summary>
        /// Returns null for an empty result. A nested boolean operand recurses; any other operand
        /// is meshed with BuildFaceList and put into a fresh tree, and a null face list from the
        /// first operand drops the whole result.
        /// </summary>
        BSPTree BuildBSP(uint representationDiffuse, double scaleGuideline, RenderContext context)
        {
            BSPTree secondTree;
            BSPTree firstTree;
            IfcGeometricRepresentationItem firstItem = FirstOperand.Value as IfcGeometricRepresentationItem;
            IfcBooleanResult firstResult = firstItem as IfcBooleanResult;
            if (firstResult != null)
            {
                firstTree = firstResult.BuildBSP(representationDiffuse, scaleGuideline, context);
            }
            else
            {
                Geometry firstGeometry = firstItem.BuildFaceList(representationDiffuse, scaleGuideline, context);
                if (firstGeometry == null)
                {
                    return null;
                }
                firstTree = new BSPTree(firstGeometry, context.BSPRandom, context.DDC.dc);
            }
            // Any operator other than UNION with an empty first operand gives nothing, so
            // the whole result is dropped; for UNION the empty first tree is kept and
            // combined.
            if (((IfcBooleanOperator)op != IfcBooleanOperator.UNION) && ((firstTree == null) || !firstTree.FacesInAllNodes().Any<FlatGeometry>()))
            {
                return null;
            }
            IfcGeometricRepresentationItem secondItem = SecondOperand.Value as IfcGeometricRepresentationItem;
            IfcBooleanResult secondResult = secondItem as IfcBooleanResult;
            if (secondResult != null)
            {
                secondTree = secondResult.BuildBSP(representationDiffuse, scaleGuideline, context);
            }
            else
            {
                Geometry secondGeometry = secondItem.BuildFaceList(representationDiffuse, scaleGuideline, context);
                // A second operand with no face list leaves the first tree as the result, whatever
                // the operator.
                if (secondGeometry == null)
                {
                    return firstTree;
                }
                secondTree = new BSPTree(secondGeometry, context.BSPRandom, context.DDC.dc);
            }
            // Only UNION gets here with no first tree, and then the second tree alone is the
            // result.
            if (firstTree == null)
            {
                return secondTree;
            }
            return AOpB(firstResult, firstTree, (IfcBooleanOperator)op, secondResult, secondTree, context.BSPRandom, context);
        }

        /// <summary>
        /// Geometry form of the boolean: a null input gives null. With one side empty, DIFFERENCE
        /// or UNION keep a non-empty first, UNION keeps a non-empty second, and every other case is
        /// null; for example INTERSECTION with an empty second gives null. Otherwise both sides are
        /// copied with itemContext into trees and combined.
        /// </summary>
        public static Geometry AOpB(IfcNode firstNode, Geometry first, IfcBooleanOperator _operator, IfcNode secondNode, Geometry second, Random rnd, IfcRepresentationItem itemContext, RenderContext context)
        {
            if ((first == null) || (second == null))
            {
                return null;
            }
            if ((first.Count == 0) || (second.Count == 0))
            {
                if ((first.Count > 0) && ((_operator == IfcBooleanOperator.DIFFERENCE) || (_operator == IfcBooleanOperator.UNION)))
                {
                    return first;
                }
                if ((second.Count > 0) && (_operator == IfcBooleanOperator.UNION))
                {
                    return second;
                }
                return null;
            }
            IDC dc = context.DDC.dc;

            BSPTree tree = new BSPTree(new Geometry(first, itemContext, true), rnd, dc);
            BSPTree tree2 = new BSPTree(new Geometry(second, itemContext, true), rnd, dc);
            return new Geometry(AOpB(firstNode, tree, _operator, secondNode, tree2, rnd, context).FacesInAllNodes());
        }

        /// <summary>
        /// Applies the operator to first in place and returns that same tree, so the caller's first
        /// tree is changed. Any operator other than DIFFERENCE or INTERSECTION is treated as union.
        /// </summary>
        private static BSPTree AOpB(IfcNode firstNode, BSPTree first, IfcBooleanOperator _operator, IfcNode secondNode, BSPTree second, Random rnd, RenderContext context)
        {
            IDC dc = context.DDC.dc;

            // Perform A op B

            BSPTree tree = first;

            switch (_operator)
            {
                case IfcBooleanOperator.DIFFERENCE:
                    tree.InPlaceSubtract(second, rnd, dc);
                    break;
                case IfcBooleanOperator.INTERSECTION:
                    tree.InPlaceIntersect(second, rnd, dc);
                    break;
                case IfcBooleanOperator.UNION:
                default:
                    tree.InPlaceUnion(second, rnd, dc);
                    break;
            }

            tree.RemoveBigJunkFaces(context, null);
            return tree;
        }

        /// <summary>
        /// Collects this item's own style first, then the first operand's and the second's, each
        /// found recursively; duplicates are kept, and an operand that is not a representation item
        /// adds nothing.
        /// </summary>
        internal override List<IIfcStyledItem> FindMaterialStyleItems()
        {
            List<IIfcStyledItem> list = new List<IIfcStyledItem>();
            if (StyledItem != null)
            {
                list.Add(StyledItem);
            }
            IfcRepresentationItem item = FirstOperand.Value as IfcRepresentationItem;
            if (item != null)
            {
                list.AddRange(item.FindMaterialStyleItems());
            }
            item = SecondOperand.Value as IfcRepresentationItem;
            if (item != null)
            {
                list.AddRange(item.FindMaterialStyleItems());
            }
            return list;
        }

        /// <summary>
        /// Operands are children 0 and 1, while among the entity's attributes they are 1 and 2,
        /// because the operator comes first and is held in op.
        /// </summary>
        [ApexResource(0x137)]
        public IfcBooleanOperand FirstOperand =>
            GetChild<IfcBooleanOperand>(this, 0);

        [ApexResource(0x136)]
        public MiviVan.IFC4.IfcBooleanOperator Operator =>
            ((MiviVan.IFC4.IfcBooleanOperator) op);

        [ApexResource(0x138)]
        public IfcBooleanOperand SecondOperand =>
            GetChild<IfcBooleanOperand>(this, 1);
    }
}
