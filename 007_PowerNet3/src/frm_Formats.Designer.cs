namespace PowerNet3
{
    partial class frm_Formats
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm_Formats));
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.lbl_Background_Colour = new System.Windows.Forms.Label();
            this.lbl_BGColourIndicator = new System.Windows.Forms.Label();
            this.txt_dateFormat = new System.Windows.Forms.TextBox();
            this.lbl_overridedateformat = new System.Windows.Forms.Label();
            this.lbl_Default_Link_Colour = new System.Windows.Forms.Label();
            this.lbl_CriticalPathColour = new System.Windows.Forms.Label();
            this.lbl_CriticalLinkColourIndicator = new System.Windows.Forms.Label();
            this.lbl_LinkcolourIndicator = new System.Windows.Forms.Label();
            this.lst_DateFormats = new System.Windows.Forms.ListBox();
            this.lbl_exampleDateFormat = new System.Windows.Forms.Label();
            this.btn_font = new System.Windows.Forms.Button();
            this.btn_Ok = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.lbl_warning = new System.Windows.Forms.Label();
            this.lbl_nearCriticalColour = new System.Windows.Forms.Label();
            this.lbl_NearCritcalLinkColourIndicator = new System.Windows.Forms.Label();
            this.lbl_HeadingColour = new System.Windows.Forms.Label();
            this.lbl_HeadingColourIndicator = new System.Windows.Forms.Label();
            this.btn_HeadingsFont = new System.Windows.Forms.Button();
            this.btn_reset_All = new System.Windows.Forms.Button();
            this.btn_applicationFont = new System.Windows.Forms.Button();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanelFonts = new System.Windows.Forms.FlowLayoutPanel();
            this.tableLayoutPanelBGColours = new System.Windows.Forms.TableLayoutPanel();
            this.flp_Currency = new System.Windows.Forms.FlowLayoutPanel();
            this.FLPDateFormat = new System.Windows.Forms.FlowLayoutPanel();
            this.tableLayoutPanelBackground = new System.Windows.Forms.TableLayoutPanel();
            this.chk_CovertCurrency = new PowerNet3.User_Controls.ScalableCheckBox();
            this.chk_ShowCurrencySymbol = new PowerNet3.User_Controls.ScalableCheckBox();
            this.flowLayoutPanel1.SuspendLayout();
            this.flowLayoutPanelFonts.SuspendLayout();
            this.tableLayoutPanelBGColours.SuspendLayout();
            this.flp_Currency.SuspendLayout();
            this.FLPDateFormat.SuspendLayout();
            this.tableLayoutPanelBackground.SuspendLayout();
            this.SuspendLayout();
            // 
            // fontDialog1
            // 
            this.fontDialog1.Font = new System.Drawing.Font("Microsoft Sans Serif", 30F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // lbl_Background_Colour
            // 
            resources.ApplyResources(this.lbl_Background_Colour, "lbl_Background_Colour");
            this.lbl_Background_Colour.Name = "lbl_Background_Colour";
            // 
            // lbl_BGColourIndicator
            // 
            resources.ApplyResources(this.lbl_BGColourIndicator, "lbl_BGColourIndicator");
            this.lbl_BGColourIndicator.BackColor = System.Drawing.Color.Black;
            this.lbl_BGColourIndicator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbl_BGColourIndicator.Name = "lbl_BGColourIndicator";
            this.lbl_BGColourIndicator.Click += new System.EventHandler(this.lbl_BGColourIndicator_Click);
            // 
            // txt_dateFormat
            // 
            resources.ApplyResources(this.txt_dateFormat, "txt_dateFormat");
            this.txt_dateFormat.Name = "txt_dateFormat";
            this.txt_dateFormat.TextChanged += new System.EventHandler(this.txt_dateFormat_TextChanged);
            // 
            // lbl_overridedateformat
            // 
            resources.ApplyResources(this.lbl_overridedateformat, "lbl_overridedateformat");
            this.lbl_overridedateformat.Name = "lbl_overridedateformat";
            // 
            // lbl_Default_Link_Colour
            // 
            resources.ApplyResources(this.lbl_Default_Link_Colour, "lbl_Default_Link_Colour");
            this.lbl_Default_Link_Colour.Name = "lbl_Default_Link_Colour";
            // 
            // lbl_CriticalPathColour
            // 
            resources.ApplyResources(this.lbl_CriticalPathColour, "lbl_CriticalPathColour");
            this.lbl_CriticalPathColour.Name = "lbl_CriticalPathColour";
            // 
            // lbl_CriticalLinkColourIndicator
            // 
            resources.ApplyResources(this.lbl_CriticalLinkColourIndicator, "lbl_CriticalLinkColourIndicator");
            this.lbl_CriticalLinkColourIndicator.BackColor = System.Drawing.Color.Red;
            this.lbl_CriticalLinkColourIndicator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbl_CriticalLinkColourIndicator.Name = "lbl_CriticalLinkColourIndicator";
            this.lbl_CriticalLinkColourIndicator.Click += new System.EventHandler(this.lbl_CriticalLinkColourIndicator_Click);
            // 
            // lbl_LinkcolourIndicator
            // 
            resources.ApplyResources(this.lbl_LinkcolourIndicator, "lbl_LinkcolourIndicator");
            this.lbl_LinkcolourIndicator.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lbl_LinkcolourIndicator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbl_LinkcolourIndicator.Name = "lbl_LinkcolourIndicator";
            this.lbl_LinkcolourIndicator.Click += new System.EventHandler(this.lbl_LinkcolourIndicator_Click);
            // 
            // lst_DateFormats
            // 
            resources.ApplyResources(this.lst_DateFormats, "lst_DateFormats");
            this.lst_DateFormats.FormattingEnabled = true;
            this.lst_DateFormats.Name = "lst_DateFormats";
            this.lst_DateFormats.SelectedIndexChanged += new System.EventHandler(this.lst_DateFormats_SelectedIndexChanged);
            // 
            // lbl_exampleDateFormat
            // 
            resources.ApplyResources(this.lbl_exampleDateFormat, "lbl_exampleDateFormat");
            this.lbl_exampleDateFormat.Name = "lbl_exampleDateFormat";
            // 
            // btn_font
            // 
            resources.ApplyResources(this.btn_font, "btn_font");
            this.btn_font.Name = "btn_font";
            this.btn_font.Tag = "Font";
            this.btn_font.UseVisualStyleBackColor = true;
            this.btn_font.Click += new System.EventHandler(this.btn_font_Click);
            // 
            // btn_Ok
            // 
            resources.ApplyResources(this.btn_Ok, "btn_Ok");
            this.btn_Ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_Ok.Image = UI_Images.Checkmark16;
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Tag = "Checkmark";
            this.btn_Ok.UseVisualStyleBackColor = true;
            this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
            // 
            // btn_Cancel
            // 
            resources.ApplyResources(this.btn_Cancel, "btn_Cancel");
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Image = UI_Images.Delete16;
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Tag = "Delete";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // colorDialog1
            // 
            this.colorDialog1.AnyColor = true;
            // 
            // lbl_warning
            // 
            resources.ApplyResources(this.lbl_warning, "lbl_warning");
            this.tableLayoutPanelBackground.SetColumnSpan(this.lbl_warning, 3);
            this.lbl_warning.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lbl_warning.Name = "lbl_warning";
            // 
            // lbl_nearCriticalColour
            // 
            resources.ApplyResources(this.lbl_nearCriticalColour, "lbl_nearCriticalColour");
            this.lbl_nearCriticalColour.Name = "lbl_nearCriticalColour";
            // 
            // lbl_NearCritcalLinkColourIndicator
            // 
            resources.ApplyResources(this.lbl_NearCritcalLinkColourIndicator, "lbl_NearCritcalLinkColourIndicator");
            this.lbl_NearCritcalLinkColourIndicator.BackColor = System.Drawing.Color.Fuchsia;
            this.lbl_NearCritcalLinkColourIndicator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbl_NearCritcalLinkColourIndicator.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_NearCritcalLinkColourIndicator.Name = "lbl_NearCritcalLinkColourIndicator";
            this.lbl_NearCritcalLinkColourIndicator.Click += new System.EventHandler(this.lbl_NearCritcalLinkColourIndicator_Click);
            // 
            // lbl_HeadingColour
            // 
            resources.ApplyResources(this.lbl_HeadingColour, "lbl_HeadingColour");
            this.lbl_HeadingColour.Name = "lbl_HeadingColour";
            // 
            // lbl_HeadingColourIndicator
            // 
            resources.ApplyResources(this.lbl_HeadingColourIndicator, "lbl_HeadingColourIndicator");
            this.lbl_HeadingColourIndicator.BackColor = System.Drawing.Color.Teal;
            this.lbl_HeadingColourIndicator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbl_HeadingColourIndicator.Name = "lbl_HeadingColourIndicator";
            this.lbl_HeadingColourIndicator.Click += new System.EventHandler(this.lbl_HeadingColourIndicator_Click);
            // 
            // btn_HeadingsFont
            // 
            resources.ApplyResources(this.btn_HeadingsFont, "btn_HeadingsFont");
            this.btn_HeadingsFont.Name = "btn_HeadingsFont";
            this.btn_HeadingsFont.Tag = "Font";
            this.btn_HeadingsFont.UseVisualStyleBackColor = true;
            this.btn_HeadingsFont.Click += new System.EventHandler(this.btn_HeadingsFont_Click);
            // 
            // btn_reset_All
            // 
            resources.ApplyResources(this.btn_reset_All, "btn_reset_All");
            this.tableLayoutPanelBackground.SetColumnSpan(this.btn_reset_All, 2);
            this.btn_reset_All.Name = "btn_reset_All";
            this.btn_reset_All.TabStop = false;
            this.btn_reset_All.UseVisualStyleBackColor = true;
            this.btn_reset_All.Click += new System.EventHandler(this.btn_reset_All_Click);
            // 
            // btn_applicationFont
            // 
            resources.ApplyResources(this.btn_applicationFont, "btn_applicationFont");
            this.btn_applicationFont.Name = "btn_applicationFont";
            this.btn_applicationFont.Tag = "Font";
            this.btn_applicationFont.UseVisualStyleBackColor = true;
            this.btn_applicationFont.Click += new System.EventHandler(this.btn_applicationFont_Click);
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.btn_Cancel);
            this.flowLayoutPanel1.Controls.Add(this.btn_Ok);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // flowLayoutPanelFonts
            // 
            resources.ApplyResources(this.flowLayoutPanelFonts, "flowLayoutPanelFonts");
            this.flowLayoutPanelFonts.Controls.Add(this.btn_applicationFont);
            this.flowLayoutPanelFonts.Controls.Add(this.btn_HeadingsFont);
            this.flowLayoutPanelFonts.Controls.Add(this.btn_font);
            this.flowLayoutPanelFonts.Name = "flowLayoutPanelFonts";
            // 
            // tableLayoutPanelBGColours
            // 
            resources.ApplyResources(this.tableLayoutPanelBGColours, "tableLayoutPanelBGColours");
            this.tableLayoutPanelBGColours.Controls.Add(this.lbl_BGColourIndicator, 0, 0);
            this.tableLayoutPanelBGColours.Controls.Add(this.lbl_nearCriticalColour, 1, 3);
            this.tableLayoutPanelBGColours.Controls.Add(this.lbl_Background_Colour, 1, 0);
            this.tableLayoutPanelBGColours.Controls.Add(this.lbl_HeadingColour, 1, 4);
            this.tableLayoutPanelBGColours.Controls.Add(this.lbl_LinkcolourIndicator, 0, 1);
            this.tableLayoutPanelBGColours.Controls.Add(this.lbl_CriticalPathColour, 1, 2);
            this.tableLayoutPanelBGColours.Controls.Add(this.lbl_Default_Link_Colour, 1, 1);
            this.tableLayoutPanelBGColours.Controls.Add(this.lbl_HeadingColourIndicator, 0, 4);
            this.tableLayoutPanelBGColours.Controls.Add(this.lbl_CriticalLinkColourIndicator, 0, 2);
            this.tableLayoutPanelBGColours.Controls.Add(this.lbl_NearCritcalLinkColourIndicator, 0, 3);
            this.tableLayoutPanelBGColours.Name = "tableLayoutPanelBGColours";
            // 
            // flp_Currency
            // 
            resources.ApplyResources(this.flp_Currency, "flp_Currency");
            this.tableLayoutPanelBackground.SetColumnSpan(this.flp_Currency, 2);
            this.flp_Currency.Controls.Add(this.chk_CovertCurrency);
            this.flp_Currency.Controls.Add(this.chk_ShowCurrencySymbol);
            this.flp_Currency.Name = "flp_Currency";
            // 
            // FLPDateFormat
            // 
            resources.ApplyResources(this.FLPDateFormat, "FLPDateFormat");
            this.FLPDateFormat.Controls.Add(this.lbl_overridedateformat);
            this.FLPDateFormat.Controls.Add(this.lst_DateFormats);
            this.FLPDateFormat.Controls.Add(this.txt_dateFormat);
            this.FLPDateFormat.Controls.Add(this.lbl_exampleDateFormat);
            this.FLPDateFormat.Name = "FLPDateFormat";
            // 
            // tableLayoutPanelBackground
            // 
            resources.ApplyResources(this.tableLayoutPanelBackground, "tableLayoutPanelBackground");
            this.tableLayoutPanelBackground.Controls.Add(this.tableLayoutPanelBGColours, 0, 0);
            this.tableLayoutPanelBackground.Controls.Add(this.flowLayoutPanelFonts, 1, 0);
            this.tableLayoutPanelBackground.Controls.Add(this.FLPDateFormat, 2, 0);
            this.tableLayoutPanelBackground.Controls.Add(this.flowLayoutPanel1, 2, 3);
            this.tableLayoutPanelBackground.Controls.Add(this.btn_reset_All, 0, 3);
            this.tableLayoutPanelBackground.Controls.Add(this.flp_Currency, 0, 1);
            this.tableLayoutPanelBackground.Controls.Add(this.lbl_warning, 0, 2);
            this.tableLayoutPanelBackground.Name = "tableLayoutPanelBackground";
            // 
            // chk_CovertCurrency
            // 
            resources.ApplyResources(this.chk_CovertCurrency, "chk_CovertCurrency");
            this.chk_CovertCurrency.LinkStlye = 0;
            this.chk_CovertCurrency.Name = "chk_CovertCurrency";
            this.chk_CovertCurrency.SizeToParent = false;
            this.chk_CovertCurrency.UnderlineColour = System.Drawing.Color.Empty;
            this.chk_CovertCurrency.UseVisualStyleBackColor = true;
            this.chk_CovertCurrency.CheckedChanged += new System.EventHandler(this.chk_CovertCurrency_CheckedChanged);
            // 
            // chk_ShowCurrencySymbol
            // 
            resources.ApplyResources(this.chk_ShowCurrencySymbol, "chk_ShowCurrencySymbol");
            this.chk_ShowCurrencySymbol.LinkStlye = 0;
            this.chk_ShowCurrencySymbol.Name = "chk_ShowCurrencySymbol";
            this.chk_ShowCurrencySymbol.SizeToParent = false;
            this.chk_ShowCurrencySymbol.UnderlineColour = System.Drawing.Color.Empty;
            this.chk_ShowCurrencySymbol.UseVisualStyleBackColor = true;
            this.chk_ShowCurrencySymbol.CheckedChanged += new System.EventHandler(this.chk_ShowCurrencySymbol_CheckedChanged);
            // 
            // frm_Formats
            // 
            this.AcceptButton = this.btn_Ok;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.Controls.Add(this.tableLayoutPanelBackground);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frm_Formats";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frm_Formats_FormClosing);
            this.Load += new System.EventHandler(this.frm_Formats_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frm_Formats_HelpRequested);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.flowLayoutPanelFonts.ResumeLayout(false);
            this.flowLayoutPanelFonts.PerformLayout();
            this.tableLayoutPanelBGColours.ResumeLayout(false);
            this.tableLayoutPanelBGColours.PerformLayout();
            this.flp_Currency.ResumeLayout(false);
            this.flp_Currency.PerformLayout();
            this.FLPDateFormat.ResumeLayout(false);
            this.FLPDateFormat.PerformLayout();
            this.tableLayoutPanelBackground.ResumeLayout(false);
            this.tableLayoutPanelBackground.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.FontDialog fontDialog1;
        private System.Windows.Forms.Label lbl_Background_Colour;
        private System.Windows.Forms.Label lbl_BGColourIndicator;
        private System.Windows.Forms.TextBox txt_dateFormat;
        private System.Windows.Forms.Label lbl_overridedateformat;
        private System.Windows.Forms.Label lbl_Default_Link_Colour;
        private System.Windows.Forms.Label lbl_CriticalPathColour;
        private System.Windows.Forms.Label lbl_CriticalLinkColourIndicator;
        private System.Windows.Forms.Label lbl_LinkcolourIndicator;
        private System.Windows.Forms.Label lbl_exampleDateFormat;
        private System.Windows.Forms.Button btn_font;
        private System.Windows.Forms.Button btn_Ok;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.Label lbl_warning;
        private System.Windows.Forms.Label lbl_nearCriticalColour;
        private System.Windows.Forms.Label lbl_NearCritcalLinkColourIndicator;
        private System.Windows.Forms.Label lbl_HeadingColour;
        private System.Windows.Forms.Label lbl_HeadingColourIndicator;
        private System.Windows.Forms.Button btn_HeadingsFont;
        private System.Windows.Forms.Button btn_reset_All;
        private System.Windows.Forms.ListBox lst_DateFormats;
        private System.Windows.Forms.Button btn_applicationFont;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelFonts;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelBGColours;
        private System.Windows.Forms.FlowLayoutPanel flp_Currency;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelBackground;
        private System.Windows.Forms.FlowLayoutPanel FLPDateFormat;
        private PowerNet3.User_Controls.ScalableCheckBox chk_CovertCurrency;
        private PowerNet3.User_Controls.ScalableCheckBox chk_ShowCurrencySymbol;
    }
}
