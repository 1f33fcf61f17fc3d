namespace ScheduleFromIFC.UserControls
{
    partial class uc_SortOrder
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
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Node0");
            this.trv_Preview = new System.Windows.Forms.TreeView();
            this.lbl_SortFormCaption = new System.Windows.Forms.Label();
            this.flp_SortOptionCombo = new System.Windows.Forms.FlowLayoutPanel();
            this.btn_up = new System.Windows.Forms.Button();
            this.btn_down = new System.Windows.Forms.Button();
            this.btn_reset = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.flp_SortOptionCombo.SuspendLayout();
            this.SuspendLayout();
            // 
            // trv_Preview
            // 
            this.trv_Preview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.trv_Preview.HideSelection = false;
            this.trv_Preview.Location = new System.Drawing.Point(0, 62);
            this.trv_Preview.Name = "trv_Preview";
            treeNode1.Name = "Node0";
            treeNode1.Text = "Node0";
            treeNode1.ToolTipText = "Demo";
            this.trv_Preview.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1});
            this.trv_Preview.Size = new System.Drawing.Size(706, 249);
            this.trv_Preview.TabIndex = 13;
            this.trv_Preview.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trv_Preview_AfterSelect);
            // 
            // lbl_SortFormCaption
            // 
            this.lbl_SortFormCaption.AutoSize = true;
            this.lbl_SortFormCaption.Location = new System.Drawing.Point(0, 4);
            this.lbl_SortFormCaption.Name = "lbl_SortFormCaption";
            this.lbl_SortFormCaption.Size = new System.Drawing.Size(101, 13);
            this.lbl_SortFormCaption.TabIndex = 3;
            this.lbl_SortFormCaption.Text = "lbl_SortFormCaption";
            // 
            // flp_SortOptionCombo
            // 
            this.flp_SortOptionCombo.AutoSize = true;
            this.flp_SortOptionCombo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flp_SortOptionCombo.Controls.Add(this.btn_up);
            this.flp_SortOptionCombo.Controls.Add(this.btn_down);
            this.flp_SortOptionCombo.Controls.Add(this.btn_reset);
            this.flp_SortOptionCombo.Location = new System.Drawing.Point(0, 26);
            this.flp_SortOptionCombo.Name = "flp_SortOptionCombo";
            this.flp_SortOptionCombo.Size = new System.Drawing.Size(90, 30);
            this.flp_SortOptionCombo.TabIndex = 5;
            // 
            // btn_up
            // 
            this.btn_up.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_up.AutoSize = true;
            this.btn_up.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btn_up.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btn_up.Location = new System.Drawing.Point(3, 3);
            this.btn_up.MinimumSize = new System.Drawing.Size(24, 24);
            this.btn_up.Name = "btn_up";
            this.btn_up.Size = new System.Drawing.Size(24, 24);
            this.btn_up.TabIndex = 10;
            this.btn_up.UseVisualStyleBackColor = true;
            this.btn_up.Click += new System.EventHandler(this.btn_up_Click);
            // 
            // btn_down
            // 
            this.btn_down.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_down.AutoSize = true;
            this.btn_down.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btn_down.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btn_down.Location = new System.Drawing.Point(33, 3);
            this.btn_down.MinimumSize = new System.Drawing.Size(24, 24);
            this.btn_down.Name = "btn_down";
            this.btn_down.Size = new System.Drawing.Size(24, 24);
            this.btn_down.TabIndex = 11;
            this.btn_down.UseVisualStyleBackColor = true;
            this.btn_down.Click += new System.EventHandler(this.btn_down_Click);
            // 
            // btn_reset
            // 
            this.btn_reset.AutoSize = true;
            this.btn_reset.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btn_reset.Location = new System.Drawing.Point(63, 3);
            this.btn_reset.MinimumSize = new System.Drawing.Size(24, 24);
            this.btn_reset.Name = "btn_reset";
            this.btn_reset.Size = new System.Drawing.Size(24, 24);
            this.btn_reset.TabIndex = 12;
            this.btn_reset.Tag = "btn_reset";
            this.btn_reset.UseVisualStyleBackColor = true;
            this.btn_reset.Click += new System.EventHandler(this.btn_reset_Click);
            // 
            // uc_SortOrder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flp_SortOptionCombo);
            this.Controls.Add(this.lbl_SortFormCaption);
            this.Controls.Add(this.trv_Preview);
            this.Name = "uc_SortOrder";
            this.Size = new System.Drawing.Size(712, 317);
            this.Resize += new System.EventHandler(this.ResizePanel);
            this.flp_SortOptionCombo.ResumeLayout(false);
            this.flp_SortOptionCombo.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.TreeView trv_Preview;
        private System.Windows.Forms.Label lbl_SortFormCaption;
        private System.Windows.Forms.FlowLayoutPanel flp_SortOptionCombo;
        private System.Windows.Forms.Button btn_down;
        private System.Windows.Forms.Button btn_up;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btn_reset;
    }
}
