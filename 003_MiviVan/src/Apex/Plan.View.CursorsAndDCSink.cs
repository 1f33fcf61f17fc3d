using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MiviVan;
using System.Threading;

namespace Apex
{
	public partial class Plan : Node
	{
		/// <summary>
		/// Represents a control which draws and includes editing tools for the parent <see cref="Apex.Plan"/>.
		/// </summary>
		public unsafe partial class View : UserControl, INode, ISerialize, IDCSink, IDisplayRootControl
		{
			#region Quick loads fun

			public unsafe int GetLateThings<T>(IfcQuickLoad root, out Guid[] guids) where T : LateThing
			{
				var pipedIn = root.SolidDisplayList.PipeInto;
				guids = pipedIn.LateRenderThings.OfType<T>().Select(grid => grid.id).ToArray();
				return guids.Length;
			}

			public void ShowLateThing(Guid lateThingGuid, bool show)
			{
				foreach (IfcQuickLoad ql in this.Plan.CombinedQuickLoads.Nodes)
				{
					var found = (ql.SolidDisplayList.PipeInto.LateRenderThings).Where(grid => grid.id.Equals(lateThingGuid));
					foreach(var gridAxes in found)
					{
						// A repaint is requested only when the visibility really changes.
						if (gridAxes.Show != show)
						{
							gridAxes.Show = show;
							this.RequestRepaint();
						}

					}
				}
			}

			internal List<TextureLookupManager.TextureUser> IfcRelevantTextureUsers()
			{
				// A set is used so that a stub reached by more than one path is listed once.
				HashSet<TextureLookupManager.TextureUser> results = new HashSet<TextureLookupManager.TextureUser>();
				Stack<Node> quick = new Stack<Node>();
				foreach (IIfcProductRoot root in this.Plan.AllRenderRoots)
				{
					quick.Push((Node)root.AsNode);
				}
				// Depth-first walk from every render root; only stubs with children are pushed.
				while (quick.Any())
				{
					Node nextNode = quick.Pop();
					foreach (IfcStub stub in nextNode.Nodes.OfType<IfcStub>())
					{
						if (stub.HasMesh)
						{
							TextureLookupManager.TextureUser tu = new TextureLookupManager.TextureUser(stub);
							results.Add(tu);
						}

						if (stub.Nodes.Length > 0)
						{
							quick.Push(stub);
						}

					}
				}

				return results.ToList();
			}
			#endregion

			# region semi-threadsafe renderer shim

			/// <summary>
			/// Event handler for the global timer. It is only called on the main thread.
			/// </summary>
			private void timer_Tick(object sender, EventArgs e)
			{
				// The timer is shared and can fire after disposal, when the plan and handle are
				// already gone.
				if (this.Disposing || this.IsDisposed) //If any worker or all the above events are called after the form destructor, it is too late, the plan and handle are gone, and there is no way to let them know and shouldn't be.
					return;
				if (!this.Created)
					return;

				// Extra invalidate for a repaint left pending when the DC is created in a
				// multithreaded apartment.
				if (createDCInMultiThreadedApartment && repaintOutstanding)
					this.Invalidate(); //XP apologetics (comment derived from a corresponding call in Windows.Forms.Control.Form.Activate that they do for Windows 95)

				tickThreadCrossTimer.Start();

				// The work is posted instead of done inline, so it runs after the messages already
				// queued.
				var sendOrPostCallback = new SendOrPostCallback(o =>
				{
					CauseUIUpdate();
				});
				mainSyncContext.Post(sendOrPostCallback, null);
			}

			#endregion

			/// <summary>
			/// Returns if the application is not handling, or in the process of being sent, a windows message.
			/// </summary>
			private bool IsApplicationIdle()
			{
				Win32.NativeMessage result;
				return !Win32.PeekMessage(out result, IntPtr.Zero, 0, 0, 0);
			}

			/// <summary>
			/// Coalesces requests: while one repaint is pending, later calls do nothing until
			/// CauseUIUpdate clears the flag.
			/// </summary>
			public void RequestRepaint()
			{
				if (!repaintOutstanding)
				{
					lastRepaintRequest = DateTime.Now;
					repaintOutstanding = true;
					this.Invalidate();
				}
			}

			/// <summary>
			/// Runs on the UI thread via the sync context posted by timer_Tick. The order matters:
			/// first animation that may ask for another frame, then the invalidate that answers the
			/// pending repaint, then scene and camera updates.
			/// </summary>
			/// <summary>
			/// Moves a running wheel zoom on by a frame; true while it asks for a repaint.
			/// </summary>
			private bool InterpolateFOVOrGrappleHook()
			{
				if (grappleHook == null)
					return false;
				if (!grappleHook.Interpolate())
					grappleHook = null;
				return true;
			}

			private void CauseUIUpdate()
			{
				tickThreadCrossTimer.Stop();
				tickThreadCrossTimer.Update(true);

				//Affecting things for next frame
				if (InterpolateFOVOrGrappleHook())
					RequestRepaint();

				//Doing the next frame now
				if (Visible)
				{
					if (repaintOutstanding)
					{
						repaintOutstanding = false;
						this.Invalidate();
					}

					if (this.Plan == null)
						return;

					// The camera only keeps its input while the mouse is over this window, a
					// button is held in the foreground, or the portal is rebuilding; otherwise
					// pending camera input is discarded.
					bool aimingAtDisplay = Win32.WindowFromPoint(Control.MousePosition) == this.Handle;

					var portal = this.Plan.Portal;
					bool activeViewChanging = portal != null && portal.RebuildWorld;
					bool buttonHeld = AmForeground && MouseChord.CurrentChord != null && MouseChord.CurrentChord.ButtonsDown != 0;
					bool readyToMove = aimingAtDisplay || buttonHeld || activeViewChanging;
					if (!readyToMove)
						portal?.Camera?.Eat();
				}

				if (this.Focused)
					MaybeChangeMultisampling();

				if (this.Plan != null)
					this.Plan.UpdateSceneTick();
				this.Plan?.Portal?.ProcessCamera();
			}

			private bool AmForeground
			{
				get
				{
					IntPtr foreground = Win32.GetForegroundWindow();
					IntPtr handle = this.Handle;
					// Walks up the parent chain; true only when an ancestor, not this control, is
					// the foreground window.
					while (handle != IntPtr.Zero)
					{
						handle = Win32.GetParent(handle);
						if (handle == foreground)
							return true;
					}
					return false;
				}
			}


			/// <summary>
			/// Gets/sets the dimensionality of pattern behind models.
			/// </summary>
			/// <remarks>
			/// Set to 2 or 3 to display a grid pattern behind the models in the current view, taking up the first or three first dimensions, respectively. When set to other values, the pattern is not displayed.
			/// </remarks>
			public int PatternDimensionality
			{
				get { return patternDimensionality; }
				set
				{
					int old = this.PatternDimensionality;
					// Any value other than 2 or 3 is stored as 1, which shows no pattern.
					patternDimensionality = (value == 2 || value == 3) ? value : 1;
					if (old != this.PatternDimensionality)
						this.RequestRepaint();
				}
			}
			public float PatternScale2
			{
				get { return patternScale2; }
				set
				{
					// The scale is clamped to at least 1.
					patternScale2 = Math.Max(1, value);
					this.dc.SetPatternSettings(patternSmoothStart, patternSmoothEnd, patternScale2, patternScale3);
					this.RequestRepaint();
				}
			}

			public float PatternScale3
			{
				get { return patternScale3; }
				set
				{
					patternScale3 = value;
					this.dc.SetPatternSettings(patternSmoothStart, patternSmoothEnd, patternScale2, patternScale3);
					this.RequestRepaint();
				}
			}

			private void MaybeChangeMultisampling()
			{
			}

			/// <summary>
			/// Walks the current call stack.
			/// </summary>
			public static void TraceStack()
			{
				System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();
				System.Diagnostics.StackFrame[] stackFrames = stackTrace.GetFrames();
				foreach (System.Diagnostics.StackFrame stackFrame in stackFrames)
				{
					MethodBase method = stackFrame.GetMethod();
					string name = method.Name;
					if (name.Equals("TraceStack"))
						continue;
					string stackFrameName = method.ToString();
					if (stackFrameName.IndexOf(' ') > -1)
					{
						stackFrameName = stackFrameName.Remove(0, stackFrameName.IndexOf(' ') + 1);
					}
				}
			}

			/// <summary>
			/// Unless the control is already disposed, releases the resources used by this control.
			/// </summary>
			/// <param name="disposing">Dispose being called due to an explicit Dispose call rather than via finalizer thread activity.</param>
			protected override void Dispose(bool disposing)
			{
				// The timer reference is released at most once and never in the designer, matching
				// the handle setup that designer mode skips.
				if (disposing && !IsDesignMode() && !disposed)
				{
					//Release our timer
					GlobalTimer.DecRef(timer_Tick);
					disposed = true;
				}

				base.Dispose(disposing);
			}

			public override string ToString()
			{
				var plan = this.Plan;
				return $"{(plan?.Name ?? "-")}";
			}

			#region INode Members

			public INode[] Nodes { get { return null; } set { } }

			/// <summary>
			/// Serialize our <see cref="Plan"/>.
			/// </summary>
			/// <param name="ar">The <see cref="Apex.Archive"/> to use to serialize.</param>
			public void Serialize(Archive ar)
			{
				Plan p = this.Plan;
				ar.Serialize(ref p);
				if (!ar.Storing)
					this.Tag = p;
			}

			public int Invoke(MSG cmd, Object ip, Object param)
			{
				switch (cmd)
				{
					case MSG.IdleUpdate:
						if (this.Plan != null)
						{
							Inval lowerFlags = this.Plan.LowerFlags;
							if (lowerFlags != 0)
							{
								// Only the Render flag asks for a repaint; other invalidation
								// flags are ignored here.
								if ((lowerFlags & Inval.Render) != 0)
								{
									RequestRepaint();
								}
							}
						}
						break;
					case MSG.PropList:
						return OnPropList((PropListAction)ip, (Object)param);
					case MSG.CanDelete:
						Node nde = param as Node;
						if (nde != null && Node.IsOrIsChild(this.Plan, nde))
						{
							// Bit 0 of ip marks a delete that is not pure; such a request for this
							// plan or one of its children throws.
							Boolean isNotPure = ((int)ip & 1) != 0;
							if (isNotPure)
							{
								throw new Exception("Can't delete, is open in any view");
							}
							return 1;
						}
						break;
					case MSG.Command:
					case MSG.ContextMenu:
					case MSG.EndContextMenu:
						var plan = this.Plan;
						if (plan == null)
						{ return 0; }
						else
						{ return plan.Invoke(cmd, ip, param); }
				}
				return 0;
			}

			/// <summary>
			/// Handles the Invoke methods of <see cref="Apex.Node"/> that have the MSG.PropList form.
			/// </summary>
			/// <param name="action">The type of PropList action to perform.</param>
			/// <param name="param">A IList object used as the destination of property tables with the Add action; otherwise a Node array that represents the selection.</param>
			/// <returns>For those that use return the object <see cref="Apex.TypeDescriptor"/> otherwise zero.</returns>
			private int OnPropList(PropListAction action, object param)
			{
				if (this.Plan == null)
				{
					return 0;
				}
				Node[] sel = this.Plan.Selection;
				int nsel = sel.Length;
				switch (action)
				{
					// Adds the plan's descriptor, then one descriptor for a single selection or an
					// array of them for several.
					case PropListAction.Add:
						{
							IList list = (IList)param;
							list.Add(Apex.ClassInfo.GetTypeDescriptor(this.Plan));
							if (nsel == 1)
							{
								list.Add(Apex.ClassInfo.GetTypeDescriptor(sel[0]));
							}

							else if (nsel > 1)
							{
								list.Add((from p in sel select Apex.ClassInfo.GetTypeDescriptor(p)).ToArray());
							}

							return 1;
						}
					case PropListAction.SyncSelect:
						if (nsel > 0)
							((INode)param).Invoke(MSG.PropList, PropListAction.ShowItemExpandingAncestors, sel);
						return 0;
				}
				return 0;
			}

			#endregion

			#region Cursor

			/// <summary>
			/// Gets/sets the editing mode.
			/// </summary>
			public GizmoPickAction CursorAction
			{
				get { return cursorAction; }
				set
				{
					// The event fires only when the derived CursorMode changes, not on every
					// action change.
					if (cursorAction != value)
					{
						CursorMode oldCursorMode = GetCurrentCursorMode();
						cursorAction = value;
						CursorMode newCursorMode = GetCurrentCursorMode();
						if (oldCursorMode != newCursorMode)
						{
							if (CursorModeChanged != null)
								CursorModeChanged(this, EventArgs.Empty);

							// Detects a handler that changed the action again while the event was
							// running.
							if (cursorAction != value)
								MessageBox.Show("Please don't change mode inside CursorModeChanged.");
						}
					}
				}
			}

			/// <summary>
			/// Gets the current editing mode.
			/// </summary>
			public CursorMode GetCurrentCursorMode()
			{
				switch (CursorAction)
				{
					case GizmoPickAction.MeasureFree:
					case GizmoPickAction.MeasureHoriz:
					case GizmoPickAction.MeasureVert:
						return CursorMode.Measure;
					case GizmoPickAction.AddClipPlane:
					case GizmoPickAction.SlantClipPlane:
					case GizmoPickAction.TurnClipPlane:
						return CursorMode.AddClippingPlane;
					default:
						return CursorMode.Standard;
				}
			}

			/// <summary>
			/// Sets the current cursor for the control.
			/// </summary>
			/// <param name="cursor">The cursor.</param>
			/// <param name="requiresDisposal">Whether the resources used by the cursor will need freeing.</param>
			public void SetCursor(Cursor cursor, bool requiresDisposal)
			{
				// The previous cursor is disposed only if its owner marked it so; stock cursors
				// must not be disposed.
				if (cursorToUse != null && cursorRequiresDisposal)
					cursorToUse.Dispose();
				cursorToUse = cursor;
				cursorRequiresDisposal = requiresDisposal;
				Point mouseInClientCoords = this.PointToClient(Cursor.Position);
				// The cursor is shown at once only when the mouse is over the client area or a
				// button is held, as while dragging.
				if (this.ClientRectangle.Contains(mouseInClientCoords) || Control.MouseButtons != MouseButtons.None)
					Cursor.Current = cursor;
			}

			/// <summary>
			/// Reverts the cursor to the default state.
			/// </summary>
			public void RevertCursor()
			{
				if (cursorToUse != null)
				{
					if (cursorRequiresDisposal)
					{
						cursorToUse.Dispose();
					}
					cursorToUse = null;
					cursorRequiresDisposal = false;
				}
				Cursor.Current = Cursors.Arrow;
			}

			/// <summary>
			/// Creates a cursor from a bitmap and hot spot.
			/// </summary>
			private static Cursor CreateCursor(Bitmap bmp, Point hotSpot)
			{
				Win32.IconInfo tmp = new Win32.IconInfo();
				// The bitmap's icon info is reused with fIcon cleared so the result is a cursor
				// with its own hot spot.
				Win32.GetIconInfo(bmp.GetHicon(), ref tmp);
				tmp.fIcon = false;
				tmp.xHotspot = hotSpot.X;
				tmp.yHotspot = hotSpot.Y;
				return new Cursor(Win32.CreateIconIndirect(ref tmp));
			}

			private static int GetBaseCursorSize()
			{
				int cursorSize = 0;
				try
				{
					Microsoft.Win32.RegistryKey base_sizeKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Control Panel\Cursors");
					if (base_sizeKey != null)
					{
						cursorSize = (int)base_sizeKey.GetValue("CursorBaseSize");
						base_sizeKey.Close();
					}
				}
				catch
				{
					// Not fatal if this fails.
				}
				// A missing, zero or unreadable registry value falls back to 32 pixels.
				if (cursorSize < 1)
					cursorSize = 32;
				return cursorSize;
			}

			/// <summary>
			/// Draws a half-size cargo bitmap below a full-size arrow or wait cursor. With base 32
			/// the bitmap is 32x64 and the cargo fills 16x16 at (0,32).
			/// </summary>
			internal static Cursor CompositeCursor(bool wait, string cargo)
			{
				int baseCursorSize = GetBaseCursorSize();
				int cargoSize = baseCursorSize / 2;

				Cursor moving = wait ? Cursors.WaitCursor : Cursors.Arrow;

				using (var target = new Bitmap(baseCursorSize, 2 * baseCursorSize))
				{
					using (var g = System.Drawing.Graphics.FromImage(target))
					{
						// Good quality resampling
						g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
						// Bottom-left dim on cargo
						RectangleF sourceRect = new RectangleF(0, baseCursorSize, cargoSize, cargoSize);
						using (var res = LoadBitmapFromResource(cargo))
						{
							g.DrawImage(res, sourceRect);
						}

						moving.DrawStretched(g, new Rectangle(0, 0, baseCursorSize, baseCursorSize));

						return CreateCursor(target, Cursors.Arrow.HotSpot);
					}
				}
			}

			/// <summary>
			/// Up to two dimension icons sit below the cursor body. With base 32 the bitmap is
			/// 64x80, the cargo is 16, and the right slot starts at x=38, then is shifted by the
			/// measuring mode. A dimensionality of -1 skips its icon; a lone second icon takes the
			/// left slot.
			/// </summary>
			internal Cursor CompositeCursor(bool wait, int firstDimensionality, int secondDimensionality = -1)
			{
				int baseCursorSize = GetBaseCursorSize();
				int cargoSize = baseCursorSize / 2;

				Cursor moving = wait ? Cursors.WaitCursor : Cursors.Arrow;

				using (var target = new Bitmap(2 * baseCursorSize, 2 * baseCursorSize + cargoSize))
				{
					using (var g = System.Drawing.Graphics.FromImage(target))
					{
						// Good quality resampling
						g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
						// Bottom-left dim on cargo
						RectangleF regionToDrawInLowerLeft = new RectangleF(0, baseCursorSize, cargoSize, cargoSize);
						// Bottom-right dim on second cargo, if present
						RectangleF regionToDrawInLowerRight = new RectangleF((cargoSize + 3) * 2, baseCursorSize, cargoSize, cargoSize);
						if (firstDimensionality != -1)
						{
							using (var res = LoadBitmapFromResource(dimensionResources[firstDimensionality]))
							{
								g.DrawImage(res, regionToDrawInLowerLeft);
							}
						}
						regionToDrawInLowerRight.Offset(new PointF(-(cargoSize + 3), 0)); // Layout for two is untidy so do any tweaking.
						switch (this.CursorAction)
						{
							case GizmoPickAction.MeasureFree:
								regionToDrawInLowerRight.Offset(new PointF(-3, cargoSize));
								break;
							case GizmoPickAction.MeasureVert:
								regionToDrawInLowerRight.Offset(new PointF(-(cargoSize + 3), cargoSize + 3));
								break;
							case GizmoPickAction.MeasureHoriz:
								break;
							default:
								break;
						}
						if (secondDimensionality != -1)
						{
							var target2 = firstDimensionality == -1 ? regionToDrawInLowerLeft : regionToDrawInLowerRight;
							using (var res = LoadBitmapFromResource(dimensionResources[secondDimensionality]))
							{
								g.DrawImage(res, target2);
							}
						}

						// Body
						moving.DrawStretched(g, new Rectangle(0, 0, baseCursorSize, baseCursorSize));

						return CreateCursor(target, Cursors.Arrow.HotSpot);
					}
				}
			}

			/// <summary>
			/// Gets cargo bitmap resource.
			/// </summary>
			public static Bitmap LoadBitmapFromResource(string name)
			{
				using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Apex.Resources.Bitmaps." + name))
				{
					return new Bitmap(stream);
				}
			}

			/// <summary>
			/// Gets a cursor from the assembly resources.
			/// </summary>
			public static Cursor LoadCursorFromResource(string cursorName)
			{
				using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Apex.Resources.Cursors." + cursorName))
				{
					return new Cursor(stream);
				}
			}


			internal static void ShowNOCursor()
			{
				System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
				// Busy-waits for one second on the calling thread, holding the No cursor.
				while (sw.Elapsed.Seconds < 1)
					Cursor.Current = Cursors.No;
			}

			internal void StartFunctionOnNextLeftClick(Action<PickInfo> fn)
			{
				this.StartToolOnNextClick("l", () => new StartFunctionTool(fn), true);
			}

			internal void StartToolOnNextClick(string chord, Func<Tool> startTool, bool waitUntilCorrectMouseButton)
			{
				var dico = new Dictionary<string, Func<Tool>>();
				dico.Add(chord, startTool);
				this.StartToolOnNextClick(dico, waitUntilCorrectMouseButton);
			}
			/// <summary>
			/// The handler is attached to the portal and removed by DontWaitForClickAnyMore. A hit
			/// within 1000 timestamp units of starting to wait is ignored, so the click that
			/// started the wait does not count. The keyword must be a key of the dictionary.
			/// </summary>
			internal void StartToolOnNextClick(Dictionary<string, Func<Tool>> chordToToolCreationFn, bool waitUntilCorrectMouseButton)
			{
				long initiationTimestamp = System.Diagnostics.Stopwatch.GetTimestamp();
				this.Plan.Portal.WaitingForClick += (pickObject, args) =>
				{
					// The press of a chord that hit a product is the awaited click (the viewport
					// starts a returned tool on a press); the camera keeps working meanwhile. The
					// chord's summary is the key word, its first letter the button.
					var pick = pickObject as PickInfo;
					args.Return_Tool_AllowCameraWork_or_Null = new AllowCameraWork();
					var hitState = args.Chord.Complete ? HitState.NoHit : pick?.Node is IfcStub ? HitState.DidHitSomething : HitState.NoHit;
					switch (hitState)
					{
						case HitState.DidHitSomething:
							if (System.Diagnostics.Stopwatch.GetTimestamp() - initiationTimestamp > 1000)
							{
								var mouseButton = args.Chord.Summary.StartsWith("l") ? MouseButtons.Left : args.Chord.Summary.StartsWith("r") ? MouseButtons.Right : MouseButtons.Middle;
								var keyWord = chordToToolCreationFn.ContainsKey(args.Chord.Summary) ? args.Chord.Summary : chordToToolCreationFn.Keys.First();
								var fn = chordToToolCreationFn[keyWord];
								this.DontWaitForClickAnyMore();
								// With the wrong button, the wait is started again on the UI
								// thread after the message box.
								if (waitUntilCorrectMouseButton && mouseButton != MouseButtons.Left)
								{
									MessageBox.Show("You must use the left mouse button to click, not " + mouseButton + " mouse button.");
									RunOnUIThread(this, () =>
									{
										this.StartToolOnNextClick(chordToToolCreationFn, waitUntilCorrectMouseButton);
									});
									return;
								}
								else
								{
									// The new tool goes back to the viewport, which starts it on this click.
									args.Return_Tool_AllowCameraWork_or_Null = fn();
								}
							}
							break;
						case HitState.NoHit:
							break;
						case HitState.Dead:
							this.DontWaitForClickAnyMore();
							break;
					}

				};
			}

			/// <summary>
			/// Sanity check method.
			/// </summary>
			/// <summary>
			/// Runs the action later on the control's UI thread, after the current message.
			/// </summary>
			static void RunOnUIThread(Control control, Action action) => control.BeginInvoke(action);

			internal void DontWaitForClickAnyMore()
			{
				// Removes every handler, including ones added by other callers, then restores the
				// cursor.
				var view = this.Plan.Portal;
				if (view.WaitingForClick != null)
				{
					foreach (WaitForClickEventHandler wfc in view.WaitingForClick.GetInvocationList())
					{
						view.WaitingForClick -= wfc;
					}
					this.RevertCursor();
				}
			}

			#endregion

			#region IDCSink Members
			/// <summary>
			/// Native callback that fills a caller-owned UTF-16 buffer of "allocated" chars with
			/// the translation. Returns the full length when it fits or no buffer is given, so a
			/// caller can pass a null buffer first to size one; when truncated it returns allocated
			/// - 1. Example: a 10-char translation into allocated 6 copies 5 chars, writes the
			/// terminator at byte offset 10 and returns 5.
			/// </summary>
			public int TranslateString(String untranslated, IntPtr translated, Int32 allocated)
			{
				String translatedString = Language.Lookup(untranslated);
				int chars = translatedString.Length;
				if (translated != IntPtr.Zero && allocated != 0)
				{
					// Needs room for every char plus the terminator, so a 10-char string needs
					// allocated of at least 11.
					if (allocated >= chars + 1)
					{
						Marshal.Copy(translatedString.ToCharArray(), 0, translated, chars);		// Chars only	
						char[] zt = "\0".ToCharArray();												// Plus zero
						// Offsets are in bytes, so chars * 2 places the terminator right after the
						// last UTF-16 unit.
						Marshal.Copy(zt, 0, translated + chars * 2, 1);
					}
					else
					{
						// Truncate to allocated - 1 chars so the terminator still fits inside the
						// buffer.
						Marshal.Copy(translatedString.ToCharArray(), 0, translated, allocated - 1);
						char[] zt = "\0".ToCharArray();
						Marshal.Copy(zt, 0, translated + (allocated - 1) * 2, 1);
						return allocated - 1;
					}
				}
				return chars;
			}

			public void OnSwitchedCluster()
			{
				this.Plan.Portal.UpdatePlaneEdgesAndLoopsNow();
				this.Plan.PlanView.RequestRepaint();
				var currentCluster = this.Plan.CurrentCluster;
			}

			public int OnGizmoButtonClick(GizmoPickAction action)
			{
				switch (action)
				{
					case GizmoPickAction.ResetCamera:
						if (this.Plan.CycleClusters())
							return 1;
						break;
					case GizmoPickAction.NoMeasure:
						MeasurementManager.Clear(true);
						break;
					case GizmoPickAction.MeasureCorner:
						MeasurementManager.Dimensionality = 0;
						break;
					case GizmoPickAction.MeasureEdge:
						MeasurementManager.Dimensionality = 1;
						break;
					case GizmoPickAction.MeasureFace:
						MeasurementManager.Dimensionality = 2;
						break;
					case GizmoPickAction.MeasureMesh:
						MeasurementManager.Dimensionality = 3;
						break;
					case GizmoPickAction.MeasureHoriz:
					case GizmoPickAction.MeasureVert:
					case GizmoPickAction.MeasureFree:
						if (this.FindInteractiveSplit() == null)
							MeasurementManager.StartOrSwitchMeasurement(action);
						break;
					case GizmoPickAction.HideAllClipPlanes:
						this.Plan.Portal.RemoveAllClipPlanes();
						break;
					case GizmoPickAction.AddClipPlane:
						this.AddClipPlane(action);
						break;
				}
				return 0;
			}

			/// <summary>
			/// Any failure to load the texture returns a zero pointer to the native side.
			/// </summary>
			public IntPtr GetResource(string uri)
			{
				IntPtr result;
				try
				{
					result = Resource.GetTexture(uri);
				}
				catch (Exception)
				{
					result = default(IntPtr);
				}
				return result;
			}

			public void OnTessellateVertex(double x, double y, double z, bool startsExternalEdge, bool startsBoundary) { throw new Exception("must pass a receiver to EndTess"); }

			public void WriteToDebug(String text)
			{
				BBOutput(text);
			}

			public void KillTick() { }

			public void OnReleasePin()
			{
				if (ReleasePin != null)
					ReleasePin(this, new EventArgs());
			}

			private bool IsBackgroundOfFullyTransparentPortal(ref PickInfo pick)
			{
				return pick.Node is ViewPort3D && !pick.IsBatched && pick.Primitive == 0 && !UintColour.Visible((uint)(pick.Node as ViewPort3D).BackgroundColour);
			}

			/// <summary>
			/// Resets the pick state, then renders the plan in pick mode so the renderer calls
			/// OnPick for each hit. The pivot is set to a far sentinel so a miss leaves it
			/// unmistakable. The HUD is skipped during bulk hit tests.
			/// </summary>
			public void OnPickStart(ref PickInfo pick)
			{
				this.TrackballPivotWorld = new WideVector3(9e9, 9e9, 9e9);
				threadDDC.current = this.Plan;
				pick.Node = this.Plan;
				threadDDC.HUDDisplayList = null;
				threadDDC.Tool3DDisplayList = null;
				this.pickStack = new Stack<PickInfo>();
				pick.Portal = null;
				pick.DisplayListPtr = IntPtr.Zero;
				if (this.Plan == null)
				{
					return;
				}
				RenderContext rc = new RenderContext(threadDDC, this);
				this.Plan.Render(rc, true, null);
				if (tool != null)
				{
					tool.OnRender(rc);
				}
				if (tool3DDisplayList != null)
				{
					tool3DDisplayList.HitTest(null);
				}
				if (hudDisplayList != null && !bulkHitTest)
				{
					hudDisplayList.HitTest(null);
				}
			}

			/// <summary>
			/// Same as OnPickStart but casts along a given world-to-ray matrix, and neither tool
			/// nor HUD display lists are hit tested.
			/// </summary>
			public void OnPickStartWorldToRay(ref PickInfo pick, Matrix44 worldToRay)
			{
				threadDDC.current = this.Plan;
				pick.Node = this.Plan;
				threadDDC.HUDDisplayList = null;
				threadDDC.Tool3DDisplayList = null;
				this.pickStack = new Stack<PickInfo>();
				pick.Portal = null;
				pick.DisplayListPtr = IntPtr.Zero;
				if (this.Plan == null)
				{
					return;
				}
				RenderContext rc = new RenderContext(threadDDC, this);
				this.Plan.Render(rc, true, worldToRay);
			}

			/// <summary>
			/// Chooses the final hit from the hits pushed during the pick. Backgrounds of portals
			/// whose colour is fully transparent are popped first so a click falls through to what
			/// lies behind them. A top entry that is the Plan itself leaves the caller's pick
			/// unchanged.
			/// </summary>
			public void OnPickEnd(ref PickInfo pick)
			{
				if (this.pickStack == null)
					return;
				while (this.pickStack.Count > 0)
				{
					PickInfo top = this.pickStack.Peek();
					if (!IsBackgroundOfFullyTransparentPortal(ref top))
						break;
					this.pickStack.Pop();
				}
				if (this.pickStack.Count > 0 && !(this.pickStack.Peek().Node is Plan))
				{
					pick = this.pickStack.Pop();
				}
				// Clearing the stack makes any late OnPick call skip its push until the next pick
				// starts.
				this.pickStack = null;
			}

			private bool SameLayerDisplayLists(IntPtr first, IntPtr second)
			{
				return (first == second) || this.Plan.Portal.SameLayerDisplayLists(first, second);
			}

			/// <summary>
			/// Called by the renderer once per candidate hit. A zero display list pointer marks a
			/// non-batched hit such as a portal background; it gets a huge distance so any batched
			/// hit later replaces it.
			/// </summary>
			public unsafe void OnPick([In] ref Vector3 objectPos, [In] ref Vector3 worldPos, int primitive, Single distance, UInt32 iTriStart, System.IntPtr displayListPtr, ref PickInfo pick, bool directHit, int drawOrder, [In] Vector3 objectNormal)
			{
				bool CastingWorldRay = DDC.CastingWorldRay;
				if (displayListPtr.Equals(IntPtr.Zero))
				{
					pick.IsBatched = false;
					pick.Primitive = primitive;
					pick.DistanceToRayStart = 9000000000f;
					pick.DisplayListPtr = IntPtr.Zero;
					pick.DirectHit = directHit;
					pick.Node = threadDDC.current;
					var batch1 = new PickInfo(pick);
					if (this.pickStack != null)
						this.pickStack.Push(batch1);
					return;
				}

				//Because the threadDDC.current got clobbered by CHECK DC calls.
				var displayList = (DisplayList)threadDDC.displayListWrappers.FirstOrDefault(dl => ((dl as DisplayList).PipeInto.ptr.Equals(displayListPtr)));
				if (displayList == null)
					return;
				Node node = displayList.GetNodeFromMeshIndex((uint)primitive);
				// Replace the current best hit when none is held yet, when it lies in a different
				// layer, when the new one is no farther, or when the new one is a direct hit and
				// the old one was not. Each accepted hit is pushed, so the stack top is the latest
				// winner.
				if (pick.DisplayListPtr == (IntPtr)0 || !SameLayerDisplayLists(pick.DisplayListPtr, displayListPtr) || distance <= pick.DistanceToRayStart || directHit && !pick.DirectHit)
				{
					pick.WorldPos = worldPos;
					// Object-space normals are moved to world space only for IfcStub nodes; other
					// nodes get a zero normal.
					pick.WorldNormal = node is IfcStub ? ((IfcStub)node).Obj2World.TransformNorm(objectNormal).Normalized : default;
					pick.IsBatched = true;
					pick.Primitive = primitive;
					pick.DistanceToRayStart = distance;
					pick.DisplayListPtr = displayListPtr;
					pick.DirectHit = directHit;
					ViewPort3D ViewPort3D = this.Plan.Portal;
					if (this.Plan != null)
						this.TrackballPivotWorld = worldPos.Wide;
					pick.Node = node;
					pick.Portal = ViewPort3D;
					var batch = new PickInfo(pick);
					if (this.pickStack != null)
						this.pickStack.Push(batch);
				}
			}

			public PickInfo MouseMovePick
			{
				get
				{
					return this.mouseMovePick ?? new PickInfo(new Point(), false);
				}
				private set
				{
					this.mouseMovePick = value;
				}
			}
			#endregion

			#region Static Methods

			/// <summary>
			/// A list of any DirectX components that are not installed (or not visible) from Windows System.
			/// </summary>
			public static string[] MissingComponents()
			{
				string sysDirectory = System.Environment.SystemDirectory;
				// The missing-file list is computed once and cached for the process. The managed
				// stand-in renderer (no DirectX library here) needs none of them.
				if (missingComponents == null && DirectX.Factory is ApexRenderer.Factory)
				{
					missingComponents = new string[0];
				}
				if (missingComponents == null)
				{
					missingComponents = (from dllFile in new string[] { "D3D9.dll", "D3D10.dll", "D3D11.dll" } let file = System.IO.Path.Combine(sysDirectory, dllFile) where !System.IO.File.Exists(file) select file).ToArray();
				}
				return missingComponents;
			}

			/// <summary>
			/// Whether DirectX is completely installed.
			/// </summary>
			public static bool EnoughComponentsInstalled()
			{
				return MissingComponents().Length == 0;
			}

			public static bool IsDesignMode()
			{
				if (testedDesignModeYet)
				{
					return designMode;
				}
				testedDesignModeYet = true;
				// The designer is recognised by the host process name, and the answer is cached.
				designMode = string.Compare(System.Diagnostics.Process.GetCurrentProcess().ProcessName, "devenv", true) == 0;
				return designMode;
			}
			#endregion


			#region Misc

			private double GetAllegedDiagonalMM()
			{
				IntPtr screenDC = System.Drawing.Graphics.FromHwnd(this.Handle).GetHdc();
				int horizontalMM = Win32.GetDeviceCaps(screenDC, Win32.HORZSIZE);
				int verticalMM = Win32.GetDeviceCaps(screenDC, Win32.VERTSIZE);
				var diagonalMM = System.Math.Sqrt(horizontalMM * horizontalMM + verticalMM * verticalMM);
				return diagonalMM;
			}
			#endregion

			#region Handle handling

			protected override void OnHandleCreated(EventArgs e)
			{
				if (IsDesignMode())
				{
					return;
				}
				if (!EnoughComponentsInstalled())
				{
					throw new Exception("DirectX is not completely installed.");
				}
				// Paired with the decrement in OnHandleDestroyed; the counter goes up before any
				// of the setup below that can throw.
				Interlocked.Increment(ref Plan.View.liveHandles);
				using (Graphics graphics = this.CreateGraphics())
				{
					this.dpiMagnification = graphics.DpiY / 96.0f;
				}
				try
				{
					if (this.Plan == null)
						this.Plan = (Plan)this.Tag;
					if (this.Handle.Equals(IntPtr.Zero))
						throw new Exception("zero handle");
					if (this == null)
						throw new Exception("null this");
					if (DirectX.Factory == null)
						throw new Exception("DirectX.Factory is null");
					// The handle is captured here on the UI thread because the lambda below runs
					// on the DC thread, where reading this.Handle is not wanted.
					IntPtr myHandle = this.Handle; //Becuse the next line runs this.Handle (and all its C# evals) on the DC thread, not here and so trashes the C# 'this'.
					this.AllowDrop = true;
					DirectX.General.InitRawMouseInput(myHandle);
					this.dc.UnpauseRawMouseInput();
					// Runs synchronously so the window handle, samples and shared meshes exist
					// before base.OnHandleCreated raises the first size event.
					RunAccessingDC(() =>
					{
						IDC dc = threadDDC.dc;
						dc.SetWindowHandle(myHandle);
						dc.RememberDPIMagnification(this.dpiMagnification);
						dc.ConsoleWriteLine("factory created BaseDC");
						// Use at most 2 samples when accelerated, otherwise 1.
						dc.Samples = (dc.Accelerated) ? Math.Min(dc.MaxSamples, 2) : 1; //Don't call the SetSamples method because that contains a cludge for preferably working around this.
						dc.SetZClip(0.0f, 1.0f);
						dc.ConsoleWriteLine("colours upload starting");
						TexAndColourManager.UploadColours();
						dc.ConsoleWriteLine("colours upload done");
						this.coneMesh = Solids.BuildConeMesh(this.threadDDC.Meshes, this.threadDDC, this);
						this.sphereMesh = Solids.BuildSphereMesh(this.threadDDC.Meshes, this.threadDDC, this);
						this.openCylinderMesh = Solids.BuildCylinderMesh(this.threadDDC.Meshes, this.threadDDC, this, false);
						this.closedCylinderMesh = Solids.BuildCylinderMesh(this.threadDDC.Meshes, this.threadDDC, this, true);
					}, wait: true);

					base.OnHandleCreated(e); //C# now sends us a SIZE event.
					DirectX.General.ConsoleWriteLine("planview handle created");
				}
				catch (Exception ex)
				{
					ShowException(ex);
				}
			}

			private IDC CreateBaseDC()
			{
				IDC result;
				if (this.threadDDC.dc != null)
				{
					result = this.threadDDC.dc;
				}
				else
				{
					result = null;
					IFactory factory = DirectX.Factory;
					if (factory != null)
					{
						result = factory.CreateBaseDC(IntPtr.Zero, this);
						this.threadDDC.dc = result;
					}
				}
				return result;
			}

			/// <summary>
			/// Tears down in order: cached C# data and meshes first, then portal wrappers, then the
			/// native display lists on the DC thread, and only then the COM release of the dc.
			/// Releasing the dc earlier would leave display list deletion without a context.
			/// </summary>
			protected override void OnHandleDestroyed(EventArgs e)
			{
				try
				{
					if (IsDesignMode())
					{
						base.OnHandleDestroyed(e);
						return;
					}
					// With no dc nothing was set up, so there is nothing to release. This return
					// also skips base.OnHandleDestroyed.
					if (this.dc == null)
						return;
					if (HandleDestroy!=null)
						HandleDestroy(this, new EventArgs());
					DirectX.General.ConsoleWriteLine("---on handle destroyed---");
					//Delete any cached C# data 
					this.Plan?.Clear();
					this.coneMesh = null;
					this.revolvedThingyMesh = null;
					this.sphereMesh = null;
					this.closedCylinderMesh = null;
					this.openCylinderMesh = null;
					Interlocked.Decrement(ref Plan.View.liveHandles);
					//Release hunting tools
					this.mouseMovePick = null;
					ResetObjects(true);
					if (this.Plan != null && this.Plan.Portal != null)
					{
						this.Plan.Portal.Camera = null;
					}
					this.DeletePortalWrappers(true);
					TexAndColourManager.PlanView = null;
					this.TexAndColourManager = null;
					if (this.dc != null)
					{
						DirectX.General.ConsoleWriteLine("Delete DisplayLists");
					}
					// Display lists belong to the DC thread and are deleted there; it is
					// synchronous so the release below comes after.
					RunAccessingDC(() =>
					{
						threadDDC.DeleteDisplayLists();
					}, wait: true);
					debugDisplayList = null;
					DirectX.General.ConsoleWriteLine("Marshal release dc");
					if (Marshal.IsComObject(this.dc)) Marshal.ReleaseComObject(this.dc); // the managed stand-in renderer is no COM object
					DirectX.General.ShowOutstandingAllocations();
					threadDDC.dc = null;
					base.OnHandleDestroyed(e);
				}
				catch (Exception ex)
				{
					ShowException(ex);
				}
			}

			#endregion
		}
	}
}
