/*
 * Handles this viewer control's input, painting and teardown. WndProc first checks the reentrancy
 * guard, design mode and loading state, then sends mouse messages to argument objects run under
 * RunAccessingDC. Other messages go to cursor, key, paint, size, scroll and window-position
 * handling. Teardown has two steps on the same device-context state: ResetObjects drops meshes,
 * fonts and textures, and DeletePortalWrappers empties display lists, managers and the plan, then
 * sets Plan to null. Debug keys in OnKeyDown drive rendering experiments on the portal, using
 * helpers that pick from the G-buffer under the screen cursor. A companion held in the `unity`
 * field, when present, is launched, resized, activated and closed from here.
 */
namespace Apex
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using MiviVan;
    using Apex;

    public partial class Plan : Node
    {
        public partial class View : System.Windows.Forms.UserControl, INode, ISerialize, IDCSink, IDisplayRootControl
        {
            /// <summary>
            /// Frees device resources inside RunAccessingDC, so all of it runs with the device
            /// context held. The meshes of every render root in the plan go first, then the
            /// portal's resources, then fonts and textures.
            /// </summary>
            protected void ResetObjects(bool destroyingViewer)
            {
                RunAccessingDC(() =>
                {
                    // Only when the viewer itself is being destroyed are the thread device
                    // context's own meshes deleted as well.
                    if (destroyingViewer)
                    {
                        threadDDC.Meshes.DeleteMeshes();
                    }
                    // A null plan skips only the per-root and portal steps; fonts and textures are
                    // still deleted afterwards.
                    if (plan != null)
                    {
                        foreach (IIfcProductRoot root in plan.AllRenderRoots)
                        {
                            root.Meshes.DeleteMeshes();
                        }
                        plan.Portal?.DeleteResources();
                    }
                    dc?.ConsoleWriteLine("Delete Fonts");
                    threadDDC.DeleteFonts();
                    dc?.ConsoleWriteLine("Delete Textures");
                    threadDDC.DeleteTextures();
                });
            }
            /// <param name="full">If true, then do not clear Metadata, as reopening a plan by Guid should not then need to
            /// regenerate these interval tests - allows reopened plan to rebuild from existing state metadata. If false, then anything which needs it will rebuild from new state
            /// data.
            /// 
            /// Not sure this handles multiple products-containers, as there's not a guarantee that products containers don't share portal wrappers.</param>
            /// <seealso cref="ViewPort3D.ForgetOrphanedWrappers"/>
            public void DeletePortalWrappers(bool full)
            {
                // The whole teardown runs inside RunAccessingDC. With no plan it logs and returns.
                // A completed run leaves Plan null at the end, so a second call only logs the skip
                // message.
                RunAccessingDC(() =>
                {
                    if (this.Plan == null)
                    {
                        dc?.ConsoleWriteLine("skipping DeletePortalWrappers() as no plan defined");
                        return;
                    }
                    // The measurement and animation managers are cleared, and the HUD and tool
                    // references on the thread device context are dropped, before the display
                    // lists they may point at are deleted below.
                    MeasurementManager.Clear(false);
                    this.AnimationManager.Clear(false);
                    threadDDC.HUDDisplayList = null;
                    threadDDC.Tool3DDisplayList = null;
                    // The solid display list is delisted before its reference is cleared, so it no
                    // longer sits in the display-list chain when that chain is popped below.
                    if (threadDDC.SolidDisplayList != null)
                    {
                        //If the solid display list had been added to the display lists as a child, this will crash.
                        DDC.DelistDisplayList(threadDDC.SolidDisplayList);
                        threadDDC.SolidDisplayList = null;
                    }
                    // The view's own HUD and tool display lists are passed by ref, so
                    // DeleteDisplayList can reset the fields themselves.
                    DDC.DeleteDisplayList(ref hudDisplayList);
                    DDC.DeleteDisplayList(ref tool3DDisplayList);
                    // Pops until the stack is empty, using a render context that carries neither a
                    // device context nor a view. The plan must be cleared only after this loop, as
                    // the note further down requires.
                    while (threadDDC.DisplayList != null)
                    {
                        threadDDC.PopDisplayList(new RenderContext(null, null));
                    }
                    // Quick-load containers, if the plan has any, are shut down against the device
                    // context before the portal and the thread forget their wrappers.
                    IfcAllQuickLoads quicks = Plan.CombinedQuickLoads;
                    quicks?.ShutDown(this.DDC);
                    dc?.ConsoleWriteLine("DPW");
                    ViewPort3D viewport = this.Plan.Portal;
                    // Only a full teardown makes the portal forget orphaned wrappers. Cameras,
                    // thread wrappers and texture/colour state are reset in both cases.
                    if (full)
                    {
                        viewport?.ForgetOrphanedWrappers();
                    }
                    viewport?.ForgetCameras();
                    threadDDC.ForgetWrappers();
                    TexAndColourManager.Reset();
                    //Do not move this above the PopDisplayList calls above.
                    this.Plan.Clear();

                    // The portal's display lists are cleared after Plan.Clear. Plan is then set to
                    // null, which is what the early-return check at the top tests on the next
                    // call.
                    viewport?.ClearDisplayLists();
                    this.Plan = null;
                    dc?.ConsoleWriteLine("end DPW");
                });
            }

            /// <summary>
            /// Gets the wheel value, resetting the variable.
            /// </summary>
            /// <value>
            /// The poll wheel.
            /// </value>
            public int PollWheel
            {
                get
                {
                    // Read-and-reset: the accumulated wheelDelta is returned and zeroed. With no
                    // wheel input in between, two reads return the stored value and then 0.
                    int result = this.wheelDelta;
                    this.wheelDelta = 0;
                    return result;
                }
            }

            /// <summary>
            /// Forces a control to repaint
            /// </summary>
            protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
            {
                // In design mode the control draws a text label holding the current process name
                // at (1,1); the base paint runs in both modes.
                if (IsDesignMode())
                {
                    e.Graphics.DrawString(
                        "BIM Viewer Control, " + System.Diagnostics.Process.GetCurrentProcess().ProcessName,
                        System.Drawing.SystemFonts.DefaultFont,
                        System.Drawing.SystemBrushes.ControlText,
                        new System.Drawing.PointF(1, 1));
                }
                base.OnPaint(e);
            }

            /// <summary>
            /// Cycles the lod mode.
            /// </summary>
            private void CycleLodMode()
            {
                // Steps through three modes by modulo: 0 goes to 1, 1 to 2, and 2 back to 0. The
                // new integer is passed straight to EnableExistingLods, then a repaint is
                // requested.
                lodMode = (LodMode)(((int)lodMode + 1) % 3);
                DDC.dc.EnableExistingLods((int)lodMode);
                RequestRepaint();
            }

            /// <summary>
            /// Generates lods for everything.
            /// </summary>
            /// <param name="message">if set to <c>true</c> [message].</param>
            /// <param name="prodRoot">The product root.</param>
            private void GenerateLodsForEverything(bool message, IIfcProductRoot prodRoot = null)
            {
                // The wait cursor is shown while meshes are reduced, and the stopwatch times the
                // whole run, including the rebuild that follows.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                DirectX.General.ConsoleWriteLine("generate lods");
                System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
                // Gathers all products, passed through GuidsToProducts with the optional prodRoot,
                // and keeps only IfcStub instances.
                var products = GuidsToProducts(this.GetAllProducts((IIfcProductRoot)null), prodRoot).OfType<IfcStub>().ToArray();
                //so save memory, first remove duplicates...
                var pointerToStub = new Dictionary<System.IntPtr, IfcStub>(products.Length * 3);
                // Stubs are keyed by mesh pointer, so a mesh shared by several stubs is reduced
                // once. Where pointers collide the last stub wins, and stubs with a zero pointer
                // are skipped. Five stubs over two distinct meshes, for example, give two
                // reductions.
                foreach (var product in products)
                {
                    var prodPtr = product.EitherMesh;
                    if (prodPtr != System.IntPtr.Zero)
                    {
                        pointerToStub[prodPtr] = product;
                    }
                }
                // One reduction runs per distinct mesh, in parallel, all against the same DDC.
                System.Threading.Tasks.Parallel.ForEach(pointerToStub.Values, (stub) =>
                {
                    MeshReduction.ReduceMesh(this.DDC, stub, true, false);
                });

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                DirectX.General.ConsoleWriteLine("Generated lods for everything");
                var containers = new HashSet<IIfcProductRoot>();
                // Every stub, not only the deduplicated ones, is flagged for rebuild. The HashSet
                // keeps each distinct products root, so RebuildContents runs once per container
                // however many stubs share it.
                foreach (var product in products)
                {
                    product.CauseRebuild();
                    containers.Add(product.ProductsRoot);
                }
                var portal = this.Plan.Portal;
                var rc = new RenderContext(DDC, this);
                foreach (var container in containers)
                {
                    portal.RebuildContents(container, rc);
                }
                RequestRepaint();
                // A synchronous Refresh is forced only when the device context was not created in
                // a multithreaded apartment. Otherwise the repaint request just queued is left to
                // do the work.
                if (!createDCInMultiThreadedApartment)
                {
                    Refresh();
                    DirectX.General.ConsoleWriteLine("refreshed");
                }
                // Milliseconds times 0.001 gives seconds, so a 2500 ms run is reported as 2.5.
                DirectX.General.ConsoleWriteLine($"reduced meshes in {watch.ElapsedMilliseconds * 0.001} seconds");
                // The same timing goes to a message box only when the caller asked for one.
                if (message)
                {
                    System.Windows.Forms.MessageBox.Show($"reduced meshes in {watch.ElapsedMilliseconds * 0.001} seconds");
                }
            }
            protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
            {
                // Escape cancels the current gizmo action only when one is active and the mouse
                // chord is complete. The key is then marked handled and the debug keys below are
                // not reached.
                if (e.KeyData == System.Windows.Forms.Keys.Escape && CursorAction != GizmoPickAction.None && MouseChord.CurrentChord.Complete)
                {
                    CancelCursorAction();
                    e.Handled = true;
                    base.OnKeyDown(e);
                    return;
                }
                // OemPipe while the middle mouse button is held runs the silhouette squash test.
                // Processing then carries on into the debug keys rather than returning.
                if (e.KeyCode == System.Windows.Forms.Keys.OemPipe &&
                       Win32.Pressed(System.Windows.Forms.Keys.MButton))
                {
                    ViewPort3DRenderTests.SquashEverythingAsIfForwardsSilhouettes(new RenderContext(DDC, this), DDC.dc);
                }

                // Handled is set true up front. Cases that return leave it true and skip
                // base.OnKeyDown. Cases that break, and keys that match no case, reach the line
                // that resets Handled to false before the base call.
                if (DebugKeysEnabled)
                {
                    e.Handled = true;
                    switch (e.KeyData)
                    {
                        case System.Windows.Forms.Keys.Q:
                            // Each press scales the sky by 2 percent; Q followed by A restores the
                            // scale apart from float rounding.
                            this.skyScale *= 1.02f;
                            RequestRepaint();
                            break;
                        case System.Windows.Forms.Keys.A:
                            this.skyScale /= 1.02f;
                            RequestRepaint();
                            break;
                        case System.Windows.Forms.Keys.Z:
                            // Advances the sky type and wraps Count back to None. The skybox is
                            // loaded on the first switch to a type other than None. skyLoaded
                            // holds the load result, so after a successful load later presses do
                            // not load it again.
                            this.skyType = (SkyType)((int)this.skyType + 1);
                            if (this.skyType == SkyType.Count)
                            {
                                this.skyType = SkyType.None;
                            }
                            if (this.skyType != SkyType.None && this.skyLoaded == false)
                            {
                                this.skyLoaded = this.DDC.dc.LoadSkybox(@"C:\Users\jdoe\Downloads\footballfield");
                            }
                            RequestRepaint();
                            break;
                        case System.Windows.Forms.Keys.Q | System.Windows.Forms.Keys.Control:
                            // Ctrl+Q/W and Ctrl+A/S nudge the portal's sun angle and tilt by 0.02
                            // per press. Ctrl+D below toggles shadow updating without requesting a
                            // repaint.
                            this.Plan.Portal.sunAngle += 0.02;
                            RequestRepaint();
                            break;
                        case System.Windows.Forms.Keys.W | System.Windows.Forms.Keys.Control:
                            this.Plan.Portal.sunAngle -= 0.02;
                            RequestRepaint();
                            break;
                        case System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Control:
                            this.Plan.Portal.sunTilt += 0.02;
                            RequestRepaint();
                            break;
                        case System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control:
                            this.Plan.Portal.sunTilt -= 0.02;
                            RequestRepaint();
                            break;
                        case System.Windows.Forms.Keys.D | System.Windows.Forms.Keys.Control:
                            this.Plan.Portal.UpdateShadows = !this.Plan.Portal.UpdateShadows;
                            break;
                        case System.Windows.Forms.Keys.F1:
                            // F1 rescales by complexity and returns, so the base never sees the
                            // key.
                            this.ScaleByComplexity();
                            return;
                        case System.Windows.Forms.Keys.F2:
                        {
                            // Builds a report of the picked point in world and solar space and,
                            // for a stub, in object space. Object-space values come from inverting
                            // the stub's object-to-world transform. The extra-rotation line is
                            // added only when that transform is not identity, and answering Yes
                            // copies the report to the clipboard.
                            PickInfo pick = PickInfoForCursor();
                            var worldPick = $"world {pick.WorldPos}, wNorm = {pick.WorldNormal}";
                            var solarPick = $"solar {this.WorldToSolar(in pick.WorldPos)}";
                            var node = pick.Node as IfcStub;
                            string output;
                            if (node != null)
                            {
                                var o2w = node.ObjectToWorldTransform;
                                var w2o = o2w.Inverted;
                                var objPick = $"obj {w2o.TransformCoord(in pick.WorldPos)}, objNorm = {w2o.TransformNorm(in pick.WorldNormal)}";
                                output = $"{node}\nIB {node.MeshIndexCount}\nVB {node.MeshVertexCount}\n{solarPick}\n{worldPick}\n{objPick}\no2w {node.Obj2World.Wide}\nID #{node.IDNumber}";
                                var extraRot = node.ExtraRotationTransform;
                                if (!extraRot.IsIdentity)
                                {
                                    output += $"\nExtra Rot {node.ExtraRotationTransform}";
                                }
                            }
                            else
                            {
                                output = "nothing\n" + worldPick;
                            }
                            if (System.Windows.Forms.MessageBox.Show(output, "Copy to clipboard?", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                            {
                                System.Windows.Forms.Clipboard.SetText(output);
                            }
                        }
                            return;
                        case System.Windows.Forms.Keys.F3:
                            CycleLodMode();
                            return;
                        case System.Windows.Forms.Keys.F4 | System.Windows.Forms.Keys.Shift:
                        {
                            // Shift+F4 turns on stats generation in the default options, clears
                            // the picked stub's flags and lists the name/value pairs that
                            // GetQuantities returns for its GlobalId. Only the first numStats
                            // entries of the out arrays are read, and a count of zero or less
                            // shows "no match".
                            StatsOptions.DefaultOptions.GenerateStats = true;
                            var node = PickInfoForCursor().Node as IfcStub;
                            if (node != null)
                            {
                                node.Stats.ClearFlags();
                                int numStats = this.EmbeddableViewerControl.GetQuantities(node.GlobalId, false, out string[] names, out float[] floats, out int[] classIDFrequencies, out bool[] surfacePassthroughs);
                                if (numStats > 0)
                                {
                                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                                    for (int i = 0; i < numStats; ++i)
                                    {
                                        sb.AppendLine($"{names[i]} = {floats[i]}");
                                    }
                                    System.Windows.Forms.MessageBox.Show(sb.ToString());
                                }
                                else
                                {
                                    System.Windows.Forms.MessageBox.Show("no match");
                                }
                            }
                        }
                            return;
                        case System.Windows.Forms.Keys.F4:
                        {
                            // Plain F4 recalculates the picked stub's post stats with
                            // Calculate.Yes and shows AllStats. When nothing is picked, nothing is
                            // shown.
                            var node = PickInfoForCursor().Node as IfcStub;
                            if (node != null)
                            {
                                node.Stats.ClearFlags();

                                node.RecalcPostStats(new RenderContext(DDC, this), StatsOptions.DefaultOptions, IfcStub.Calculate.Yes);
                                System.Windows.Forms.MessageBox.Show(node.AllStats);
                            }
                            return;
                        }
                        case System.Windows.Forms.Keys.F5:
                        {
                            // F5 builds a wireframe mesh from the stub under the cursor, registers
                            // it under the stub's GlobalId in the products root, adds it as a node
                            // and triggers a rebuild. Shift+F5 below differs only in the first
                            // flag passed to WorldWireframe.
                            var node = this.NodeUnderCursor() as IfcStub;
                            if (node != null)
                            {
                                var mesh = new Apex.WorldWireframe(DDC, node, true, true, false);
                                mesh.FaceNormalsLength = 0.02f;
                                mesh.CornerWidth = 10f;
                                node.ProductsRoot.Add(node.GlobalId, mesh);
                                node.ProductsRoot.AsNode.AddNodes(mesh);
                                node.CauseRebuild();
                            }
                            return;
                        }
                        //baked wireframe
                        case System.Windows.Forms.Keys.F5 | System.Windows.Forms.Keys.Shift:
                        {
                            var node = this.NodeUnderCursor() as IfcStub;
                            if (node != null)
                            {
                                var mesh = new Apex.WorldWireframe(DDC, node, false, true, false);
                                mesh.FaceNormalsLength = 0.02f;
                                mesh.CornerWidth = 10f;
                                node.ProductsRoot.Add(node.GlobalId, mesh);
                                node.ProductsRoot.AsNode.AddNodes(mesh);
                                node.CauseRebuild();
                            }
                            return;
                        }
                        case System.Windows.Forms.Keys.F6 | System.Windows.Forms.Keys.Shift:
                            // Shift+F6 saves the portal's fake frustum and plain F6 loads it back,
                            // so a saved view can be restored later.
                            this.Plan.Portal.SaveFakeFrustum();
                            return;
                        case System.Windows.Forms.Keys.F6:
                            this.Plan.Portal.LoadFakeFrustum();
                            return;
                        case System.Windows.Forms.Keys.F7:
                        {
                            var portal = this.Plan.Portal;
                            // F7 flips order-independent transparency on the portal; no repaint is
                            // requested here.
                            portal.OrderIndependentTransparency = !portal.OrderIndependentTransparency;
                            return;
                        }
                        case System.Windows.Forms.Keys.F8:
                        {

                            var portal = this.Plan.Portal;
                            // Sketch wraps to Normal and any other mode advances by one. When a
                            // companion exists, the new mode's integer is sent to it as a
                            // CartoonEffect_Mode packet; the delivery error is not examined.
                            if (portal.CurrentRenderMode == ViewPort3D.RenderMode.Sketch)
                            {
                                portal.CurrentRenderMode = ViewPort3D.RenderMode.Normal;
                            }
                            else
                            {
                                portal.CurrentRenderMode = (ViewPort3D.RenderMode)((int)portal.CurrentRenderMode + 1);
                            }

                            if (this.Unity != null)
                            {
                                new WritePacket(PacketCommand.CartoonEffect_Mode, PacketType.Neither).Write((int)portal.CurrentRenderMode).Deliver(this.Unity, out System.Exception deliveryError);
                            }

                            return;
                        }
                        case System.Windows.Forms.Keys.F9:
                            // F9 toggles GPU diagnostic capture. The first press plays one sound,
                            // starts capture and requests a repaint; the next press plays another
                            // sound and stops it. gpuCapture records which state is active.
                            if (gpuCapture == false)
                            {
                                System.Media.SoundPlayer player = new System.Media.SoundPlayer(@"C:\Windows\Media\chord.wav");
                                player.Play();
                                this.dc.CaptureDiagnostics(true);
                                RequestRepaint();
                                gpuCapture = true;
                            }
                            else
                            {
                                System.Media.SoundPlayer player = new System.Media.SoundPlayer(@"C:\Windows\Media\tada.wav");
                                player.Play();
                                this.dc.CaptureDiagnostics(false);
                                gpuCapture = false;
                            }
                            return;
                        case System.Windows.Forms.Keys.F10:
                        {
                            var plan = this.Plan;
                            // F10 asks the portal to update plane edges and repaint. It then lists
                            // each clipping plane's Guid, active flag, colour in hex, height, line
                            // length and line X to two decimals, and line Y to three.
                            plan.Portal.RememberToUpdatePlaneEdges();
                            plan.PlanView.RequestRepaint();
                            GetClippingPlanes(out System.Guid[] planes, false);

                            System.Text.StringBuilder msg = new System.Text.StringBuilder();
                            foreach (System.Guid clipPlane in planes)
                            {
                                GetClippingPlaneInfo(in clipPlane, out double height,
                                    out double lineLength, out double lineX, out double lineY, out uint colour,
                                    out bool gotLine, out bool active, out bool gotBottom);
                                msg.AppendLine($"{clipPlane} active {active}, col {colour:x}, {height:F2}, {lineLength:F2}, {lineX:F2}, {lineY:F3}");
                            }
                            System.Windows.Forms.MessageBox.Show(msg.ToString());
                        }
                            return;
                        case System.Windows.Forms.Keys.F11:
                            // F11 toggles dyeing of clip edges on the portal.
                            Plan.Portal.DyeClipEdges = !Plan.Portal.DyeClipEdges;
                            return;
                        case System.Windows.Forms.Keys.B:
                            {
                                var node = Plan.CombinedQuickLoads.GetChild<IfcQuickLoad>();
                                if (BoolExtensions.AvoidingCompileError(false))
                                {
                                    IIfcGlobalID testFile = node.AllNodes().FirstOrDefault() as IIfcGlobalID;

                                    string fileName = @"C:\Users\jdoe\OneDrive - Velnoro plc\IFC Models\enkelbod.ifc";
                                    var ifcHandler = new IFCHandler();
                                    var loadedNode = ifcHandler.ReadFile(fileName, "test");

                                    var pSets = MiviVan.Api.IfcQuery.GetObjectPropertySets(loadedNode, testFile.GlobalId.ToString());
                                    System.Text.StringBuilder nameList = new System.Text.StringBuilder();
                                    foreach (MiviVan.Api.PropertySet p in pSets)
                                    {
                                        nameList.AppendLine("[" + p.Name + "]");
                                        foreach (var values in p.Properties)
                                        {
                                            nameList.AppendLine(values.ToString());
                                        }
                                    }
                                    System.Windows.Forms.MessageBox.Show(nameList.ToString());
                                }
                            }
                            return;
                        case System.Windows.Forms.Keys.B | System.Windows.Forms.Keys.Shift:
                            // Shift+B writes a glTF export of the first shown root to
                            // testgltf.gltf, a relative path resolved against the process's
                            // current directory.
                            new gltfExport(this.Plan.ShownRoots.First(), @"testgltf.gltf", this.dc);
                            return;
                    }
                    // Reached only by cases that break or by keys with no case, so those keys are
                    // passed on to the base as unhandled.
                    e.Handled = false;
                }
                base.OnKeyDown(e);
            }

            /// <summary>
            /// Called while an IFC asset is dragged over the Unity window, using Apex's window-management.
            /// </summary>
            /// <param name="hwnd">The handle of the control on which the event occurs. This could have multiple controls running within one process.</param>
            /// <param name="cursorX">The x coordinate of the cursor - use to infer which control</param>
            /// <param name="cursorY">The y coordinate of the cursor - use to infer which control</param>
            /// <param name="mouseButtonName">The state of the mouse buttons (bitwise)</param>
			public void OnUnityDrop(System.IntPtr hwnd, int cursorX, int cursorY, char mouseButtonName)
            {
            }

            /// <summary>
            /// Launches the empty Unity.
            /// </summary>
            public void LaunchEmptyUnity()
            {
                // Launch may return null, so the stats-ID mappings are sent only when a companion
                // was created; the field is overwritten either way.
                this.unity = Apex.Unity.Launch(this);
                this.unity?.SendClassIDToStatsIDMappings();
            }

            /// <summary>
            /// Tells Unity that the window has been resized.
            /// </summary>
            /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
            protected override void OnResize(System.EventArgs e)
            {
                // The base handler runs before the companion is told to resize, and a null
                // companion is skipped.
                base.OnResize(e);
                this.unity?.Resize();
            }

            protected override void OnEnter(System.EventArgs e)
            {
                // Focus entering the control activates the companion window, if one exists;
                // leaving it deactivates the window below.
                this.unity?.ActivateWindow(true);
                base.OnEnter(e);
            }

            protected override void OnLeave(System.EventArgs e)
            {
                this.unity?.ActivateWindow(false);
                base.OnLeave(e);
            }

            /// <summary>
            /// An example showing typical useful debugging menu for this class.
            /// </summary>
            /// <param name="args">The arguments, including the location</param>
            /// <returns></returns>
            public System.Windows.Forms.ContextMenu UnityDebugMenu(ShowMenuEventArgs args)
            {
                // Builds a new menu on every call. The third item's label is fixed at build time
                // from PerspectiveWanted and its click requests the opposite projection, so the
                // label names the mode a click switches to.
                return new System.Windows.Forms.ContextMenu(new System.Windows.Forms.MenuItem[]
                {
                new System.Windows.Forms.MenuItem("Dummy Debug Menu", (obj,e) => System.Windows.Forms.MessageBox.Show("hello")),
                new System.Windows.Forms.MenuItem("Screenshot", (obj_,e_) => this.Unity?.RequestAndProcessScreenShot(null)),
                new System.Windows.Forms.MenuItem(this.PerspectiveWanted ? "Orthographic" : "Perspective", (obj_,e_)=> this.EmbeddableViewerControl.SetPerspective(!PerspectiveWanted))
                });
            }

            /// <summary>
            /// Prevents messages to the Windows from the Coms Layer from creating deadlocks.
            /// </summary>
            private static void PreventBusyMessages(System.Action action)
            {
                // Installs a null COM message filter around the action and keeps the previous one
                // in oldFilter. The finally block restores that filter even when the action
                // throws.
                System.IntPtr oldFilter = System.IntPtr.Zero;
                System.IntPtr errorRetry = System.IntPtr.Zero;
                try
                {
                    Win32.CoRegisterMessageFilter(System.IntPtr.Zero, ref oldFilter); // prevent busy messages
                    action();
                }
                finally
                {
                    Win32.CoRegisterMessageFilter(oldFilter, ref errorRetry); // allow busy messages
                }
            }

            /// <summary>
            /// Should only be called from the UserInterface thread, so can invoke Windows Forms, and start
            /// and stop these actions as desired - to make them in different interactive modes.
            /// </summary>
            public void CancelCursorAction()
            {
                // The three measurement modes end measurement mode and the four clip-plane modes
                // end clip mode. Any other action, including None, leaves everything unchanged.
                switch (this.CursorAction)
                {
                    case GizmoPickAction.MeasureFree:
                    case GizmoPickAction.MeasureHoriz:
                    case GizmoPickAction.MeasureVert:
                        this.MeasurementManager.EndMeasurementMode();
                        break;
                    case GizmoPickAction.PullClipPlane:
                    case GizmoPickAction.AddClipPlane:
                    case GizmoPickAction.SlantClipPlane:
                    case GizmoPickAction.TurnClipPlane:
                        EndClipMode();
                        break;
                }
            }

            protected override void OnKeyUp(System.Windows.Forms.KeyEventArgs e)
            {
                // Releasing Control ends a tape measure only when the measurement manager has
                // terminals; base.OnKeyUp runs in every case.
                if (e.KeyCode == System.Windows.Forms.Keys.ControlKey)
                {
                    if (this.MeasurementManager.TerminalCount > 0)
                    {
                        //Although Tape Measurement is not all that useful to Magma, which can just set up a linear dimension as normal,
                        //it removes measurement UI when people accidentally press the control key.
                        this.MeasurementManager.EndTapeMeasure();
                    }
                }
                base.OnKeyUp(e);
            }

            /// <summary>
            /// Try to filter out windows messages as they backlog as they can update the 3D viewport.
            /// </summary>
            /// <param name="currentMoveMsg">The window message</param>
            /// <param name="point">The first out variable</param>
            private static void RemoveMouseMoveBacklog(ref System.Windows.Forms.Message currentMoveMsg, ref System.Drawing.Point point)
            {
                // Peeks at the next queued move for this window without removing it. If its wParam
                // differs from the current one, the loop stops so that message is handled on its
                // own. Otherwise the message is removed, its lParam copied into currentMoveMsg and
                // point recomputed, so after three same-state moves only the last position is
                // processed.
                Win32.NativeMessage msg;
                // remove extra messages, use Win32 direct for speed
                while (Win32.PeekMessage(out msg, currentMoveMsg.HWnd, 0x200, 0x200, 0) && msg.msg != 0x12) // any mouse move while dead?
                {
                    if (currentMoveMsg.WParam != msg.wParam)
                    {
                        break;
                    }
                    Win32.PeekMessage(out msg, currentMoveMsg.HWnd, 0x200, 0x200, 1); // pop message from queue
                    // If the message just removed turns out to be 0x12, a quit is posted again
                    // through PostQuitMessage and the loop stops, so popping it does not lose it.
                    if (msg.msg == 0x12)
                    {
                        Win32.PostQuitMessage(0);
                        break;
                    }
                    currentMoveMsg.LParam = msg.lParam;
                    point = PointFromMouseMessage(ref currentMoveMsg);
                }
            }

            /// <summary>
            /// Counts the keys pressed and returns the value.
            /// </summary>
            /// <returns></returns>
            private static int CountKeysPressed()
            {
                int count = 0;
                // Walks each integer value of Keys from None up to and including F24, values
                // between named keys included, and counts those that Win32.Pressed reports as
                // down.
                for (System.Windows.Forms.Keys key = System.Windows.Forms.Keys.None; key <= System.Windows.Forms.Keys.F24; ++key)
                {
                    if (Win32.Pressed(key))
                    {
                        ++count;
                    }
                }
                return count;
            }

            private Node NodeUnderCursor()
            {
                // Converts the screen cursor position to client coordinates and picks from the
                // portal's G-buffer, returning only the node.
                var pickInfo = new PickInfo(this.PointToClient(System.Windows.Forms.Cursor.Position));
                return this.Plan.Portal.PickFromGBuffer(pickInfo);
            }

            private PickInfo PickInfoForCursor()
            {
                // Does the same pick as NodeUnderCursor but returns the PickInfo handed to
                // PickFromGBuffer, for callers that read its world position and normal.
                var pickInfo = new PickInfo(this.PointToClient(System.Windows.Forms.Cursor.Position));
                this.Plan.Portal.PickFromGBuffer(pickInfo);
                return pickInfo;
            }
            /// <summary>
            /// Processes the Windows messages which are passed to the window from this control. Prevents normal selection of things,
            /// right clicking and a host of distractions.
            /// </summary>
            protected override void WndProc(ref System.Windows.Forms.Message m)
            {
                // While reentrancy is prevented, every message except ids 0x14, 0x5 and 0x46 skips
                // normal routing. Timers are serviced, a repaint is requested unless it is a mouse
                // message, and the base handles it.
                if (PreventingReentrancy && m.Msg != 0x14 && m.Msg != 0x5 && m.Msg != 0x46)
                {
                    ServiceTimers();
                    if (m.Msg < 0x200 || m.Msg > 0x20D) // anything but mouse messages
                    {
                        RequestRepaint();
                    }
                    base.WndProc(ref m);
                    return;
                }
                if (IsDesignMode())
                {
                    base.WndProc(ref m);
                    return;
                }
                // A snapshot key press, while the control is focused and no companion exists, sets
                // up a manual snapshot to an unused bitmap file name and requests a repaint.
                if (SnapshotKeyDown() && this.Focused && this.Unity == null)
                {
                    this.photoType = SnapshotType.FileManual;
                    this.photoFileName = GetUnusedBitmapFileName();
                    this.RequestRepaint();
                }
                try
                {
                    // During loading every message goes straight to the base except 0x205, which
                    // is dropped.
                    if (loading)
                    {
                        if (m.Msg != 0x205)
                        {
                            base.WndProc(ref m);
                        }
                        return;
                    }
                    // With a plan, messages in the mouse range are handled here and do not reach
                    // the base at the bottom; only a button-up whose args set triggerMenu does.
                    // Each message builds MouseMessageArgs from the plan's current chord, which
                    // also becomes MouseChord.CurrentChord for the handlers.
                    if (this.Plan != null && m.Msg >= 0x200 && m.Msg <= 0x20D)
                    {
                        var args = new MouseMessageArgs {View = this};
                        args.chord = this.Plan.currentChord;
                        MouseChord.CurrentChord = args.chord;
                        args.point = PointFromMouseMessage(ref m);
                        switch (m.Msg)
                        {
                            case (int)Win32.WindowMessage.WM_LBUTTONDOWN:
                            case (int)Win32.WindowMessage.WM_RBUTTONDOWN:
                            case (int)Win32.WindowMessage.WM_MBUTTONDOWN:
                            case (int)Win32.WindowMessage.WM_XBUTTONDOWN:
                            {
                                // Button-down args carry camera window state and the raw message,
                                // and run with the device context held.
                                var args2 = new ButtonDownArgs {Mouse = args, winBits = new CameraWinBits(this), msg = m};
                                RunAccessingDC(args2.Run);
                                break;
                            }
                            case (int)Win32.WindowMessage.WM_MOUSEMOVE:
                            {
                                var args2 = new MouseMoveArgs {Mouse = args};
                                // Collapses queued moves first, so only the newest position is
                                // processed. needsPainting records whether the control currently
                                // has an invalid region.
                                Plan.View.RemoveMouseMoveBacklog(ref m, ref args2.Mouse.point);
                                args2.needsPainting = this.HasUpdateRect;
                                RunAccessingDC(args2.Run);
                                break;
                            }
                            //don't call base here, as some windows make the mouse invisible (on mouse up) or click a button
                            //((e.g. typically after 100-200 move messages).
                            case (int)Win32.WindowMessage.WM_LBUTTONUP:
                            case (int)Win32.WindowMessage.WM_RBUTTONUP:
                            case (int)Win32.WindowMessage.WM_MBUTTONUP:
                            case (int)Win32.WindowMessage.WM_XBUTTONUP:
                            {
                                // The handler may rewrite the message, so it is copied back. When
                                // triggerMenu is set, the message is turned into a right-button-up
                                // and passed to the base so its default handling runs.
                                var args2 = new ButtonUpArgs {Mouse = args, winBits = new CameraWinBits(this), msg = m, triggerMenu = false};
                                RunAccessingDC(args2.Run);
                                m = args2.msg;
                                if (args2.triggerMenu)
                                {
                                    m.Msg = (int)Win32.WindowMessage.WM_RBUTTONUP;
                                    base.WndProc(ref m);
                                }
                                break;
                            }
                            case (int)Win32.WindowMessage.WM_LBUTTONDBLCLK:
                                // Alt+double-click invokes the Properties command on the root
                                // form. The other double-clicks are swallowed without reaching the
                                // base.
                                if (Tool.AltPressed)
                                {
                                    this.RootForm.Invoke(MSG.Command, Command.Properties, null);
                                }
                                break;
                            case (int)Win32.WindowMessage.WM_RBUTTONDBLCLK:
                            case (int)Win32.WindowMessage.WM_MBUTTONDBLCLK:
                            case (int)Win32.WindowMessage.WM_XBUTTONDBLCLK:
                                break;
                            case (int)Win32.WindowMessage.WM_MOUSEWHEEL:
                            {
                                // Wheel messages whose point is not over this control's own window
                                // are ignored.
                                if (Win32.WindowFromPoint(args.point) != this.Handle)
                                {
                                    return;
                                }

                                // The signed high word of wParam divided by 120 gives notches, so
                                // 240 gives 2.0 and -120 gives -1.0. The active tool may consume
                                // the value; otherwise the view moves by it through
                                // MouseWheelTowardsScreen.
                                var wheel = (((short)((m.WParam.ToInt64() >> 16) & 0xffff))) * (1 / 120f);
                                if (tool == null || !tool.OnMouseWheel(wheel))
                                {
                                    this.MouseWheelTowardsScreen(wheel);
                                }
                                return;
                            }
                        }
                        return;
                    }
                    else
                    {
                        // Reached when there is no plan or the message is outside the mouse range.
                        // Cases that return skip the base, and those that break fall through to
                        // it.
                        switch (m.Msg)
                        {
                            // A custom cursor replaces the standard one except while a
                            // multi-select drag is in progress; otherwise the base sets the
                            // cursor.
                            case (int)Win32.WindowMessage.WM_SETCURSOR:
                            {
                                // custom cursors installed?
                                if (cursorToUse != null && !MultiSelectTool.Dragging)
                                {
                                    System.Windows.Forms.Cursor.Current = cursorToUse;
                                    m.Result = new System.IntPtr(1); // we've set a new cursor
                                    return;
                                }
                                break;
                            }
                            case (int)Win32.WindowMessage.WM_MOUSELEAVE:
                            {
                                // Mouse-leave notification runs with the device context held, then
                                // the base still handles the message.
                                RunAccessingDC(NotifyDCMouseLeave);
                                break;
                            }
                            case (int)Win32.WindowMessage.WM_KEYDOWN:
                            case (int)Win32.WindowMessage.WM_KEYUP:
                                if (ViewPort3D.TromboneDefined && (int)m.WParam == 0x4d) // 'M'
                                {
                                    this.Plan.Portal.TromboneInit();
                                }
                                // With an active tool, key auto-repeats are skipped by testing bit
                                // 30 of lParam, and releasing Control ends a tape measure. A fresh
                                // pick is then made at the cursor, through the thread device
                                // context when a plan exists, and handed to the tool's OnMove.
                                // Without a tool, the message falls through to the base.
                                if (tool != null)
                                {
                                    if (m.Msg == (int)Win32.WindowMessage.WM_KEYDOWN)
                                    {
                                        if (((int)m.LParam & ((int)1 << (int)30)) > 0)
                                        {
                                            break; // ignore auto repeats
                                        }
                                    }
                                    else
                                    {
                                        if ((int)m.WParam == (int)System.Windows.Forms.Keys.ControlKey)
                                        {
                                            this.MeasurementManager.EndTapeMeasure();
                                        }
                                    }
                                    PickInfo pick = new PickInfo(this.PointToClient(System.Windows.Forms.Cursor.Position), true);

                                    if (this.Plan != null)
                                    {
                                        threadDDC.Pick(dc, this.Plan, ref pick, HasUpdateRect);
                                    }
                                    tool.OnMove(pick);
                                    return;
                                }

                                break;
                            case (int)Win32.WindowMessage.WM_ERASEBKGND:
                            {
                                // Outside design mode, background erasing is reported as handled
                                // with result 1 and the base is skipped; in design mode the base
                                // erases.
                                if (!IsDesignMode())
                                {
                                    m.Result = new System.IntPtr(1);
                                    return;
                                }
                                break;
                            }
                            case 0x42F: // WM_USER + 0x2F
                            {
                                this.unity?.ActivateWindow(true);
                                break;
                            }
                            case (int)Win32.WindowMessage.WM_CONTEXTMENU:
                            {

                                // When embedded rather than separate and a companion exists, a
                                // context-menu request over a child control is swallowed.
                                // Otherwise the base handles it.
                                if (!this.EmbeddableViewerControl.SeparateControl)
                                {
                                    if (this.unity != null)
                                    {
                                        var pos = this.PointToClient(System.Windows.Forms.Cursor.Position);
                                        var child = this.GetChildAtPoint(pos);
                                        if (child != null)
                                        {
                                            return; // say no more!
                                        }
                                    }
                                }
                                break;
                            }
                            //Windows Paint Actual
                            case (int)Win32.WindowMessage.WM_PAINT:
                            {
                                // Paints only when a device context exists, no paint is already in
                                // progress, painting is not suppressed and the thread is STA. In
                                // every case the message returns without reaching the base.
                                if (this.dc != null && !alreadyPainting && !suppressPainting)
                                {
                                    if (System.Threading.Thread.CurrentThread.GetApartmentState() == System.Threading.ApartmentState.STA)
                                    {
                                        var args = new PaintArgs { View = this };
                                        // Raw mouse input is set up for this window handle, and
                                        // the paint args carry the message result in and back out.
                                        DirectX.General.InitRawMouseInput(m.HWnd);
                                        args.result = m.Result;
                                        args.hwnd = m.HWnd;

                                        // The flag guards against a nested WM_PAINT during
                                        // RunAccessingDC; it is reset even if Run throws.
                                        alreadyPainting = true;
                                        try
                                        {
                                            RunAccessingDC(args.Run);
                                        }
                                        finally
                                        {
                                            alreadyPainting = false;
                                        }
                                        m.Result = args.result;
                                        // Timers are serviced after each completed paint, as they
                                        // are in the reentrancy path at the top.
                                        ServiceTimers();
                                    }
                                }
                                return;
                            }
                            //Windows Resized
                            case (int)Win32.WindowMessage.WM_SIZE:
                            {
                                if (!IsDesignMode())
                                {
                                    if (this.dc != null)
                                    {
                                        // The low word of LParam is the width and the high word
                                        // the height, so 0x01E00280 logs 640, 480.
                                        DirectX.General.ConsoleWriteLine(
                                            "c# size " + (m.LParam.ToInt32() & 0xffff) + ", " +
                                            ((m.LParam.ToInt32() >> 16) & 0xffff));
                                    }
                                    // Outside design mode a resize only requests a repaint and
                                    // returns 0 without the base.
                                    RequestRepaint();
                                    m.Result = System.IntPtr.Zero;
                                    return;
                                }
                                break;
                            }
                            case (int)Win32.WindowMessage.WM_VSCROLL: // scrollbars hacked
                            case (int)Win32.WindowMessage.WM_HSCROLL:
                            {
                                // Scrolling is handed to the device context, and its result
                                // becomes the message result. With no device context the message
                                // is dropped; the base sees neither case.
                                if (dc != null)
                                {
                                    bool isVertical = m.Msg == (int)Win32.WindowMessage.WM_VSCROLL;
                                    m.Result = this.dc.ProcessScroll(m.HWnd, m.WParam, isVertical);
                                }
                                return;
                            }
                            case (int)Win32.WindowMessage.WM_DESTROY:
                            {
                                // An embedded control closes or kills its companion when the
                                // window is destroyed and clears the field; the base then
                                // continues the destruction.
                                if (!this.EmbeddableViewerControl.SeparateControl)
                                {
                                    if (this.unity != null)
                                    {
                                        this.unity.CloseOrKill();
                                        this.unity = null;
                                    }
                                }
                                break;
                            }
                            //Windows Moved
                            case (int)Win32.WindowMessage.WM_WINDOWPOSCHANGING:
                            {
                                if (!IsDesignMode())
                                {
                                    // sneaky size sneakiness to make scrollbars NOT darn well flicker like
                                    // a strobe when dragging around...
                                    Win32.WINDOWPOS status = (Win32.WINDOWPOS)m.GetLParam(typeof(Win32.WINDOWPOS));
                                    // The proposed WINDOWPOS is read from lParam, and its size is
                                    // aligned by AlignWindowSize using the window's style and
                                    // extended style. It is written back over lParam so Windows
                                    // applies the aligned size, and the base is skipped.
                                    var bits1 = Win32.GetWindowLongPtr(m.HWnd, (int)Win32.GetWindowLongPtrIndex.GWL_STYLE);
                                    var bits2 = Win32.GetWindowLongPtr(m.HWnd, (int)Win32.GetWindowLongPtrIndex.GWL_EXSTYLE);
                                    AlignWindowSize(status, ((System.IntPtr)bits1).ToInt32(), ((System.IntPtr)bits2).ToInt32(), out var alignedCx, out var alignedCy);
                                    status.cx = alignedCx;
                                    status.cy = alignedCy;
                                    System.Runtime.InteropServices.Marshal.StructureToPtr(status, m.LParam, true);
                                    return;
                                }
                                break;
                            }
                        }
                    }
                    base.WndProc(ref m);
                }
                catch (System.Exception x)
                {
                    // Any exception from the routing above is shown through ShowException instead
                    // of escaping the window procedure.
                    Plan.View.ShowException(x);
                }
            }

            /// <summary>
            /// Swallows the navigation keys (including Home), the numeric keypad digits and the plus and minus keys
            /// so that they are not processed as command keys.
            /// </summary>
            /// <param name="msg">The message.</param>
            /// <param name="keyData">The key data.</param>
            /// <returns></returns>
            protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
            {
                if (IsDesignMode())
                {
                    return base.ProcessCmdKey(ref msg, keyData); //needed to stop the designer annoying dire message being spat!
                }
                // Returning true marks these keys as handled, so they are not dispatched on to
                // OnKeyDown. The match is on keyData including modifiers, so Shift+Left or
                // Ctrl+Home go to the base unchanged.
                switch (keyData)
                {
                    case System.Windows.Forms.Keys.PageUp:
                    case System.Windows.Forms.Keys.PageDown:
                    case System.Windows.Forms.Keys.Left:
                    case System.Windows.Forms.Keys.Up:
                    case System.Windows.Forms.Keys.Right:
                    case System.Windows.Forms.Keys.Down:
                    case System.Windows.Forms.Keys.End:
                    case System.Windows.Forms.Keys.Home:
                    case System.Windows.Forms.Keys.NumPad1:
                    case System.Windows.Forms.Keys.NumPad2:
                    case System.Windows.Forms.Keys.NumPad3:
                    case System.Windows.Forms.Keys.NumPad4:
                    case System.Windows.Forms.Keys.NumPad5:
                    case System.Windows.Forms.Keys.NumPad6:
                    case System.Windows.Forms.Keys.NumPad7:
                    case System.Windows.Forms.Keys.NumPad8:
                    case System.Windows.Forms.Keys.NumPad9:
                    case System.Windows.Forms.Keys.Add:
                    case System.Windows.Forms.Keys.Subtract:
                        return true;
                    default:
                        break;
                }
                return base.ProcessCmdKey(ref msg, keyData);
            }

        }
    }
}
