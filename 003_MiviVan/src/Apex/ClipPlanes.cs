using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using MiviVan;
using Newtonsoft.Json;

namespace Apex
{
    /// <summary>
    /// A user-created clipping plane belongs to a portal, and has an ID for persistence.
    /// </summary>
    internal partial class UserClipPlane : Node
    {
        /// <summary>
        /// Counts every UserClipPlane ever constructed in this process; it is never decremented, so
        /// removed planes still consume a number.
        /// </summary>
        static int NCreatedEver;
        /// <summary>
        /// Stamped once in the constructor from the static counter, so the first plane built gets 1
        /// and later ones strictly larger values.
        /// </summary>
        internal int NthCreatedEver;
        /// <summary>
        /// ID of the hidden ClipPlaneDefCap (a subclass of PlaneDef) which we relate back to when we are saved.
        /// </summary>
        internal Guid ID { get; set; }

        /// <summary>
        /// The plane as it relates to the most recently drawn viewport.
        /// Is in both solar and world coordinates.
        /// </summary>
        internal Plane SolarPlane { get; set; }
        /// <summary>
        /// Derived on each call from SolarPlane and the given view, so it follows the most recent
        /// solar plane and whichever view is passed.
        /// </summary>
        internal Plane WorldPlane(Plan.View planView) => planView.SolarToWorld(SolarPlane);

        /// <summary>
        /// Same conversion as WorldPlane, applied to the centre of gravity held in solar
        /// coordinates.
        /// </summary>
        internal WideVector3 CogWorld(Plan.View planView) => planView.SolarToWorld(CogSolar);
        internal WideVector3 CogSolar { get; private set; }

        /// <summary>
        /// The plane's handle sits at the centre of its visible outline: that point in solar
        /// space and where it shows in the view. A plane with no outline keeps its old centre.
        /// </summary>
        private void CalculateCOGs(IDC dc, ViewPort3D portal, Frustum frustum)
        {
            if (Loop3DSolar == null || Loop3DSolar.VertexCount == 0)
                return;
            CogSolar = Loop3DSolar.AveragePoint();
            CogPick = new WideMatrix44(portal.WorldToPick).TransformCoord(CogWorld(portal.PlanView));
        }
        internal WideVector3 CogPick { get; private set; }

        /// <summary>
        /// Signifies the 3D plane is 'unset'.
        /// </summary>
        internal bool IsInvalid => SolarPlane.Normal.LengthSquared == 0;

        /// <summary>
        /// Position of this plane in the resultPlanes array it was built from; RecreatePlaneDetails
        /// uses it to look back into that array.
        /// </summary>
        internal int Index;

        internal Geometry.LoopyFace Loop3DSolar;

        /// <summary>
        /// Each construction bumps the shared counter before recording it, so numbering starts at
        /// 1, not 0.
        /// </summary>
        internal UserClipPlane() => NthCreatedEver = ++NCreatedEver;

        /// <summary>
        /// Reads Loop3DSolar.VertexCount, so it expects a loop to have been assigned; planes built
        /// in RecreatePlaneDetails always get one.
        /// </summary>
        public override string ToString() => string.Format("User Clip (ind {0}) {1} with {2} point poly", Index, SolarPlane, Loop3DSolar.VertexCount);
        internal UserClipPlaneCollection ParentCollection => Parent as UserClipPlaneCollection;

        /// <param name="pick">Defines the context, the cursor state.</param>
        /// <param name="chord">What just happened, such as mousedown with lmb.</param>
        /// <returns>Returns an optional action, typically a Tool instance, such as a RotateTool or PanAndZoomTool.</returns>
        public override object OnMouse(PickInfo pick, MouseChord chord)
        {
            // The view is read before the switch because the drag and menu branches both need its
            // cursor action and menu state.
            var planView = pick.PortalSafe.PlanView;
            {

                switch (chord.Summary)
                {
                    case "m": // do nothing on mouse move - yet we still need a pick callback on mouse move to get prehighlight glowy machine to work.
                        return null;

                    // The cursor action picks which kind of drag tool is returned; AddClipPlane
                    // falls through to return null.
                    case "l": // return a tool for slanting or translating the plane on drag, or null if just hovering:
                        switch (planView.CursorAction)
                        {
                            case GizmoPickAction.AddClipPlane:
                                break;
                            case GizmoPickAction.PullClipPlane:
                                // A pending one-shot action is cancelled before handing over the
                                // tool, so the same action does not fire again on the next click.
                                planView.CancelCursorAction();
                                return new PlanePushTool(AlignCameraDOF.PlanePush, ParentCollection, this, planView);

                            case GizmoPickAction.SlantClipPlane:
                                planView.CancelCursorAction();
                                return new PlanePushTool(AlignCameraDOF.PlaneSlant, ParentCollection, this, planView);

                            case GizmoPickAction.TurnClipPlane:
                                planView.CancelCursorAction();
                                return new PlanePushTool(AlignCameraDOF.PlaneTurn, ParentCollection, this, planView);

                            // With no special cursor action, a left press on the plane starts a
                            // plain push along its normal.
                            default:
                                return new PlanePushTool(AlignCameraDOF.PlanePush, ParentCollection, this, planView);
                        }

                        return null; // starts when we start _dragging_ the plane, not on mouse down

                    case "rr": // do a context menu popup

                        // Stops the default context menu, so only the plane menu built below
                        // appears.
                        chord.PreventContextMenu();

                        var portal = pick.PortalSafe;
                        // The menu lookup depends on the storage def registered under this plane's
                        // ID; a def that is not a PlaneDefAndCap leaves planeDefCap null.
                        var planeDef = portal.planeStorage.GetPlaneDef(this.ID);

                        var planeDefCap = planeDef as PlaneDefAndCap;
                        // OnShowMenu is given the chance to handle the popup first; the menu below
                        // is built only when it returns false.
                        if (!planView.OnShowMenu(true, planeDefCap?.ID ?? this.ID))
                        {


                        if (planView.ContextMenuEnabled)
                        {

                            var conMenu = new System.Windows.Forms.ContextMenuStrip();
                            var invertPlaneMenuItem = new ToolStripMenuItem(Language.Lookup("PlaneInvert"));
                            invertPlaneMenuItem.Click += (sender, args) =>
                            {
                                Click_FlipThisPlane(portal);
                            };
                            var hideThisPlaneItem = new ToolStripMenuItem(Language.Lookup("PlaneHide"));
                            hideThisPlaneItem.Click += (sender, args) =>
                            {
                                Click_HideThisPlane(portal);
                            };

                            var addCrossSectionMenuItem = new ToolStripMenuItem(Language.Lookup("PlaneAddSolidCap"));
                            addCrossSectionMenuItem.Click += (sender, args) =>
                            {
                                Click_GenerateCrossSection(planView);
                            };


                            var recolorPlaneMenuItem = new ToolStripMenuItem(Language.Lookup("PlaneChooseColour"));
                            recolorPlaneMenuItem.Click += (sender, args) =>
                            {
                                Click_RecolourPlane(portal);
                            };
                            var deleteThisPlaneMenuItem = new ToolStripMenuItem(Language.Lookup("PlaneDelete"));
                            deleteThisPlaneMenuItem.Click += (sender, args) =>
                            {
                                // Uses pick.Portal rather than the PortalSafe value captured
                                // above, unlike the other menu items.
                                Click_RemoveThisPlane(pick.Portal);
                            };


                            var hideThisManipulatorMenuItem = new ToolStripMenuItem(Language.Lookup("PlaneHideManipulator"));
                            hideThisManipulatorMenuItem.Click += (sender, args) =>
                            {
                                Click_HideManipulator(portal);
                            };

                            var slantPlaneMenuItem = new ToolStripMenuItem(Language.Lookup("PlaneSlant"));
                            slantPlaneMenuItem.Click += (sender, args) =>
                            {
                                EditPlane(portal, AlignCameraDOF.PlaneSlant);
                            };
                            var protractPlaneMenuItem = new ToolStripMenuItem(Language.Lookup("PlaneTurn"));
                            protractPlaneMenuItem.Click += (sender, args) =>
                            {
                                EditPlane(portal, AlignCameraDOF.PlaneTurn);
                            };
                            var translatePlaneMenuItem = new ToolStripMenuItem(Language.Lookup("PlanePull"));
                            translatePlaneMenuItem.Click += (sender, args) =>
                            {
                                EditPlane(portal, AlignCameraDOF.PlanePush);
                            };

                            conMenu.Items.AddRange(new ToolStripItem[] {
                                invertPlaneMenuItem,

                                slantPlaneMenuItem,
                                protractPlaneMenuItem,
                                translatePlaneMenuItem,
                                new ToolStripSeparator(),

                                addCrossSectionMenuItem,
                                recolorPlaneMenuItem,
                                hideThisPlaneItem,
                                hideThisManipulatorMenuItem,
                                deleteThisPlaneMenuItem,
                            });
                            // Shown at the cursor converted to client coordinates; InvokeOrNot
                            // marshals onto the view's UI thread when called from elsewhere.
                            planView.InvokeOrNot(() => conMenu.Show(planView, planView.PointToClient(System.Windows.Forms.Cursor.Position)));
                        }
                    }
                        break; // end context menu section

                    default:
                        break;
                }
            }
            return null;
        }
        /// <summary>
        /// Maps a plane editing mode onto the matching cursor action.
        /// </summary>
        public static GizmoPickAction AlignCameraDofToGizmoPickAction(AlignCameraDOF mode)
        {
            switch (mode)
            {
                case AlignCameraDOF.PlaneSlant:
                    return GizmoPickAction.SlantClipPlane;
                case AlignCameraDOF.PlaneTurn:
                    return GizmoPickAction.TurnClipPlane;
                case AlignCameraDOF.PlanePush:
                    return GizmoPickAction.PullClipPlane;
            }
            // Only the three plane editing modes map to a cursor action; any other mode ends up
            // here.
            throw new ArgumentException("Unexpected mode");
        }

        internal void EditPlane(ViewPort3D portal, AlignCameraDOF mode)
        {
            var planView = portal.PlanView;
            // Drops any pending wait for a click, so only the tool set below reacts to the next
            // click.
            planView.DontWaitForClickAnyMore();
            planView.SetCursor(Cursors.Cross, false);
            // Set the action
            planView.CursorAction = AlignCameraDofToGizmoPickAction(mode);
            // The tool is created lazily on the next left click; until then the crosshair cursor
            // and CursorAction signal the chosen mode.
            planView.StartToolOnNextClick("l", () => new PlanePushTool(mode, ParentCollection, this, planView), true);
        }

        void Click_HideManipulator(ViewPort3D portal)
        {
            // Only the manipulator is hidden; the plane still clips. Edges are recomputed because
            // PlaceEdges draws only the edges of planes that show their manipulator.
            portal.planeStorage.GetPlaneDef(ID).ShowManipulator = false;
            portal.RememberToUpdatePlaneEdges();
            portal.PlanView.RequestRepaint();
        }

        void Click_RecolourPlane(ViewPort3D portal)
        {
            var planeDef = portal.planeStorage.GetPlaneDef(ID) as PlaneDefAndCap;
            // Masks away alpha so the picker is given and compared on RGB alone; e.g. 0x80FF0000
            // becomes 0xFF0000.
            var rgbOld = (int)planeDef.Colour & 0x00FFFFFF;

            var rgbNew = Plan.PickRGB(rgbOld);
            // Nothing is recoloured or repainted when the user keeps the same colour or cancels to
            // the old one.
            if (rgbOld != rgbNew)
            {
                var planView = portal.PlanView;
                Plan.View.RunAccessingDC(() =>
                {
                    // Alpha is forced to fully opaque, so a plane's earlier alpha is not carried
                    // over through a recolour.
                    planeDef.Recolour((uint)rgbNew | 0xFF000000, ColourUse.GroundDiffuse);
                    planView.OnClippingPlaneChanged(planeDef.ID);
                });
                planView.RequestRepaint();
            }
        }

        void Click_FlipThisPlane(ViewPort3D portal)
        {
            Plan.View.RunAccessingDC(() =>
            {
                var plan = portal.planeStorage;
                var newPlaneDef = plan.GetPlaneDef(ID);
                // Inverts only when the plane still has a def in storage; a stale plane is
                // ignored.
                if (newPlaneDef != null)
                {
                    portal.planeStorage.InvertClippingPlane(ID,portal);
                }
            });
        }

        void Click_HideThisPlane(ViewPort3D portal)
        {
            Plan.View.RunAccessingDC(() => {
                // Notifies and repaints only when the deactivation reports success.
                if (portal.ActivateClipPlaneByID(ID, false))
                {
                    portal.PlanView.OnClippingPlaneHidden(ID);
                    portal.PlanView.RequestRepaint();
                }
            });
        }
        void Click_RemoveThisPlane(ViewPort3D portal)
        {
            Plan.View.RunAccessingDC(() => {
                // The change is made inside RunAccessingDC, as all the other plane edits are, so
                // the storage change happens under device-context access.
                portal.RemovePlaneDefByID(ID, false);
                portal.PlanView.RequestRepaint();
            });
        }
        void Click_GenerateCrossSection(Plan.View planView)
        {
            var planDef = planView.Plan.Portal.planeStorage.GetPlaneDef(ID);
            // Assumes a def exists for this ID; GetPlaneDef is not null-checked here.
            planDef.GenerateCap(planView);
            planView.OnClippingPlaneChanged(this.ID);
        }

        protected override void Render(RenderContext context) {
            RenderGrabHandle(context);
        }

        protected void RenderGrabHandle(RenderContext context)
        {
            // A zero normal marks an unset plane (see IsInvalid), so there is nothing to place a
            // handle on.
            if (this.SolarPlane.Normal.LengthSquared == 0)
            {
                return;
            }
            // The view here can differ from the one that built SolarPlane, so the world plane is
            // recomputed per render.
            var planView = context.PlanView; // not same as that at validation time
            var worldPlane = planView.SolarToWorld(this.SolarPlane);

            var ddc = context.DDC;
            var dc = ddc.dc;
            var portal = planView.Plan.Portal;
            var planeDef = portal.planeStorage.GetPlaneDef(this.ID);
            // A missing def (null) still draws; only an explicit false hides the handle.
            if (planeDef?.ShowManipulator == false)
            {
                return;
            }
            // Centres of gravity are recomputed against the current frustum before any handle
            // drawing.
            CalculateCOGs(dc, portal, context.Frustum);

            planView.TexAndColourManager.TextureContext = this;
            ddc.StackTransform(() =>
            {
            });
        }
    }

    /// <summary>
    /// Probably this would be called a collection of 'World Clip Planes', but it's quite a geometrically complicated object.
    /// Cylinders are intersected with open and closed world clip planes, which are then combined into a big ragged shape, possibly with multiple polgons.
    /// It's best to cache these non trivial calculations (it only needs to be done once a loop, only when the camera moves).
    /// </summary>
    /// <remarks>
    /// So all of the non-trivial maths about making and un-making intervals is not repeated
    /// in among all of the rendering code, it's encapsulated into this object, making it easier
    /// to print out for debug, decompose, recompose, etc. Also works nicely with re-executing when camera moves.
    /// </remarks>
    internal class UserClipPlaneCollection : Node
    {
        public ViewPort3D Compacter;

        internal List<Hull.PlaneEdge> PlaneEdges { get; set; }

        internal List<UserClipPlane> PlaneDetails { get; set; }

        /// <summary>
        /// Setter only; reads go through GetBoundingSphereSolar, which can trigger a lazy
        /// recompute.
        /// </summary>
        internal List<WideSphere> BoundingSphereSolar
        {
            set
            {
                if (value?.Count > 0)
                {
                    var minRadius = value.Min(s => s.Radius);
                }
                boundingSphereSolar = value;
            }
        }

        /// <summary>
        /// Never returns null; with no details it gives an empty array.
        /// </summary>
        internal Plane[] SolarPlanes
            => PlaneDetails?
            .Select(pd => pd.SolarPlane)
            .ToArray()
            ?? new Plane[0];

        internal List<WideSphere> GetBoundingSphereSolar(Plan.View planView)
        {
            var minRadius = 0d;
            if (boundingSphereSolar?.Count > 0)
            {
                minRadius = boundingSphereSolar.Min(s => s.Radius);
            }
            // A zero minimum radius covers a null or empty list as well as a degenerate sphere;
            // each case requests scene bounds again.
            if (minRadius == 0)
            {
                // The callback fills the spheres through the setter; the list is returned
                // afterwards, so any value stored by the callback before this call returns is seen
                // here.
                planView.Plan.Portal.GetSceneBoundsSolar(
                    planView.DDC.dc, false, ViewPort3D.ListConstraint.Solids | ViewPort3D.ListConstraint.Transparents,
                    null,
                    bss => BoundingSphereSolar = bss);
            }
            return boundingSphereSolar;
        }

        internal Plane[] WorldPlanes(Plan.View planView)
            => PlaneDetails?
            .Select(pd => pd.WorldPlane(planView))
            .ToArray()
            ?? new Plane[0];

        internal bool AnyPlanes => PlaneDetails?.Any() ?? false;

        internal int PlaneCount => PlaneDetails?.Count ?? 0;

        internal static UserClipPlaneCollection Create(
            List<PlaneDefOnly> possiblyOpenPlanes, Plan.View planView, 
            List<WideSphere> boundsSolar = null, 
            UserClipPlane currentPlane = null)
        {
            // Get the un-ordered edges.
            var planeEdges = Hull.GenerateHullEdgesForClipPlanes(possiblyOpenPlanes, boundsSolar, planView, out UserClipPlane[] resultPlanes);

            // Returns null when no planes are produced, so callers must allow for a missing
            // collection.
            if (resultPlanes.Length < 1)
            {
                return null;
            }

            var ucpc = new UserClipPlaneCollection
            {
                PlaneEdges = planeEdges,
                BoundingSphereSolar = boundsSolar,
            };

            ucpc.RecreatePlaneDetails(possiblyOpenPlanes, currentPlane, resultPlanes, planView);

            return ucpc;
        }

        internal void RecreatePlaneDetails(List<PlaneDefOnly> possiblyOpenPlanes, 
            UserClipPlane currentPlane, 
            UserClipPlane[] resultPlanes, 
            Plan.View planView)
        {
            // Rounding to 8 places before Distinct merges edge endpoints that differ only by float
            // noise into one corner.
            var corners = this.PlaneEdges
                    .Select(e => e.SolarEdge.Start.Round(8))
                    .Concat(
                        PlaneEdges.Select(e => e.SolarEdge.End.Round(8)))
                    .Distinct()
                    .ToArray();

            var detailedPlanes = new List<UserClipPlane>();

            for (int iPlane = 0; iPlane < resultPlanes.Length; iPlane++)
            {
                var plane = resultPlanes[iPlane].SolarPlane;
                var planesCorners = corners
                    .Where(corner =>
                    {
                        var d = Math.Abs(plane.SignedDistanceToPoint(corner));
                        // Tolerance of 0.01 solar units for counting a corner as lying on the
                        // plane.
                        return d < 0.01; // basically on this plane
                    })
                    .ToArray();

                // Fewer than three coplanar corners cannot form a polygon, so the plane gets no
                // detail entry.
                if (planesCorners.Length < 3)
                {
                    // cannot be a plane - it has all sorts of things wrong with it!
                }
                else
                {
                    var loop = Geometry.LoopyFace.FromUnsortedCoplanarVertices(plane, planesCorners, Color.White.ARGB());

                    // it's only a propert poly if we can still find the corresponding defAndCap for it...
                    var def = possiblyOpenPlanes.FirstOrDefault(planeDef => planeDef.ID.Equals(resultPlanes[iPlane].ID))
                        ?? possiblyOpenPlanes.FirstOrDefault(planeDef => planeDef.SolarPlane.RoughlyEquals(resultPlanes[iPlane].SolarPlane));


                    // Planes with no matching def are left out of PlaneDetails, so they are never
                    // persisted or given a handle.
                    if (def != null)
                    {
                        var upc = new UserClipPlane
                        {
                            Loop3DSolar = loop,
                            SolarPlane = plane,
                            Index = iPlane,
                            Parent = this,
                            ID = def.ID,
                        };
                        detailedPlanes.Add(upc);
                    }

                    // otherwise, when an ActiveClipPlane is also only a hypothetical mirror plane of an open polygon,
                    // we can build the same clip polygon but it won't be persisted. The user could end up finding the plane
                    // that was magically able to generate the visible clip polygon, (with new ids which are recreated each time)
                    // and unknowingly force things to work.

                }
            }

            PlaneDetails = detailedPlanes;

            if (currentPlane != null)
            {
                // swap out a new plane if its corresponding to-be-replaced plane was here before.
                currentPlane.Parent = null;
                // With 0.5 degrees this gives 1 - asin(0.00873) ≈ 0.9913, the dot-product
                // threshold between normals.
                var dotVeto = NearlyAlignedDot(0.5f);
                for (int i = 0; i < detailedPlanes.Count; i++)
                {
                    var matchingOld = detailedPlanes[i].Index;
                    // Every detail whose normal lies within the threshold is replaced, so more
                    // than one slot can end up holding currentPlane.
                    if (currentPlane.SolarPlane.Normal.Dot(resultPlanes[matchingOld].SolarPlane.Normal) > dotVeto)
                    {
                        currentPlane.Loop3DSolar = detailedPlanes[i].Loop3DSolar; // this is just bookkeeping and transfering display polygons
                        PlaneDetails[i] = currentPlane;
                    }
                }
                currentPlane.Parent = this;
            }
        }

        public static float NearlyAlignedDot(float degrees) =>
            // the higher (closer to 1f) this gets, the easier it is to move a plane.
            // closer to zero means the more nearly aligned they need to be before shifting planes.
            // so the camera needs to move more towards Z before it transitions.
            1f - (float)Math.Asin(degrees.DegreesToRadians());

        private List<WideSphere> boundingSphereSolar;

        /// <summary>
        /// Returns the index of the nearest bounding sphere centre, or -1 when there are none; ties
        /// keep the earlier sphere.
        /// </summary>
        int ClusterOfPoint(in WideVector3 solarPos)
        {
            int iSphere = 0;

            int iClosest = -1;
            var closestSoFar = double.MaxValue;
            foreach (var sphere in this.boundingSphereSolar ?? Enumerable.Empty<WideSphere>())
            {

                // Plain distance, not squared, despite the name; the comparison works either way.
                double distSq = sphere.Centre.Distance(solarPos);
                if (distSq < closestSoFar)
                {
                    closestSoFar = distSq;
                    iClosest = iSphere;
                }
                iSphere++;
            }
            return iClosest;
        }

        internal void MaybeCompactPlanes()
        {
            if (this.Compacter != null)
            {
                ViewPort3D.UserClips_ConsolidateUserClipPlanes(Compacter, this);
            }
        }


        // can now tell which spheres contain the start and end point and render them faded

        internal void PlaceEdges(RenderContext context, DisplayList dList)
        {
            var ddc = context.DDC;
            var dc = ddc.dc;
            ddc.Colour(Color.Black);
            dc.LineWidth = 2f;
            dc.SetDashStyle(0f, 1f, 0f, 0f);

            if (this.PlaneEdges == null)
            {
                return;
            }

            foreach (var planeEdge in this.PlaneEdges)
            {
                if (planeEdge.Plane.ShowManipulator)
                {
                    var fromBlankSphere = ClusterOfPoint(planeEdge.SolarEdge.Start);
                    var toBlankSphere= ClusterOfPoint(planeEdge.SolarEdge.End);

                    // An edge whose ends are nearest to different spheres spans separate clusters
                    // and is drawn fading.
                    if (fromBlankSphere != toBlankSphere)
                    {
                        // grey, it joins two things, or the closest one to each
                        dList.PlaceFadingLineSegment(planeEdge.WorldEdge);
                    }
                    else
                    {
                        dList.PlaceLineSegment(planeEdge.WorldEdge.Narrow);
                    }
                }
            }
        }

        /// <summary>
        /// Render inside the DisplayList that will presently used to render the world model.
        /// </summary>
        internal void RenderUserClips(RenderContext context, DisplayList dList, Frustum frustum)
        {
            // set camera transform normally (we're in World frame coordinates now).
            context.DDC.dc.Transform = Matrix.Identity;
            context.Frustum = frustum;

            // Switch to a new display list being built.
            var ddc = context.DDC;
            // Everything below goes into dList until the matching PopDisplayList; the push and pop
            // must stay paired.
            ddc.PushDisplayList(dList, context);

            var prev = ddc.current;

            // Consider this object the 'performing Node', restoring the previous at the end. Just cosmetic for when we're
            // creating a hardware render list.
            ddc.current = this;
            context.Embed(ddc);

            var ri = new RenderIndices(dList);

            // Put the heavyweight edge detector data; if we're not tick-tocking this will only
            // appear once per render per lot anyway.
            PlaceEdges(context, dList);
            // Edges and plane nodes get separate RenderIndices ranges within the same list.
            ri.End(dList);

            ri = new RenderIndices(dList);
            // Create 'light weight' render lists. This expects a ddc to be created
            // with state set from the current list.
            Node.RenderNodes(context, this.PlaneDetails);
            ri.End(dList);


            context.Unembed();
            // Restored before the pop so the outer list again sees the previous performing node.
            ddc.current = prev;

            // We're finished creating the user plane edge detector meshes, so kick back to the 'world render list'.
            ddc.PopDisplayList(context);
        }

        internal void RenderPlaneCaps(RenderContext context, RenderFlags flags, PlaneStorage capsStorage, ViewPort3D.Transforms forShadowMap)
        {
            if (this.PlaneDetails == null)
            {
                return;
            }

            var dc = context.DDC.dc;
            var portal = context.PlanView.Plan.Portal;

            foreach (var pd in this.PlaneDetails)
            {
                (capsStorage.GetPlaneDef(pd.ID) as PlaneDefAndCap)?.Render(flags, dc, portal, pd, forShadowMap);
            }
        }
    }
}
