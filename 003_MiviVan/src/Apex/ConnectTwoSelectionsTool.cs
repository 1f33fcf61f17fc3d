/*
 * A tool that holds two selected products and an optional callback that runs when the mouse is
 * released. Init needs a portal and the first product. It builds a line from a point in front of
 * the camera to the nearest point on that product's world triangles, and it records how long this
 * took. Each mouse event asks for a repaint, and OnRender draws the stored measurement once it has
 * a value. A static self-test also checks the shortest connector between two random segments and
 * draws the result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using MiviVan;

namespace Apex
{
    public class ConnectTwoSelectionsTool : Tool
    {
        readonly IfcStub stubA;
        readonly IfcStub stubB;
        private ViewPort3D portal;

        /// <summary>
        /// Gets cached by calculations that happen on mouse move.
        /// </summary>
        private List<IGroup<WideVector3>> meshA;
        DistanceMeasurement shortConnection;
        WideLine3 connection;
        long milli;

        readonly Action finishFn;

        /// <summary>
        /// finishFn is optional; when it is null, OnUp still reports the release as handled.
        /// </summary>
        public ConnectTwoSelectionsTool(IfcStub stubA, IfcStub stubB, Action finishFn = null)
        {
            this.stubA = stubA;
            this.stubB = stubB;
            this.finishFn = finishFn;
        }

        public override bool OnUp()
        {
            if(finishFn != null)
            {
                finishFn();
            }
            return true;
        }

        public override bool Init(PickInfo pick)
        {
            portal = pick.PortalSafe;
            if (portal == null)
            {
                return false;
            }
            // Geometry work needs both a portal and stubA; either missing fails Init.
            if (this.stubA == null)
            {
                return false;
            }

            var stop1 = Stopwatch.StartNew();
            var cam = portal.Camera;
            // Inverting world-to-camera gives camera-to-world, so (0,0,10) maps to the world point
            // ten units along the camera's local Z, which is the start of the connection.
            var camWorldToViewport = cam.WorldToCamera.Inverted;
            var cameraPosition = camWorldToViewport.TransformCoord(new Vector3(0, 0, 10)).Wide;

            meshA = stubA.GetNonIndexedWorldTriangles();
            // With no triangles, connection keeps its previous value instead of querying a nearest
            // point.
            if (meshA.Count > 0)
            {
                // .Value assumes the nearest-point query yields a point whenever meshA has
                // triangles.
                connection = new WideLine3(
                    cameraPosition,
                    cameraPosition.NearestPointOnTriangles(meshA, false, null).Value);
            }
            milli = stop1.ElapsedMilliseconds;

            return true;
        }

        internal static void VisualStaticSnapToSomething(ViewPort3D portal, PickInfo pick)
        {
            var dc = portal.PlanView.DDC;
        }

        float ChooseEdgesMagnificationBoost(PickInfo pick)
        {
            // The boost is fixed, so the pick does not affect it.
            const float nominalBoost = 20f;
            return nominalBoost;
        }

        internal override void OnMouse(PickInfo pick)
        {
            // Repainting on every mouse event keeps the OnRender overlay in step with the cursor.
            this.PlanView.RequestRepaint();
            base.OnMouse(pick);
        }

        public override void OnRender(RenderContext context)
        {
            if (shortConnection != null)
            {
                Node.RenderNode(context, shortConnection);
            }
        }

        public static void ShortestBetweenSegsTest(IDC dc, DisplayList dList, Plan plan)
        {
            // An identity transform places the segment coordinates in the display list exactly as
            // given.
            dc.PushTransform(0);
            dc.LineWidth = 3;
            dc.SetDashStyle(0, 1, 0, 0);
            dc.Transform = Matrix.Identity;

            plan.Throb01();

            var r = new Random();
            WideLine3 A, B;
            var onA = true;
            var onB = false;
            var atPoint = false;
            var parallel = false;
            double distance;
            // The four flags choose what kind of random pair is generated, and distance receives
            // the generator's expected separation.
            WideLine3.GenerateRandomSegsForTesting(onA,onB,atPoint,parallel,r, out A,out B, out distance);

            var connector_actual = WideLine3.ShortestSegmentConnectingTwoSegments(A,B);

            // Test the connection is within segments

            var pointErr = connector_actual.Start.DistanceToLineSegment(A);
            // Each connector end must lie within 1e-6 of its own segment, otherwise the test
            // throws.
            if(pointErr > 0.000001)
            {
                throw new Exception("connector doesn't start on seg1");
            }
            pointErr = connector_actual.End.DistanceToLineSegment(B);
            if (pointErr > 0.000001)
            {
                throw new Exception("connector doesn't end on seg2");
            }

            // Test how close together they are.
            var dist_actual = connector_actual.Length;
            // onB is false here, so this branch is skipped and the result is always compared
            // against the slow scan.
            if (onB && atPoint)
            {
                // we need to split two lines and make a connection to each, so we can't expect distance to be optimal
                if (Math.Abs(dist_actual - distance) > 0.000001)
                {
                    throw new Exception("segments not as far apart as expected");
                }
            }
            else
            {
                var connector_test = WideLine3.ShortishSegmentConnectingTwoSegmentsViaSlowScanning(A,B, null);
                // The analytic connector may equal the slow-scan length but must never be longer.
                if(connector_actual.Length > connector_test.Length)
                {
                    throw new Exception("shortest between two segs missing a trick");
                }
            }

            // Inputs are drawn black at width 3 and the connector light sky blue at width 1,
            // inside the transform pushed above.
            dc.GroundColour = Color.Black.ARGB();
            dc.LineWidth = 3;
            dList.PlaceLineSegment(A.Narrow);
            dList.PlaceLineSegment(B.Narrow);

            dc.GroundColour = Color.LightSkyBlue.ARGB();
            dc.LineWidth = 1;
            dList.PlaceLineSegment(connector_actual.Narrow); // this should pass

            dc.PopTransform(0);
        }

    }
}
