namespace ScheduleFromIFC
{
    partial class frmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.PB1 = new System.Windows.Forms.ProgressBar();
            this.lsv_log = new System.Windows.Forms.ListView();
            this.Type = new System.Windows.Forms.ColumnHeader();
            this.Title = new System.Windows.Forms.ColumnHeader();
            this.Comment = new System.Windows.Forms.ColumnHeader();
            this.ctm_log = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imlSmall16 = new System.Windows.Forms.ImageList(this.components);
            this.imglstLog = new System.Windows.Forms.ImageList(this.components);
            this.btn_OK = new System.Windows.Forms.Button();
            this.btn_Close = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.btn_Next = new System.Windows.Forms.Button();
            this.btn_Back = new System.Windows.Forms.Button();
            this.imlMedium24 = new System.Windows.Forms.ImageList(this.components);
            this.imlLarge48 = new System.Windows.Forms.ImageList(this.components);
            this.imlMedium32 = new System.Windows.Forms.ImageList(this.components);
            this.flowLayoutPanel_MainNavbuttons = new System.Windows.Forms.FlowLayoutPanel();
            this.lbl_Status = new System.Windows.Forms.Label();
            this.trackBarZoom = new System.Windows.Forms.TrackBar();
            this.lbl_minus = new System.Windows.Forms.Label();
            this.lbl_plus = new System.Windows.Forms.Label();
            this.m_bi_controller_help_provider = new System.Windows.Forms.HelpProvider();
            this.ctm_log.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.flowLayoutPanel_MainNavbuttons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarZoom)).BeginInit();
            this.SuspendLayout();
            // 
            // PB1
            // 
            resources.ApplyResources(this.PB1, "PB1");
            this.PB1.Maximum = 30;
            this.PB1.Name = "PB1";
            this.m_bi_controller_help_provider.SetShowHelp(this.PB1, ((bool)(resources.GetObject("PB1.ShowHelp"))));
            // 
            // lsv_log
            // 
            this.lsv_log.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.lsv_log.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Type,
            this.Title,
            this.Comment});
            this.lsv_log.ContextMenuStrip = this.ctm_log;
            resources.ApplyResources(this.lsv_log, "lsv_log");
            this.lsv_log.FullRowSelect = true;
            this.lsv_log.GridLines = true;
            this.lsv_log.HideSelection = false;
            this.lsv_log.MultiSelect = false;
            this.lsv_log.Name = "lsv_log";
            this.lsv_log.ShowGroups = false;
            this.m_bi_controller_help_provider.SetShowHelp(this.lsv_log, ((bool)(resources.GetObject("lsv_log.ShowHelp"))));
            this.lsv_log.SmallImageList = this.imlSmall16;
            this.lsv_log.TabStop = false;
            this.lsv_log.UseCompatibleStateImageBehavior = false;
            this.lsv_log.View = System.Windows.Forms.View.Details;
            this.lsv_log.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lsv_log_KeyDown);
            this.lsv_log.Resize += new System.EventHandler(this.lsv_log_Resize);
            // 
            // Type
            // 
            resources.ApplyResources(this.Type, "Type");
            // 
            // Title
            // 
            resources.ApplyResources(this.Title, "Title");
            // 
            // Comment
            // 
            resources.ApplyResources(this.Comment, "Comment");
            // 
            // ctm_log
            // 
            this.ctm_log.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.ctm_log.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.clearLogToolStripMenuItem});
            this.ctm_log.Name = "ctm_log";
            this.m_bi_controller_help_provider.SetShowHelp(this.ctm_log, ((bool)(resources.GetObject("ctm_log.ShowHelp"))));
            resources.ApplyResources(this.ctm_log, "ctm_log");
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // clearLogToolStripMenuItem
            // 
            this.clearLogToolStripMenuItem.Name = "clearLogToolStripMenuItem";
            resources.ApplyResources(this.clearLogToolStripMenuItem, "clearLogToolStripMenuItem");
            this.clearLogToolStripMenuItem.Click += new System.EventHandler(this.clearLogToolStripMenuItem_Click);
            // 
            // imlSmall16
            // 
            this.imlSmall16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlSmall16.ImageStream")));
            this.imlSmall16.TransparentColor = System.Drawing.Color.Transparent;
            this.imlSmall16.Images.SetKeyName(0, "Tick");
            this.imlSmall16.Images.SetKeyName(1, "Cross");
            this.imlSmall16.Images.SetKeyName(2, "LogError");
            this.imlSmall16.Images.SetKeyName(3, "LogWarning");
            this.imlSmall16.Images.SetKeyName(4, "LogChange");
            this.imlSmall16.Images.SetKeyName(5, "LogInfo");
            this.imlSmall16.Images.SetKeyName(6, "ArrowLeft");
            this.imlSmall16.Images.SetKeyName(7, "ArrowRight");
            this.imlSmall16.Images.SetKeyName(8, "ArrowDown");
            this.imlSmall16.Images.SetKeyName(9, "ArrowUp");
            this.imlSmall16.Images.SetKeyName(10, "ZoomIn");
            this.imlSmall16.Images.SetKeyName(11, "ZoomOut");
            this.imlSmall16.Images.SetKeyName(12, "Delete");
            this.imlSmall16.Images.SetKeyName(13, "Details");
            this.imlSmall16.Images.SetKeyName(14, "Summarise");
            this.imlSmall16.Images.SetKeyName(15, "Scales");
            this.imlSmall16.Images.SetKeyName(16, "Refresh");
            // 
            // imglstLog
            // 
            this.imglstLog.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglstLog.ImageStream")));
            this.imglstLog.TransparentColor = System.Drawing.Color.Transparent;
            this.imglstLog.Images.SetKeyName(0, "Error16.png");
            this.imglstLog.Images.SetKeyName(1, "Warning16.png");
            this.imglstLog.Images.SetKeyName(2, "Info16.png");
            this.imglstLog.Images.SetKeyName(3, "OK-16.png");
            this.imglstLog.Images.SetKeyName(4, "debug-16.png");
            // 
            // btn_OK
            // 
            resources.ApplyResources(this.btn_OK, "btn_OK");
            this.btn_OK.Name = "btn_OK";
            this.m_bi_controller_help_provider.SetShowHelp(this.btn_OK, ((bool)(resources.GetObject("btn_OK.ShowHelp"))));
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // btn_Close
            // 
            resources.ApplyResources(this.btn_Close, "btn_Close");
            this.btn_Close.Name = "btn_Close";
            this.m_bi_controller_help_provider.SetShowHelp(this.btn_Close, ((bool)(resources.GetObject("btn_Close.ShowHelp"))));
            this.btn_Close.UseVisualStyleBackColor = true;
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.BackColor = System.Drawing.Color.Silver;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.m_bi_controller_help_provider.SetShowHelp(this.splitContainer1.Panel1, ((bool)(resources.GetObject("splitContainer1.Panel1.ShowHelp"))));
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.lsv_log);
            this.m_bi_controller_help_provider.SetShowHelp(this.splitContainer1.Panel2, ((bool)(resources.GetObject("splitContainer1.Panel2.ShowHelp"))));
            this.m_bi_controller_help_provider.SetShowHelp(this.splitContainer1, ((bool)(resources.GetObject("splitContainer1.ShowHelp"))));
            this.splitContainer1.TabStop = false;
            // 
            // btn_Next
            // 
            resources.ApplyResources(this.btn_Next, "btn_Next");
            this.btn_Next.Name = "btn_Next";
            this.m_bi_controller_help_provider.SetShowHelp(this.btn_Next, ((bool)(resources.GetObject("btn_Next.ShowHelp"))));
            this.btn_Next.UseVisualStyleBackColor = true;
            this.btn_Next.Click += new System.EventHandler(this.btn_Next_Click);
            // 
            // btn_Back
            // 
            resources.ApplyResources(this.btn_Back, "btn_Back");
            this.btn_Back.Name = "btn_Back";
            this.m_bi_controller_help_provider.SetShowHelp(this.btn_Back, ((bool)(resources.GetObject("btn_Back.ShowHelp"))));
            this.btn_Back.UseVisualStyleBackColor = true;
            this.btn_Back.Click += new System.EventHandler(this.btn_Back_Click);
            // 
            // imlMedium24
            // 
            this.imlMedium24.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlMedium24.ImageStream")));
            this.imlMedium24.TransparentColor = System.Drawing.Color.Transparent;
            this.imlMedium24.Images.SetKeyName(0, "Tick");
            this.imlMedium24.Images.SetKeyName(1, "Cross");
            this.imlMedium24.Images.SetKeyName(2, "LogError");
            this.imlMedium24.Images.SetKeyName(3, "LogWarning");
            this.imlMedium24.Images.SetKeyName(4, "LogChange");
            this.imlMedium24.Images.SetKeyName(5, "LogInfo");
            this.imlMedium24.Images.SetKeyName(6, "ArrowLeft");
            this.imlMedium24.Images.SetKeyName(7, "ArrowRight");
            this.imlMedium24.Images.SetKeyName(8, "ArrowDown");
            this.imlMedium24.Images.SetKeyName(9, "ArrowUp");
            this.imlMedium24.Images.SetKeyName(10, "ZoomIn");
            this.imlMedium24.Images.SetKeyName(11, "ZoomOut");
            this.imlMedium24.Images.SetKeyName(12, "Delete");
            this.imlMedium24.Images.SetKeyName(13, "Details");
            this.imlMedium24.Images.SetKeyName(14, "Summarise");
            this.imlMedium24.Images.SetKeyName(15, "Scales");
            this.imlMedium24.Images.SetKeyName(16, "Refresh");
            // 
            // imlLarge48
            // 
            this.imlLarge48.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlLarge48.ImageStream")));
            this.imlLarge48.TransparentColor = System.Drawing.Color.Transparent;
            this.imlLarge48.Images.SetKeyName(0, "Tick");
            this.imlLarge48.Images.SetKeyName(1, "Cross");
            this.imlLarge48.Images.SetKeyName(2, "LogError");
            this.imlLarge48.Images.SetKeyName(3, "LogChange");
            this.imlLarge48.Images.SetKeyName(4, "LogWarning");
            this.imlLarge48.Images.SetKeyName(5, "LogInfo");
            this.imlLarge48.Images.SetKeyName(6, "ArrowDown");
            this.imlLarge48.Images.SetKeyName(7, "ArrowLeft");
            this.imlLarge48.Images.SetKeyName(8, "ArrowRight");
            this.imlLarge48.Images.SetKeyName(9, "ArrowUp");
            this.imlLarge48.Images.SetKeyName(10, "ZoomIn");
            this.imlLarge48.Images.SetKeyName(11, "ZoomOut");
            this.imlLarge48.Images.SetKeyName(12, "Delete");
            this.imlLarge48.Images.SetKeyName(13, "Details");
            this.imlLarge48.Images.SetKeyName(14, "Summarise");
            this.imlLarge48.Images.SetKeyName(15, "Scales");
            this.imlLarge48.Images.SetKeyName(16, "Refresh");
            // 
            // imlMedium32
            // 
            this.imlMedium32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlMedium32.ImageStream")));
            this.imlMedium32.TransparentColor = System.Drawing.Color.Transparent;
            this.imlMedium32.Images.SetKeyName(0, "Tick");
            this.imlMedium32.Images.SetKeyName(1, "Cross");
            this.imlMedium32.Images.SetKeyName(2, "LogError");
            this.imlMedium32.Images.SetKeyName(3, "LogWarning");
            this.imlMedium32.Images.SetKeyName(4, "LogChange");
            this.imlMedium32.Images.SetKeyName(5, "LogInfo");
            this.imlMedium32.Images.SetKeyName(6, "ArrowDown");
            this.imlMedium32.Images.SetKeyName(7, "ArrowLeft");
            this.imlMedium32.Images.SetKeyName(8, "ArrowRight");
            this.imlMedium32.Images.SetKeyName(9, "ArrowUp");
            this.imlMedium32.Images.SetKeyName(10, "ZoomIn");
            this.imlMedium32.Images.SetKeyName(11, "ZoomOut");
            this.imlMedium32.Images.SetKeyName(12, "Delete");
            this.imlMedium32.Images.SetKeyName(13, "Details");
            this.imlMedium32.Images.SetKeyName(14, "Summarise");
            this.imlMedium32.Images.SetKeyName(15, "Scales");
            this.imlMedium32.Images.SetKeyName(16, "Refresh");
            // 
            // flowLayoutPanel_MainNavbuttons
            // 
            resources.ApplyResources(this.flowLayoutPanel_MainNavbuttons, "flowLayoutPanel_MainNavbuttons");
            this.flowLayoutPanel_MainNavbuttons.Controls.Add(this.btn_Back);
            this.flowLayoutPanel_MainNavbuttons.Controls.Add(this.btn_Next);
            this.flowLayoutPanel_MainNavbuttons.Controls.Add(this.btn_OK);
            this.flowLayoutPanel_MainNavbuttons.Controls.Add(this.btn_Close);
            this.flowLayoutPanel_MainNavbuttons.Name = "flowLayoutPanel_MainNavbuttons";
            this.m_bi_controller_help_provider.SetShowHelp(this.flowLayoutPanel_MainNavbuttons, ((bool)(resources.GetObject("flowLayoutPanel_MainNavbuttons.ShowHelp"))));
            // 
            // lbl_Status
            // 
            resources.ApplyResources(this.lbl_Status, "lbl_Status");
            this.lbl_Status.AutoEllipsis = true;
            this.lbl_Status.Name = "lbl_Status";
            this.m_bi_controller_help_provider.SetShowHelp(this.lbl_Status, ((bool)(resources.GetObject("lbl_Status.ShowHelp"))));
            // 
            // trackBarZoom
            // 
            resources.ApplyResources(this.trackBarZoom, "trackBarZoom");
            this.trackBarZoom.Maximum = 20;
            this.trackBarZoom.Minimum = 5;
            this.trackBarZoom.Name = "trackBarZoom";
            this.m_bi_controller_help_provider.SetShowHelp(this.trackBarZoom, ((bool)(resources.GetObject("trackBarZoom.ShowHelp"))));
            this.trackBarZoom.TabStop = false;
            this.trackBarZoom.TickFrequency = 5;
            this.trackBarZoom.Value = 10;
            this.trackBarZoom.Scroll += new System.EventHandler(this.trackBarZoom_Scroll);
            this.trackBarZoom.ValueChanged += new System.EventHandler(this.trackBarZoom_ValueChanged);
            // 
            // lbl_minus
            // 
            this.lbl_minus.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            resources.ApplyResources(this.lbl_minus, "lbl_minus");
            this.lbl_minus.Name = "lbl_minus";
            this.m_bi_controller_help_provider.SetShowHelp(this.lbl_minus, ((bool)(resources.GetObject("lbl_minus.ShowHelp"))));
            // 
            // lbl_plus
            // 
            this.lbl_plus.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            resources.ApplyResources(this.lbl_plus, "lbl_plus");
            this.lbl_plus.Name = "lbl_plus";
            this.m_bi_controller_help_provider.SetShowHelp(this.lbl_plus, ((bool)(resources.GetObject("lbl_plus.ShowHelp"))));
            // 
            // m_bi_controller_help_provider
            // 
            resources.ApplyResources(this.m_bi_controller_help_provider, "m_bi_controller_help_provider");
            // 
            // frmMain
            // 
            this.AcceptButton = this.btn_OK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbl_plus);
            this.Controls.Add(this.lbl_minus);
            this.Controls.Add(this.trackBarZoom);
            this.Controls.Add(this.lbl_Status);
            this.Controls.Add(this.flowLayoutPanel_MainNavbuttons);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.PB1);
            this.Name = "frmMain";
            this.m_bi_controller_help_provider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.ResizeEnd += new System.EventHandler(this.frmMain_ResizeEnd);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmMain_HelpRequested);
            this.Resize += new System.EventHandler(this.frmMain_Resize);
            this.ctm_log.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.flowLayoutPanel_MainNavbuttons.ResumeLayout(false);
            this.flowLayoutPanel_MainNavbuttons.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarZoom)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ProgressBar PB1;
        private System.Windows.Forms.Button btn_Close;
        internal System.Windows.Forms.ListView lsv_log;
        internal System.Windows.Forms.ColumnHeader Type;
        internal System.Windows.Forms.ColumnHeader Title;
        internal System.Windows.Forms.ColumnHeader Comment;
        internal System.Windows.Forms.ImageList imglstLog;
        private System.Windows.Forms.ContextMenuStrip ctm_log;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ImageList imlSmall16;
        private System.Windows.Forms.ImageList imlMedium24;
        private System.Windows.Forms.ImageList imlLarge48;
        private System.Windows.Forms.ImageList imlMedium32;
        internal System.Windows.Forms.Button btn_Next;
        internal System.Windows.Forms.Button btn_Back;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel_MainNavbuttons;
        private System.Windows.Forms.Label lbl_Status;
        internal System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.ToolStripMenuItem clearLogToolStripMenuItem;
        private System.Windows.Forms.TrackBar trackBarZoom;
        private System.Windows.Forms.Label lbl_minus;
        private System.Windows.Forms.Label lbl_plus;
        private System.Windows.Forms.HelpProvider m_bi_controller_help_provider;
    }
}
