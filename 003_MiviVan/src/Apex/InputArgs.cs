using System;
using System.Drawing;
using System.Windows.Forms;

namespace Apex
{
	public partial class Plan
	{
		public partial class View
		{
			/// <summary>
			/// A mouse message for a view: where it happened and the plan's current chord. The
			/// argument classes below carry it to the view's handlers on the device-context thread
			/// (see RunAccessingDC).
			/// </summary>
			internal class MouseMessageArgs
			{
				public View View;
				public MouseChord chord;
				public Point point;
			}

			internal class ButtonDownArgs
			{
				public MouseMessageArgs Mouse;
				public CameraWinBits winBits;
				public Message msg;

				internal void Run()
				{
					Mouse.View.MouseButtonDown(msg, Mouse.chord, ref Mouse.point, winBits);
				}
			}

			internal class ButtonUpArgs
			{
				public MouseMessageArgs Mouse;
				public CameraWinBits winBits;
				public Message msg;
				/// <summary>Set by Run when the release asks for the context menu.</summary>
				public bool triggerMenu;

				internal void Run()
				{
					triggerMenu = Mouse.View.MouseButtonUp(ref msg, Mouse.chord, ref Mouse.point, winBits);
				}
			}

			internal class MouseMoveArgs
			{
				public MouseMessageArgs Mouse;
				public bool needsPainting;

				/// <summary>
				/// Picks under the cursor, keeps it as the view's MouseMovePick and hands it to the
				/// running tool.
				/// </summary>
				internal void Run()
				{
					View view = Mouse.View;
					if (view.dc == null || view.Plan == null)
						return;
					var pick = new PickInfo(Mouse.point);
					view.DDC.Pick(view.dc, view.Plan, ref pick, needsPainting);
					view.MouseMovePick = pick;
					view.tool?.OnMove(pick);
				}
			}

			internal class PaintArgs
			{
				public View View;
				public IntPtr result;
				public IntPtr hwnd;

				/// <summary>Draws the frame; the drawing context then presents it in the window, which leaves the window painted.</summary>
				internal void Run()
				{
					View.OnRender();
					result = View.dc.ProcessPaint(hwnd, true);
				}
			}
		}
	}
}
