/*
 * Routes mouse button events from the view to the active Tool, or to a new tool picked from the
 * clicked node, and drives each frame's rendering: background and sky, plan build and render, tool
 * overlays, HUD, permanent debug lists and double-buffered debug text. Screenshots and sized
 * images are made by setting photoType or rendering to an off-screen target, and the grabbed
 * pixels are kept in lastGrabbedBitmap until a caller takes or saves them. The tool field, the
 * snapshot fields (photoType, photoFileName, photoMsg) and the debug list indices are shared
 * between the mouse handlers, OnRender and OnRenderEnd. Messages produced while rendering, such as
 * a save result, are held in photoMsg and shown in OnRenderEnd once the frame is done.
 */
using System;
using System.Text;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Reflection;
using MiviVan;
using Graph = System.Drawing;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using System.Drawing;

namespace Apex
{
	public partial class Plan : Node
	{
		public partial class View : UserControl, INode, ISerialize, IDCSink, IDisplayRootControl
		{




			/// <summary>
			/// Sends one button-down through the chord to the current tool; with no tool, it asks
			/// for a new one and keeps it only if Init accepts the pick.
			/// </summary>
			internal void MouseButtonDown(in Message m, MouseChord chord, ref Point point, CameraWinBits winBits)
			{
				switch (m.Msg)
				{
					case Win32.WM_LBUTTONDOWN:

						InvokeOrNot(() =>
						{
							this.Focus();
							base.Capture = true;
						});

						// A true result from the drawing context means it has handled the press,
						// so no chord or tool processing follows.
						if (this.dc.OnMouseDown())
							return;

						break;
				}

				// Sets the chord up once it reports Complete: capture is taken so every button-up
				// reaches this view, and the document is told capture is held.
				if (chord.Complete)
				{
					InvokeOrNot(() =>
					{
						this.Focus();
						base.Capture = true;        // guarantee all up events are received
					});

					// Raw input is zeroed and a relative reading taken, so the next relative
					// movement is measured from this press.
					this.DDC.dc.ZeroRawMouseInput();
					Vector3 mouse_relative = new Vector3();
					this.DDC.dc.GetMouseRelative(ref mouse_relative);

					Document doc = this.Plan.GetAncestral<Document>();
					if (doc != null)
						doc.SetCapture(true);

					// we can now safely remember these details for later use
					chord.SetContext(this.threadDDC, this.dc, this, winBits);
				}

				// AddEvent records the message in the chord and returns the pick that both
				// branches below work from.
				var pickInfo = chord.AddEvent(m, point, winBits);

				if (tool != null)
					tool.OnMouse(pickInfo);
				else
				{
					Tool new_tool = null;

					if (this.IsCookedMultiSelectMode)
					{
						// multiselect doesn't like being created and destroyed on demand,
						// lots of ui changes and children recreation. So we ensure
						// it's always there whilst it's possible to select
						if (m.Msg == Win32.WM_LBUTTONDOWN)
						{
							// A multiselect tool is made unless the rubber band is bound to "l" in
							// the modes that apply, or the press landed on a UserClipPlane.
							if (!this.CameraBindings.MatchRelevantModes(PerspectiveWanted, "l").Contains(this.CameraBindings.rubberBand) && pickInfo.Node is UserClipPlane == false)
								new_tool = new MultiSelectTool();
						}
					}

					if (new_tool == null)
					{
						// With no node under the cursor and no multiselect tool, the press is
						// dropped.
						if (pickInfo.Node == null)
							return;

						new_tool = pickInfo.Node.OnMouse(pickInfo, chord) as Tool;
						if (new_tool == null)
							return;
					}

					// tool is null on this branch, so the new tool gets no parent tool.
					new_tool.SetContext(tool, dc, chord, this);

					// When Init returns false, tool stays null and the next press tries again.
					if (!new_tool.Init(pickInfo))
						return;

					tool = new_tool;
					tool.OnMouse(pickInfo);
				}
			}

			/// <summary>
			/// Feeds the button-up to the tool; when the chord completes, it releases capture, pops
			/// a finished tool to its parent and decides whether the caller should open the context
			/// menu.
			/// </summary>
			internal bool MouseButtonUp(ref Message m, MouseChord chord, ref Point point, CameraWinBits winBits)               // true == do context menu
			{
				DDC.dc.ConsoleWriteLine("Starting button up");

				bool shouldTriggerContextMenu = false;

				PickInfo pickInfo = chord.AddEvent(m, point, winBits);

				if (tool != null)
				{
					tool.OnMouse(pickInfo);
				}

				if (chord.Complete)
				{
					if (tool != null)
					{
						// OnUp returning true ends this tool, and control returns to the tool it
						// was created under, which may be null.
						if (tool.OnUp())
						{
							tool = tool.ParentTool;
						}
					}

					InvokeOrNot(() =>
					{
						base.Capture = false;       // remove capture
					});

					Document doc = this.Plan.GetAncestral<Document>();
					if (doc != null)
						doc.SetCapture(false);

					// With no tool left, a hit test is forced so the node under the cursor still
					// gets the release.
					if (tool == null)
					{
						PickInfo.EnsureHitTestPerformed(this.dc, ref pickInfo, this.Plan.Portal);
						if (pickInfo.Node != null)
						{
							pickInfo.Node.OnMouse(pickInfo, chord);
						}
					}

					// Decided before chord.Reset so the button summary of this chord is still
					// there to test.
					shouldTriggerContextMenu = ShouldTriggerContextMenu(ref m);

					chord.Reset();
				}
				this.DDC.dc.ConsoleWriteLine("Ending button up");
				return shouldTriggerContextMenu;
			}


			/// <summary>
			/// Aligns the window's initial size through AlignWindowSize before the handle is
			/// created.
			/// </summary>
			protected override System.Windows.Forms.CreateParams CreateParams
			{
				get
				{
					CreateParams cp = base.CreateParams;
					AlignWindowSize(new Win32.WINDOWPOS() { x = cp.X, y = cp.Y, cx = cp.Width, cy = cp.Height }, cp.Style, cp.ExStyle,
						out var widthAligned, out var heightAligned);
					cp.Width = widthAligned;
					cp.Height = heightAligned;
					return cp;
				}
			}

			/// <summary>
			/// Works out the frame size for the style, takes it off the window size, rounds the
			/// client size up to a multiple of 4, adds one pixel, then adds the frame back.
			/// </summary>
			private static void AlignWindowSize(Win32.WINDOWPOS wpos,
				int style, int exStyle,
				out int widthOut, out int heightOut)
			{
				var rect = new Win32.RECT(new Rectangle(wpos.x, wpos.y, 0, 0));
				// Style bit 0x200000 is WS_VSCROLL, so the client area must leave room for a
				// vertical scroll bar before the frame is added.
				if ((style & 0x200000) > 0)
				{
					rect.Right += SystemInformation.VerticalScrollBarWidth;
				}
				// Style bit 0x100000 is WS_HSCROLL, which reserves the height of a horizontal
				// scroll bar in the same way.
				if ((style & 0x100000) > 0)
				{
					rect.Bottom += SystemInformation.HorizontalScrollBarHeight;
				}
				// AdjustWindowRectEx grows the zero-sized rect by the frame for this style, so its
				// size is the non-client overhead to take off the window size and add back after
				// the client size is aligned.
				Win32.AdjustWindowRectEx(ref rect, (uint)style, false, (uint)exStyle);
				int width = wpos.cx - (rect.Right - rect.Left);
				int height = wpos.cy - (rect.Bottom - rect.Top);

				// align to dword
				int lAlignedToDword = (width + 3) & ~3;
				int hAlignedToDword = (height + 3) & ~3;

				// increase size be 1 pixel to compensate for bitmap stretch
				lAlignedToDword++;
				hAlignedToDword++;

				widthOut = lAlignedToDword + (rect.Right - rect.Left);
				heightOut = hAlignedToDword + (rect.Bottom - rect.Top);
			}

			/// <summary>
			/// Frees both slots of the double-buffered debug text lists.
			/// </summary>
			internal void DeleteDebugDisplayLists()
			{
				for (int i = 0; i < 2; ++i)
					DDC.DeleteDisplayList(ref debugDisplayList[i]);
			}

			/// <summary>
			/// Switches the debug text lists at the end of a frame: the list that was being built
			/// is ended, the build index flips between 0 and 1, and the other slot is created if
			/// needed and begun for the next frame.
			/// </summary>
			public void OnRenderEnd()
			{
				try
				{
					if (DebugText == true)
					{
						if (debugDisplayList == null)
							debugDisplayList = new DisplayList[2];

						if (debugDisplayList[iDebugDisplayListBuild] != null)
							debugDisplayList[iDebugDisplayListBuild].End(this);

						iDebugDisplayListBuild = (iDebugDisplayListBuild + 1) % 2;

						if (debugDisplayList[iDebugDisplayListBuild] == null)
							debugDisplayList[iDebugDisplayListBuild] = threadDDC.NewDisplayList("Debug Text " + iDebugDisplayListBuild, DisplayState.Unsure);

						// We reuse display lists, so to get the content we want we have to empty them
						debugDisplayList[iDebugDisplayListBuild].Begin();
					}

					// Messages are held until here so the message box opens only after the frame
					// is finished.
					if (photoMsg != null)
					{

						MessageBox.Show(this, photoMsg);
						photoMsg = null;
					}
				}
				catch (Exception e)
				{
					ShowException(e);
				}
			}

			/// <summary>
			/// Dispatches one pending timer message meant for another window, while messages for a
			/// View stay queued for the normal loop.
			/// </summary>
			static void ServiceTimers()
			{	// here we do a peek first to avoid returning a timer message that was posted before
				// it was safe for us to service
				if (Win32.GetQueueStatus(Win32.QS_TIMER) >> 16 > 0)
				{
					Win32.NativeMessage msg;
					// The same message id is passed as both filter bounds, so only that one
					// message type is looked at.
					if (Win32.PeekMessage(out msg, IntPtr.Zero, 0x113, 0x113,
						Win32.PM_NOREMOVE))
					{
						// if its for us, leave it there
						if (Control.FromHandle(msg.handle) is View == false)
						{
							// its not for us, explicitly remove it
							Win32.GetMessage(out msg, msg.handle, (IntPtr)0x113,
								(IntPtr)0x113);
							Win32.DispatchMessage(ref msg);
						}
					}
				}
			}


			/// <summary>
			/// While the print screen key is down, OnRender leaves a requested snapshot pending.
			/// </summary>
			private bool SnapshotKeyDown() => Win32.Pressed(Keys.Snapshot);

			/// <summary>
			/// Return an image corresponding to what the rendering engine will draw.
			/// The size of the image is the current portal size.
			/// </summary>
			public System.Drawing.Image GetImage()
			{
				// With Unity present, the full-size shot goes through the sized path using zero
				// width and height.
				if (Unity != null)
					return GetImage(0, 0, 0);

				// The snapshot is taken in OnRender during Refresh; an Image snapshot is kept in
				// memory, and the field is cleared so the caller owns the bitmap.
				photoType = SnapshotType.Image;
				Refresh();  //	performs render and grab
				Bitmap res = lastGrabbedBitmap;
				lastGrabbedBitmap = null;
				return res;
			}

			/// <summary>
			/// Renders once at the given size off-screen, copies the target into lastGrabbedBitmap,
			/// then restores debug text, the render size and the video state, and repaints
			/// normally.
			/// </summary>
			public System.Drawing.Image GetImage(int wide, int high, double scale)
			{
				if (Unity != null)
				{
					if (!Unity.RequestAndProcessScreenShot(
							(pDXTex2D, pCRenderTarget) => StoreRenderTargetContentsInBitmap(pCRenderTarget),
							wide, high, true))
						return null;
					Bitmap res = lastGrabbedBitmap;
					lastGrabbedBitmap = null;
					return res;
				}

				Size size = this.Plan.RenderSize;

				// don't want the debug text rendered into the bitmap
				bool old_DebugText = DebugText;
				DebugText = false;

				// A scale of zero lets ResizeTo scale the ortho zoom to the new area; any other
				// value is used as the video scaling.
				IntPtr renderTarget = OnRenderForVideo(Handle, wide, high, scale);
				StoreRenderTargetContentsInBitmap(renderTarget);

				DebugText = old_DebugText;

				// Resizing back also scales videoOrthoScaling back, before OnVideoEnded resets it
				// to 1.
				ResizeTo(size.Width, size.Height);

				OnVideoEnded();
				Refresh();

				return lastGrabbedBitmap;
			}
			/// <summary>
			/// Save an image corresponding to what the rendering engine will draw.
			/// The size of the image is the current portal size.
			/// </summary>
			public bool SaveImage(string fileName)
			{
				if (Unity != null)
					return SaveImage(fileName, 0, 0);

				// The save happens inside Refresh; its success or failure is reported through
				// photoMsg, not the return value.
				photoType = SnapshotType.FileAuto;
				photoFileName = fileName;
				Refresh();  //	performs render and save
				return true;
			}

			public bool SaveImage(string fileName, int wide, int high)
			{
				if (Unity != null)
				{
					return Unity.RequestAndProcessScreenShot(
							(pDXTex2D, pCRenderTarget) => SaveRenderTargetContents(pCRenderTarget, fileName, SnapshotType.FileAuto),
							wide, high, true);
				}

				// Same sequence as the sized GetImage, but the target is written to a file and the
				// save result is returned.
				Size restoreSize = this.Plan.RenderSize;

				// don't want the debug text rendered into the bitmap
				bool old_DebugText = DebugText;
				DebugText = false;

				IntPtr renderTarget = OnRenderForVideo(Handle, wide, high);
				bool res = SaveRenderTargetContents(renderTarget, fileName, SnapshotType.FileAuto);

				DebugText = old_DebugText;

				ResizeTo(restoreSize.Width, restoreSize.Height);

				OnVideoEnded();
				Refresh();

				return res;
			}

			/// <summary>
			/// During video recording the client size is the active size; otherwise it is the
			/// plan's render size.
			/// </summary>
			public Size ActiveSize
			{
				get
				{
					bool forVideo = this.DDC.dc.RecordingVideo();
					if (!forVideo)
						return this.Plan.RenderSize;

					return ClientSize;
				}
			}

			/// <summary>
			/// Changes the render size when it differs and returns the size now in effect; with
			/// do_scale, the ortho video scaling follows the ratio of the areas.
			/// </summary>
			Size ResizeTo(int width, int height, bool do_scale = true)
			{
				Size oldSize = this.Plan.RenderSize;

				if (width != oldSize.Width
					|| height != oldSize.Height)
				{
					var newSize = new Size(width, height);

					if (do_scale)
					{
						// scale as appropriate given this area
						double rescale = ZoomValueFor(newSize) / ZoomValueFor(oldSize);
						orthoState.videoOrthoScaling *= rescale;
					}

					oldSize = newSize;

					ChangeSizeTo(newSize, false);
				}

				return oldSize;
			}

			/// <summary>
			/// Set hwnd to null to make an off-screen rendering target
			/// </summary>
			/// <param name="hWnd"></param>
			public IntPtr OnRenderForVideo(IntPtr hWnd, int width, int height, double given_scale = 0)
			{
				// Only the first call of a video run sets the starting scaling; later frames keep
				// whatever ResizeTo has built up.
				if (providingVideoContent == false)
				{
					orthoState.videoOrthoScaling = given_scale == 0 ? 1 : given_scale;
					providingVideoContent = true;
				}

				// Reentrancy is blocked around the resize and paint, then released before the
				// render target is returned.
				PreventReentrancy(true);

				// Timer messages for other windows are cleared first, so they are not handled
				// halfway through the resize and paint.
				ServiceTimers();

				Size oldSize = ResizeTo(width, height, given_scale == 0);

				new RenderContext(threadDDC, this);

				// oldSize holds the size ResizeTo returned, which is the size the frame is painted
				// at.
				IntPtr renderTarget = DDC.dc.PaintVideo(hWnd, oldSize.Width, oldSize.Height);

				PreventReentrancy(false);

				return renderTarget;
			}

			/// <summary>
			/// Ends a video run so the next OnRenderForVideo call sets the scaling again.
			/// </summary>
			public void OnVideoEnded()
			{
				providingVideoContent = false;
				orthoState.videoOrthoScaling = 1;
			}

			/// <summary>
			/// Makes every pixel opaque in the native buffer, then copies it into a managed 32-bit
			/// ARGB bitmap.
			/// </summary>
			private void OnPixelsScreenShot(PixelsEventArgs args)
			{
				const System.Drawing.Imaging.PixelFormat pixelFormat = System.Drawing.Imaging.PixelFormat.Format32bppArgb;

				int intLen = (int)(args.Height * args.PitchInBytes / 4);
				int[] pixels = new int[intLen];
				Marshal.Copy(args.Pixels, pixels, 0, intLen);

				// force every pixel to be fully opaque
				int intPitch = (int)(args.PitchInBytes / 4);
				for (int y = 0; y < args.Height; ++y)
				{
					int start_here = y * intPitch;
					for (int x = 0; x < args.Width; ++x)
					{
						pixels[start_here + x] |= unchecked((int)0xff000000);
					}
				}
				Marshal.Copy(pixels, 0, args.Pixels, intLen);

				using (Bitmap bitmapTemp =
					new Bitmap((int)args.Width, (int)args.Height, (int)args.PitchInBytes, pixelFormat, args.Pixels))
				{
					// copy so the result doesn't depend on the native pixel buffer
					lastGrabbedBitmap = new Bitmap(bitmapTemp, (int)args.Width, (int)args.Height);
				}
			}

			public event UnityShotEventHandler UnityShotAvailable;
			public void OnUnityShotAvailable(IntPtr pDXTexture2D, IntPtr pCRenderTarget)
			{
				UnityShotAvailable?.Invoke(pDXTexture2D, pCRenderTarget);
			}
			/// <summary>
			/// Copies a render target into lastGrabbedBitmap; the handler is attached only for the
			/// CopyRenderTargetTo call, so only pixels delivered during that call are caught.
			/// </summary>
			public void StoreRenderTargetContentsInBitmap(IntPtr pRenderTarget)
			{
				uint format = threadDDC.dc.GetTextureFormat(pRenderTarget);

				var callback = new PixelsEventHandler((sender, args) =>
				{
					// Only this format is converted; any other leaves lastGrabbedBitmap as it was.
					if (args.DxgiFormat == 87 /*DXGI.RgbaFormats.DXGI_FORMAT_B8G8R8A8_UNORM*/)
						OnPixelsScreenShot(args);

					threadDDC.dc.ConsoleWriteLine("SaveRenderTargetContents format " + format);
				});
				this.Pixels += callback;
				threadDDC.dc.CopyRenderTargetTo(pRenderTarget, IntPtr.Zero, format);
				this.Pixels -= callback;
			}

			static string GetSnapsDirectory()
			{
				var fn = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
				return fn;
			}

			/// <summary>
			/// A null name becomes "shot.bmp" and a name without a backslash goes in the user's
			/// Pictures folder; a rooted path comes back unchanged from Path.Combine.
			/// </summary>
			public string ExpandSnapShotFileName(string fileName)
			{
				return Path.Combine((fileName != null && fileName.Contains('\\'))
					? Path.GetDirectoryName(fileName) : GetSnapsDirectory(), fileName ?? "shot.bmp");
			}

			/// <summary>
			/// Grabs the target and, for either file type, writes it as a BMP; the Image type only
			/// leaves the bitmap in lastGrabbedBitmap for GetImage.
			/// </summary>
			public bool SaveRenderTargetContents(IntPtr pRenderTarget, string fileName,
					SnapshotType snapType)
			{
				StoreRenderTargetContentsInBitmap(pRenderTarget);

				var resolvedName = ExpandSnapShotFileName(fileName);
				if (snapType == SnapshotType.FileManual
						|| snapType == SnapshotType.FileAuto)
				{
					// save to file and reset options
					try
					{
						lastGrabbedBitmap.Save(resolvedName, ImageFormat.Bmp);
						lastGrabbedBitmap.Dispose();
					}
					catch (Exception)
					{
						photoMsg = String.Format(Language.Lookup("ImageNOTSavedToX"), Path.GetDirectoryName(resolvedName));
						return false;
					}
					finally
					{
						// The bitmap is dropped whether or not the save worked, so a file snapshot
						// never leaves it set.
						lastGrabbedBitmap = null;
					}
				}
				// A confirmation is queued only for a manual save with no tool active.
				if (snapType == SnapshotType.FileManual && tool == null)
					photoMsg = string.Format(Language.Lookup("ImageSavedAsX"), resolvedName);

				return true;
			}

			/// <summary>
			/// Counts up from 1 until a name such as Image001.bmp is not in the Pictures folder,
			/// and returns only the file name; past 999 the number gets a fourth digit.
			/// </summary>
			static string GetUnusedBitmapFileName()
			{
				int iNo = 0;
				string dir = GetSnapsDirectory();
				string new_file;
				do
				{
					iNo++;
					new_file = "Image" + iNo.ToString("D3") + ".bmp";
				}
				while (File.Exists(Path.Combine(dir, new_file)));
				return new_file;
			}

			public event PixelsEventHandler Pixels;
			/// <summary>
			/// Raises Pixels with the buffer details; the buffer pointer is passed on without being
			/// copied.
			/// </summary>
			public void OnPixels(uint width, uint height, uint pitch, IntPtr pixels, uint dxgiFormat)
			{
				if (Pixels != null)
					Pixels(null, new PixelsEventArgs() { Width = width, Height = height, PitchInBytes = pitch, Pixels = pixels, DxgiFormat = dxgiFormat });
			}

			/// <summary>
			/// Packs x into the low and y into the high 16 bits: (10, 20) gives 0x0014000A.
			/// </summary>
			public static IntPtr PointToMouseMessageLParam(Point pt)
			{
				return new IntPtr((pt.X & 0xffff) + ((pt.Y & 0xffff) << 16));
			}

			/// <summary>
			/// The short casts sign-extend each half, so a low word of 0xFFFF comes back as x = -1.
			/// </summary>
			internal static Point PointFromMouseMessage(ref Message m)
			{
				int lp = m.LParam.ToInt32();
				short x = (short)((lp) & 0xffff);
				short y = (short)((lp >> 16) & 0xffff);
				return new Point(x, y);
			}



			public event ShowMenuEventHandler ShowMenu;
			public bool ShowMenuUsed
			{
				get
				{
					return ShowMenu != null;
				}
			}
			/// <summary>
			/// Raises ShowMenu at the cursor with the supplied ID, or with the ID of the picked
			/// node; the return value is the handler's Suppress flag.
			/// </summary>
			public bool OnShowMenu(bool clippingPlaneMenu, Guid? suppliedID = null) //handles context menus for our View
			{
				bool suppress = false;
				Point pt = this.PointToClient(Cursor.Position);

				if (this.ShowMenu != null)
				{
					Guid id;
					if (suppliedID != null)
						id = (Guid)suppliedID;
					else
					{
						var pick = new PickInfo(pt);
						bool renderUpdateNecessary = this.HasUpdateRect;
						this.DDC.Pick(this.DDC.dc, this.Plan, ref pick, renderUpdateNecessary);
						// Nodes without IIfcGlobalID, and empty picks, give Guid.Empty.
						id = (pick.Node is IIfcGlobalID) ? ((IIfcGlobalID)pick.Node).GlobalId : Guid.Empty;
					}

					ShowMenuEventArgs e = new ShowMenuEventArgs()
					{
						X = pt.X,
						Y = pt.Y,
						Suppress = false,
						ID = id,
						IsClippingPlaneID = clippingPlaneMenu,
						IsProductID = !clippingPlaneMenu
					};
					ShowMenu(null, e);  // fire event

					if (e.Suppress)     // do we suppress the default menu?
						suppress = true;
				}
				return suppress;
			}

			protected override void OnLostFocus(EventArgs e)
			{
				base.OnLostFocus(e);
			}

			/// <summary>
			/// Allows the menu only when it is enabled, a portal exists, the current chord's
			/// summary is exactly "rr" and the click stayed within the limits tested by
			/// WithinClickLimits.
			/// </summary>
			bool ShouldTriggerContextMenu(ref Message m)
			{
				if (contextMenuEnabled == false)
					return false;

				if (this.Plan == null ||
					this.Plan.Portal == null)
				{
					return false;
				}

				MouseChord chord = this.Plan.currentChord;
				if (chord.Summary == "rr")
				{
					if (!chord.WithinClickLimits(this, 2))
						return false;

					return true;
				}
				return false;
			}

			/// <summary>
			/// Wheel zoom for perspective applies only with no button held; the hook is made on the
			/// first non-zero notch when no update rect is pending, and after that each call
			/// applies to it.
			/// </summary>
			bool UndepressedWheelGrappleHook(float notches)
			{
				if ((int)Control.MouseButtons != 0)
					return false;

				if (grappleHook == null)
				{
					if (HasUpdateRect)
						return false;

					if (notches == 0)
						return false;

					grappleHook = new BasicGrappleHookZoom(this.Plan, notches);
				}

				grappleHook.Apply(notches);
				return true;
			}

			public void MouseWheelTowardsScreen(float notches = 1)
			{
				ViewPort3D portal = this.Plan.Portal;
				// When raise and lower is set for the current projection, the wheel goes to the
				// camera instead of zooming.
				if (portal.Perspective ? WheelRaiseLowerPerspective : WheelRaiseLowerOrtho)
				{
					portal?.Camera?.OnMouseWheel(notches);
					return;
				}
				if (portal.Perspective)
					UndepressedWheelGrappleHook(notches);
				else
				{
					if (!interpolateFOV)
					{
						interpolateFOV = true;
						targetScale = (float)portal.Scaling;
					}
					// Each notch changes the target by 10%: one notch gives 1.1 times, minus two
					// gives 0.8 times; the result is capped at 3000.
					float factor = 1.0f + ((float)notches * 0.1f);
					targetScale *= factor;
					if (targetScale > 3000)
						targetScale = 3000;
					this.RequestRepaint();
				}
			}

			/// <summary>
			/// Fills the caller's string with the label of the given draw request
			/// of the given display list, for debugging.
			/// </summary>
			public void GetLabelForDrawRequest(StringBuilder s, IntPtr displayListPtr, uint iDrawRequest)
			{
				// Finds the wrapper whose native pipe pointer matches; an unknown list or empty
				// label gives "Mesh".
				var displayList = (DisplayList)threadDDC.displayListWrappers.FirstOrDefault(dl => ((DisplayList)dl).PipeInto.ptr.Equals(displayListPtr));
				var debugText = displayList?.GetLabelForDrawRequest(iDrawRequest) ?? "Mesh";
				s.Clear();
				s.Append(debugText);
			}

			public DisplayList Tool3DDisplayList => tool3DDisplayList;

			// callback for  IDcSink
			public void	OnResizeTargets()
			{
			}

			/// <summary>
			/// Renders one frame: background and sky, then HUD and tool lists are opened, the plan
			/// is built and rendered, the tool draws, a pending snapshot is taken, and the overlays
			/// and debug text are drawn last.
			/// </summary>
			public void OnRender()
			{
				dc.GpuPush("PlanView OnRender");
				cpuTimer.Start();

				try
				{
					if (OnRenderStarting != null)
						OnRenderStarting(this, EventArgs.Empty);

					// With no plan, or while loading, only progress is drawn; the finally block
					// still runs.
					if (this.Plan == null ||
						loading)
					{
						if (Plan == null)
						{
							dc.ConsoleWriteLine("no plan!");
							SetBackgroundColour(System.Drawing.Color.Yellow.ARGB());
						}
						else
						{
							dc.ConsoleWriteLine("'loading' is set");
						}

						RenderProgress();
						return;     // nothing to see
					}

					{
						Stopwatch cpu_start = Stopwatch.StartNew();
						threadDDC.current = this.Plan;

						threadDDC.SetDefaultRenderTargets();

						dc.ClearDepthAndStencil(StencilDefault, false);

						RenderContext context = new RenderContext(threadDDC, this);

						DrawBackground(context);



						bool hud = true;

						if (hud)
						{
							// Begun before Build and Render so anything placed in the HUD list
							// during the frame lands in it; it is drawn last with a 2D lens.
							if (this.hudDisplayList == null)
								this.hudDisplayList = this.threadDDC.NewDisplayList("HUD", DisplayState.Solid);

							threadDDC.HUDDisplayList = this.hudDisplayList;

							hudDisplayList.Begin();
						}

						bool graphical_tool_ui = true;

						if (graphical_tool_ui)
						{
							if (tool3DDisplayList == null)
								tool3DDisplayList = threadDDC.NewDisplayList("Tool3D", DisplayState.Solid);

							threadDDC.Tool3DDisplayList = tool3DDisplayList;

							tool3DDisplayList.Begin();
						}

						// The sign volume list is rebuilt each frame under an identity transform.
						if (signVolumeMeshes != null)
						{
							threadDDC.dc.Transform = Matrix.Identity;
							signVolumeDList.Begin();
							signVolumeMeshes.PlaceMeshes(threadDDC, signVolumeDList);
							signVolumeDList.End(this);
						}

						this.Plan.Build(context);

						Plan.Portal?.DebugBoundingSphere(context);

						this.Plan.Render(context);

						if (tool != null)
						{
							tool.OnRender(context);
						}

						if (graphical_tool_ui)
							tool3DDisplayList.End(this);

						// Taken after the scene and before the tool list, permanent debug lists,
						// HUD and debug text are drawn, so none of those are in the shot.
						if (photoType != SnapshotType.None && !SnapshotKeyDown())
						{
							if (Unity == null)
							{
								dc.GpuPush("Screenshot");
								SaveRenderTargetContents(dc.GetDefaultRenderTarget(), photoFileName, photoType);
								dc.GpuPop();
							}

							// The request is cleared even when Unity handles screenshots, so each
							// request is looked at once.
							photoFileName = null;
							photoType = SnapshotType.None;
						}

						if (graphical_tool_ui)
							RenderTool3DDisplayList();

						RenderPermanentDebugDisplayLists();

						if (hud)
						{
							hudDisplayList.End(this);
							hudDisplayList.Set2DLens();
							dc.RenderDisplayList(hudDisplayList.PipeInto.ptr, 0, RenderFlags.SuppressIDs, hudDisplayList.State, 0);
						}
						else
						{
							dc.ClearDepthAndStencil(129, false);
						}

						RenderAndRestartDebugText(cpu_start);
					}
				}
				catch (Exception e)
				{
					// Only the first render exception is shown; later ones are swallowed, so a
					// failing frame does not open a dialog every repaint.
					if (suppressOnRenderException == false)
					{
						suppressOnRenderException = true;
						ShowException(e);
					}

				}
				finally
				{
					// The busy cursor stays while loading; the GPU pop pairs with the push at the
					// start of OnRender.
					if (!loading)
						MeshEmitter.BusyCursor = false;
					dc.GpuPop();
				}

				cpuTimer.Stop();
			}

			/// <summary>
			/// Draws the text placed last frame, then places this frame's text and stats for the
			/// next one; stats are added after the reset, so they appear in the following frame's
			/// text.
			/// </summary>
			private void RenderAndRestartDebugText(Stopwatch timer)
			{
				if (DebugText && debugDisplayList != null)
				{
					RenderPlacedDebugText();

					// only update the debug renders if the old one has been rendered
					if (debugDisplayList[iDebugDisplayListBuild] != null)
					{
						PlaceAccumulatedDebugText();
						this.Plan.ResetDebugText();
						AddDebugStats(timer);
					}
				}
			}

			private void RenderPlacedDebugText()
			{
				if (debugDisplayList[iDebugDisplayListShow] != null)
				{
					debugDisplayList[iDebugDisplayListShow].Set2DLens();
					dc.RenderDisplayList(
						debugDisplayList[iDebugDisplayListShow].PipeInto.ptr,
						0, RenderFlags.SuppressIDs,
						debugDisplayList[iDebugDisplayListShow].State, 0);
				}
				// The show index flips each frame along with the build index in OnRenderEnd.
				iDebugDisplayListShow = (iDebugDisplayListShow + 1) % 2;
			}

			private void PlaceAccumulatedDebugText()
			{
				threadDDC.DefaultFont.Use();
				string debugString = this.Plan.debugText.ToString();
				// Font size follows DPI magnification, and text is offset 2 units in x.
				dc.FontSize = 4.5f * (this.DPIMagnification);
				dc.Transform = Matrix.IdTranslate(2, 0, 0);
				threadDDC.Colour(Color.Black);
				DisplayList debugList = debugDisplayList[iDebugDisplayListBuild];

				debugList.PlaceString(debugString, null, true);
			}

			private void AddDebugStats(Stopwatch timer)
			{
				var apiDLLPath = Assembly.GetCallingAssembly().Location.ToString();

				// The file times are read once and cached.
				graphicsDLLTime ??= File.GetLastWriteTime(DirectX.graphicsDLL);
				apiDLLTime ??= File.GetLastWriteTime(apiDLLPath);

				var dbg = this.Plan;
				dbg.AddDebugLine($"{DirectX.graphicsDLL} {graphicsDLLTime}");
				dbg.AddDebugLine($"{apiDLLPath} {apiDLLTime}");
				var featureLevel = dc.GetFeatureLevel(out var is_mdi);
				// The level is read as major in bits 12 and up and minor in bits 8 to 11: 0xB100
				// reads as DX11.1.
				dbg.AddDebugLine($"DX{featureLevel >> 12}.{featureLevel >> 8 & 0xf}, md {is_mdi}, LOD {lodMode}");

				dbg.AddDebugLine(tickThreadCrossTimer.ReadOut + " ms xthread");
				float msecs = fpsTimer.Update(true);
				float val = 0;
				// Example: 16 ms gives 62.5 fps; a zero reading shows 0 fps.
				if (msecs > 0)
					val = (1000 / msecs);
				dbg.AddDebugLine(fpsTimer.ReadOut + " msec, " + val.ToString("0.0").PadLeft(5) + " fps");
				cpuTimer.Update(true);
				dbg.AddDebugLine(cpuTimer.ReadOut + " cpu");

				dbg.AddDebugLine($"SSAO {AmbientShadow}, {dc.Samples}x {ClientSize.Width}x{ClientSize.Height}");
				dbg.AddDebugLine($"Debugger {Win32.IsDebuggerPresent()}");

				if (tool != null)
					dbg.AddDebugLine($"{tool}");
				dbg.AddDebugLine("Process " + Process.GetCurrentProcess().Id +
								 ", thread " + Thread.CurrentThread.ManagedThreadId +
								 ", " + (IntPtr.Size * 8) + " bit MDI");
				dbg.AddDebugLine($"action {CursorAction}");
				dbg.AddDebugLine($"roots: {this.Plan.CurrentClusterRenderRoots.Length} cluster, {this.Plan.AllRenderRoots.Length} render");

				var cluster = this.Plan.CurrentCluster;
				if (cluster != null)
				{
					dbg.AddDebugLine($"cluster sol {cluster.SolarPosition.Narrow}");
				}

				var view_port = dbg.Portal;
				if (view_port?.Camera != null)
					dbg.AddDebugLine($"{view_port.Camera.GetType().ToString().Split('.').Last()} {view_port.Camera.WorldPos}");

				dbg.AddDebugLine($"{threadDDC.dc.MeshDrawCount} objects");

				if (Plan.rollOverPick)
				{
					// display debugging for the node under the mouse
					PickInfo pickInfo = MouseMovePick;
					if (pickInfo != null)
					{
						dbg.AddDebugLine(pickInfo.ToString());
						var ifc = pickInfo.Node as IfcStub;
						if (ifc != null && ifc.TextureManager != null)
						{
							dbg.AddDebugLine("colour  " + ifc.ColourAndAlpha.ToString("x"));
							dbg.AddDebugLine("colourO " + ifc.GetColourAndAlphaOverride(ColourUse.GroundDiffuse).ToString("x"));
						}

						// While hovering, a repaint is requested so the readout keeps up with the
						// node under the mouse.
						RequestRepaint();
					}
				}
			}

			private void DrawBackground(RenderContext context)
			{
				// White is used when there is no portal, and alpha is forced opaque before
				// clearing.
				uint backgroundColour = Graph.Color.White.ARGB();
				ViewPort3D view_port = this.Plan.Portal;
				if (view_port != null)
					backgroundColour = (uint)view_port.BackgroundColour;

				dc.ClearCurrentRenderTarget(0xff000000 | backgroundColour);

				DrawSkyBox(context);

				eGradientType gradient_type = view_port?.GradientType ?? eGradientType.eSolidColour;
				// Gradients are filled over the clear and the sky; for a positive size the
				// rectangle starts at 0,0.
				if (gradient_type != eGradientType.eSolidColour)
				{
					Size r = view_port.PlanView.RenderSize;
					dc.GroundColour = 0xff000000 | backgroundColour;
					uint gradient = (uint)(view_port.GradientColour | 0xff000000);
					dc.FillGradientRectangle(
						Math.Min(0, r.Width),
						Math.Min(0, r.Height),
						Math.Abs(r.Width), Math.Abs(r.Height),
						(uint)(int)gradient_type, gradient);
				}
			}

			/// <summary>
			/// Draws the tool list in 3D, only when the portal takes the post-superimpose targets;
			/// in ortho, depth writes are off.
			/// </summary>
			private void RenderTool3DDisplayList()
			{
				ViewPort3D view_port = this.Plan.Portal;
				if (view_port != null)
				{
					dc.GpuPush("Render tools");
					view_port.Set3DLens(null, dc, tool3DDisplayList);
					if (view_port.UsePostSuperimposeRTs(threadDDC))
					{
						dc.PerObjectTransparency(false);
						RenderFlags flags = view_port.Perspective ? RenderFlags.None : RenderFlags.DisableZWrite;
						int iDepthBuffer = view_port.IncludeInDepthRenderedLists(tool3DDisplayList);
						dc.RenderDisplayList(tool3DDisplayList.PipeInto.ptr, 0, flags, tool3DDisplayList.State, iDepthBuffer);
					}
					dc.GpuPop();
				}
			}

			/// <summary>
			/// Every read makes and registers a new list, so reading it twice gives two lists.
			/// </summary>
			public DisplayList NewDebugDisplayList
			{
				get
				{
					var display_list = DDC.NewDisplayList("perm debug dlist", DisplayState.Solid);
					permanentDebugDLists.Add(display_list);
					return display_list;
				}
			}

			/// <summary>
			/// Draws each registered debug list with the same lens, flags and depth choice as the
			/// tool list.
			/// </summary>
			void RenderPermanentDebugDisplayLists()
			{
				if (permanentDebugDLists.Any() == false)
					return;

				ViewPort3D view_port = Plan.Portal;
				if (view_port == null)
					return;

				dc.GpuPush("permanent debug DLists");
				view_port.UsePostSuperimposeRTs(threadDDC);
				dc.PerObjectTransparency(false);
				foreach (var tool3DDisplayList in permanentDebugDLists)
				{
					view_port.Set3DLens(null, dc, tool3DDisplayList);
					RenderFlags flags = view_port.Perspective ? RenderFlags.None : RenderFlags.DisableZWrite;
					int iDepthBuffer = view_port.IncludeInDepthRenderedLists(tool3DDisplayList);
					dc.RenderDisplayList(tool3DDisplayList.PipeInto.ptr, 0, flags, tool3DDisplayList.State, iDepthBuffer);
				}

				dc.GpuPop();
			}

			/// <summary>
			/// Axes 0, 1 and 2 give the unit X, Y or Z vector; any other number gives the zero
			/// vector.
			/// </summary>
			private Vector3 AxisNo(int axisNo)
			{
				Vector3 avRef = new Vector3(0, 0, 0);
				switch (axisNo)
				{
					case 0: avRef.X = 1; break;
					case 1: avRef.Y = 1; break;
					case 2: avRef.Z = 1; break;
				}
				return avRef;
			}

			/// <summary>
			/// Ortho and perspective keep separate scroll middles; the one for the wanted
			/// projection is returned.
			/// </summary>
			Vector2 ScrollPosOfMiddle
			{
				get
				{
					if (!PerspectiveWanted)
						return orthoState.scrollPosOfMiddleOrtho;
					return scrollPosOfMiddlePerspective;
				}
			}

			/// <summary>
			/// This conditional assignment is here to side-step the OnSizeChanged event not populating a width or height
			///	property when we do a maximise from a minimised state. This way we allow the program to make an internal
			///	note of our dimensions which are crucial to have a perspective camera.
			/// </summary>
			/// <param name="newSize"></param>
			void RememberClientExtent(Size newSize)
			{
				if (newSize.Width < 1 || newSize.Height < 1) return;
				prevClientExtent = newSize;
			}

			/// <summary>
			/// Makes the size the render size; a change that comes from the window also lets the
			/// drawing context resize its targets. Repaints.
			/// </summary>
			internal void ChangeSizeTo(Size size, bool fromWindow)
			{
				if (size.Width <= 0 || size.Height <= 0)
					return;
				RenderSize = size;
				// The drawing context resizes its targets only for window-driven changes and only
				// once a handle exists.
				if (fromWindow && dc != null && IsHandleCreated)
					RunAccessingDC(() => dc.ProcessSize(Handle), true);
				RequestRepaint();
			}

			/// <summary>
			/// Draws the loaded sky as a cube of skyScale around the eye: the camera's turn is
			/// kept and its position dropped, so the sky stays behind the scene however far the
			/// camera goes.
			/// </summary>
			private void DrawSkyBox(RenderContext context)
			{
				var portal = Plan?.Portal;
				if (!skyLoaded || skyType == SkyType.None || portal?.Camera == null)
					return;
				Matrix44 turn = portal.worldToCamera.Wide.Untranslated.Narrow;
				Matrix44 cameraToView = portal.worldToCamera.Inverted * portal.WorldToView;
				// Push and pop use the same argument, so the transform in place before the sky is
				// restored.
				dc.PushTransform(57);
				dc.Transform = Matrix.IdScale(skyScale) * (Matrix)(turn * cameraToView);
				dc.RenderCube();
				dc.PopTransform(57);
			}

			protected override void OnSizeChanged(EventArgs e)
			{
				// In the designer the render size and drawing context are left alone.
				if (IsDesignMode())
				{
					base.OnSizeChanged(e);
					return;
				}
				var newSize = ClientSize;
				DirectX.General.ConsoleWriteLine("OnSizeChanged " + newSize);
				ChangeSizeTo(newSize, true);
				base.OnSizeChanged(e);
				DirectX.General.ConsoleWriteLine("OnSizeChanged end");
			}
			/// <summary>
			/// The shorter side, at least 1, so the ratio in ResizeTo never divides by zero: 0x0
			/// gives 1.
			/// </summary>
			public static double ZoomValueFor(Size area)
			{
				return Math.Max(1, Math.Min(area.Width, area.Height));
			}

			public float GetOrthoZoom() => (float)orthoState.userOrthoScaling;
		}
	}
}
