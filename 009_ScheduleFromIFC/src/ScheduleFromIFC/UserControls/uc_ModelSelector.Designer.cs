namespace ScheduleFromIFC.UserControls
{
    partial class uc_ModelSelector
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbl_SelectTitle = new System.Windows.Forms.Label();
            this.flp_Range = new System.Windows.Forms.FlowLayoutPanel();
            this.rdo_Selected = new System.Windows.Forms.RadioButton();
            this.rdo_Models = new System.Windows.Forms.RadioButton();
            this.rdo_Group = new System.Windows.Forms.RadioButton();
            this.rdo_All = new System.Windows.Forms.RadioButton();
            this.clb_Models = new System.Windows.Forms.CheckedListBox();
            this.flp_Range.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbl_SelectTitle
            // 
            this.lbl_SelectTitle.AccessibleRole = System.Windows.Forms.AccessibleRole.TitleBar;
            this.lbl_SelectTitle.AutoSize = true;
            this.lbl_SelectTitle.Location = new System.Drawing.Point(0, 4);
            this.lbl_SelectTitle.Name = "lbl_SelectTitle";
            this.lbl_SelectTitle.Size = new System.Drawing.Size(90, 13);
            this.lbl_SelectTitle.TabIndex = 0;
            this.lbl_SelectTitle.Text = "lbl_SelectTitle";
            // 
            // flp_Range
            // 
            this.flp_Range.AutoSize = true;
            this.flp_Range.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flp_Range.Controls.Add(this.rdo_Selected);
            this.flp_Range.Controls.Add(this.rdo_Models);
            this.flp_Range.Controls.Add(this.rdo_Group);
            this.flp_Range.Controls.Add(this.rdo_All);
            this.flp_Range.Location = new System.Drawing.Point(0, 26);
            this.flp_Range.Name = "flp_Range";
            this.flp_Range.Size = new System.Drawing.Size(420, 30);
            this.flp_Range.TabIndex = 1;
            // 
            // rdo_Selected
            // 
            this.rdo_Selected.AutoSize = true;
            this.rdo_Selected.Name = "rdo_Selected";
            this.rdo_Selected.TabIndex = 2;
            this.rdo_Selected.CheckedChanged += new System.EventHandler(this.rdo_Range_CheckedChanged);
            // 
            // rdo_Models
            // 
            this.rdo_Models.AutoSize = true;
            this.rdo_Models.Checked = true;
            this.rdo_Models.Name = "rdo_Models";
            this.rdo_Models.TabIndex = 3;
            this.rdo_Models.TabStop = true;
            this.rdo_Models.CheckedChanged += new System.EventHandler(this.rdo_Range_CheckedChanged);
            // 
            // rdo_Group
            // 
            this.rdo_Group.AutoSize = true;
            this.rdo_Group.Name = "rdo_Group";
            this.rdo_Group.TabIndex = 4;
            this.rdo_Group.CheckedChanged += new System.EventHandler(this.rdo_Range_CheckedChanged);
            // 
            // rdo_All
            // 
            this.rdo_All.AutoSize = true;
            this.rdo_All.Name = "rdo_All";
            this.rdo_All.TabIndex = 5;
            this.rdo_All.CheckedChanged += new System.EventHandler(this.rdo_Range_CheckedChanged);
            // 
            // clb_Models
            // 
            this.clb_Models.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.clb_Models.CheckOnClick = true;
            this.clb_Models.FormattingEnabled = true;
            this.clb_Models.Location = new System.Drawing.Point(0, 62);
            this.clb_Models.Name = "clb_Models";
            this.clb_Models.Size = new System.Drawing.Size(706, 244);
            this.clb_Models.TabIndex = 6;
            // 
            // uc_ModelSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.clb_Models);
            this.Controls.Add(this.flp_Range);
            this.Controls.Add(this.lbl_SelectTitle);
            this.Name = "uc_ModelSelector";
            this.Size = new System.Drawing.Size(712, 317);
            this.flp_Range.ResumeLayout(false);
            this.flp_Range.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label lbl_SelectTitle;
        private System.Windows.Forms.FlowLayoutPanel flp_Range;
        private System.Windows.Forms.RadioButton rdo_Selected;
        private System.Windows.Forms.RadioButton rdo_Models;
        private System.Windows.Forms.RadioButton rdo_Group;
        private System.Windows.Forms.RadioButton rdo_All;
        private System.Windows.Forms.CheckedListBox clb_Models;
    }
}
