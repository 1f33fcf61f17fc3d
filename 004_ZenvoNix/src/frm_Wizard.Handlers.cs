using ZenvoNix.My;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ZenvoNix
{
	internal partial class frm_Wizard : Form
	{
		/// <summary>
		/// The window is sized and placed from saved settings before any page is chosen. The title
		/// set by UpdateFormText is then replaced by the page caption that ShowPage writes at its
		/// end.
		/// </summary>
		private void frm_Wizard_Load(object sender, EventArgs e)
		{
			this.SetFormSizeAndPosition();
			this.UpdateFormText();
			PE2.SCurve();
			this.ShowPage(frm_Wizard.PageNames.Intro);
			this.BringToFront();
		}

		private void UpdateFormText()
		{
			this.Text = Langs.GT("AppTitle");
		}

		/// <summary>
		/// The tree goes through a local because SetTreeviewEnabledState takes it by ref, and
		/// whatever comes back is stored in trvCodes. Navigation is checked again because the Codes
		/// page may be left with nothing ticked only while filtering is off.
		/// </summary>
		private void chk_byCodelibrary_CheckedChanged(object sender, EventArgs e)
		{
			mod_settings.FilterByCodeLib = this.chk_byCodelibrary.Checked;
			TreeView treeView = this.trvCodes;
			this.SetTreeviewEnabledState(mod_settings.FilterByCodeLib, ref treeView);
			this.trvCodes = treeView;
			this.SetNavigationButtonEnabledStates(this.f_CurPage);
		}

		/// <summary>
		/// Paint handler. The sender's "visible" is read by late binding, and nothing is done while
		/// it is hidden.
		/// </summary>
		private void ClipTabsRectangle(object sender, PaintEventArgs e)
		{
			if (!Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(sender, null, "visible", new object[0], null, null, null), false, false))
			{
				Rectangle clientRectangle = this.MPageCntrl.ClientRectangle;
				// Moving the clip rectangle 22 px down cuts the top 22 px of the tab control out
				// of its region. This hides the tab headers, so pages change only through the
				// wizard buttons. The region's bottom then lies 22 px past the client area.
				clientRectangle.Offset(new Point(0, 22));
				this.MPageCntrl.Region = new Region(clientRectangle);
				// A light grey line is drawn at y = 0 across the full client width.
				e.Graphics.DrawLine(Pens.LightGray, new Point(0, 0), new Point(this.MPageCntrl.ClientRectangle.Width, 0));
			}
		}

		private void trvCodes_AfterCheck(object sender, TreeViewEventArgs e)
		{
			// Holding Shift at mouse-down, or changing the "PRoot" node, pushes the new state to
			// every descendant; any other node toggles alone. The flag is cleared afterwards so
			// the next plain click does not cascade.
			if (this.F_SelectAll | Operators.CompareString(e.Node.Name, "PRoot", false) == 0)
			{
				this.SetChildrensValue(e.Node);
				this.F_SelectAll = false;
			}
			// The total leaves out the root: a root with 9 nodes beneath it reads "x of 9".
			this.lbl_CodesSelectedCount.Text = Conversions.ToString(this.GetSelectedCount(this.trvCodes)) + Langs.GT("_of_") + Conversions.ToString(unchecked(this.trvCodes.GetNodeCount(true) - 1)) + Langs.GT("_selected");
			this.SetNavigationButtonEnabledStates(this.f_CurPage);
		}

		/// <summary>
		/// Only records Shift here; AfterCheck acts on it.
		/// </summary>
		private void trvCodes_MouseDown(object sender, MouseEventArgs e)
		{
			if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
			{
				this.F_SelectAll = true;
				return;
			}
			this.F_SelectAll = false;
		}

		private void trvCost_AfterCheck(object sender, TreeViewEventArgs e)
		{
			// Same cascade rule as the code tree.
			if (this.F_SelectAll | Operators.CompareString(e.Node.Name, "PRoot", false) == 0)
			{
				this.SetChildrensValue(e.Node);
				this.F_SelectAll = false;
			}
			this.lbl_CostSelectedCount.Text = Conversions.ToString(this.GetSelectedCount(this.trvCost)) + Langs.GT("_of_") + Conversions.ToString(unchecked(this.trvCost.GetNodeCount(true) - 1)) + Langs.GT("_selected");
			this.SetNavigationButtonEnabledStates(this.f_CurPage);
		}

		private void trvCost_MouseDown(object sender, MouseEventArgs e)
		{
			if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
			{
				this.F_SelectAll = true;
				return;
			}
			this.F_SelectAll = false;
		}

		private void trvResources_AfterCheck(object sender, TreeViewEventArgs e)
		{
			// Same cascade rule as the code tree.
			if (this.F_SelectAll | Operators.CompareString(e.Node.Name, "PRoot", false) == 0)
			{
				this.SetChildrensValue(e.Node);
				this.F_SelectAll = false;
			}
			this.lbl_ResourceSelectedCount.Text = Conversions.ToString(this.GetSelectedCount(this.trvResources)) + Langs.GT("_of_") + Conversions.ToString(unchecked(this.trvResources.GetNodeCount(true) - 1)) + Langs.GT("_selected");
			this.SetNavigationButtonEnabledStates(this.f_CurPage);
		}

		private void trvResources_MouseDown(object sender, MouseEventArgs e)
		{
			if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
			{
				this.F_SelectAll = true;
				return;
			}
			this.F_SelectAll = false;
		}

		private void chk_alternateActuals_Click(object sender, EventArgs e)
		{
			mod_settings.UseAlterenateActuals = this.chk_alternateActuals.Checked;
		}

		private void chk_listDebug_CheckedChanged(object sender, EventArgs e)
		{
			mod_settings.DebugMode = this.chk_listDebug.Checked;
		}

		private void btn_Help_Click(object sender, EventArgs e)
		{
			// Neither parameter of the HelpRequested handler is used, so nulls are passed.
			this.btn_Help_HelpRequested(null, null);
		}

		private void btn_Help_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			// The options page takes precedence over the current page when choosing the link. The
			// localized string is passed straight to Process.Start.
			if (this.f_OptionsDispalyed)
			{
				Process.Start(Langs.GT("helpURL_OptionsPage"));
				return;
			}
			if (this.f_CurPage == frm_Wizard.PageNames.Intro)
			{
				Process.Start(Langs.GT("helpURL_IntroPage"));
				return;
			}
			Process.Start(Langs.GT("helpURL_Default"));
		}

		private void btn_testExcel_Click(object sender, EventArgs e)
		{
			object xlApp = null;
			try
			{
				// Excel is created from its ProgID through late binding. A failure to create or
				// show it lands in the catch along with its message.
				xlApp = RuntimeHelpers.GetObjectValue(Interaction.CreateObject("Excel.Application", ""));
				NewLateBinding.LateSet(xlApp, null, "visible", new object[]
				{
					true
				}, null, null);
				Interaction.MsgBox(Langs.GT("ExcelTestPassed"), MsgBoxStyle.Information, Langs.GT("TestPassed"));
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Interaction.MsgBox(Langs.GT("ExcelTestFailed") + "\r" + ex.Message, MsgBoxStyle.Critical, Langs.GT("TestFailed"));
				ProjectData.ClearProjectError();
			}
			finally
			{
				// Quit is called whenever an instance was created, including when setting visible
				// failed.
				if (xlApp != null)
				{
					NewLateBinding.LateCall(xlApp, null, "quit", new object[0], null, null, null, true);
				}
				xlApp = null;
			}
		}

		private void resize_listview()
		{
			try
			{
				if (this.lst_log.Columns.Count > 0)
				{
					// The single column is stretched to one pixel less than the client width. Any
					// error during sizing is dropped.
					this.lst_log.Columns[0].Width = unchecked(this.lst_log.ClientRectangle.Width - 1);
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// The filter boxes are disabled while the log refreshes, so no further filter change can
		/// be clicked during it. DoEvents lets the disabled state paint first.
		/// </summary>
		private void EableFilters(bool state)
		{
			this.chk_info.Enabled = state;
			this.chk_filterbaselineWarning.Enabled = state;
			this.chk_filterwarning.Enabled = state;
			this.chk_filterErrors.Enabled = state;
			Application.DoEvents();
		}

		private void chk_info_CheckedChanged(object sender, EventArgs e)
		{
			this.EableFilters(false);
			PE2.m_LogFilterInfo = this.chk_info.Checked;
			PE2.RefreshLog();
			this.EableFilters(true);
		}

		private void chk_filterbaselineWarning_CheckedChanged(object sender, EventArgs e)
		{
			this.EableFilters(false);
			PE2.m_LogFilterBaseline = this.chk_filterbaselineWarning.Checked;
			PE2.RefreshLog();
			this.EableFilters(true);
		}

		private void chk_filterwarning_CheckedChanged(object sender, EventArgs e)
		{
			this.EableFilters(false);
			PE2.m_LogFilterWArning = this.chk_filterwarning.Checked;
			PE2.RefreshLog();
			this.EableFilters(true);
		}

		private void chk_filterErrors_CheckedChanged(object sender, EventArgs e)
		{
			this.EableFilters(false);
			PE2.m_LogFilterError = this.chk_filterErrors.Checked;
			PE2.RefreshLog();
			this.EableFilters(true);
		}

		private void ChangeLabelBackcolour(object sender, EventArgs e)
		{
			// Shared handler. Senders that are not a Label are ignored, and cancelling the dialog
			// leaves the colour unchanged.
			Label label = sender as Label;
			if (label is object)
			{
				this.ColourDlg.AnyColor = true;
				this.ColourDlg.AllowFullOpen = true;
				this.ColourDlg.Color = label.BackColor;
				this.ColourDlg.FullOpen = true;
				this.ColourDlg.ShowHelp = false;
				this.ColourDlg.SolidColorOnly = false;
				if (this.ColourDlg.ShowDialog(this) == DialogResult.OK)
				{
					label.BackColor = this.ColourDlg.Color;
				}
			}
		}

		private void lst_log_ClientSizeChanged(object sender, EventArgs e)
		{
			this.resize_listview();
		}

		private void GetRecentCustomColoursList(ref ColorDialog ColourDlg)
		{
			if (ColourDlg is object)
			{
				try
				{
					// When the key is missing, OpenSubKey returns null and the resulting exception
					// is swallowed, so the dialog keeps its current custom colours.
					string name = "SOFTWARE\\Mirilio\\Powerproject Teamplan\\1.0\\client";
					byte[] buffer = (byte[])Microsoft.Win32.Registry.CurrentUser.OpenSubKey(name).GetValue("RecentColours", null);
					if (!(buffer is object))
					{
						return;
					}
					// Each colour takes four bytes. Math.Round uses banker's rounding, so a
					// 10-byte value gives 2.5 → 2 colours.
					int colourCount = unchecked((int)Math.Round(unchecked((double)buffer.Length / 4.0)));
					if (colourCount == 0)
					{
						return;
					}
					// The dialog's custom palette holds 16 colours, so any extra entries are
					// dropped.
					if (colourCount > 16)
					{
						colourCount = 16;
					}
					int[] customColours = new int[unchecked(colourCount - 1 + 1)];
					ColourDlg.AllowFullOpen = true;
					int red = 0;
					int green = 0;
					int blue = 0;
					int colourIndx = 0;
					int lastByte = unchecked(colourCount * 4 - 1);
					for (int i = 0; i <= lastByte; i = unchecked(i + 4))
					{
						red = (int)buffer[i];
						green = (int)buffer[unchecked(i + 1)];
						blue = (int)buffer[unchecked(i + 2)];
						// Bytes are read red, green, blue, and the fourth byte is ignored.
						// CustomColors expects 0x00BBGGRR values, so the red byte goes in the blue
						// slot. Example: FF 00 00 gives 0x000000FF, which the dialog shows as red.
						customColours[colourIndx] = Color.FromArgb(0, blue, green, red).ToArgb();
						colourIndx = unchecked(colourIndx + 1);
					}
					ColourDlg.CustomColors = customColours;
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					ProjectData.ClearProjectError();
				}
			}
		}

		private void pgeBaselines_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			this.btn_Help_HelpRequested(null, null);
		}

		/// <summary>
		/// MinPercentOnScreen is a fraction, not a percent. With 0.3, a 1000×600 control needs
		/// 180,000 px² inside the working areas, summed across all screens. ScreenNumber starts at
		/// the first screen and moves to any screen whose overlap exceeds the area summed so far.
		/// </summary>
		public bool IsOnScreen(Control cntrl, double MinPercentOnScreen, ref int ScreenNumber)
		{
			double areaOnScreen = 0.0;
			ScreenNumber = Screen.AllScreens.GetLowerBound(0);
			Rectangle r2 = new Rectangle(cntrl.Location, cntrl.Size);
			int lowerBound = Screen.AllScreens.GetLowerBound(0);
			int upperBound = Screen.AllScreens.GetUpperBound(0);
			for (int i = lowerBound; i <= upperBound; i = unchecked(i + 1))
			{
				Screen screen = Screen.AllScreens[i];
				Rectangle rectangle = Rectangle.Intersect(r2, screen.WorkingArea);
				if (rectangle.Width != 0 && rectangle.Height != 0)
				{
					if (areaOnScreen < checked(rectangle.Width * rectangle.Height))
					{
						ScreenNumber = i;
					}
					areaOnScreen += checked((double)(rectangle.Width * rectangle.Height));
				}
			}
			// A zero-sized control returns true, since 0 ≥ 0.
			return areaOnScreen >= checked((double)r2.Width * (double)r2.Height) * MinPercentOnScreen;
		}

		private void SetFormSizeAndPosition()
		{
			this.SuspendLayout();
			// A saved Minimized state is restored as Normal, so the window never opens minimized.
			switch (ZenvoNix.My.MySettingsProperty.Settings.frm_mainWindowState)
			{
				case FormWindowState.Normal:
				case FormWindowState.Minimized:
					{
						this.WindowState = FormWindowState.Normal;
						Size frm_mainSize = ZenvoNix.My.MySettingsProperty.Settings.frm_mainSize;
						// Saved sizes are floored at 200 × 150.
						if (frm_mainSize.Width > 200)
						{
							this.Width = frm_mainSize.Width;
						}
						else
						{
							this.Width = 200;
						}
						if (frm_mainSize.Height > 150)
						{
							this.Height = frm_mainSize.Height;
						}
						else
						{
							this.Height = 150;
						}
						Point frm_location = ZenvoNix.My.MySettingsProperty.Settings.frm_location;
						// Negative coordinates are clamped to 0 before the visibility test.
						if (frm_location.X < 0)
						{
							frm_location.X = 0;
						}
						if (frm_location.Y < 0)
						{
							frm_location.Y = 0;
						}
						this.Location = frm_location;
						int screenNumber = 0;
						// If less than 30% is visible, the window moves 50 px inside the top-left
						// of the working area of the screen IsOnScreen picked, or of the first
						// screen when nothing overlaps.
						if (!this.IsOnScreen(this, 0.3, ref screenNumber))
						{
							Screen screen = Screen.AllScreens[screenNumber];
							this.Location = new Point(checked(screen.WorkingArea.Left + 50), checked(screen.WorkingArea.Top + 50));
						}
						break;
					}
				case FormWindowState.Maximized:
					{
						// The maximized path uses the saved location but skips the size floor and
						// the visibility test.
						Point frm_location2 = ZenvoNix.My.MySettingsProperty.Settings.frm_location;
						if (frm_location2.X < 0)
						{
							frm_location2.X = 0;
						}
						if (frm_location2.Y < 0)
						{
							frm_location2.Y = 0;
						}
						this.Location = frm_location2;
						this.WindowState = FormWindowState.Maximized;
						break;
					}
			}
			this.ResumeLayout();
		}

		[DebuggerNonUserCode]
		protected override void Dispose(bool disposing)
		{
			// base.Dispose sits in finally so it still runs if disposing components throws.
			try
			{
				if (disposing && this.components is object)
				{
					this.components.Dispose();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}
	}
}
