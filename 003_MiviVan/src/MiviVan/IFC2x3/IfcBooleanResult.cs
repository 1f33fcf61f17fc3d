/*
 * Reads a boolean CSG node, made of an operator and two operand children, stores the operator as a
 * byte for serialization, and renders the node by turning each operand into a BSP tree and
 * combining the trees. Operands that are boolean results recurse through BuildBSP; other items are
 * first tessellated with BuildFaceList. The RenderContext passed down the recursion supplies the
 * random source, the tessellation context and a stack of enclosing bounding boxes. CSGResult and
 * FindStyleItems walk the same operand tree to build text and to collect styles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// Part of IfcGeometricModelResource type definition.
    /// </summary>
    /// <remarks>Circular references between <see cref="IfcBooleanResult"/> instances are not allowed.
    /// 
    /// Subtypes of this supertype (are typed by): <see cref="IfcBooleanClippingResult"/>.</remarks>
    /// <remarks>Please refer to ISO 10303-42 and a publication of the Open Geometry Consortium for a
    /// description of Constructive Solid Geometry.
    /// Please refer to ISO 10303-42 and a publication of the Open Geometry Consortium for a description of
    /// Boundary Representations of Solids and Surfaces.</remarks>
    [ApexResource( ClassID.IfcBooleanResult )]
	public class IfcBooleanResult : IfcGeometricRepresentationItem
	{
        public new const string TypeName = "IFCBOOLEANRESULT";

        public override Type[] ParentTypes => new[] { typeof( IfcRepresentation ), typeof( IfcBooleanOperand ) };

        /// <summary>
        /// Kept as a byte so Serialize can write it directly; Operator casts it back to the enum.
        /// </summary>
        private byte boolOperator;
        [ApexResource( 301 )]
		public virtual IfcBooleanOperator Operator => (IfcBooleanOperator)boolOperator;
        [ApexResource( 302 )]
        public IfcBooleanOperand FirstOperand => GetChild<IfcBooleanOperand>(this, 0);
        [ApexResource( 303 )]
        public IfcBooleanOperand SecondOperand => GetChild<IfcBooleanOperand>(this, 1);

        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            // The base receives compress false, so sub-nodes are compressed only once, at the end
            // of this method, after both operands are assigned.
            base.AssignAttributes( parent, context, false );

            boolOperator = (byte)GetEnum<IfcBooleanOperator>(this);
            // Attribute indices 1 and 2 become the children that FirstOperand and SecondOperand
            // read at child indices 0 and 1.
            IfcSelect.AssignAttributes<IfcBooleanOperand>(this, 1, context, compress);
            IfcSelect.AssignAttributes<IfcBooleanOperand>(this, 2, context, compress);
            CompressSubNodes( this );
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref boolOperator);
        }

        /// <summary>
        /// Solid models, half spaces and CSG primitives are printed with ToString; any other
        /// operand is expanded recursively, e.g. "((A DIFFERENCE B) UNION C)".
        /// </summary>
        internal virtual string CSGResult()
        {
            var firstValue = FirstOperand.Value;
            var secondValue = SecondOperand.Value;

            string op1String;
            if( firstValue is IfcSolidModel || firstValue is IfcHalfSpaceSolid || firstValue is IfcCsgPrimitive3D )
                op1String = firstValue.ToString();
            else
                op1String = (firstValue as IfcBooleanResult).CSGResult();

            string op2String;
            if( secondValue is IfcSolidModel || secondValue is IfcHalfSpaceSolid || secondValue is IfcCsgPrimitive3D )
                op2String = secondValue.ToString();
            else
                op2String = (secondValue as IfcBooleanResult).CSGResult();

            return $"({op1String} {Operator} {op2String})";
        }

        public override Geometry BuildFaceList( uint representationDiffuse, RenderContext context )
        {
            BSPTree tree = null;
            // Builds the tree up to five times and stops early when the build returns null or the
            // tree does not report IsLeaky, so the last attempt is kept even if it still leaks.
            for( var i = 0; i < 5; i++ )
            {
                tree = BuildBSP( representationDiffuse, context );
                if( tree == null || !tree.IsLeaky() ) break;
            }

            context.BadStats = true;

            Geometry r;
            if( tree != null )
            {
                var diffuse = DiffuseOr( representationDiffuse );
                tree.ColourSubtree(diffuse);
                // The colour is applied to the whole tree before its faces are collected, and each
                // triangle then ends its smoothing group.
                r = new Geometry( tree.FacesInAllNodes() );

                foreach (var tri in r)
                    tri.EndSmoothingGroup();
            }
            else
                r = new Geometry();

            return r;
        }

        /// <summary>
        /// Returns null when the first operand yields no geometry, or when the operator is not
        /// UNION and the first tree has no faces; a second operand without geometry leaves the
        /// first tree unchanged.
        /// </summary>
        private BSPTree BuildBSP(uint representationDiffuse, RenderContext context)
        {
            var op1 = FirstOperand.Value as IfcGeometricRepresentationItem;

            BSPTree tree1;
            var boolResOp1 = op1 as IfcBooleanResult;
            if (boolResOp1 != null)
                tree1 = boolResOp1.BuildBSP(representationDiffuse, context);
            else
            {
                var g1 = op1.BuildFaceList(representationDiffuse, context);
                if (g1 == null)
                    return null;

                tree1 = new BSPTree(g1, context.BSPRandom, context.DDC.dc);
            }

            // Intersection or difference with an empty first operand is empty, so no tree is built
            // for the second operand.
            if (Operator != IfcBooleanOperator.UNION)
            {
                if (tree1 == null || !tree1.FacesInAllNodes().Any())
                    return null;
            }

            // A union with a first operand that yields no tree gives the second operand alone.
            if (tree1 == null)
            {
                var secondItem = SecondOperand.Value as IfcGeometricRepresentationItem;
                var secondBoolean = secondItem as IfcBooleanResult;
                if (secondBoolean != null)
                    return secondBoolean.BuildBSP(representationDiffuse, context);
                var gSecond = secondItem.BuildFaceList(representationDiffuse, context);
                return gSecond == null ? null : new BSPTree(gSecond, context.BSPRandom, context.DDC.dc);
            }

            // The stack is created on first use and is shared by every nested BuildBSP call made
            // with the same context.
            if (context.PreviousBSPRange == null)
                context.PreviousBSPRange = new Stack<WideRange3>();

            var op2 = SecondOperand.Value as IfcGeometricRepresentationItem;
            var boolResOp2 = op2 as IfcBooleanResult;
            BSPTree tree2;
            if (boolResOp2 != null)
            {
                // The first tree's bounding box stays on the stack while the second operand builds
                // and is popped right after, so pushes and pops stay balanced through the
                // recursion.
                context.PreviousBSPRange.Push(tree1.BoundingBox);
                if (context.PreviousBSPRange.Any())
                    context.PreviousBSPRange.Peek();
                tree2 = boolResOp2.BuildBSP(representationDiffuse, context);
                context.PreviousBSPRange.Pop();
            }
            else
            {
                context.PreviousBSPRange.Push(tree1.BoundingBox);
                if (context.PreviousBSPRange.Any())
                    context.PreviousBSPRange.Peek();
                var g2 = op2.BuildFaceList(representationDiffuse, context);
                context.PreviousBSPRange.Pop();
                // Here the second tree is not built and the first tree is returned as is, whatever
                // the operator.
                if (g2 == null)
                    return tree1;

                tree2 = new BSPTree(g2, context.BSPRandom, context.DDC.dc);
            }

            return AOpB(boolResOp1, tree1, Operator, boolResOp2, tree2, context.BSPRandom, context);
        }

        /// <summary>
        /// Perform any set-theoretic boolean operation on 2 geometries, as defined by
        /// <see cref="IfcBooleanOperator"/>: union, intersection or difference (aka subtract)
        /// </summary>
        public static Geometry AOpB(IfcNode firstNode, Geometry first, IfcBooleanOperator _operator, IfcNode secondNode, Geometry second, Random rnd, IfcRepresentationItem itemContext, RenderContext context)
        {
            // With first holding 3 faces and second holding 0, DIFFERENCE or UNION returns first,
            // while INTERSECTION returns null.
            if (first == null || second == null)
                return null;

            if (first.Count == 0 || second.Count == 0)
            {
                if (first.Count > 0 && (_operator == IfcBooleanOperator.DIFFERENCE || _operator == IfcBooleanOperator.UNION))
                    return first;

                if (second.Count > 0 && _operator == IfcBooleanOperator.UNION)
                    return second;

                return null;
            }

            var ddc = context.DDC.dc;
            // Both inputs are copied into new Geometry objects bound to itemContext before they
            // become trees; the merged faces are read back into a fresh Geometry.
            var firstTree = new BSPTree(new Geometry(first, itemContext, true), rnd, ddc);
            var secondTree = new BSPTree(new Geometry(second, itemContext, true), rnd, ddc);
            var result = AOpB(firstNode, firstTree, _operator, secondNode, secondTree, rnd, context);
            return new Geometry(result.FacesInAllNodes());
        }

        /// <summary>
        /// The first tree is changed in place and returned, so callers must not reuse it as an
        /// unmodified operand; any operator other than DIFFERENCE or INTERSECTION is treated as a
        /// union.
        /// </summary>
        private static BSPTree AOpB(IfcNode firstNode, BSPTree first, IfcBooleanOperator _operator, IfcNode secondNode, BSPTree second, Random rnd, RenderContext context)
        {
            var ddc = context.DDC.dc;

            var f = first;
            switch (_operator)
            {
                case IfcBooleanOperator.DIFFERENCE:
                    f.InPlaceSubtract(second, rnd, ddc);
                    break;
                case IfcBooleanOperator.INTERSECTION:
                    f.InPlaceIntersect(second, rnd, ddc);
                    break;
                case IfcBooleanOperator.UNION:
                default:
                    f.InPlaceUnion(second, rnd, ddc);
                    break;
            }

            // After the merge, RemoveBigJunkFaces runs on the combined tree with the render
            // context.
            f.RemoveBigJunkFaces(context);

            return f;
        }

        /// <summary>
        /// Collects this item's own styled item first, then those of each operand that is a
        /// representation item, recursing through nested boolean results.
        /// </summary>
        internal override List<IIfcStyledItem> FindStyleItems()
        {
            var result = new List<IIfcStyledItem>();
            if (StyledItem != null)
                result.Add(StyledItem);

            var irep1 = FirstOperand.Value as IfcRepresentationItem;
            if (irep1 != null)
            {
                var style1 = irep1.FindStyleItems();
                result.AddRange(style1);
            }

            irep1 = SecondOperand.Value as IfcRepresentationItem;
            if (irep1 != null)
            {
                var style2 = irep1.FindStyleItems();
                result.AddRange(style2);
            }

            return result;
        }
    }
}
