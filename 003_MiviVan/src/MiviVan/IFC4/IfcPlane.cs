/*
 * Maps between (u, v) and points on a plane that is defined by its placement alone. The placement
 * matrix and its inverse are built once per sample context. UVToPoint transforms uv by the forward
 * matrix, and PointToUV takes the XY part of the point in the plane's own frame.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcPlane4)]
    public class IfcPlane : IfcElementarySurface
    {
        private class LocalSampleContext : SampleContext
        {
            public WideMatrix43 Transform;
            public WideMatrix43 InvTransform;

            public LocalSampleContext(in WideMatrix43 transform)
            {
                Transform = transform;
                InvTransform = transform.Inverted;
            }
        }

        public const string TypeName = "IFCPLANE";

        public override int Dim { get { return 0; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            if (compress)
                IfcNode.CompressSubNodes(this);
        }

        public override SampleContext GetSampleContext(RenderContext context)
        {
            var transform = Position.Transform(context);

            return new LocalSampleContext(transform);
        }

        public override WideVector3 UVToPoint(in WideVector2 uv, SampleContext sampleContext)
        {
            return ((LocalSampleContext)sampleContext).Transform.TransformCoord(uv);
        }

        public override WideVector2 PointToUV(in WideVector3 point, SampleContext sampleContext)
        {
            // Only the in-plane coordinates are returned, so a point's distance from the plane has
            // no effect on its uv.
            return ((LocalSampleContext)sampleContext).InvTransform.TransformCoordXY(point);
        }
    }
}
