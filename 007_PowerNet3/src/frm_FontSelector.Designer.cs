namespace PowerNet3
{
    partial class frm_FontSelector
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm_FontSelector));
            this.flp_OKCancel = new System.Windows.Forms.FlowLayoutPanel();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.btn_ok = new System.Windows.Forms.Button();
            this.lbl_fntCap = new System.Windows.Forms.Label();
            this.lbl_styleCap = new System.Windows.Forms.Label();
            this.lbl_sizeCap = new System.Windows.Forms.Label();
            this.txt_FontFamily = new System.Windows.Forms.TextBox();
            this.txt_FontStyle = new System.Windows.Forms.TextBox();
            this.txt_FontSize = new System.Windows.Forms.TextBox();
            this.lsb_font = new System.Windows.Forms.ListBox();
            this.lsb_Style = new System.Windows.Forms.ListBox();
            this.lsb_size = new System.Windows.Forms.ListBox();
            this.gbSample = new System.Windows.Forms.GroupBox();
            this.lbl_example = new System.Windows.Forms.Label();
            this.cbo_script = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.lbl_fontColour = new System.Windows.Forms.Label();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.label1 = new System.Windows.Forms.Label();
            this.flp_OKCancel.SuspendLayout();
            this.gbSample.SuspendLayout();
            this.SuspendLayout();
            // 
            // flp_OKCancel
            // 
            resources.ApplyResources(this.flp_OKCancel, "flp_OKCancel");
            this.flp_OKCancel.Controls.Add(this.btn_cancel);
            this.flp_OKCancel.Controls.Add(this.btn_ok);
            this.flp_OKCancel.Name = "flp_OKCancel";
            // 
            // btn_cancel
            // 
            resources.ApplyResources(this.btn_cancel, "btn_cancel");
            this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Tag = "Delete";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // btn_ok
            // 
            resources.ApplyResources(this.btn_ok, "btn_ok");
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Tag = "Checkmark";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // lbl_fntCap
            // 
            resources.ApplyResources(this.lbl_fntCap, "lbl_fntCap");
            this.lbl_fntCap.Name = "lbl_fntCap";
            // 
            // lbl_styleCap
            // 
            resources.ApplyResources(this.lbl_styleCap, "lbl_styleCap");
            this.lbl_styleCap.Name = "lbl_styleCap";
            // 
            // lbl_sizeCap
            // 
            resources.ApplyResources(this.lbl_sizeCap, "lbl_sizeCap");
            this.lbl_sizeCap.Name = "lbl_sizeCap";
            // 
            // txt_FontFamily
            // 
            this.txt_FontFamily.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.txt_FontFamily, "txt_FontFamily");
            this.txt_FontFamily.Name = "txt_FontFamily";
            this.txt_FontFamily.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_FontFamily_KeyUp);
            // 
            // txt_FontStyle
            // 
            this.txt_FontStyle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.txt_FontStyle, "txt_FontStyle");
            this.txt_FontStyle.Name = "txt_FontStyle";
            this.txt_FontStyle.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_FontStyle_KeyUp);
            // 
            // txt_FontSize
            // 
            this.txt_FontSize.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.txt_FontSize, "txt_FontSize");
            this.txt_FontSize.Name = "txt_FontSize";
            this.txt_FontSize.TextChanged += new System.EventHandler(this.txt_FontSize_TextChanged);
            this.txt_FontSize.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_FontSize_KeyPress);
            // 
            // lsb_font
            // 
            this.lsb_font.FormattingEnabled = true;
            resources.ApplyResources(this.lsb_font, "lsb_font");
            this.lsb_font.Name = "lsb_font";
            this.lsb_font.Sorted = true;
            this.lsb_font.SelectedIndexChanged += new System.EventHandler(this.lsb_font_SelectedIndexChanged);
            // 
            // lsb_Style
            // 
            resources.ApplyResources(this.lsb_Style, "lsb_Style");
            this.lsb_Style.FormattingEnabled = true;
            this.lsb_Style.Name = "lsb_Style";
            this.lsb_Style.SelectedIndexChanged += new System.EventHandler(this.lsb_Style_SelectedIndexChanged);
            // 
            // lsb_size
            // 
            resources.ApplyResources(this.lsb_size, "lsb_size");
            this.lsb_size.FormattingEnabled = true;
            this.lsb_size.Items.AddRange(new object[] {
            resources.GetString("lsb_size.Items"),
            resources.GetString("lsb_size.Items1"),
            resources.GetString("lsb_size.Items2"),
            resources.GetString("lsb_size.Items3"),
            resources.GetString("lsb_size.Items4"),
            resources.GetString("lsb_size.Items5"),
            resources.GetString("lsb_size.Items6"),
            resources.GetString("lsb_size.Items7"),
            resources.GetString("lsb_size.Items8"),
            resources.GetString("lsb_size.Items9"),
            resources.GetString("lsb_size.Items10"),
            resources.GetString("lsb_size.Items11"),
            resources.GetString("lsb_size.Items12"),
            resources.GetString("lsb_size.Items13"),
            resources.GetString("lsb_size.Items14"),
            resources.GetString("lsb_size.Items15"),
            resources.GetString("lsb_size.Items16"),
            resources.GetString("lsb_size.Items17"),
            resources.GetString("lsb_size.Items18")});
            this.lsb_size.Name = "lsb_size";
            this.lsb_size.SelectedIndexChanged += new System.EventHandler(this.lsb_size_SelectedIndexChanged);
            // 
            // gbSample
            // 
            resources.ApplyResources(this.gbSample, "gbSample");
            this.gbSample.Controls.Add(this.lbl_example);
            this.gbSample.Name = "gbSample";
            this.gbSample.TabStop = false;
            // 
            // lbl_example
            // 
            resources.ApplyResources(this.lbl_example, "lbl_example");
            this.lbl_example.Name = "lbl_example";
            // 
            // cbo_script
            // 
            resources.ApplyResources(this.cbo_script, "cbo_script");
            this.cbo_script.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbo_script.FormattingEnabled = true;
            this.cbo_script.Name = "cbo_script";
            this.cbo_script.SelectedIndexChanged += new System.EventHandler(this.cbo_script_SelectedIndexChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // lbl_fontColour
            // 
            resources.ApplyResources(this.lbl_fontColour, "lbl_fontColour");
            this.lbl_fontColour.BackColor = System.Drawing.Color.Black;
            this.lbl_fontColour.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbl_fontColour.Name = "lbl_fontColour";
            this.lbl_fontColour.Click += new System.EventHandler(this.lbl_fontColour_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // frm_FontSelector
            // 
            this.AcceptButton = this.btn_ok;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_cancel;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbl_fontColour);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cbo_script);
            this.Controls.Add(this.gbSample);
            this.Controls.Add(this.lsb_size);
            this.Controls.Add(this.lsb_Style);
            this.Controls.Add(this.lsb_font);
            this.Controls.Add(this.txt_FontSize);
            this.Controls.Add(this.txt_FontStyle);
            this.Controls.Add(this.txt_FontFamily);
            this.Controls.Add(this.lbl_sizeCap);
            this.Controls.Add(this.lbl_styleCap);
            this.Controls.Add(this.lbl_fntCap);
            this.Controls.Add(this.flp_OKCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frm_FontSelector";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frm_FontSelector_FormClosing);
            this.Load += new System.EventHandler(this.frm_FontSelector_Load);
            this.Resize += new System.EventHandler(this.frm_FontSelector_Resize);
            this.flp_OKCancel.ResumeLayout(false);
            this.gbSample.ResumeLayout(false);
            this.gbSample.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.FlowLayoutPanel flp_OKCancel;
        private System.Windows.Forms.Button btn_cancel;
        private System.Windows.Forms.Button btn_ok;
        private System.Windows.Forms.Label lbl_fntCap;
        private System.Windows.Forms.Label lbl_styleCap;
        private System.Windows.Forms.Label lbl_sizeCap;
        private System.Windows.Forms.TextBox txt_FontFamily;
        private System.Windows.Forms.TextBox txt_FontStyle;
        private System.Windows.Forms.TextBox txt_FontSize;
        private System.Windows.Forms.ListBox lsb_font;
        private System.Windows.Forms.ListBox lsb_Style;
        private System.Windows.Forms.ListBox lsb_size;
        private System.Windows.Forms.GroupBox gbSample;
        private System.Windows.Forms.ComboBox cbo_script;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.FontDialog fontDialog1;
        private System.Windows.Forms.Label lbl_example;
        private System.Windows.Forms.Label lbl_fontColour;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.Label label1;
    }
}
