/*
 * Records, when a menu is summoned, the mouse position in client coordinates of the active form's
 * focused control, or of the plan view when there is no active form or focused control.
 */
using System.Drawing;
using System.Windows.Forms;

using MiviVan;

namespace Apex
{
	public partial class Plan
	{
		public class MenuInfo
		{
			public Vector2 SummonPickPos { get; private set; }

			private void RememberCursorPickPos(Plan plan)
			{
				Control zerogree = Form.ActiveForm != null && Form.ActiveForm.ActiveControl != null ? Form.ActiveForm.ActiveControl : plan.PlanView;
				Point cursorScr		= Cursor.Position;
				Point pos			= zerogree.PointToClient(cursorScr);
				this.SummonPickPos	= (Vector2)pos;
			}

			public MenuInfo(Plan plan)
			{
				RememberCursorPickPos(plan);
			}
		}
	}
}
