/*
 * Displays the application's message log as a list of entries above a detail pane, and restores
 * and saves its position and size through the application settings. On load the form sizes itself,
 * rebuilds its icon list at the current icon size, registers its list view with Logging and asks
 * Logging to fill it. Selecting an entry fetches that message by index and writes its type, text,
 * details and procedure name into the rich text box. On closing, the window bounds are saved and
 * the list view is unregistered from Logging.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using static PowerNet3.Managers;

namespace PowerNet3
{
	/// <summary>
	/// Form to display message log
	/// </summary>
	public class frm_MessageLog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListView   lsv_log;
		private System.Windows.Forms.Button     btn_clear;
		private System.Windows.Forms.Button     btn_close;
		private System.Windows.Forms.ColumnHeader   icon;
		/// <summary>
		/// Filled by the designer, but emptied and refilled in Info, Warning, Error order on each
		/// load so the icons match the current icon size.
		/// </summary>
		private System.Windows.Forms.ImageList  imgLst_LogIcons;
		private System.Windows.Forms.ColumnHeader   colDetail;
		/// <summary>
		/// Third list column, kept at zero width by the two column-width handlers so it stays
		/// hidden.
		/// </summary>
		private System.Windows.Forms.ColumnHeader   col_Procedurename;
		private System.Windows.Forms.SplitContainer splitContainerLog;
		private System.Windows.Forms.RichTextBox    rtb_log;
		private System.Windows.Forms.FlowLayoutPanel        flowLayoutPanelButtons;
		
		// Standard Members
		/// <summary>
		/// Designer container
		/// </summary>
		private System.ComponentModel.IContainer components = null;
	
		/// <summary>
		/// Constructor
		/// </summary>
		public frm_MessageLog()
		{
			InitializeComponent();
		}

		private void frm_MessageLog_Load(object sender, System.EventArgs e)
		{
			this.Top   = Properties.Settings.Default.MessageLogTop;
			this.Left  = Properties.Settings.Default.MessageLogLeft;
			// Need to set font size & scrollbars size before calculating column widths
			ViewManager.ScaleFontAndImages(this);
			// The height is read from PreviewDialogHeight, the same setting FormClosing writes it
			// back to.
			this.Width  = Properties.Settings.Default.MessageLogWidth;
			this.Height = Properties.Settings.Default.PreviewDialogHeight;
			// Called directly with null arguments to size the columns once the width is set,
			// because ResizeEnd does not fire during load.
			frm_MessageLog_ResizeEnd(null,null);   
			// Set icons size to current setting
			int IconSize = ViewManager.IconsizeValue;
			imgLst_LogIcons.Images.Clear();
			imgLst_LogIcons.ImageSize = new Size(IconSize,IconSize);
			imgLst_LogIcons.Images.Add(ViewManager.GetImageForScale("Info"));
			imgLst_LogIcons.Images.Add(ViewManager.GetImageForScale("Warning"));
			imgLst_LogIcons.Images.Add(ViewManager.GetImageForScale("Error"));
			// Registration must come before SendLogToDispaly so the existing entries have a list
			// view to go into.
			Logging.SetLogViewControl(lsv_log);
			Logging.SendLogToDispaly();
		}
		private void btn_close_Click(object sender, System.EventArgs e)
		{
			this.Close();	
		}

		private void btn_clear_Click(object sender, System.EventArgs e)
		{
			// The log is cleared before the window closes, so the cleared list is not shown again.
			Logging.ClearLog();
			this.Close();	
		}

		private void frm_MessageLog_ResizeEnd(object sender, System.EventArgs e)
		{
			// The list columns share the client width less 18 pixels, 40% and 60%: for a 518 pixel
			// display width, 500 is split into 200 and 300.
			int AvailableWidth = this.DisplayRectangle.Width-18;
			lsv_log.Columns[0].Width = (int)(AvailableWidth*0.4);
			lsv_log.Columns[1].Width = (int)(AvailableWidth*0.6);

			// Panel2 is the fixed panel; if it has shrunk below the button bar, the splitter is
			// moved down so Panel2 is exactly as tall as the buttons.
			if (splitContainerLog.Panel2.Height < flowLayoutPanelButtons.Height)
				splitContainerLog.SplitterDistance = splitContainerLog.Height - flowLayoutPanelButtons.Height;
		}

		private void frm_MessageLog_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			Properties.Settings.Default.MessageLogTop = this.Top;
			Properties.Settings.Default.MessageLogLeft = this.Left;
			Properties.Settings.Default.MessageLogWidth = this.Width;
			Properties.Settings.Default.PreviewDialogHeight = this.Height;
			
			Properties.Settings.Default.Save();
			// Later messages no longer go to this closed window's list.
			Logging.SetLogViewControl(null);
		}
		/// <summary>
		/// Populate bottom panel with message details
		/// </summary>
		/// <param name="DisplayIndex"></param>
		private void ShowEntrysDetails(int DisplayIndex)
		{
			Color TitleColour  = Color.Green;	// Message type
			Color TextColour   = Color.Black;
			// An index of -1 means nothing is selected and only empties the pane; an index Logging
			// cannot resolve leaves the previous text in place.
			if (DisplayIndex == -1)
			{ // Clear page
				rtb_log.Clear();
				return;
			}
			Logging.msgItem	msg = Logging.GetMessageAtIndex(DisplayIndex);
			if (msg == null) 
				return;
			rtb_log.Clear();
			// SelectionColor is set before each AppendText so every appended run takes that
			// colour, giving green labels and black values.
			rtb_log.SelectionColor = TitleColour;
			rtb_log.AppendText (" Message Type:\t");
			rtb_log.SelectionColor = TextColour;
			rtb_log.AppendText ( Logging.GetMessageTypeAsText(msg.MType) + "\t\t");
			
			rtb_log.SelectionColor = TitleColour;
			rtb_log.AppendText (" Message:  ");
			rtb_log.SelectionColor = TextColour;
			rtb_log.AppendText(msg.Msg);  
			rtb_log.AppendText(" \n");

			rtb_log.SelectionColor = TitleColour;
			rtb_log.AppendText ("\n Details: \n");
			rtb_log.SelectionColor = TextColour;
			//split text box over multiple lines
			string details = " " + msg.Detail.Replace("~","\n ");

			rtb_log.AppendText(  details + "\n");

			if (msg.ProcedureName != string.Empty)
			{   // Valid procedure so we probably need to display it
				rtb_log.SelectionColor = TitleColour;
				rtb_log.AppendText ("\n Support reference:\t");
				rtb_log.SelectionColor = TextColour;
				rtb_log.AppendText(  msg.ProcedureName);
			}
		}

		private void lsv_log_SelectedIndexChanged(object sender, System.EventArgs e)
		{

			// MultiSelect is off, so at most one index is selected; an empty selection happens
			// after the list is cleared.
			if (lsv_log.SelectedIndices.Count == 0)
				ShowEntrysDetails(-1);	//This called on Clear and cause details to clear
			else
				ShowEntrysDetails(lsv_log.SelectedIndices[0]);
		}

		private void frm_MessageLog_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			Process.Start(Langs.GT("HelpURL_messagelog"));
			hlpevent.Handled = true;
		}

		private void lsv_log_ColumnWidthChanged(object sender, System.Windows.Forms.ColumnWidthChangedEventArgs e)
		{
			
			// Any width given to the hidden column is reset to zero once the change completes.
			if (e.ColumnIndex == 2 && lsv_log.Columns[2].Width > 1)
				lsv_log.Columns[2].Width = 0;
		}

		private void lsv_log_ColumnWidthChanging(object sender, System.Windows.Forms.ColumnWidthChangingEventArgs e)
		{
			// Cancels dragging of the hidden column once it is wider than 5 pixels.
			if (e.ColumnIndex == 2 && lsv_log.Columns[2].Width > 5 )
				e.Cancel = true;
		}

		private void btn_close_SizeChanged(object sender, EventArgs e)
		{
			// Keeps the Clear button at least as tall as the Close button when scaling changes the
			// Close button's size.
			btn_clear.MinimumSize = new Size(0,btn_close.Height);
		}




		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm_MessageLog));
			this.lsv_log = new System.Windows.Forms.ListView();
			this.icon = new System.Windows.Forms.ColumnHeader();
			this.colDetail = new System.Windows.Forms.ColumnHeader();
			this.col_Procedurename = new System.Windows.Forms.ColumnHeader();
			this.imgLst_LogIcons = new System.Windows.Forms.ImageList(this.components);
			this.btn_clear = new System.Windows.Forms.Button();
			this.btn_close = new System.Windows.Forms.Button();
			this.splitContainerLog = new System.Windows.Forms.SplitContainer();
			this.flowLayoutPanelButtons = new System.Windows.Forms.FlowLayoutPanel();
			this.rtb_log = new System.Windows.Forms.RichTextBox();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerLog)).BeginInit();
			this.splitContainerLog.Panel1.SuspendLayout();
			this.splitContainerLog.Panel2.SuspendLayout();
			this.splitContainerLog.SuspendLayout();
			this.flowLayoutPanelButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// lsv_log
			// 
			resources.ApplyResources(this.lsv_log, "lsv_log");
			this.lsv_log.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lsv_log.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.icon,
            this.colDetail,
            this.col_Procedurename});
			this.lsv_log.FullRowSelect = true;
			this.lsv_log.HideSelection = false;
			this.lsv_log.MultiSelect = false;
			this.lsv_log.Name = "lsv_log";
			this.lsv_log.SmallImageList = this.imgLst_LogIcons;
			this.lsv_log.TabStop = false;
			this.lsv_log.UseCompatibleStateImageBehavior = false;
			this.lsv_log.View = System.Windows.Forms.View.Details;
			this.lsv_log.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.lsv_log_ColumnWidthChanged);
			this.lsv_log.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lsv_log_ColumnWidthChanging);
			this.lsv_log.SelectedIndexChanged += new System.EventHandler(this.lsv_log_SelectedIndexChanged);
			// 
			// icon
			// 
			resources.ApplyResources(this.icon, "icon");
			// 
			// colDetail
			// 
			resources.ApplyResources(this.colDetail, "colDetail");
			// 
			// col_Procedurename
			// 
			resources.ApplyResources(this.col_Procedurename, "col_Procedurename");
			// 
			// imgLst_LogIcons
			// 
			this.imgLst_LogIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgLst_LogIcons.ImageStream")));
			this.imgLst_LogIcons.TransparentColor = System.Drawing.Color.Transparent;
			this.imgLst_LogIcons.Images.SetKeyName(0, "Info Blue 16.png");
			this.imgLst_LogIcons.Images.SetKeyName(1, "Alert or Warning 1 16 h p.png");
			this.imgLst_LogIcons.Images.SetKeyName(2, "Error Round Red 16 h p.png");
			// 
			// btn_clear
			// 
			resources.ApplyResources(this.btn_clear, "btn_clear");
			this.btn_clear.Name = "btn_clear";
			this.btn_clear.UseVisualStyleBackColor = true;
			this.btn_clear.Click += new System.EventHandler(this.btn_clear_Click);
			// 
			// btn_close
			// 
			resources.ApplyResources(this.btn_close, "btn_close");
			this.btn_close.Image = UI_Images.Delete16;
			this.btn_close.Name = "btn_close";
			this.btn_close.Tag = "Delete";
			this.btn_close.UseVisualStyleBackColor = true;
			this.btn_close.SizeChanged += new System.EventHandler(this.btn_close_SizeChanged);
			this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
			// 
			// splitContainerLog
			// 
			resources.ApplyResources(this.splitContainerLog, "splitContainerLog");
			this.splitContainerLog.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this.splitContainerLog.Name = "splitContainerLog";
			// 
			// splitContainerLog.Panel1
			// 
			this.splitContainerLog.Panel1.Controls.Add(this.lsv_log);
			// 
			// splitContainerLog.Panel2
			// 
			this.splitContainerLog.Panel2.Controls.Add(this.flowLayoutPanelButtons);
			this.splitContainerLog.Panel2.Controls.Add(this.rtb_log);
			// 
			// flowLayoutPanelButtons
			// 
			resources.ApplyResources(this.flowLayoutPanelButtons, "flowLayoutPanelButtons");
			this.flowLayoutPanelButtons.Controls.Add(this.btn_clear);
			this.flowLayoutPanelButtons.Controls.Add(this.btn_close);
			this.flowLayoutPanelButtons.Name = "flowLayoutPanelButtons";
			// 
			// rtb_log
			// 
			resources.ApplyResources(this.rtb_log, "rtb_log");
			this.rtb_log.BackColor = System.Drawing.SystemColors.ControlLight;
			this.rtb_log.Name = "rtb_log";
			this.rtb_log.TabStop = false;
			// 
			// frm_MessageLog
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.splitContainerLog);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frm_MessageLog";
			this.Opacity = 0.95D;
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frm_MessageLog_FormClosing);
			this.Load += new System.EventHandler(this.frm_MessageLog_Load);
			this.ResizeEnd += new System.EventHandler(this.frm_MessageLog_ResizeEnd);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frm_MessageLog_HelpRequested);
			this.splitContainerLog.Panel1.ResumeLayout(false);
			this.splitContainerLog.Panel2.ResumeLayout(false);
			this.splitContainerLog.Panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerLog)).EndInit();
			this.splitContainerLog.ResumeLayout(false);
			this.flowLayoutPanelButtons.ResumeLayout(false);
			this.flowLayoutPanelButtons.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
  
	} // End of frm_MessageLog


} // End of namespace
