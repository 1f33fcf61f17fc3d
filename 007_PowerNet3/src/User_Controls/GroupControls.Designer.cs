namespace PowerNet3.User_Controls
{
    partial class GroupControls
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupControls));
            this.btn_SelectGroupingCode = new System.Windows.Forms.Button();
            this.lbl_GroupingCodeTask = new System.Windows.Forms.Label();
            this.chk_ArrangeTasks = new System.Windows.Forms.CheckBox();
            this.grp_GroupControls = new System.Windows.Forms.GroupBox();
            this.rdo_GroupTasksByCode = new PowerNet3.User_Controls.scalableRadioButton();
            this.rdo_GroupBySummary = new PowerNet3.User_Controls.scalableRadioButton();
            this.rdo_NoGrouping = new PowerNet3.User_Controls.scalableRadioButton();
            this.chk_ShowHeadings = new PowerNet3.User_Controls.ScalableCheckBox();
            this.chk_Show_FullPath = new PowerNet3.User_Controls.ScalableCheckBox();
            this.lbl_spacer = new System.Windows.Forms.Label();
            this.grp_GroupControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_SelectGroupingCode
            // 
            resources.ApplyResources(this.btn_SelectGroupingCode, "btn_SelectGroupingCode");
            this.btn_SelectGroupingCode.Image = global::PowerNet3.UI_Images.CodeLib16;
            this.btn_SelectGroupingCode.Name = "btn_SelectGroupingCode";
            this.btn_SelectGroupingCode.TabStop = false;
            this.btn_SelectGroupingCode.Tag = "CodeLib";
            this.btn_SelectGroupingCode.UseVisualStyleBackColor = true;
            this.btn_SelectGroupingCode.Click += new System.EventHandler(this.btn_SelectGroupingCode_Click);
            // 
            // lbl_GroupingCodeTask
            // 
            resources.ApplyResources(this.lbl_GroupingCodeTask, "lbl_GroupingCodeTask");
            this.lbl_GroupingCodeTask.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.lbl_GroupingCodeTask.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbl_GroupingCodeTask.Name = "lbl_GroupingCodeTask";
            // 
            // chk_ArrangeTasks
            // 
            resources.ApplyResources(this.chk_ArrangeTasks, "chk_ArrangeTasks");
            this.chk_ArrangeTasks.BackColor = System.Drawing.SystemColors.Control;
            this.chk_ArrangeTasks.Name = "chk_ArrangeTasks";
            this.chk_ArrangeTasks.TabStop = false;
            this.chk_ArrangeTasks.UseVisualStyleBackColor = false;
            this.chk_ArrangeTasks.CheckedChanged += new System.EventHandler(this.chk_ArrangeTasks_CheckedChanged);
            // 
            // grp_GroupControls
            // 
            resources.ApplyResources(this.grp_GroupControls, "grp_GroupControls");
            this.grp_GroupControls.BackColor = System.Drawing.SystemColors.Control;
            this.grp_GroupControls.Controls.Add(this.rdo_GroupTasksByCode);
            this.grp_GroupControls.Controls.Add(this.rdo_GroupBySummary);
            this.grp_GroupControls.Controls.Add(this.rdo_NoGrouping);
            this.grp_GroupControls.Controls.Add(this.chk_ShowHeadings);
            this.grp_GroupControls.Controls.Add(this.chk_Show_FullPath);
            this.grp_GroupControls.Controls.Add(this.lbl_GroupingCodeTask);
            this.grp_GroupControls.Controls.Add(this.btn_SelectGroupingCode);
            this.grp_GroupControls.Name = "grp_GroupControls";
            this.grp_GroupControls.TabStop = false;
            this.grp_GroupControls.Resize += new System.EventHandler(this.grp_GroupControls_Resize);
            // 
            // rdo_GroupTasksByCode
            // 
            resources.ApplyResources(this.rdo_GroupTasksByCode, "rdo_GroupTasksByCode");
            this.rdo_GroupTasksByCode.Checked = true;
            this.rdo_GroupTasksByCode.Name = "rdo_GroupTasksByCode";
            this.rdo_GroupTasksByCode.TabStop = true;
            this.rdo_GroupTasksByCode.UseVisualStyleBackColor = true;
            this.rdo_GroupTasksByCode.Click += new System.EventHandler(this.rdo_GroupTasksByCode_Click);
            // 
            // rdo_GroupBySummary
            // 
            resources.ApplyResources(this.rdo_GroupBySummary, "rdo_GroupBySummary");
            this.rdo_GroupBySummary.Name = "rdo_GroupBySummary";
            this.rdo_GroupBySummary.UseVisualStyleBackColor = true;
            this.rdo_GroupBySummary.Click += new System.EventHandler(this.rdo_GroupBySummary_Click);
            // 
            // rdo_NoGrouping
            // 
            resources.ApplyResources(this.rdo_NoGrouping, "rdo_NoGrouping");
            this.rdo_NoGrouping.Name = "rdo_NoGrouping";
            this.rdo_NoGrouping.UseVisualStyleBackColor = true;
            this.rdo_NoGrouping.Click += new System.EventHandler(this.rdo_NoGrouping_Click);
            // 
            // chk_ShowHeadings
            // 
            resources.ApplyResources(this.chk_ShowHeadings, "chk_ShowHeadings");
            this.chk_ShowHeadings.LinkStlye = 0;
            this.chk_ShowHeadings.Name = "chk_ShowHeadings";
            this.chk_ShowHeadings.SizeToParent = false;
            this.chk_ShowHeadings.UnderlineColour = System.Drawing.Color.Empty;
            this.chk_ShowHeadings.UseVisualStyleBackColor = true;
            this.chk_ShowHeadings.CheckedChanged += new System.EventHandler(this.chk_ShowHeadings_CheckedChanged);
            // 
            // chk_Show_FullPath
            // 
            resources.ApplyResources(this.chk_Show_FullPath, "chk_Show_FullPath");
            this.chk_Show_FullPath.LinkStlye = 0;
            this.chk_Show_FullPath.Name = "chk_Show_FullPath";
            this.chk_Show_FullPath.SizeToParent = false;
            this.chk_Show_FullPath.UnderlineColour = System.Drawing.Color.Empty;
            this.chk_Show_FullPath.UseVisualStyleBackColor = true;
            this.chk_Show_FullPath.CheckedChanged += new System.EventHandler(this.chk_Show_FullPath_CheckedChanged);
            // 
            // lbl_spacer
            // 
            resources.ApplyResources(this.lbl_spacer, "lbl_spacer");
            this.lbl_spacer.BackColor = System.Drawing.SystemColors.Control;
            this.lbl_spacer.Name = "lbl_spacer";
            // 
            // GroupControls
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.lbl_spacer);
            this.Controls.Add(this.chk_ArrangeTasks);
            this.Controls.Add(this.grp_GroupControls);
            this.Name = "GroupControls";
            this.FontChanged += new System.EventHandler(this.GroupControls_FontChanged);
            this.grp_GroupControls.ResumeLayout(false);
            this.grp_GroupControls.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private scalableRadioButton rdo_GroupTasksByCode;
        private scalableRadioButton rdo_GroupBySummary;
        private scalableRadioButton rdo_NoGrouping;
        private System.Windows.Forms.Button btn_SelectGroupingCode;
        public System.Windows.Forms.Label lbl_GroupingCodeTask;
        private System.Windows.Forms.CheckBox chk_ArrangeTasks;
        private System.Windows.Forms.GroupBox grp_GroupControls;
        private ScalableCheckBox chk_Show_FullPath;
        private ScalableCheckBox chk_ShowHeadings;
        private System.Windows.Forms.Label lbl_spacer;

    }
}
