/*
 * Base for IFC elements that have a tag, openings and quantities. RenderParts fixes the render
 * order for one element. It draws the element itself, then its aggregate children, then its
 * spatial and nested children, and finally its openings. Along the way it keeps a shared stack of
 * opening lists on the render context. GetVoids reads the top of that stack, so subtraction
 * applies to the element and to its aggregate parts but not to spatial or nested children.
 */
using Apex;
using System.Collections.Generic;
using System.Linq;

namespace MiviVan.IFC4
{
    public abstract class IfcElement : IfcProduct
    {
        private string tag;

        [ApexResource(340)]
        public string Tag
        {
            get
            {
                return tag;
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            tag = GetOptionalValue<string>(7);

        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref tag);
        }

        [DontSerializeTest]
        internal List<IfcFeatureElementSubtraction> openings;

        public List<IfcFeatureElementSubtraction> Voids
        {
            get
            {
                return this.openings;
            }
        }

        [ApexResource(215)]
        public IfcElementQuantity ElementQuantity
        {
            get
            {
                // Climbs to an ancestral IfcFileProducts, uses that node's parent as
                // IfcFileProducts, and returns the first property definition related to this
                // element that is an IfcElementQuantity. It returns null when there is no such
                // definition.
                return (from rt in ((this.GetAncestral<IfcFileProducts>().Parent as IfcFileProducts).definesByPropertiesRelationships.RelatedTo(this)) where rt is IfcElementQuantity select rt as IfcElementQuantity).FirstOrDefault();
            }
        }

        Matrix44 RelativeMatrix(in Matrix44 relativeTo, in Matrix44 b)
        {            
            // Returns b multiplied by the inverse of relativeTo, which gives b expressed in
            // relativeTo's frame.
            return (Matrix44)((Matrix)b * (Matrix)relativeTo.Inverted);
        }

        protected override void RenderParts(RenderContext context, in WideMatrix43 mainTransform, IfcProductRepresentation prodRep, bool renderSelf)
        {
            var ddc = context.DDC;

            var aggregateChildren = AggregateChildren(context).ToArray();
            var spatialChildren = SpatialChildren().ToArray();
            var nests = this.Nests;
            var nestChildren = nests == null ? null : (IEnumerable<IfcObjectDefinition>)(from nest in nests where nest is IfcProduct select nest as IfcProduct);

            var children = nestChildren != null ? nestChildren.ToArray() : new IfcNode[] { };

            var trailerCount = Voids != null ? Voids.Count : 0;

            // Counts every item that will be drawn, including the element itself when renderSelf
            // is true. For example, the element itself plus one opening gives 2, so the output is
            // embedded. The element alone gives 1, so it is not embedded.
            bool embedded = aggregateChildren.Length + spatialChildren.Length + children.Length + trailerCount + (renderSelf == false ? 0 : 1) > 1;

            if (embedded)
                context.Embed(ddc);

            

            // The stack is created lazily on first use. The element's openings are pushed before
            // the element and its aggregate children render, so GetVoids can see them.
            if(context.Voids == null)
                context.Voids = new Stack<List<IIfcFeatureElementSubtraction>>();
                    
                if (trailerCount > 0)
                {
                    context.Voids.Push(Voids.Cast<IIfcFeatureElementSubtraction>().ToList());
                }
            

            if (renderSelf)
                RenderIt(context, prodRep, mainTransform);

            var count = aggregateChildren.Length;

            if (count > 0)
            {
                Node.RenderNodes(context, aggregateChildren);
            }            

            count = spatialChildren.Length;

            if (count > 0)
            {
                var savedVoids = context.Voids;
                // Spatial children are rendered with no opening stack, so this element's openings
                // do not cut them. The saved stack is restored afterwards.
                context.Voids = null;
                Node.RenderNodes(context, spatialChildren);
                context.Voids = savedVoids;
            }

            count = children.Length;

            if (count > 0)
            {
                var savedVoids = context.Voids;
                context.Voids = null;
                Node.RenderNodes(context, children);
                context.Voids = savedVoids;
            }

            if (trailerCount > 0)
            {
                // The element's own list is popped before its openings are rendered, so the
                // openings are drawn without it on top of the stack.
                context.Voids.Pop();
                Node.RenderNodes(context, this.Voids);
            }

            if (embedded)
                context.Unembed();



        }
        protected override IIfcFeatureElementSubtraction[] GetVoids(RenderContext context)
        {
            // Returns the top opening list only when the stack has entries and CSG is enabled;
            // otherwise null, meaning no subtraction.
            if (context.Voids.Count > 0 && CSGEnabled)
            {
                return context.Voids.Peek().ToArray();
            }
            else
            {
                return null;
            }
        }
    }
}
