using PowerNet3.Properties;
using PowerNet3.User_Controls;

namespace PowerNet3
{
    partial class frm_Main
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm_Main));
            this.splitContainerNetworkDisplayArea = new System.Windows.Forms.SplitContainer();
            this.show_compactQ = new System.Windows.Forms.Button();
            this.ResetCompactQ = new System.Windows.Forms.Button();
            this.LockSelectionQ = new System.Windows.Forms.Button();
            this.PB_DrawingArea = new System.Windows.Forms.PictureBox();
            this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.btn_DualScroll = new System.Windows.Forms.Button();
            this.pb_CompactView = new System.Windows.Forms.PictureBox();
            this.imgListControls = new System.Windows.Forms.ImageList(this.components);
            this.BottomToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.TopToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.RightToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.LeftToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.ContentPanel = new System.Windows.Forms.ToolStripContentPanel();
            this.toolTipMainDialog = new System.Windows.Forms.ToolTip(this.components);
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.splitContainer_LR = new System.Windows.Forms.SplitContainer();
            this.ProgressStatus = new System.Windows.Forms.PictureBox();
            this.panel_right = new System.Windows.Forms.Panel();
            this.TC_propertyDialogs = new System.Windows.Forms.TabControl();
            this.tabTaskProperties = new System.Windows.Forms.TabPage();
            this.flowLayoutPanel_properties = new SmartFlow();
            this.chk_linkProperties = new System.Windows.Forms.CheckBox();
            this.tableLayoutLinkProperties = new System.Windows.Forms.TableLayoutPanel();
            this.lbl_linkPropLag_Value = new System.Windows.Forms.Label();
            this.lbl_linkPropEndTaskName = new System.Windows.Forms.Label();
            this.lbl_linkPropStartTask_Name = new System.Windows.Forms.Label();
            this.lbl_linkPropLag = new System.Windows.Forms.Label();
            this.lbl_linkPropType_Value = new System.Windows.Forms.Label();
            this.lbl_linkPropType = new System.Windows.Forms.Label();
            this.lbl_linkPropCategory = new System.Windows.Forms.Label();
            this.lbl_linkPropCategory_Value = new System.Windows.Forms.Label();
            this.lbl_linkPropSlope = new System.Windows.Forms.Label();
            this.lbl_linkPropSlope_Value = new System.Windows.Forms.Label();
            this.lbl_linkPropDriving = new System.Windows.Forms.Label();
            this.lbl_linkPropDriving_Value = new System.Windows.Forms.Label();
            this.lbl_linkPropCritical = new System.Windows.Forms.Label();
            this.lbl_linkPropCritical_Value = new System.Windows.Forms.Label();
            this.lbl_linkPropImplied = new System.Windows.Forms.Label();
            this.lbl_linkPropReflected = new System.Windows.Forms.Label();
            this.lbl_linkPropReflected_Value = new System.Windows.Forms.Label();
            this.lbl_linkPropImplied_Value = new System.Windows.Forms.Label();
            this.lbl_linkPropStartTask_Name_Value = new System.Windows.Forms.Label();
            this.lbl_linkPropEndTaskName_Value = new System.Windows.Forms.Label();
            this.chk_TaskProperties = new System.Windows.Forms.CheckBox();
            this.tableLayoutTaskProperties = new System.Windows.Forms.TableLayoutPanel();
            this.chk_Search = new System.Windows.Forms.CheckBox();
            this.Panel_Find = new System.Windows.Forms.Panel();
            this.lbl_forceScroll = new System.Windows.Forms.Label();
            this.lbl_Srch_prop = new System.Windows.Forms.Label();
            this.cbo_searchableProperties = new System.Windows.Forms.ComboBox();
            this.chk_MatchCase = new PowerNet3.User_Controls.ScalableCheckBox();
            this.lbl_find = new System.Windows.Forms.Label();
            this.txt_search = new System.Windows.Forms.TextBox();
            this.pnl_find_search = new System.Windows.Forms.Panel();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btn_ClearSearchResults = new System.Windows.Forms.Button();
            this.btn_searchResultsPrevious = new System.Windows.Forms.Button();
            this.btn_searchResultsNext = new System.Windows.Forms.Button();
            this.pnl_propertiesHideFocus = new System.Windows.Forms.Panel();
            this.chk_WholeWord = new PowerNet3.User_Controls.ScalableCheckBox();
            this.tabLinks = new System.Windows.Forms.TabPage();
            this.flowLayoutPanelLinks = new SmartFlow();
            this.lbl_caption_LinkDisplayMode = new System.Windows.Forms.Label();
            this.pnl_comboBoundry = new System.Windows.Forms.Panel();
            this.cbo_LinkStyleMode = new System.Windows.Forms.ComboBox();
            this.Chk_LinkStyles = new System.Windows.Forms.CheckBox();
            this.chk_Show_Links = new PowerNet3.User_Controls.ScalableCheckBox();
            this.chk_ShowReflectedLinks = new PowerNet3.User_Controls.ScalableCheckBox();
            this.chk_ShowNonDrivingLinks = new PowerNet3.User_Controls.ScalableCheckBox();
            this.chk_Show_Implied_Links = new PowerNet3.User_Controls.ScalableCheckBox();
            this.chk_ShowOffChartLinks = new PowerNet3.User_Controls.ScalableCheckBox();
            this.Chk_LinkFormat = new System.Windows.Forms.CheckBox();
            this.chk_hideCompleted = new PowerNet3.User_Controls.ScalableCheckBox();
            this.chk_Show_LinkStyle = new PowerNet3.User_Controls.ScalableCheckBox();
            this.chk_Show_Link_Type = new PowerNet3.User_Controls.ScalableCheckBox();
            this.chk_Show_Arrows = new PowerNet3.User_Controls.ScalableCheckBox();
            this.chk_DrawLinesDirect = new PowerNet3.User_Controls.ScalableCheckBox();
            this.pnl_Links_lineWidth = new System.Windows.Forms.Panel();
            this.lbl_LineWidth = new System.Windows.Forms.Label();
            this.NumLineWidth = new System.Windows.Forms.NumericUpDown();
            this.Chk_LinkPredSuck = new System.Windows.Forms.CheckBox();
            this.pnl_PRS_predCount = new System.Windows.Forms.Panel();
            this.lbl_predCount = new System.Windows.Forms.Label();
            this.PRS_numUD_Pred = new System.Windows.Forms.NumericUpDown();
            this.pnl_PRS_SuccCount = new System.Windows.Forms.Panel();
            this.PRS_numUD_Succ = new System.Windows.Forms.NumericUpDown();
            this.lbl_SuccCount = new System.Windows.Forms.Label();
            this.btn_PRS_lock_CentralTask = new System.Windows.Forms.Button();
            this.chk_showCompactView = new PowerNet3.User_Controls.ScalableCheckBox();
            this.Chk_linkCategories = new System.Windows.Forms.CheckBox();
            this.pnl_LnkhideFocus = new System.Windows.Forms.Panel();
            this.lbl_hiddenSpacer = new System.Windows.Forms.Label();
            this.lbl_hiddenSpacer2 = new System.Windows.Forms.Label();
            this.tabPrintPreview = new System.Windows.Forms.TabPage();
            this.pNetPrintLayout1 = new PowerNet3.User_Controls.PNetPrintLayout();
            this.tabTaskGrouping = new System.Windows.Forms.TabPage();
            this.smartFlowGroup = new System.Windows.Forms.FlowLayoutPanel();
            this.groupControls1 = new PowerNet3.User_Controls.GroupControls();
            this.toolStripLower = new System.Windows.Forms.ToolStrip();
            this.tsb_Data = new System.Windows.Forms.ToolStripButton();
            this.tsb_Links = new System.Windows.Forms.ToolStripButton();
            this.tsb_Properties = new System.Windows.Forms.ToolStripButton();
            this.tsb_TaskOrder = new System.Windows.Forms.ToolStripButton();
            this.tsb_print = new System.Windows.Forms.ToolStripButton();
            this.tsb_Log = new System.Windows.Forms.ToolStripButton();
            this.toolStripUpper = new System.Windows.Forms.ToolStrip();
            this.tsb_ChooseTaskProperties = new System.Windows.Forms.ToolStripButton();
            this.tsbtn_shapeManager = new System.Windows.Forms.ToolStripButton();
            this.tsb_Font = new System.Windows.Forms.ToolStripButton();
            this.tsBtnImages = new System.Windows.Forms.ToolStripButton();
            this.tsb_Help = new System.Windows.Forms.ToolStripButton();
            this.pnl_minimap = new System.Windows.Forms.Panel();
            this.hScrollBarZoom = new System.Windows.Forms.HScrollBar();
            this.PB_Minimap = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerNetworkDisplayArea)).BeginInit();
            this.splitContainerNetworkDisplayArea.Panel1.SuspendLayout();
            this.splitContainerNetworkDisplayArea.Panel2.SuspendLayout();
            this.splitContainerNetworkDisplayArea.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PB_DrawingArea)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_CompactView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer_LR)).BeginInit();
            this.splitContainer_LR.Panel1.SuspendLayout();
            this.splitContainer_LR.Panel2.SuspendLayout();
            this.splitContainer_LR.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ProgressStatus)).BeginInit();
            this.panel_right.SuspendLayout();
            this.TC_propertyDialogs.SuspendLayout();
            this.tabTaskProperties.SuspendLayout();
            this.flowLayoutPanel_properties.SuspendLayout();
            this.tableLayoutLinkProperties.SuspendLayout();
            this.Panel_Find.SuspendLayout();
            this.pnl_find_search.SuspendLayout();
            this.tabLinks.SuspendLayout();
            this.flowLayoutPanelLinks.SuspendLayout();
            this.pnl_comboBoundry.SuspendLayout();
            this.pnl_Links_lineWidth.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NumLineWidth)).BeginInit();
            this.pnl_PRS_predCount.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PRS_numUD_Pred)).BeginInit();
            this.pnl_PRS_SuccCount.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PRS_numUD_Succ)).BeginInit();
            this.tabPrintPreview.SuspendLayout();
            this.tabTaskGrouping.SuspendLayout();
            this.smartFlowGroup.SuspendLayout();
            this.toolStripLower.SuspendLayout();
            this.toolStripUpper.SuspendLayout();
            this.pnl_minimap.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PB_Minimap)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerNetworkDisplayArea
            // 
            resources.ApplyResources(this.splitContainerNetworkDisplayArea, "splitContainerNetworkDisplayArea");
            this.splitContainerNetworkDisplayArea.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainerNetworkDisplayArea.Name = "splitContainerNetworkDisplayArea";
            // 
            // splitContainerNetworkDisplayArea.Panel1
            // 
            this.splitContainerNetworkDisplayArea.Panel1.Controls.Add(this.show_compactQ);
            this.splitContainerNetworkDisplayArea.Panel1.Controls.Add(this.ResetCompactQ);
            this.splitContainerNetworkDisplayArea.Panel1.Controls.Add(this.LockSelectionQ);
            this.splitContainerNetworkDisplayArea.Panel1.Controls.Add(this.PB_DrawingArea);
            this.splitContainerNetworkDisplayArea.Panel1.Controls.Add(this.hScrollBar1);
            this.splitContainerNetworkDisplayArea.Panel1.Controls.Add(this.vScrollBar1);
            this.splitContainerNetworkDisplayArea.Panel1.Controls.Add(this.btn_DualScroll);
            resources.ApplyResources(this.splitContainerNetworkDisplayArea.Panel1, "splitContainerNetworkDisplayArea.Panel1");
            this.splitContainerNetworkDisplayArea.Panel1.Tag = "WindowRefresh";
            // 
            // splitContainerNetworkDisplayArea.Panel2
            // 
            this.splitContainerNetworkDisplayArea.Panel2.BackColor = System.Drawing.SystemColors.Window;
            this.splitContainerNetworkDisplayArea.Panel2.Controls.Add(this.pb_CompactView);
            resources.ApplyResources(this.splitContainerNetworkDisplayArea.Panel2, "splitContainerNetworkDisplayArea.Panel2");
            // 
            // show_compactQ
            // 
            resources.ApplyResources(this.show_compactQ, "show_compactQ");
            this.show_compactQ.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.show_compactQ.Image = UI_Images.CompactViewopen16;
            this.show_compactQ.Name = "show_compactQ";
            this.show_compactQ.Tag = "CompactViewopen";
            this.show_compactQ.UseVisualStyleBackColor = true;
            this.show_compactQ.Click += new System.EventHandler(this.show_compactQ_Click);
            // 
            // ResetCompactQ
            // 
            resources.ApplyResources(this.ResetCompactQ, "ResetCompactQ");
            this.ResetCompactQ.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.ResetCompactQ.Image = UI_Images.WindowRefresh16;
            this.ResetCompactQ.Name = "ResetCompactQ";
            this.ResetCompactQ.Tag = "WindowRefresh";
            this.ResetCompactQ.UseVisualStyleBackColor = true;
            this.ResetCompactQ.Click += new System.EventHandler(this.ResetCompactQ_Click);
            // 
            // LockSelectionQ
            // 
            resources.ApplyResources(this.LockSelectionQ, "LockSelectionQ");
            this.LockSelectionQ.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.LockSelectionQ.Image = UI_Images.LockBrass16;
            this.LockSelectionQ.Name = "LockSelectionQ";
            this.LockSelectionQ.Tag = "LockBrass";
            this.LockSelectionQ.UseVisualStyleBackColor = true;
            this.LockSelectionQ.Click += new System.EventHandler(this.LockSelectionQ_Click);
            // 
            // PB_DrawingArea
            // 
            resources.ApplyResources(this.PB_DrawingArea, "PB_DrawingArea");
            this.PB_DrawingArea.BackColor = System.Drawing.SystemColors.Window;
            this.PB_DrawingArea.Name = "PB_DrawingArea";
            this.PB_DrawingArea.TabStop = false;
            this.PB_DrawingArea.Click += new System.EventHandler(this.PB_DrawingArea_Click);
            this.PB_DrawingArea.Paint += new System.Windows.Forms.PaintEventHandler(this.PB_DrawingArea_Paint);
            this.PB_DrawingArea.MouseClick += new System.Windows.Forms.MouseEventHandler(this.PB_DrawingArea_MouseClick);
            this.PB_DrawingArea.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PB_DrawingArea_MouseDown);
            this.PB_DrawingArea.MouseLeave += new System.EventHandler(this.PB_DrawingArea_MouseLeave);
            this.PB_DrawingArea.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PB_DrawingArea_MouseMove);
            this.PB_DrawingArea.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PB_DrawingArea_MouseUp);
            // 
            // hScrollBar1
            // 
            resources.ApplyResources(this.hScrollBar1, "hScrollBar1");
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar1_Scroll);
            // 
            // vScrollBar1
            // 
            resources.ApplyResources(this.vScrollBar1, "vScrollBar1");
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
            // 
            // btn_DualScroll
            // 
            resources.ApplyResources(this.btn_DualScroll, "btn_DualScroll");
            this.btn_DualScroll.Image = UI_Images.Vector16;
            this.btn_DualScroll.Name = "btn_DualScroll";
            this.btn_DualScroll.TabStop = false;
            this.btn_DualScroll.Tag = "Vector";
            this.btn_DualScroll.UseVisualStyleBackColor = true;
            this.btn_DualScroll.Click += new System.EventHandler(this.btn_DualScroll_Click);
            // 
            // pb_CompactView
            // 
            resources.ApplyResources(this.pb_CompactView, "pb_CompactView");
            this.pb_CompactView.Name = "pb_CompactView";
            this.pb_CompactView.TabStop = false;
            this.pb_CompactView.SizeChanged += new System.EventHandler(this.pb_CompactView_SizeChanged);
            this.pb_CompactView.Paint += new System.Windows.Forms.PaintEventHandler(this.pb_CompactView_Paint);
            this.pb_CompactView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pb_CompactView_MouseClick);
            this.pb_CompactView.MouseLeave += new System.EventHandler(this.pb_CompactView_MouseLeave);
            this.pb_CompactView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pb_CompactView_MouseMove);
            // 
            // imgListControls
            // 
            this.imgListControls.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListControls.ImageStream")));
            this.imgListControls.TransparentColor = System.Drawing.Color.Transparent;
            this.imgListControls.Images.SetKeyName(0, "Locked 16 n g.gif");
            this.imgListControls.Images.SetKeyName(1, "Unlocked 16 h p8.png");
            this.imgListControls.Images.SetKeyName(2, "CompactViewShortcut_closed.gif");
            this.imgListControls.Images.SetKeyName(3, "CompactViewShortcut_open.gif");
            this.imgListControls.Images.SetKeyName(4, "Blue Arrow Left 16 d p8.png");
            this.imgListControls.Images.SetKeyName(5, "Blue Arrow Left 16 n p.png");
            this.imgListControls.Images.SetKeyName(6, "Blue Arrow Right 16 d g.gif");
            this.imgListControls.Images.SetKeyName(7, "Blue Arrow Right 16 n p8.png");
            this.imgListControls.Images.SetKeyName(8, "1385_Disable_16x16_72.png");
            this.imgListControls.Images.SetKeyName(9, "Tick_Green_16x16.png");
            this.imgListControls.Images.SetKeyName(10, "RollDown.png");
            this.imgListControls.Images.SetKeyName(11, "RollUp.png");
            // 
            // BottomToolStripPanel
            // 
            resources.ApplyResources(this.BottomToolStripPanel, "BottomToolStripPanel");
            this.BottomToolStripPanel.Name = "BottomToolStripPanel";
            this.BottomToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.BottomToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            // 
            // TopToolStripPanel
            // 
            resources.ApplyResources(this.TopToolStripPanel, "TopToolStripPanel");
            this.TopToolStripPanel.Name = "TopToolStripPanel";
            this.TopToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.TopToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            // 
            // RightToolStripPanel
            // 
            resources.ApplyResources(this.RightToolStripPanel, "RightToolStripPanel");
            this.RightToolStripPanel.Name = "RightToolStripPanel";
            this.RightToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.RightToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            // 
            // LeftToolStripPanel
            // 
            resources.ApplyResources(this.LeftToolStripPanel, "LeftToolStripPanel");
            this.LeftToolStripPanel.Name = "LeftToolStripPanel";
            this.LeftToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.LeftToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            // 
            // ContentPanel
            // 
            resources.ApplyResources(this.ContentPanel, "ContentPanel");
            // 
            // fontDialog1
            // 
            this.fontDialog1.FontMustExist = true;
            this.fontDialog1.MaxSize = 18;
            this.fontDialog1.MinSize = 4;
            this.fontDialog1.ScriptsOnly = true;
            this.fontDialog1.ShowColor = true;
            // 
            // splitContainer_LR
            // 
            resources.ApplyResources(this.splitContainer_LR, "splitContainer_LR");
            this.splitContainer_LR.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer_LR.Name = "splitContainer_LR";
            // 
            // splitContainer_LR.Panel1
            // 
            this.splitContainer_LR.Panel1.Controls.Add(this.splitContainerNetworkDisplayArea);
            // 
            // splitContainer_LR.Panel2
            // 
            this.splitContainer_LR.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer_LR.Panel2.Controls.Add(this.ProgressStatus);
            this.splitContainer_LR.Panel2.Controls.Add(this.panel_right);
            this.splitContainer_LR.Panel2.SizeChanged += new System.EventHandler(this.splitContainer_LR_Panel2_SizeChanged);
            this.splitContainer_LR.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer_LR_SplitterMoved);
            // 
            // ProgressStatus
            // 
            this.ProgressStatus.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.ProgressStatus, "ProgressStatus");
            this.ProgressStatus.Name = "ProgressStatus";
            this.ProgressStatus.TabStop = false;
            // 
            // panel_right
            // 
            resources.ApplyResources(this.panel_right, "panel_right");
            this.panel_right.BackColor = System.Drawing.SystemColors.Control;
            this.panel_right.Controls.Add(this.TC_propertyDialogs);
            this.panel_right.Controls.Add(this.toolStripLower);
            this.panel_right.Controls.Add(this.toolStripUpper);
            this.panel_right.Controls.Add(this.pnl_minimap);
            this.panel_right.Name = "panel_right";
            // 
            // TC_propertyDialogs
            // 
            resources.ApplyResources(this.TC_propertyDialogs, "TC_propertyDialogs");
            this.TC_propertyDialogs.Controls.Add(this.tabTaskProperties);
            this.TC_propertyDialogs.Controls.Add(this.tabLinks);
            this.TC_propertyDialogs.Controls.Add(this.tabPrintPreview);
            this.TC_propertyDialogs.Controls.Add(this.tabTaskGrouping);
            this.TC_propertyDialogs.Name = "TC_propertyDialogs";
            this.TC_propertyDialogs.SelectedIndex = 0;
            this.TC_propertyDialogs.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
            this.TC_propertyDialogs.SelectedIndexChanged += new System.EventHandler(this.TC_properties_SelectedIndexChanged);
            // 
            // tabTaskProperties
            // 
            this.tabTaskProperties.BackColor = System.Drawing.SystemColors.Control;
            this.tabTaskProperties.Controls.Add(this.flowLayoutPanel_properties);
            resources.ApplyResources(this.tabTaskProperties, "tabTaskProperties");
            this.tabTaskProperties.Name = "tabTaskProperties";
            // 
            // flowLayoutPanel_properties
            // 
            resources.ApplyResources(this.flowLayoutPanel_properties, "flowLayoutPanel_properties");
            this.flowLayoutPanel_properties.BackColor = System.Drawing.SystemColors.Control;
            this.flowLayoutPanel_properties.Controls.Add(this.chk_linkProperties);
            this.flowLayoutPanel_properties.Controls.Add(this.tableLayoutLinkProperties);
            this.flowLayoutPanel_properties.Controls.Add(this.chk_TaskProperties);
            this.flowLayoutPanel_properties.Controls.Add(this.tableLayoutTaskProperties);
            this.flowLayoutPanel_properties.Controls.Add(this.chk_Search);
            this.flowLayoutPanel_properties.Controls.Add(this.Panel_Find);
            this.flowLayoutPanel_properties.Name = "flowLayoutPanel_properties";
            // 
            // chk_linkProperties
            // 
            resources.ApplyResources(this.chk_linkProperties, "chk_linkProperties");
            this.chk_linkProperties.Name = "chk_linkProperties";
            this.chk_linkProperties.TabStop = false;
            this.chk_linkProperties.Tag = "WidthControl";
            this.chk_linkProperties.UseVisualStyleBackColor = true;
            this.chk_linkProperties.CheckedChanged += new System.EventHandler(this.chk_linkProperties_CheckedChanged);
            // 
            // tableLayoutLinkProperties
            // 
            resources.ApplyResources(this.tableLayoutLinkProperties, "tableLayoutLinkProperties");
            this.tableLayoutLinkProperties.Controls.Add(this.lbl_linkPropLag_Value, 1, 3);
            this.tableLayoutLinkProperties.Controls.Add(this.lbl_linkPropEndTaskName, 0, 10);
            this.tableLayoutLinkProperties.Controls.Add(this.lbl_linkPropStartTask_Name, 0, 8);
            this.tableLayoutLinkProperties.Controls.Add(this.lbl_linkPropLag, 0, 3);
            this.tableLayoutLinkProperties.Controls.Add(this.lbl_linkPropType_Value, 1, 0);
            this.tableLayoutLinkProperties.Controls.Add(this.lbl_linkPropType, 0, 0);
            this.tableLayoutLinkProperties.Controls.Add(this.lbl_linkPropCategory, 0, 1);
            this.tableLayoutLinkProperties.Controls.Add(this.lbl_linkPropCategory_Value, 1, 1);
            this.tableLayoutLinkProperties.Controls.Add(this.lbl_linkPropSlope, 0, 2);
            this.tableLayoutLinkProperties.Controls.Add(this.lbl_linkPropSlope_Value, 1, 2);
            this.tableLayoutLinkProperties.Controls.Add(this.lbl_linkPropDriving, 0, 5);
            this.tableLayoutLinkProperties.Controls.Add(this.lbl_linkPropDriving_Value, 1, 5);
            this.tableLayoutLinkProperties.Controls.Add(this.lbl_linkPropCritical, 0, 4);
            this.tableLayoutLinkProperties.Controls.Add(this.lbl_linkPropCritical_Value, 1, 4);
            this.tableLayoutLinkProperties.Controls.Add(this.lbl_linkPropImplied, 0, 6);
            this.tableLayoutLinkProperties.Controls.Add(this.lbl_linkPropReflected, 0, 7);
            this.tableLayoutLinkProperties.Controls.Add(this.lbl_linkPropReflected_Value, 1, 7);
            this.tableLayoutLinkProperties.Controls.Add(this.lbl_linkPropImplied_Value, 1, 6);
            this.tableLayoutLinkProperties.Controls.Add(this.lbl_linkPropStartTask_Name_Value, 1, 9);
            this.tableLayoutLinkProperties.Controls.Add(this.lbl_linkPropEndTaskName_Value, 1, 12);
            this.tableLayoutLinkProperties.Name = "tableLayoutLinkProperties";
            // 
            // lbl_linkPropLag_Value
            // 
            resources.ApplyResources(this.lbl_linkPropLag_Value, "lbl_linkPropLag_Value");
            this.lbl_linkPropLag_Value.Name = "lbl_linkPropLag_Value";
            // 
            // lbl_linkPropEndTaskName
            // 
            this.lbl_linkPropEndTaskName.AutoEllipsis = true;
            resources.ApplyResources(this.lbl_linkPropEndTaskName, "lbl_linkPropEndTaskName");
            this.tableLayoutLinkProperties.SetColumnSpan(this.lbl_linkPropEndTaskName, 2);
            this.lbl_linkPropEndTaskName.Name = "lbl_linkPropEndTaskName";
            // 
            // lbl_linkPropStartTask_Name
            // 
            this.lbl_linkPropStartTask_Name.AutoEllipsis = true;
            resources.ApplyResources(this.lbl_linkPropStartTask_Name, "lbl_linkPropStartTask_Name");
            this.tableLayoutLinkProperties.SetColumnSpan(this.lbl_linkPropStartTask_Name, 2);
            this.lbl_linkPropStartTask_Name.Name = "lbl_linkPropStartTask_Name";
            // 
            // lbl_linkPropLag
            // 
            this.lbl_linkPropLag.AutoEllipsis = true;
            resources.ApplyResources(this.lbl_linkPropLag, "lbl_linkPropLag");
            this.lbl_linkPropLag.Name = "lbl_linkPropLag";
            // 
            // lbl_linkPropType_Value
            // 
            resources.ApplyResources(this.lbl_linkPropType_Value, "lbl_linkPropType_Value");
            this.lbl_linkPropType_Value.Name = "lbl_linkPropType_Value";
            // 
            // lbl_linkPropType
            // 
            this.lbl_linkPropType.AutoEllipsis = true;
            resources.ApplyResources(this.lbl_linkPropType, "lbl_linkPropType");
            this.lbl_linkPropType.Name = "lbl_linkPropType";
            // 
            // lbl_linkPropCategory
            // 
            this.lbl_linkPropCategory.AutoEllipsis = true;
            resources.ApplyResources(this.lbl_linkPropCategory, "lbl_linkPropCategory");
            this.lbl_linkPropCategory.Name = "lbl_linkPropCategory";
            // 
            // lbl_linkPropCategory_Value
            // 
            resources.ApplyResources(this.lbl_linkPropCategory_Value, "lbl_linkPropCategory_Value");
            this.lbl_linkPropCategory_Value.BackColor = System.Drawing.Color.Transparent;
            this.lbl_linkPropCategory_Value.Name = "lbl_linkPropCategory_Value";
            // 
            // lbl_linkPropSlope
            // 
            resources.ApplyResources(this.lbl_linkPropSlope, "lbl_linkPropSlope");
            this.lbl_linkPropSlope.Name = "lbl_linkPropSlope";
            // 
            // lbl_linkPropSlope_Value
            // 
            resources.ApplyResources(this.lbl_linkPropSlope_Value, "lbl_linkPropSlope_Value");
            this.lbl_linkPropSlope_Value.Name = "lbl_linkPropSlope_Value";
            // 
            // lbl_linkPropDriving
            // 
            this.lbl_linkPropDriving.AutoEllipsis = true;
            resources.ApplyResources(this.lbl_linkPropDriving, "lbl_linkPropDriving");
            this.lbl_linkPropDriving.Name = "lbl_linkPropDriving";
            // 
            // lbl_linkPropDriving_Value
            // 
            resources.ApplyResources(this.lbl_linkPropDriving_Value, "lbl_linkPropDriving_Value");
            this.lbl_linkPropDriving_Value.Name = "lbl_linkPropDriving_Value";
            // 
            // lbl_linkPropCritical
            // 
            this.lbl_linkPropCritical.AutoEllipsis = true;
            resources.ApplyResources(this.lbl_linkPropCritical, "lbl_linkPropCritical");
            this.lbl_linkPropCritical.Name = "lbl_linkPropCritical";
            // 
            // lbl_linkPropCritical_Value
            // 
            resources.ApplyResources(this.lbl_linkPropCritical_Value, "lbl_linkPropCritical_Value");
            this.lbl_linkPropCritical_Value.Name = "lbl_linkPropCritical_Value";
            // 
            // lbl_linkPropImplied
            // 
            resources.ApplyResources(this.lbl_linkPropImplied, "lbl_linkPropImplied");
            this.lbl_linkPropImplied.Name = "lbl_linkPropImplied";
            // 
            // lbl_linkPropReflected
            // 
            resources.ApplyResources(this.lbl_linkPropReflected, "lbl_linkPropReflected");
            this.lbl_linkPropReflected.Name = "lbl_linkPropReflected";
            // 
            // lbl_linkPropReflected_Value
            // 
            resources.ApplyResources(this.lbl_linkPropReflected_Value, "lbl_linkPropReflected_Value");
            this.lbl_linkPropReflected_Value.Name = "lbl_linkPropReflected_Value";
            // 
            // lbl_linkPropImplied_Value
            // 
            resources.ApplyResources(this.lbl_linkPropImplied_Value, "lbl_linkPropImplied_Value");
            this.lbl_linkPropImplied_Value.Name = "lbl_linkPropImplied_Value";
            // 
            // lbl_linkPropStartTask_Name_Value
            // 
            resources.ApplyResources(this.lbl_linkPropStartTask_Name_Value, "lbl_linkPropStartTask_Name_Value");
            this.tableLayoutLinkProperties.SetColumnSpan(this.lbl_linkPropStartTask_Name_Value, 2);
            this.lbl_linkPropStartTask_Name_Value.Name = "lbl_linkPropStartTask_Name_Value";
            // 
            // lbl_linkPropEndTaskName_Value
            // 
            resources.ApplyResources(this.lbl_linkPropEndTaskName_Value, "lbl_linkPropEndTaskName_Value");
            this.tableLayoutLinkProperties.SetColumnSpan(this.lbl_linkPropEndTaskName_Value, 2);
            this.lbl_linkPropEndTaskName_Value.Name = "lbl_linkPropEndTaskName_Value";
            // 
            // chk_TaskProperties
            // 
            resources.ApplyResources(this.chk_TaskProperties, "chk_TaskProperties");
            this.chk_TaskProperties.Name = "chk_TaskProperties";
            this.chk_TaskProperties.TabStop = false;
            this.chk_TaskProperties.UseVisualStyleBackColor = true;
            this.chk_TaskProperties.CheckedChanged += new System.EventHandler(this.chk_TaskProperties_CheckedChanged);
            // 
            // tableLayoutTaskProperties
            // 
            resources.ApplyResources(this.tableLayoutTaskProperties, "tableLayoutTaskProperties");
            this.tableLayoutTaskProperties.BackColor = System.Drawing.SystemColors.Control;
            this.tableLayoutTaskProperties.Name = "tableLayoutTaskProperties";
            // 
            // chk_Search
            // 
            resources.ApplyResources(this.chk_Search, "chk_Search");
            this.chk_Search.Name = "chk_Search";
            this.chk_Search.TabStop = false;
            this.chk_Search.UseVisualStyleBackColor = true;
            this.chk_Search.CheckedChanged += new System.EventHandler(this.chk_Search_CheckedChanged);
            // 
            // Panel_Find
            // 
            resources.ApplyResources(this.Panel_Find, "Panel_Find");
            this.Panel_Find.BackColor = System.Drawing.SystemColors.Control;
            this.Panel_Find.Controls.Add(this.lbl_forceScroll);
            this.Panel_Find.Controls.Add(this.lbl_Srch_prop);
            this.Panel_Find.Controls.Add(this.cbo_searchableProperties);
            this.Panel_Find.Controls.Add(this.chk_MatchCase);
            this.Panel_Find.Controls.Add(this.lbl_find);
            this.Panel_Find.Controls.Add(this.txt_search);
            this.Panel_Find.Controls.Add(this.pnl_find_search);
            this.Panel_Find.Controls.Add(this.chk_WholeWord);
            this.Panel_Find.Name = "Panel_Find";
            // 
            // lbl_forceScroll
            // 
            resources.ApplyResources(this.lbl_forceScroll, "lbl_forceScroll");
            this.lbl_forceScroll.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lbl_forceScroll.Name = "lbl_forceScroll";
            // 
            // lbl_Srch_prop
            // 
            resources.ApplyResources(this.lbl_Srch_prop, "lbl_Srch_prop");
            this.lbl_Srch_prop.Name = "lbl_Srch_prop";
            // 
            // cbo_searchableProperties
            // 
            resources.ApplyResources(this.cbo_searchableProperties, "cbo_searchableProperties");
            this.cbo_searchableProperties.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbo_searchableProperties.FormattingEnabled = true;
            this.cbo_searchableProperties.Name = "cbo_searchableProperties";
            this.cbo_searchableProperties.TabStop = false;
            // 
            // chk_MatchCase
            // 
            resources.ApplyResources(this.chk_MatchCase, "chk_MatchCase");
            this.chk_MatchCase.LinkStlye = 0;
            this.chk_MatchCase.Name = "chk_MatchCase";
            this.chk_MatchCase.SizeToParent = false;
            this.chk_MatchCase.UnderlineColour = System.Drawing.Color.Empty;
            this.chk_MatchCase.UseVisualStyleBackColor = true;
            this.chk_MatchCase.CheckedChanged += new System.EventHandler(this.chk_MatchCase_CheckedChanged);
            // 
            // lbl_find
            // 
            resources.ApplyResources(this.lbl_find, "lbl_find");
            this.lbl_find.Name = "lbl_find";
            // 
            // txt_search
            // 
            resources.ApplyResources(this.txt_search, "txt_search");
            this.txt_search.Name = "txt_search";
            this.txt_search.TabStop = false;
            this.txt_search.TextChanged += new System.EventHandler(this.txt_search_TextChanged);
            this.txt_search.Enter += new System.EventHandler(this.txt_search_Enter);
            this.txt_search.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_search_KeyDown);
            this.txt_search.Leave += new System.EventHandler(this.txt_search_Leave);
            // 
            // pnl_find_search
            // 
            resources.ApplyResources(this.pnl_find_search, "pnl_find_search");
            this.pnl_find_search.Controls.Add(this.btnSearch);
            this.pnl_find_search.Controls.Add(this.btn_ClearSearchResults);
            this.pnl_find_search.Controls.Add(this.btn_searchResultsPrevious);
            this.pnl_find_search.Controls.Add(this.btn_searchResultsNext);
            this.pnl_find_search.Controls.Add(this.pnl_propertiesHideFocus);
            this.pnl_find_search.Name = "pnl_find_search";
            // 
            // btnSearch
            // 
            resources.ApplyResources(this.btnSearch, "btnSearch");
            this.btnSearch.Image = UI_Images.Checkmark16;
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.TabStop = false;
            this.btnSearch.Tag = "Checkmark";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btn_ClearSearchResults
            // 
            resources.ApplyResources(this.btn_ClearSearchResults, "btn_ClearSearchResults");
            this.btn_ClearSearchResults.Image = UI_Images.Delete16;
            this.btn_ClearSearchResults.Name = "btn_ClearSearchResults";
            this.btn_ClearSearchResults.TabStop = false;
            this.btn_ClearSearchResults.Tag = "Delete";
            this.btn_ClearSearchResults.UseVisualStyleBackColor = true;
            this.btn_ClearSearchResults.Click += new System.EventHandler(this.btn_ClearSearchResults_Click);
            // 
            // btn_searchResultsPrevious
            // 
            resources.ApplyResources(this.btn_searchResultsPrevious, "btn_searchResultsPrevious");
            this.btn_searchResultsPrevious.Image = UI_Images.ArrowLeftBlue16;
            this.btn_searchResultsPrevious.Name = "btn_searchResultsPrevious";
            this.btn_searchResultsPrevious.TabStop = false;
            this.btn_searchResultsPrevious.Tag = "ArrowLeftBlue";
            this.btn_searchResultsPrevious.UseVisualStyleBackColor = true;
            this.btn_searchResultsPrevious.Click += new System.EventHandler(this.btn_searchResultsPrevious_Click);
            // 
            // btn_searchResultsNext
            // 
            resources.ApplyResources(this.btn_searchResultsNext, "btn_searchResultsNext");
            this.btn_searchResultsNext.Image = UI_Images.ArrowRightBlue16;
            this.btn_searchResultsNext.Name = "btn_searchResultsNext";
            this.btn_searchResultsNext.TabStop = false;
            this.btn_searchResultsNext.Tag = "ArrowRightBlue";
            this.btn_searchResultsNext.UseVisualStyleBackColor = true;
            this.btn_searchResultsNext.Click += new System.EventHandler(this.btn_searchResultsNext_Click);
            // 
            // pnl_propertiesHideFocus
            // 
            resources.ApplyResources(this.pnl_propertiesHideFocus, "pnl_propertiesHideFocus");
            this.pnl_propertiesHideFocus.Name = "pnl_propertiesHideFocus";
            // 
            // chk_WholeWord
            // 
            resources.ApplyResources(this.chk_WholeWord, "chk_WholeWord");
            this.chk_WholeWord.LinkStlye = 0;
            this.chk_WholeWord.Name = "chk_WholeWord";
            this.chk_WholeWord.SizeToParent = false;
            this.chk_WholeWord.UnderlineColour = System.Drawing.Color.Empty;
            this.chk_WholeWord.UseVisualStyleBackColor = true;
            this.chk_WholeWord.CheckedChanged += new System.EventHandler(this.chk_WholeWord_CheckedChanged);
            // 
            // tabLinks
            // 
            this.tabLinks.BackColor = System.Drawing.SystemColors.Control;
            this.tabLinks.Controls.Add(this.flowLayoutPanelLinks);
            resources.ApplyResources(this.tabLinks, "tabLinks");
            this.tabLinks.Name = "tabLinks";
            // 
            // flowLayoutPanelLinks
            // 
            resources.ApplyResources(this.flowLayoutPanelLinks, "flowLayoutPanelLinks");
            this.flowLayoutPanelLinks.Controls.Add(this.lbl_caption_LinkDisplayMode);
            this.flowLayoutPanelLinks.Controls.Add(this.pnl_comboBoundry);
            this.flowLayoutPanelLinks.Controls.Add(this.Chk_LinkStyles);
            this.flowLayoutPanelLinks.Controls.Add(this.chk_Show_Links);
            this.flowLayoutPanelLinks.Controls.Add(this.chk_ShowReflectedLinks);
            this.flowLayoutPanelLinks.Controls.Add(this.chk_ShowNonDrivingLinks);
            this.flowLayoutPanelLinks.Controls.Add(this.chk_Show_Implied_Links);
            this.flowLayoutPanelLinks.Controls.Add(this.chk_ShowOffChartLinks);
            this.flowLayoutPanelLinks.Controls.Add(this.Chk_LinkFormat);
            this.flowLayoutPanelLinks.Controls.Add(this.chk_hideCompleted);
            this.flowLayoutPanelLinks.Controls.Add(this.chk_Show_LinkStyle);
            this.flowLayoutPanelLinks.Controls.Add(this.chk_Show_Link_Type);
            this.flowLayoutPanelLinks.Controls.Add(this.chk_Show_Arrows);
            this.flowLayoutPanelLinks.Controls.Add(this.chk_DrawLinesDirect);
            this.flowLayoutPanelLinks.Controls.Add(this.pnl_Links_lineWidth);
            this.flowLayoutPanelLinks.Controls.Add(this.Chk_LinkPredSuck);
            this.flowLayoutPanelLinks.Controls.Add(this.pnl_PRS_predCount);
            this.flowLayoutPanelLinks.Controls.Add(this.pnl_PRS_SuccCount);
            this.flowLayoutPanelLinks.Controls.Add(this.btn_PRS_lock_CentralTask);
            this.flowLayoutPanelLinks.Controls.Add(this.chk_showCompactView);
            this.flowLayoutPanelLinks.Controls.Add(this.Chk_linkCategories);
            this.flowLayoutPanelLinks.Controls.Add(this.pnl_LnkhideFocus);
            this.flowLayoutPanelLinks.Controls.Add(this.lbl_hiddenSpacer);
            this.flowLayoutPanelLinks.Controls.Add(this.lbl_hiddenSpacer2);
            this.flowLayoutPanelLinks.Name = "flowLayoutPanelLinks";
            // 
            // lbl_caption_LinkDisplayMode
            // 
            resources.ApplyResources(this.lbl_caption_LinkDisplayMode, "lbl_caption_LinkDisplayMode");
            this.lbl_caption_LinkDisplayMode.Name = "lbl_caption_LinkDisplayMode";
            // 
            // pnl_comboBoundry
            // 
            resources.ApplyResources(this.pnl_comboBoundry, "pnl_comboBoundry");
            this.pnl_comboBoundry.Controls.Add(this.cbo_LinkStyleMode);
            this.pnl_comboBoundry.Name = "pnl_comboBoundry";
            // 
            // cbo_LinkStyleMode
            // 
            this.cbo_LinkStyleMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbo_LinkStyleMode, "cbo_LinkStyleMode");
            this.cbo_LinkStyleMode.FormattingEnabled = true;
            this.cbo_LinkStyleMode.Items.AddRange(new object[] {
            resources.GetString("cbo_LinkStyleMode.Items"),
            resources.GetString("cbo_LinkStyleMode.Items1"),
            resources.GetString("cbo_LinkStyleMode.Items2")});
            this.cbo_LinkStyleMode.Name = "cbo_LinkStyleMode";
            this.cbo_LinkStyleMode.TabStop = false;
            this.cbo_LinkStyleMode.SelectedIndexChanged += new System.EventHandler(this.cbo_LinkcolourStyle_SelectedIndexChanged);
            // 
            // Chk_LinkStyles
            // 
            resources.ApplyResources(this.Chk_LinkStyles, "Chk_LinkStyles");
            this.Chk_LinkStyles.CausesValidation = false;
            this.Chk_LinkStyles.Name = "Chk_LinkStyles";
            this.Chk_LinkStyles.TabStop = false;
            this.Chk_LinkStyles.UseVisualStyleBackColor = true;
            this.Chk_LinkStyles.CheckedChanged += new System.EventHandler(this.Chk_LinkStyles_CheckedChanged);
            // 
            // chk_Show_Links
            // 
            resources.ApplyResources(this.chk_Show_Links, "chk_Show_Links");
            this.chk_Show_Links.LinkStlye = 1;
            this.chk_Show_Links.Name = "chk_Show_Links";
            this.chk_Show_Links.SizeToParent = false;
            this.chk_Show_Links.UnderlineColour = System.Drawing.Color.Empty;
            this.chk_Show_Links.UseVisualStyleBackColor = true;
            this.chk_Show_Links.CheckedChanged += new System.EventHandler(this.chk_Show_Links_CheckedChanged);
            // 
            // chk_ShowReflectedLinks
            // 
            resources.ApplyResources(this.chk_ShowReflectedLinks, "chk_ShowReflectedLinks");
            this.chk_ShowReflectedLinks.LinkStlye = 3;
            this.chk_ShowReflectedLinks.Name = "chk_ShowReflectedLinks";
            this.chk_ShowReflectedLinks.SizeToParent = false;
            this.chk_ShowReflectedLinks.UnderlineColour = System.Drawing.Color.Empty;
            this.chk_ShowReflectedLinks.UseVisualStyleBackColor = true;
            this.chk_ShowReflectedLinks.CheckedChanged += new System.EventHandler(this.chk_Show_Reflected_Links_CheckedChanged);
            // 
            // chk_ShowNonDrivingLinks
            // 
            resources.ApplyResources(this.chk_ShowNonDrivingLinks, "chk_ShowNonDrivingLinks");
            this.chk_ShowNonDrivingLinks.LinkStlye = 2;
            this.chk_ShowNonDrivingLinks.Name = "chk_ShowNonDrivingLinks";
            this.chk_ShowNonDrivingLinks.SizeToParent = false;
            this.chk_ShowNonDrivingLinks.UnderlineColour = System.Drawing.Color.Empty;
            this.chk_ShowNonDrivingLinks.UseVisualStyleBackColor = true;
            this.chk_ShowNonDrivingLinks.CheckedChanged += new System.EventHandler(this.chk_Show_NonDrivingLinks_CheckedChanged);
            // 
            // chk_Show_Implied_Links
            // 
            resources.ApplyResources(this.chk_Show_Implied_Links, "chk_Show_Implied_Links");
            this.chk_Show_Implied_Links.LinkStlye = 4;
            this.chk_Show_Implied_Links.Name = "chk_Show_Implied_Links";
            this.chk_Show_Implied_Links.SizeToParent = false;
            this.chk_Show_Implied_Links.UnderlineColour = System.Drawing.Color.Empty;
            this.chk_Show_Implied_Links.UseVisualStyleBackColor = true;
            this.chk_Show_Implied_Links.CheckedChanged += new System.EventHandler(this.chk_Show_Implied_Links_CheckedChanged);
            // 
            // chk_ShowOffChartLinks
            // 
            resources.ApplyResources(this.chk_ShowOffChartLinks, "chk_ShowOffChartLinks");
            this.chk_ShowOffChartLinks.LinkStlye = 5;
            this.chk_ShowOffChartLinks.Name = "chk_ShowOffChartLinks";
            this.chk_ShowOffChartLinks.SizeToParent = false;
            this.chk_ShowOffChartLinks.UnderlineColour = System.Drawing.Color.Empty;
            this.chk_ShowOffChartLinks.UseVisualStyleBackColor = true;
            this.chk_ShowOffChartLinks.CheckedChanged += new System.EventHandler(this.chk_ShowOffChartLinks_CheckedChanged);
            // 
            // Chk_LinkFormat
            // 
            resources.ApplyResources(this.Chk_LinkFormat, "Chk_LinkFormat");
            this.Chk_LinkFormat.Name = "Chk_LinkFormat";
            this.Chk_LinkFormat.TabStop = false;
            this.Chk_LinkFormat.UseVisualStyleBackColor = true;
            this.Chk_LinkFormat.CheckedChanged += new System.EventHandler(this.Chk_LinkFormat_CheckedChanged);
            // 
            // chk_hideCompleted
            // 
            resources.ApplyResources(this.chk_hideCompleted, "chk_hideCompleted");
            this.chk_hideCompleted.LinkStlye = 0;
            this.chk_hideCompleted.Name = "chk_hideCompleted";
            this.chk_hideCompleted.SizeToParent = false;
            this.chk_hideCompleted.UnderlineColour = System.Drawing.Color.Empty;
            this.chk_hideCompleted.UseVisualStyleBackColor = true;
            this.chk_hideCompleted.CheckedChanged += new System.EventHandler(this.chk_hideCompleted_CheckedChanged);
            // 
            // chk_Show_LinkStyle
            // 
            resources.ApplyResources(this.chk_Show_LinkStyle, "chk_Show_LinkStyle");
            this.chk_Show_LinkStyle.LinkStlye = 0;
            this.chk_Show_LinkStyle.Name = "chk_Show_LinkStyle";
            this.chk_Show_LinkStyle.SizeToParent = false;
            this.chk_Show_LinkStyle.UnderlineColour = System.Drawing.Color.Empty;
            this.chk_Show_LinkStyle.UseVisualStyleBackColor = true;
            this.chk_Show_LinkStyle.CheckedChanged += new System.EventHandler(this.chk_Show_LinkStyle_CheckedChanged);
            // 
            // chk_Show_Link_Type
            // 
            resources.ApplyResources(this.chk_Show_Link_Type, "chk_Show_Link_Type");
            this.chk_Show_Link_Type.LinkStlye = 0;
            this.chk_Show_Link_Type.Name = "chk_Show_Link_Type";
            this.chk_Show_Link_Type.SizeToParent = false;
            this.chk_Show_Link_Type.UnderlineColour = System.Drawing.Color.Empty;
            this.chk_Show_Link_Type.UseVisualStyleBackColor = true;
            this.chk_Show_Link_Type.CheckedChanged += new System.EventHandler(this.chk_Show_Link_Type_CheckedChanged);
            // 
            // chk_Show_Arrows
            // 
            resources.ApplyResources(this.chk_Show_Arrows, "chk_Show_Arrows");
            this.chk_Show_Arrows.LinkStlye = 0;
            this.chk_Show_Arrows.Name = "chk_Show_Arrows";
            this.chk_Show_Arrows.SizeToParent = false;
            this.chk_Show_Arrows.UnderlineColour = System.Drawing.Color.Empty;
            this.chk_Show_Arrows.UseVisualStyleBackColor = true;
            this.chk_Show_Arrows.CheckedChanged += new System.EventHandler(this.chk_Show_Arrows_CheckedChanged);
            // 
            // chk_DrawLinesDirect
            // 
            resources.ApplyResources(this.chk_DrawLinesDirect, "chk_DrawLinesDirect");
            this.chk_DrawLinesDirect.LinkStlye = 0;
            this.chk_DrawLinesDirect.Name = "chk_DrawLinesDirect";
            this.chk_DrawLinesDirect.SizeToParent = false;
            this.chk_DrawLinesDirect.UnderlineColour = System.Drawing.Color.Empty;
            this.chk_DrawLinesDirect.UseVisualStyleBackColor = true;
            this.chk_DrawLinesDirect.CheckedChanged += new System.EventHandler(this.chk_DrawLinesDirect_CheckedChanged);
            // 
            // pnl_Links_lineWidth
            // 
            resources.ApplyResources(this.pnl_Links_lineWidth, "pnl_Links_lineWidth");
            this.pnl_Links_lineWidth.Controls.Add(this.lbl_LineWidth);
            this.pnl_Links_lineWidth.Controls.Add(this.NumLineWidth);
            this.pnl_Links_lineWidth.Name = "pnl_Links_lineWidth";
            // 
            // lbl_LineWidth
            // 
            resources.ApplyResources(this.lbl_LineWidth, "lbl_LineWidth");
            this.lbl_LineWidth.Name = "lbl_LineWidth";
            // 
            // NumLineWidth
            // 
            resources.ApplyResources(this.NumLineWidth, "NumLineWidth");
            this.NumLineWidth.DecimalPlaces = 1;
            this.NumLineWidth.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.NumLineWidth.Maximum = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.NumLineWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.NumLineWidth.Name = "NumLineWidth";
            this.NumLineWidth.TabStop = false;
            this.NumLineWidth.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.NumLineWidth.ValueChanged += new System.EventHandler(this.NumLineWidth_ValueChanged);
            // 
            // Chk_LinkPredSuck
            // 
            resources.ApplyResources(this.Chk_LinkPredSuck, "Chk_LinkPredSuck");
            this.Chk_LinkPredSuck.Name = "Chk_LinkPredSuck";
            this.Chk_LinkPredSuck.TabStop = false;
            this.Chk_LinkPredSuck.UseVisualStyleBackColor = true;
            this.Chk_LinkPredSuck.CheckedChanged += new System.EventHandler(this.Chk_LinkPredSuck_CheckedChanged);
            // 
            // pnl_PRS_predCount
            // 
            resources.ApplyResources(this.pnl_PRS_predCount, "pnl_PRS_predCount");
            this.pnl_PRS_predCount.Controls.Add(this.lbl_predCount);
            this.pnl_PRS_predCount.Controls.Add(this.PRS_numUD_Pred);
            this.pnl_PRS_predCount.Name = "pnl_PRS_predCount";
            // 
            // lbl_predCount
            // 
            resources.ApplyResources(this.lbl_predCount, "lbl_predCount");
            this.lbl_predCount.Name = "lbl_predCount";
            // 
            // PRS_numUD_Pred
            // 
            resources.ApplyResources(this.PRS_numUD_Pred, "PRS_numUD_Pred");
            this.PRS_numUD_Pred.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.PRS_numUD_Pred.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.PRS_numUD_Pred.Name = "PRS_numUD_Pred";
            this.PRS_numUD_Pred.TabStop = false;
            this.PRS_numUD_Pred.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.PRS_numUD_Pred.ValueChanged += new System.EventHandler(this.PRS_numUD_Pred_ValueChanged);
            // 
            // pnl_PRS_SuccCount
            // 
            resources.ApplyResources(this.pnl_PRS_SuccCount, "pnl_PRS_SuccCount");
            this.pnl_PRS_SuccCount.Controls.Add(this.PRS_numUD_Succ);
            this.pnl_PRS_SuccCount.Controls.Add(this.lbl_SuccCount);
            this.pnl_PRS_SuccCount.Name = "pnl_PRS_SuccCount";
            // 
            // PRS_numUD_Succ
            // 
            resources.ApplyResources(this.PRS_numUD_Succ, "PRS_numUD_Succ");
            this.PRS_numUD_Succ.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.PRS_numUD_Succ.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.PRS_numUD_Succ.Name = "PRS_numUD_Succ";
            this.PRS_numUD_Succ.TabStop = false;
            this.PRS_numUD_Succ.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.PRS_numUD_Succ.ValueChanged += new System.EventHandler(this.PRS_numUD_Succ_ValueChanged);
            // 
            // lbl_SuccCount
            // 
            resources.ApplyResources(this.lbl_SuccCount, "lbl_SuccCount");
            this.lbl_SuccCount.Name = "lbl_SuccCount";
            // 
            // btn_PRS_lock_CentralTask
            // 
            resources.ApplyResources(this.btn_PRS_lock_CentralTask, "btn_PRS_lock_CentralTask");
            this.btn_PRS_lock_CentralTask.Name = "btn_PRS_lock_CentralTask";
            this.btn_PRS_lock_CentralTask.TabStop = false;
            this.btn_PRS_lock_CentralTask.UseVisualStyleBackColor = true;
            this.btn_PRS_lock_CentralTask.Click += new System.EventHandler(this.btn_PRS_lock_CentralTask_Click);
            // 
            // chk_showCompactView
            // 
            resources.ApplyResources(this.chk_showCompactView, "chk_showCompactView");
            this.chk_showCompactView.LinkStlye = 0;
            this.chk_showCompactView.Name = "chk_showCompactView";
            this.chk_showCompactView.SizeToParent = false;
            this.chk_showCompactView.UnderlineColour = System.Drawing.Color.Empty;
            this.chk_showCompactView.UseVisualStyleBackColor = true;
            this.chk_showCompactView.CheckedChanged += new System.EventHandler(this.chk_showCompactView_CheckedChanged);
            // 
            // Chk_linkCategories
            // 
            resources.ApplyResources(this.Chk_linkCategories, "Chk_linkCategories");
            this.Chk_linkCategories.Name = "Chk_linkCategories";
            this.Chk_linkCategories.TabStop = false;
            this.Chk_linkCategories.UseVisualStyleBackColor = true;
            this.Chk_linkCategories.CheckedChanged += new System.EventHandler(this.Chk_LinkCategories_CheckedChanged);
            // 
            // pnl_LnkhideFocus
            // 
            resources.ApplyResources(this.pnl_LnkhideFocus, "pnl_LnkhideFocus");
            this.pnl_LnkhideFocus.Name = "pnl_LnkhideFocus";
            // 
            // lbl_hiddenSpacer
            // 
            resources.ApplyResources(this.lbl_hiddenSpacer, "lbl_hiddenSpacer");
            this.lbl_hiddenSpacer.Name = "lbl_hiddenSpacer";
            this.lbl_hiddenSpacer.ForeColorChanged += new System.EventHandler(this.lbl_hiddenSpacer_ForeColorChanged);
            // 
            // lbl_hiddenSpacer2
            // 
            resources.ApplyResources(this.lbl_hiddenSpacer2, "lbl_hiddenSpacer2");
            this.lbl_hiddenSpacer2.Name = "lbl_hiddenSpacer2";
            this.lbl_hiddenSpacer2.ForeColorChanged += new System.EventHandler(this.lbl_hiddenSpacer_ForeColorChanged);
            // 
            // tabPrintPreview
            // 
            this.tabPrintPreview.Controls.Add(this.pNetPrintLayout1);
            resources.ApplyResources(this.tabPrintPreview, "tabPrintPreview");
            this.tabPrintPreview.Name = "tabPrintPreview";
            this.tabPrintPreview.UseVisualStyleBackColor = true;
            // 
            // pNetPrintLayout1
            // 
            resources.ApplyResources(this.pNetPrintLayout1, "pNetPrintLayout1");
            this.pNetPrintLayout1.BackColor = System.Drawing.SystemColors.Control;
            this.pNetPrintLayout1.Name = "pNetPrintLayout1";
            this.pNetPrintLayout1.RedrawRequired += new PowerNet3.User_Controls.PNetPrintLayout.TextParamDel(this.pNetPrintLayout1_RedrawRequired);
            this.pNetPrintLayout1.KeyboardInputRequest += new System.EventHandler(this.pNetPrintLayout1_KeyboardInputRequest);
            // 
            // tabTaskGrouping
            // 
            this.tabTaskGrouping.Controls.Add(this.smartFlowGroup);
            resources.ApplyResources(this.tabTaskGrouping, "tabTaskGrouping");
            this.tabTaskGrouping.Name = "tabTaskGrouping";
            this.tabTaskGrouping.UseVisualStyleBackColor = true;
            // 
            // smartFlowGroup
            // 
            resources.ApplyResources(this.smartFlowGroup, "smartFlowGroup");
            this.smartFlowGroup.BackColor = System.Drawing.SystemColors.Control;
            this.smartFlowGroup.Controls.Add(this.groupControls1);
            this.smartFlowGroup.Name = "smartFlowGroup";
            // 
            // groupControls1
            // 
            resources.ApplyResources(this.groupControls1, "groupControls1");
            this.groupControls1.BackColor = System.Drawing.SystemColors.Control;
            this.groupControls1.Name = "groupControls1";
            // 
            // toolStripLower
            // 
            resources.ApplyResources(this.toolStripLower, "toolStripLower");
            this.toolStripLower.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripLower.CanOverflow = false;
            this.toolStripLower.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStripLower.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsb_Data,
            this.tsb_Links,
            this.tsb_Properties,
            this.tsb_TaskOrder,
            this.tsb_print,
            this.tsb_Log});
            this.toolStripLower.Name = "toolStripLower";
            this.toolStripLower.Stretch = true;
            // 
            // tsb_Data
            // 
            this.tsb_Data.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_Data.Image = UI_Images.Powerproject16;
            resources.ApplyResources(this.tsb_Data, "tsb_Data");
            this.tsb_Data.Name = "tsb_Data";
            this.tsb_Data.Tag = "Powerproject";
            this.tsb_Data.Click += new System.EventHandler(this.tsb_refreshData_click);
            // 
            // tsb_Links
            // 
            this.tsb_Links.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_Links.Image = UI_Images.Link16;
            resources.ApplyResources(this.tsb_Links, "tsb_Links");
            this.tsb_Links.Name = "tsb_Links";
            this.tsb_Links.Tag = "Link";
            this.tsb_Links.Click += new System.EventHandler(this.tsb_link_Click);
            // 
            // tsb_Properties
            // 
            this.tsb_Properties.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_Properties.Image = UI_Images.DatabaseRecord16;
            resources.ApplyResources(this.tsb_Properties, "tsb_Properties");
            this.tsb_Properties.Name = "tsb_Properties";
            this.tsb_Properties.Tag = "DatabaseRecord";
            this.tsb_Properties.Click += new System.EventHandler(this.tsb_properties_Click);
            // 
            // tsb_TaskOrder
            // 
            this.tsb_TaskOrder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_TaskOrder.Image = UI_Images.Invoice16;
            resources.ApplyResources(this.tsb_TaskOrder, "tsb_TaskOrder");
            this.tsb_TaskOrder.Name = "tsb_TaskOrder";
            this.tsb_TaskOrder.Tag = "Invoice";
            this.tsb_TaskOrder.Click += new System.EventHandler(this.tsb_TaskOrder_Click);
            // 
            // tsb_print
            // 
            this.tsb_print.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_print.Image = UI_Images.Print16;
            resources.ApplyResources(this.tsb_print, "tsb_print");
            this.tsb_print.Name = "tsb_print";
            this.tsb_print.Tag = "Print";
            this.tsb_print.Click += new System.EventHandler(this.tsb_print_Click);
            // 
            // tsb_Log
            // 
            this.tsb_Log.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_Log.Image = UI_Images.Book16;
            resources.ApplyResources(this.tsb_Log, "tsb_Log");
            this.tsb_Log.Name = "tsb_Log";
            this.tsb_Log.Tag = "Book";
            this.tsb_Log.Click += new System.EventHandler(this.tsb_Log_Click);
            // 
            // toolStripUpper
            // 
            this.toolStripUpper.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStripUpper.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsb_ChooseTaskProperties,
            this.tsbtn_shapeManager,
            this.tsb_Font,
            this.tsBtnImages,
            this.tsb_Help});
            resources.ApplyResources(this.toolStripUpper, "toolStripUpper");
            this.toolStripUpper.Name = "toolStripUpper";
            // 
            // tsb_ChooseTaskProperties
            // 
            this.tsb_ChooseTaskProperties.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_ChooseTaskProperties.Image = UI_Images.Library16;
            resources.ApplyResources(this.tsb_ChooseTaskProperties, "tsb_ChooseTaskProperties");
            this.tsb_ChooseTaskProperties.Name = "tsb_ChooseTaskProperties";
            this.tsb_ChooseTaskProperties.Tag = "Library";
            this.tsb_ChooseTaskProperties.Click += new System.EventHandler(this.tsb_ChooseTaskProperties_Click);
            // 
            // tsbtn_shapeManager
            // 
            this.tsbtn_shapeManager.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtn_shapeManager.Image = UI_Images.ShapesColored16;
            resources.ApplyResources(this.tsbtn_shapeManager, "tsbtn_shapeManager");
            this.tsbtn_shapeManager.Name = "tsbtn_shapeManager";
            this.tsbtn_shapeManager.Tag = "ShapesColored";
            this.tsbtn_shapeManager.Click += new System.EventHandler(this.tsbtn_shapeManager_Click);
            // 
            // tsb_Font
            // 
            this.tsb_Font.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_Font.Image = UI_Images.Font16;
            resources.ApplyResources(this.tsb_Font, "tsb_Font");
            this.tsb_Font.Name = "tsb_Font";
            this.tsb_Font.Tag = "Font";
            this.tsb_Font.Click += new System.EventHandler(this.tsb_Font_Click);
            // 
            // tsBtnImages
            // 
            this.tsBtnImages.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnImages.Image = UI_Images.ColorPalette16;
            resources.ApplyResources(this.tsBtnImages, "tsBtnImages");
            this.tsBtnImages.Name = "tsBtnImages";
            this.tsBtnImages.Tag = "ColorPalette";
            this.tsBtnImages.Click += new System.EventHandler(this.tsBtnImages_Click);
            // 
            // tsb_Help
            // 
            this.tsb_Help.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_Help.Image = UI_Images.HelpBlue16;
            resources.ApplyResources(this.tsb_Help, "tsb_Help");
            this.tsb_Help.Name = "tsb_Help";
            this.tsb_Help.Tag = "HelpBlue";
            this.tsb_Help.Click += new System.EventHandler(this.tsb_help_Click);
            // 
            // pnl_minimap
            // 
            resources.ApplyResources(this.pnl_minimap, "pnl_minimap");
            this.pnl_minimap.Controls.Add(this.hScrollBarZoom);
            this.pnl_minimap.Controls.Add(this.PB_Minimap);
            this.pnl_minimap.Name = "pnl_minimap";
            // 
            // hScrollBarZoom
            // 
            resources.ApplyResources(this.hScrollBarZoom, "hScrollBarZoom");
            this.hScrollBarZoom.LargeChange = 3;
            this.hScrollBarZoom.Maximum = 50;
            this.hScrollBarZoom.Name = "hScrollBarZoom";
            this.hScrollBarZoom.Value = 25;
            this.hScrollBarZoom.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBarZoom_Scroll);
            // 
            // PB_Minimap
            // 
            resources.ApplyResources(this.PB_Minimap, "PB_Minimap");
            this.PB_Minimap.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.PB_Minimap.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PB_Minimap.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PB_Minimap.Name = "PB_Minimap";
            this.PB_Minimap.TabStop = false;
            this.PB_Minimap.Paint += new System.Windows.Forms.PaintEventHandler(this.PB_Minimap_Paint);
            this.PB_Minimap.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.PB_Minimap_MouseDoubleClick);
            this.PB_Minimap.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PB_Minimap_MouseDown);
            this.PB_Minimap.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PB_Minimap_MouseMove);
            this.PB_Minimap.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PB_Minimap_MouseUp);
            // 
            // frm_Main
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.splitContainer_LR);
            this.KeyPreview = true;
            this.Name = "frm_Main";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frm_Main_FormClosing);
            this.Load += new System.EventHandler(this.frm_Main_Load);
            this.Shown += new System.EventHandler(this.frm_Main_Shown);
            this.ResizeEnd += new System.EventHandler(this.frm_Main_ResizeEnd);
            this.SizeChanged += new System.EventHandler(this.frm_Main_SizeChanged);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frm_Main_HelpRequested);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frm_Main_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frm_Main_KeyUp);
            this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.Form_MouseWheel);
            this.splitContainerNetworkDisplayArea.Panel1.ResumeLayout(false);
            this.splitContainerNetworkDisplayArea.Panel1.PerformLayout();
            this.splitContainerNetworkDisplayArea.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerNetworkDisplayArea)).EndInit();
            this.splitContainerNetworkDisplayArea.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PB_DrawingArea)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_CompactView)).EndInit();
            this.splitContainer_LR.Panel1.ResumeLayout(false);
            this.splitContainer_LR.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer_LR)).EndInit();
            this.splitContainer_LR.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ProgressStatus)).EndInit();
            this.panel_right.ResumeLayout(false);
            this.panel_right.PerformLayout();
            this.TC_propertyDialogs.ResumeLayout(false);
            this.tabTaskProperties.ResumeLayout(false);
            this.tabTaskProperties.PerformLayout();
            this.flowLayoutPanel_properties.ResumeLayout(false);
            this.flowLayoutPanel_properties.PerformLayout();
            this.tableLayoutLinkProperties.ResumeLayout(false);
            this.tableLayoutLinkProperties.PerformLayout();
            this.Panel_Find.ResumeLayout(false);
            this.Panel_Find.PerformLayout();
            this.pnl_find_search.ResumeLayout(false);
            this.pnl_find_search.PerformLayout();
            this.tabLinks.ResumeLayout(false);
            this.tabLinks.PerformLayout();
            this.flowLayoutPanelLinks.ResumeLayout(false);
            this.flowLayoutPanelLinks.PerformLayout();
            this.pnl_comboBoundry.ResumeLayout(false);
            this.pnl_Links_lineWidth.ResumeLayout(false);
            this.pnl_Links_lineWidth.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NumLineWidth)).EndInit();
            this.pnl_PRS_predCount.ResumeLayout(false);
            this.pnl_PRS_predCount.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PRS_numUD_Pred)).EndInit();
            this.pnl_PRS_SuccCount.ResumeLayout(false);
            this.pnl_PRS_SuccCount.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PRS_numUD_Succ)).EndInit();
            this.tabPrintPreview.ResumeLayout(false);
            this.tabTaskGrouping.ResumeLayout(false);
            this.smartFlowGroup.ResumeLayout(false);
            this.toolStripLower.ResumeLayout(false);
            this.toolStripLower.PerformLayout();
            this.toolStripUpper.ResumeLayout(false);
            this.toolStripUpper.PerformLayout();
            this.pnl_minimap.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PB_Minimap)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel_right;
        private System.Windows.Forms.ToolStrip toolStripLower;
        private System.Windows.Forms.ToolStrip toolStripUpper;
        private System.Windows.Forms.ToolStripButton tsbtn_shapeManager;
        private System.Windows.Forms.Panel pnl_minimap;
        private System.Windows.Forms.HScrollBar hScrollBarZoom;
        private System.Windows.Forms.ToolStripButton tsb_Data;
        private System.Windows.Forms.ToolStripButton tsb_Links;
        internal System.Windows.Forms.PictureBox PB_DrawingArea;
        internal System.Windows.Forms.HScrollBar hScrollBar1;
        private System.Windows.Forms.Button btn_DualScroll;
        internal System.Windows.Forms.VScrollBar vScrollBar1;
        public System.Windows.Forms.PictureBox PB_Minimap;
        private System.Windows.Forms.ToolStripButton tsBtnImages;
        private System.Windows.Forms.ToolStripButton tsb_ChooseTaskProperties;
        private System.Windows.Forms.ToolStripButton tsb_Properties;
        private System.Windows.Forms.PictureBox ProgressStatus;
        private System.Windows.Forms.SplitContainer splitContainerNetworkDisplayArea;
        private System.Windows.Forms.PictureBox pb_CompactView;
        private System.Windows.Forms.Button show_compactQ;
        private System.Windows.Forms.Button ResetCompactQ;
        private System.Windows.Forms.Button LockSelectionQ;
        private System.Windows.Forms.ToolStripPanel BottomToolStripPanel;
        private System.Windows.Forms.ToolStripPanel TopToolStripPanel;
        private System.Windows.Forms.ToolStripPanel RightToolStripPanel;
        private System.Windows.Forms.ToolStripPanel LeftToolStripPanel;
        private System.Windows.Forms.ToolStripContentPanel ContentPanel;
        private System.Windows.Forms.ImageList imgListControls;
        private System.Windows.Forms.ToolTip toolTipMainDialog;
        private System.Windows.Forms.ToolStripButton tsb_print;
        private System.Drawing.Printing.PrintDocument printDocument1;
        private System.Windows.Forms.TabControl TC_propertyDialogs;
        private System.Windows.Forms.TabPage tabTaskProperties;
        private System.Windows.Forms.ComboBox cbo_LinkStyleMode;
        private System.Windows.Forms.CheckBox Chk_LinkStyles;
        private System.Windows.Forms.CheckBox Chk_LinkFormat;
        private System.Windows.Forms.Panel pnl_Links_lineWidth;
        private System.Windows.Forms.Label lbl_LineWidth;
        private System.Windows.Forms.NumericUpDown NumLineWidth;
        private System.Windows.Forms.CheckBox Chk_LinkPredSuck;
        private System.Windows.Forms.Panel pnl_PRS_predCount;
        private System.Windows.Forms.Label lbl_predCount;
        private System.Windows.Forms.NumericUpDown PRS_numUD_Pred;
        private System.Windows.Forms.Panel pnl_PRS_SuccCount;
        private System.Windows.Forms.NumericUpDown PRS_numUD_Succ;
        private System.Windows.Forms.Label lbl_SuccCount;
        private System.Windows.Forms.Button btn_PRS_lock_CentralTask;
        private System.Windows.Forms.CheckBox Chk_linkCategories;
        private System.Windows.Forms.ToolStripButton tsb_Font;
        private System.Windows.Forms.FontDialog fontDialog1;
        private System.Windows.Forms.Panel pnl_LnkhideFocus;
        private System.Windows.Forms.CheckBox chk_linkProperties;
        private System.Windows.Forms.TableLayoutPanel tableLayoutLinkProperties;
        private System.Windows.Forms.Label lbl_linkPropEndTaskName_Value;
        private System.Windows.Forms.Label lbl_linkPropLag_Value;
        private System.Windows.Forms.Label lbl_linkPropEndTaskName;
        private System.Windows.Forms.Label lbl_linkPropStartTask_Name;
        private System.Windows.Forms.Label lbl_linkPropLag;
        private System.Windows.Forms.Label lbl_linkPropType_Value;
        private System.Windows.Forms.Label lbl_linkPropType;
        private System.Windows.Forms.Label lbl_linkPropCategory;
        private System.Windows.Forms.Label lbl_linkPropCategory_Value;
        private System.Windows.Forms.Label lbl_linkPropSlope;
        private System.Windows.Forms.Label lbl_linkPropSlope_Value;
        private System.Windows.Forms.Label lbl_linkPropDriving;
        private System.Windows.Forms.Label lbl_linkPropDriving_Value;
        private System.Windows.Forms.Label lbl_linkPropCritical;
        private System.Windows.Forms.Label lbl_linkPropCritical_Value;
        private System.Windows.Forms.Label lbl_linkPropImplied;
        private System.Windows.Forms.Label lbl_linkPropReflected;
        private System.Windows.Forms.Label lbl_linkPropReflected_Value;
        private System.Windows.Forms.Label lbl_linkPropImplied_Value;
        private System.Windows.Forms.Label lbl_linkPropStartTask_Name_Value;
        private System.Windows.Forms.CheckBox chk_TaskProperties;
        private System.Windows.Forms.TableLayoutPanel tableLayoutTaskProperties;
        private System.Windows.Forms.CheckBox chk_Search;
        private System.Windows.Forms.ComboBox cbo_searchableProperties;
        private System.Windows.Forms.TextBox txt_search;
        private System.Windows.Forms.Label lbl_find;
        private System.Windows.Forms.Panel pnl_find_search;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Button btn_ClearSearchResults;
        private System.Windows.Forms.Button btn_searchResultsPrevious;
        private System.Windows.Forms.Button btn_searchResultsNext;
        private System.Windows.Forms.Label lbl_Srch_prop;
        private System.Windows.Forms.Panel pnl_propertiesHideFocus;
        private System.Windows.Forms.Label lbl_caption_LinkDisplayMode;
        private System.Windows.Forms.ToolStripButton tsb_Log;
        internal System.Windows.Forms.SplitContainer splitContainer_LR;
        private System.Windows.Forms.ToolStripButton tsb_Help;
        private System.Windows.Forms.TabPage tabTaskGrouping;
        private System.Windows.Forms.ToolStripButton tsb_TaskOrder;
        private System.Windows.Forms.TabPage tabPrintPreview;
        internal System.Windows.Forms.TabPage tabLinks;
        private PowerNet3.User_Controls.PNetPrintLayout pNetPrintLayout1;
        private SmartFlow flowLayoutPanel_properties;
        private SmartFlow flowLayoutPanelLinks;
        private System.Windows.Forms.FlowLayoutPanel smartFlowGroup;
        private PowerNet3.User_Controls.ScalableCheckBox chk_MatchCase;
        private PowerNet3.User_Controls.ScalableCheckBox chk_WholeWord;
        private System.Windows.Forms.Panel Panel_Find;
        private PowerNet3.User_Controls.ScalableCheckBox chk_Show_Links;
        private PowerNet3.User_Controls.ScalableCheckBox chk_ShowReflectedLinks;
        private PowerNet3.User_Controls.ScalableCheckBox chk_ShowNonDrivingLinks;
        private PowerNet3.User_Controls.ScalableCheckBox chk_Show_Implied_Links;
        private PowerNet3.User_Controls.ScalableCheckBox chk_ShowOffChartLinks;
        private PowerNet3.User_Controls.ScalableCheckBox chk_hideCompleted;
        private PowerNet3.User_Controls.ScalableCheckBox chk_Show_LinkStyle;
        private PowerNet3.User_Controls.ScalableCheckBox chk_Show_Link_Type;
        private PowerNet3.User_Controls.ScalableCheckBox chk_Show_Arrows;
        private PowerNet3.User_Controls.ScalableCheckBox chk_DrawLinesDirect;
        private PowerNet3.User_Controls.ScalableCheckBox chk_showCompactView;
        private System.Windows.Forms.Panel pnl_comboBoundry;
        private System.Windows.Forms.Label lbl_forceScroll;
        private System.Windows.Forms.Label lbl_hiddenSpacer;
        private System.Windows.Forms.Label lbl_hiddenSpacer2;
        private PowerNet3.User_Controls.GroupControls groupControls1;
    }
}
