
namespace PowerNet3.User_Controls
{
    partial class PNetPrintLayout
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PNetPrintLayout));
            this.FD1 = new System.Windows.Forms.OpenFileDialog();
            this.pageSetupDialog1 = new System.Windows.Forms.PageSetupDialog();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.errorProviderPrintButton = new System.Windows.Forms.ErrorProvider(this.components);
            this.flowLayoutPanel1 = new SmartFlow();
            this.btn_Preview = new System.Windows.Forms.Button();
            this.btn_Print = new System.Windows.Forms.Button();
            this.chk_PrinterOptions = new System.Windows.Forms.CheckBox();
            this.lbl_selectedPrinterCap = new System.Windows.Forms.Label();
            this.lbl_printerName = new System.Windows.Forms.Label();
            this.btn_SetPrinter = new System.Windows.Forms.Button();
            this.grp_orientation = new System.Windows.Forms.GroupBox();
            this.rdo_Portrait = new scalableRadioButton();
            this.rdo_landscape = new scalableRadioButton();
            this.lbl_cap_pageSize = new System.Windows.Forms.Label();
            this.cboPageSize = new System.Windows.Forms.ComboBox();
            this.chk_layout = new System.Windows.Forms.CheckBox();
            this.grp_Layout = new System.Windows.Forms.GroupBox();
            this.lbl_pageCount = new System.Windows.Forms.Label();
            this.lbl_calculatedFontSizeValue = new System.Windows.Forms.Label();
            this.chk_showPageGuides = new ScalableCheckBox();
            this.lbl_totalPagesCap = new System.Windows.Forms.Label();
            this.Nud_Node_X = new System.Windows.Forms.NumericUpDown();
            this.lbl_calculatedFontSizeCap = new System.Windows.Forms.Label();
            this.rdo_fitXnodes = new scalableRadioButton();
            this.rdo_fitOnePage = new scalableRadioButton();
            this.chk_SkipBlank = new ScalableCheckBox();
            this.chk_BorderProperties = new System.Windows.Forms.CheckBox();
            this.gb_Layout = new System.Windows.Forms.GroupBox();
            this.textBoxDropDownPrinterNotes = new System.Windows.Forms.TextBox();
            this.lbl_Notes = new System.Windows.Forms.Label();
            this.chk_logo = new ScalableCheckBox();
            this.chk_border = new ScalableCheckBox();
            this.txt_logoPath = new System.Windows.Forms.TextBox();
            this.btn_chooseLogo = new System.Windows.Forms.Button();
            this.lbl_ProgrammeNo = new System.Windows.Forms.Label();
            this.lbl_ProgrammeTitle = new System.Windows.Forms.Label();
            this.lbl_Project_title = new System.Windows.Forms.Label();
            this.txt_ProgrammeNo = new System.Windows.Forms.TextBox();
            this.txt_ProgrammeTitle = new System.Windows.Forms.TextBox();
            this.txt_ProjectTitle = new System.Windows.Forms.TextBox();
            this.lbl_forcescroll = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderPrintButton)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.grp_orientation.SuspendLayout();
            this.grp_Layout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Nud_Node_X)).BeginInit();
            this.gb_Layout.SuspendLayout();
            this.SuspendLayout();
            // 
            // FD1
            // 
            this.FD1.FileName = "openFileDialog1";
            // 
            // printDialog1
            // 
            this.printDialog1.UseEXDialog = true;
            // 
            // errorProviderPrintButton
            // 
            this.errorProviderPrintButton.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProviderPrintButton.ContainerControl = this;
            resources.ApplyResources(this.errorProviderPrintButton, "errorProviderPrintButton");
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.flowLayoutPanel1.Controls.Add(this.btn_Preview);
            this.flowLayoutPanel1.Controls.Add(this.btn_Print);
            this.flowLayoutPanel1.Controls.Add(this.chk_PrinterOptions);
            this.flowLayoutPanel1.Controls.Add(this.lbl_selectedPrinterCap);
            this.flowLayoutPanel1.Controls.Add(this.lbl_printerName);
            this.flowLayoutPanel1.Controls.Add(this.btn_SetPrinter);
            this.flowLayoutPanel1.Controls.Add(this.grp_orientation);
            this.flowLayoutPanel1.Controls.Add(this.lbl_cap_pageSize);
            this.flowLayoutPanel1.Controls.Add(this.cboPageSize);
            this.flowLayoutPanel1.Controls.Add(this.chk_layout);
            this.flowLayoutPanel1.Controls.Add(this.grp_Layout);
            this.flowLayoutPanel1.Controls.Add(this.chk_SkipBlank);
            this.flowLayoutPanel1.Controls.Add(this.chk_BorderProperties);
            this.flowLayoutPanel1.Controls.Add(this.gb_Layout);
            this.flowLayoutPanel1.Controls.Add(this.lbl_forcescroll);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Paint += new System.Windows.Forms.PaintEventHandler(this.flowLayoutPanel1_Paint);
            // 
            // btn_Preview
            // 
            resources.ApplyResources(this.btn_Preview, "btn_Preview");
            this.btn_Preview.Name = "btn_Preview";
            this.btn_Preview.TabStop = false;
            this.btn_Preview.UseVisualStyleBackColor = true;
            this.btn_Preview.Click += new System.EventHandler(this.btn_Preview_Click);
            // 
            // btn_Print
            // 
            resources.ApplyResources(this.btn_Print, "btn_Print");
            this.btn_Print.Name = "btn_Print";
            this.btn_Print.TabStop = false;
            this.btn_Print.Tag = "";
            this.btn_Print.UseVisualStyleBackColor = true;
            this.btn_Print.Click += new System.EventHandler(this.btn_Print_Click);
            // 
            // chk_PrinterOptions
            // 
            resources.ApplyResources(this.chk_PrinterOptions, "chk_PrinterOptions");
            this.chk_PrinterOptions.BackColor = System.Drawing.SystemColors.Control;
            this.chk_PrinterOptions.Name = "chk_PrinterOptions";
            this.chk_PrinterOptions.TabStop = false;
            this.chk_PrinterOptions.UseVisualStyleBackColor = false;
            this.chk_PrinterOptions.CheckedChanged += new System.EventHandler(this.chk_PrinterOptions_CheckedChanged);
            // 
            // lbl_selectedPrinterCap
            // 
            resources.ApplyResources(this.lbl_selectedPrinterCap, "lbl_selectedPrinterCap");
            this.lbl_selectedPrinterCap.Name = "lbl_selectedPrinterCap";
            // 
            // lbl_printerName
            // 
            resources.ApplyResources(this.lbl_printerName, "lbl_printerName");
            this.lbl_printerName.Name = "lbl_printerName";
            // 
            // btn_SetPrinter
            // 
            resources.ApplyResources(this.btn_SetPrinter, "btn_SetPrinter");
            this.btn_SetPrinter.Name = "btn_SetPrinter";
            this.btn_SetPrinter.TabStop = false;
            this.btn_SetPrinter.UseVisualStyleBackColor = true;
            this.btn_SetPrinter.Click += new System.EventHandler(this.btn_SetPrinter_Click);
            // 
            // grp_orientation
            // 
            resources.ApplyResources(this.grp_orientation, "grp_orientation");
            this.grp_orientation.Controls.Add(this.rdo_Portrait);
            this.grp_orientation.Controls.Add(this.rdo_landscape);
            this.grp_orientation.Name = "grp_orientation";
            this.grp_orientation.TabStop = false;
            // 
            // rdo_Portrait
            // 
            resources.ApplyResources(this.rdo_Portrait, "rdo_Portrait");
            this.rdo_Portrait.Name = "rdo_Portrait";
            this.rdo_Portrait.UseVisualStyleBackColor = true;
            this.rdo_Portrait.CheckedChanged += new System.EventHandler(this.rdo_Portrait_CheckedChanged);
            // 
            // rdo_landscape
            // 
            resources.ApplyResources(this.rdo_landscape, "rdo_landscape");
            this.rdo_landscape.Name = "rdo_landscape";
            this.rdo_landscape.UseVisualStyleBackColor = true;
            this.rdo_landscape.CheckedChanged += new System.EventHandler(this.rdo_landscape_CheckedChanged);
            // 
            // lbl_cap_pageSize
            // 
            resources.ApplyResources(this.lbl_cap_pageSize, "lbl_cap_pageSize");
            this.lbl_cap_pageSize.Name = "lbl_cap_pageSize";
            // 
            // cboPageSize
            // 
            resources.ApplyResources(this.cboPageSize, "cboPageSize");
            this.cboPageSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPageSize.FormattingEnabled = true;
            this.cboPageSize.Name = "cboPageSize";
            this.cboPageSize.TabStop = false;
            this.cboPageSize.SelectedIndexChanged += new System.EventHandler(this.cboPageSize_SelectedIndexChanged);
            // 
            // chk_layout
            // 
            resources.ApplyResources(this.chk_layout, "chk_layout");
            this.chk_layout.BackColor = System.Drawing.SystemColors.Control;
            this.chk_layout.Name = "chk_layout";
            this.chk_layout.TabStop = false;
            this.chk_layout.UseVisualStyleBackColor = false;
            this.chk_layout.CheckedChanged += new System.EventHandler(this.chk_layout_CheckedChanged);
            // 
            // grp_Layout
            // 
            resources.ApplyResources(this.grp_Layout, "grp_Layout");
            this.grp_Layout.Controls.Add(this.lbl_pageCount);
            this.grp_Layout.Controls.Add(this.lbl_calculatedFontSizeValue);
            this.grp_Layout.Controls.Add(this.chk_showPageGuides);
            this.grp_Layout.Controls.Add(this.lbl_totalPagesCap);
            this.grp_Layout.Controls.Add(this.Nud_Node_X);
            this.grp_Layout.Controls.Add(this.lbl_calculatedFontSizeCap);
            this.grp_Layout.Controls.Add(this.rdo_fitXnodes);
            this.grp_Layout.Controls.Add(this.rdo_fitOnePage);
            this.grp_Layout.Name = "grp_Layout";
            this.grp_Layout.TabStop = false;
            // 
            // lbl_pageCount
            // 
            resources.ApplyResources(this.lbl_pageCount, "lbl_pageCount");
            this.lbl_pageCount.Name = "lbl_pageCount";
            // 
            // lbl_calculatedFontSizeValue
            // 
            resources.ApplyResources(this.lbl_calculatedFontSizeValue, "lbl_calculatedFontSizeValue");
            this.lbl_calculatedFontSizeValue.Name = "lbl_calculatedFontSizeValue";
            // 
            // chk_showPageGuides
            // 
            resources.ApplyResources(this.chk_showPageGuides, "chk_showPageGuides");
            this.chk_showPageGuides.LinkStlye = 0;
            this.chk_showPageGuides.Name = "chk_showPageGuides";
            this.chk_showPageGuides.SizeToParent = false;
            this.chk_showPageGuides.TabStop = false;
            this.chk_showPageGuides.UnderlineColour = System.Drawing.Color.Empty;
            this.chk_showPageGuides.UseVisualStyleBackColor = true;
            this.chk_showPageGuides.CheckedChanged += new System.EventHandler(this.chk_showPageGuides_CheckedChanged);
            // 
            // lbl_totalPagesCap
            // 
            resources.ApplyResources(this.lbl_totalPagesCap, "lbl_totalPagesCap");
            this.lbl_totalPagesCap.Name = "lbl_totalPagesCap";
            // 
            // Nud_Node_X
            // 
            resources.ApplyResources(this.Nud_Node_X, "Nud_Node_X");
            this.Nud_Node_X.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.Nud_Node_X.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.Nud_Node_X.Name = "Nud_Node_X";
            this.Nud_Node_X.TabStop = false;
            this.Nud_Node_X.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.Nud_Node_X.ValueChanged += new System.EventHandler(this.Nud_Node_X_ValueChanged);
            // 
            // lbl_calculatedFontSizeCap
            // 
            resources.ApplyResources(this.lbl_calculatedFontSizeCap, "lbl_calculatedFontSizeCap");
            this.lbl_calculatedFontSizeCap.Name = "lbl_calculatedFontSizeCap";
            // 
            // rdo_fitXnodes
            // 
            resources.ApplyResources(this.rdo_fitXnodes, "rdo_fitXnodes");
            this.rdo_fitXnodes.Name = "rdo_fitXnodes";
            this.rdo_fitXnodes.UseVisualStyleBackColor = true;
            this.rdo_fitXnodes.CheckedChanged += new System.EventHandler(this.rdo_fitXnodes_CheckedChanged);
            // 
            // rdo_fitOnePage
            // 
            resources.ApplyResources(this.rdo_fitOnePage, "rdo_fitOnePage");
            this.rdo_fitOnePage.Name = "rdo_fitOnePage";
            this.rdo_fitOnePage.UseVisualStyleBackColor = true;
            this.rdo_fitOnePage.CheckedChanged += new System.EventHandler(this.rdo_fitOnePage_CheckedChanged);
            // 
            // chk_SkipBlank
            // 
            resources.ApplyResources(this.chk_SkipBlank, "chk_SkipBlank");
            this.chk_SkipBlank.LinkStlye = 0;
            this.chk_SkipBlank.Name = "chk_SkipBlank";
            this.chk_SkipBlank.SizeToParent = false;
            this.chk_SkipBlank.TabStop = false;
            this.chk_SkipBlank.UnderlineColour = System.Drawing.Color.Empty;
            this.chk_SkipBlank.UseVisualStyleBackColor = true;
            this.chk_SkipBlank.Click += new System.EventHandler(this.chk_SkipBlank_Click);
            // 
            // chk_BorderProperties
            // 
            resources.ApplyResources(this.chk_BorderProperties, "chk_BorderProperties");
            this.chk_BorderProperties.Name = "chk_BorderProperties";
            this.chk_BorderProperties.TabStop = false;
            this.chk_BorderProperties.UseVisualStyleBackColor = true;
            this.chk_BorderProperties.CheckedChanged += new System.EventHandler(this.Chk_BorderProperties_CheckedChanged);
            // 
            // gb_Layout
            // 
            resources.ApplyResources(this.gb_Layout, "gb_Layout");
            this.gb_Layout.BackColor = System.Drawing.SystemColors.Control;
            this.gb_Layout.Controls.Add(this.textBoxDropDownPrinterNotes);
            this.gb_Layout.Controls.Add(this.lbl_Notes);
            this.gb_Layout.Controls.Add(this.chk_logo);
            this.gb_Layout.Controls.Add(this.chk_border);
            this.gb_Layout.Controls.Add(this.txt_logoPath);
            this.gb_Layout.Controls.Add(this.btn_chooseLogo);
            this.gb_Layout.Controls.Add(this.lbl_ProgrammeNo);
            this.gb_Layout.Controls.Add(this.lbl_ProgrammeTitle);
            this.gb_Layout.Controls.Add(this.lbl_Project_title);
            this.gb_Layout.Controls.Add(this.txt_ProgrammeNo);
            this.gb_Layout.Controls.Add(this.txt_ProgrammeTitle);
            this.gb_Layout.Controls.Add(this.txt_ProjectTitle);
            this.gb_Layout.Name = "gb_Layout";
            this.gb_Layout.TabStop = false;
            // 
            // textBoxDropDownPrinterNotes
            // 
            resources.ApplyResources(this.textBoxDropDownPrinterNotes, "textBoxDropDownPrinterNotes");
            this.textBoxDropDownPrinterNotes.Name = "textBoxDropDownPrinterNotes";
            this.textBoxDropDownPrinterNotes.TextChanged += new System.EventHandler(this.textBoxDropDownPrinterNotes_TextChanged);
            this.textBoxDropDownPrinterNotes.Enter += new System.EventHandler(this.textBoxDropDownPrinterNotes_Enter_1);
            this.textBoxDropDownPrinterNotes.Leave += new System.EventHandler(this.textBoxDropDownPrinterNotes_Leave_1);
            // 
            // lbl_Notes
            // 
            resources.ApplyResources(this.lbl_Notes, "lbl_Notes");
            this.lbl_Notes.Name = "lbl_Notes";
            // 
            // chk_logo
            // 
            resources.ApplyResources(this.chk_logo, "chk_logo");
            this.chk_logo.LinkStlye = 0;
            this.chk_logo.Name = "chk_logo";
            this.chk_logo.SizeToParent = false;
            this.chk_logo.TabStop = false;
            this.chk_logo.UnderlineColour = System.Drawing.Color.Empty;
            this.chk_logo.UseVisualStyleBackColor = true;
            this.chk_logo.CheckedChanged += new System.EventHandler(this.chk_logo_CheckedChanged);
            // 
            // chk_border
            // 
            resources.ApplyResources(this.chk_border, "chk_border");
            this.chk_border.LinkStlye = 0;
            this.chk_border.Name = "chk_border";
            this.chk_border.SizeToParent = false;
            this.chk_border.TabStop = false;
            this.chk_border.UnderlineColour = System.Drawing.Color.Empty;
            this.chk_border.UseVisualStyleBackColor = true;
            this.chk_border.CheckedChanged += new System.EventHandler(this.chk_border_CheckedChanged);
            // 
            // txt_logoPath
            // 
            resources.ApplyResources(this.txt_logoPath, "txt_logoPath");
            this.txt_logoPath.Name = "txt_logoPath";
            this.txt_logoPath.ReadOnly = true;
            this.txt_logoPath.TabStop = false;
            // 
            // btn_chooseLogo
            // 
            resources.ApplyResources(this.btn_chooseLogo, "btn_chooseLogo");
            this.btn_chooseLogo.Name = "btn_chooseLogo";
            this.btn_chooseLogo.TabStop = false;
            this.btn_chooseLogo.UseVisualStyleBackColor = true;
            this.btn_chooseLogo.Click += new System.EventHandler(this.btn_chooseLogo_Click);
            // 
            // lbl_ProgrammeNo
            // 
            resources.ApplyResources(this.lbl_ProgrammeNo, "lbl_ProgrammeNo");
            this.lbl_ProgrammeNo.Name = "lbl_ProgrammeNo";
            // 
            // lbl_ProgrammeTitle
            // 
            resources.ApplyResources(this.lbl_ProgrammeTitle, "lbl_ProgrammeTitle");
            this.lbl_ProgrammeTitle.Name = "lbl_ProgrammeTitle";
            // 
            // lbl_Project_title
            // 
            resources.ApplyResources(this.lbl_Project_title, "lbl_Project_title");
            this.lbl_Project_title.Name = "lbl_Project_title";
            // 
            // txt_ProgrammeNo
            // 
            resources.ApplyResources(this.txt_ProgrammeNo, "txt_ProgrammeNo");
            this.txt_ProgrammeNo.Name = "txt_ProgrammeNo";
            this.txt_ProgrammeNo.TextChanged += new System.EventHandler(this.txt_ProgrammeNo_TextChanged);
            this.txt_ProgrammeNo.Enter += new System.EventHandler(this.txt_ProgrammeNo_Enter);
            this.txt_ProgrammeNo.Leave += new System.EventHandler(this.txt_ProgrammeNo_Leave);
            // 
            // txt_ProgrammeTitle
            // 
            resources.ApplyResources(this.txt_ProgrammeTitle, "txt_ProgrammeTitle");
            this.txt_ProgrammeTitle.Name = "txt_ProgrammeTitle";
            this.txt_ProgrammeTitle.TextChanged += new System.EventHandler(this.txt_ProgrammeTitle_TextChanged);
            this.txt_ProgrammeTitle.Enter += new System.EventHandler(this.txt_ProgrammeTitle_Enter);
            this.txt_ProgrammeTitle.Leave += new System.EventHandler(this.txt_ProgrammeTitle_Leave);
            // 
            // txt_ProjectTitle
            // 
            resources.ApplyResources(this.txt_ProjectTitle, "txt_ProjectTitle");
            this.txt_ProjectTitle.Name = "txt_ProjectTitle";
            this.txt_ProjectTitle.TextChanged += new System.EventHandler(this.txt_ProjectTitle_TextChanged);
            this.txt_ProjectTitle.Enter += new System.EventHandler(this.txt_ProjectTitle_Enter);
            this.txt_ProjectTitle.Leave += new System.EventHandler(this.txt_ProjectTitle_Leave);
            // 
            // lbl_forcescroll
            // 
            resources.ApplyResources(this.lbl_forcescroll, "lbl_forcescroll");
            this.lbl_forcescroll.Name = "lbl_forcescroll";
            // 
            // PNetPrintLayout
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "PNetPrintLayout";
            this.Load += new System.EventHandler(this.PNetPrintLayout_Load);
            this.FontChanged += new System.EventHandler(this.PNetPrintLayout_FontChanged);
            this.Click += new System.EventHandler(this.PNetPrintLayout_Click);
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderPrintButton)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.grp_orientation.ResumeLayout(false);
            this.grp_orientation.PerformLayout();
            this.grp_Layout.ResumeLayout(false);
            this.grp_Layout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Nud_Node_X)).EndInit();
            this.gb_Layout.ResumeLayout(false);
            this.gb_Layout.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btn_Print;
        private System.Windows.Forms.GroupBox grp_Layout;
        private System.Windows.Forms.Label lbl_totalPagesCap;
        private System.Windows.Forms.NumericUpDown Nud_Node_X;
        private System.Windows.Forms.Label lbl_calculatedFontSizeCap;
        private scalableRadioButton rdo_fitXnodes;
        private scalableRadioButton rdo_fitOnePage;
        private ScalableCheckBox chk_logo;
        private ScalableCheckBox chk_border;
        private System.Windows.Forms.TextBox txt_logoPath;
        private System.Windows.Forms.Button btn_chooseLogo;
        private System.Windows.Forms.Label lbl_ProgrammeNo;
        private System.Windows.Forms.Label lbl_ProgrammeTitle;
        private System.Windows.Forms.Label lbl_Project_title;
        private System.Windows.Forms.TextBox txt_ProgrammeNo;
        private System.Windows.Forms.TextBox txt_ProgrammeTitle;
        private System.Windows.Forms.TextBox txt_ProjectTitle;
        private System.Windows.Forms.Label lbl_printerName;
        private System.Windows.Forms.ComboBox cboPageSize;
        private System.Windows.Forms.Label lbl_selectedPrinterCap;
        private System.Windows.Forms.Button btn_SetPrinter;
        private System.Windows.Forms.GroupBox grp_orientation;
        private scalableRadioButton rdo_Portrait;
        private scalableRadioButton rdo_landscape;
        private System.Windows.Forms.OpenFileDialog FD1;
        private System.Windows.Forms.PageSetupDialog pageSetupDialog1;
        private System.Windows.Forms.PrintDialog printDialog1;
        private ScalableCheckBox chk_showPageGuides;
        private System.Windows.Forms.Button btn_Preview;
        private System.Windows.Forms.Label lbl_calculatedFontSizeValue;
        private System.Windows.Forms.Label lbl_pageCount;
        private ScalableCheckBox chk_SkipBlank;
        private System.Windows.Forms.GroupBox gb_Layout;
        private System.Windows.Forms.Label lbl_cap_pageSize;
        private System.Windows.Forms.CheckBox chk_PrinterOptions;
        private System.Windows.Forms.CheckBox chk_layout;
        private System.Windows.Forms.CheckBox chk_BorderProperties;
        private System.Windows.Forms.Label lbl_Notes;
        private SmartFlow flowLayoutPanel1;
        private System.Windows.Forms.TextBox textBoxDropDownPrinterNotes;
        private System.Windows.Forms.ErrorProvider errorProviderPrintButton;
        private System.Windows.Forms.Label lbl_forcescroll;
    }
}
