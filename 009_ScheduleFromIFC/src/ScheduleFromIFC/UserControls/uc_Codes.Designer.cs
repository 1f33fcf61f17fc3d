namespace ScheduleFromIFC.UserControls
{
    partial class uc_Codes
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
            this.components = new System.ComponentModel.Container();
            this.lbl_CodesTitle = new System.Windows.Forms.Label();
            this.lbl_SelLibraries = new System.Windows.Forms.Label();
            this.clb_Properties = new System.Windows.Forms.CheckedListBox();
            this.btn_peek = new System.Windows.Forms.Button();
            this.lsv_Analysis = new System.Windows.Forms.ListView();
            this.colVal = new System.Windows.Forms.ColumnHeader();
            this.colText = new System.Windows.Forms.ColumnHeader();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // lbl_CodesTitle
            // 
            this.lbl_CodesTitle.AccessibleRole = System.Windows.Forms.AccessibleRole.TitleBar;
            this.lbl_CodesTitle.AutoSize = true;
            this.lbl_CodesTitle.Location = new System.Drawing.Point(0, 4);
            this.lbl_CodesTitle.Name = "lbl_CodesTitle";
            this.lbl_CodesTitle.Size = new System.Drawing.Size(80, 13);
            this.lbl_CodesTitle.TabIndex = 0;
            this.lbl_CodesTitle.Text = "lbl_CodesTitle";
            // 
            // lbl_SelLibraries
            // 
            this.lbl_SelLibraries.AutoSize = true;
            this.lbl_SelLibraries.Location = new System.Drawing.Point(0, 30);
            this.lbl_SelLibraries.Name = "lbl_SelLibraries";
            this.lbl_SelLibraries.Size = new System.Drawing.Size(80, 13);
            this.lbl_SelLibraries.TabIndex = 1;
            this.lbl_SelLibraries.Text = "lbl_SelLibraries";
            // 
            // clb_Properties
            // 
            this.clb_Properties.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.clb_Properties.CheckOnClick = true;
            this.clb_Properties.FormattingEnabled = true;
            this.clb_Properties.Location = new System.Drawing.Point(0, 50);
            this.clb_Properties.Name = "clb_Properties";
            this.clb_Properties.Size = new System.Drawing.Size(330, 259);
            this.clb_Properties.TabIndex = 2;
            // 
            // btn_peek
            // 
            this.btn_peek.Location = new System.Drawing.Point(338, 50);
            this.btn_peek.MinimumSize = new System.Drawing.Size(24, 24);
            this.btn_peek.Name = "btn_peek";
            this.btn_peek.Size = new System.Drawing.Size(30, 30);
            this.btn_peek.TabIndex = 3;
            this.btn_peek.UseVisualStyleBackColor = true;
            this.btn_peek.Click += new System.EventHandler(this.btn_peek_Click);
            // 
            // lsv_Analysis
            // 
            this.lsv_Analysis.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lsv_Analysis.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colVal,
            this.colText});
            this.lsv_Analysis.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lsv_Analysis.HideSelection = false;
            this.lsv_Analysis.Location = new System.Drawing.Point(376, 50);
            this.lsv_Analysis.Name = "lsv_Analysis";
            this.lsv_Analysis.Size = new System.Drawing.Size(330, 259);
            this.lsv_Analysis.TabIndex = 4;
            this.lsv_Analysis.TabStop = false;
            this.lsv_Analysis.UseCompatibleStateImageBehavior = false;
            this.lsv_Analysis.View = System.Windows.Forms.View.Details;
            // 
            // colVal
            // 
            this.colVal.Width = 250;
            // 
            // colText
            // 
            this.colText.Width = 60;
            // 
            // uc_Codes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lsv_Analysis);
            this.Controls.Add(this.btn_peek);
            this.Controls.Add(this.clb_Properties);
            this.Controls.Add(this.lbl_SelLibraries);
            this.Controls.Add(this.lbl_CodesTitle);
            this.Name = "uc_Codes";
            this.Size = new System.Drawing.Size(712, 317);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label lbl_CodesTitle;
        private System.Windows.Forms.Label lbl_SelLibraries;
        private System.Windows.Forms.CheckedListBox clb_Properties;
        private System.Windows.Forms.Button btn_peek;
        private System.Windows.Forms.ListView lsv_Analysis;
        private System.Windows.Forms.ColumnHeader colVal;
        private System.Windows.Forms.ColumnHeader colText;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
