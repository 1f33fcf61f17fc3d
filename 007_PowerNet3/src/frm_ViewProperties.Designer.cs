namespace PowerNet3
{
    partial class frm_ViewProperties
    {
        
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox cbo_NetViewImageList;
        private System.Windows.Forms.Label lbl_imageListName;
        private System.Windows.Forms.Label lbl_nodeShapeLibrary;
        private System.Windows.Forms.ComboBox cbo_ShapeLibrary;
        private System.Windows.Forms.RadioButton opt_ExportedData;
        private System.Windows.Forms.RadioButton opt_liveProject;
        private System.Windows.Forms.Label lbl_Net_View_Name;
        private System.Windows.Forms.Button btn_exportView;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Button btn_Ok;
        private System.Windows.Forms.Button btn_SaveData;
        private System.Windows.Forms.Label lbl_useMirilioProjectView;
        private System.Windows.Forms.Button btn_SaveAs;
        private System.Windows.Forms.Label lbl_nodePropertiesList;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Button btn_Import_View;
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.GroupBox gb_projectData;
        private User_Controls.scalableRadioButton scalableRadioButton1;
        private User_Controls.scalableRadioButton scalableRadioButton2;
        private User_Controls.scalableRadioButton scalableRadioButton3;
        private User_Controls.scalableRadioButton scalableRadioButton4;

        #region Windows Form Designer generated code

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm_ViewProperties));
            this.cbo_NetViewImageList = new System.Windows.Forms.ComboBox();
            this.lbl_imageListName = new System.Windows.Forms.Label();
            this.lbl_nodeShapeLibrary = new System.Windows.Forms.Label();
            this.cbo_ShapeLibrary = new System.Windows.Forms.ComboBox();
            this.opt_ExportedData = new System.Windows.Forms.RadioButton();
            this.opt_liveProject = new System.Windows.Forms.RadioButton();
            this.lbl_Net_View_Name = new System.Windows.Forms.Label();
            this.btn_exportView = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_Ok = new System.Windows.Forms.Button();
            this.btn_SaveData = new System.Windows.Forms.Button();
            this.lbl_useMirilioProjectView = new System.Windows.Forms.Label();
            this.btn_SaveAs = new System.Windows.Forms.Button();
            this.lbl_nodePropertiesList = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.btn_Import_View = new System.Windows.Forms.Button();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.gb_projectData = new System.Windows.Forms.GroupBox();
            this.scalableRadioButton1 = new PowerNet3.User_Controls.scalableRadioButton();
            this.scalableRadioButton2 = new PowerNet3.User_Controls.scalableRadioButton();
            this.scalableRadioButton3 = new PowerNet3.User_Controls.scalableRadioButton();
            this.scalableRadioButton4 = new PowerNet3.User_Controls.scalableRadioButton();
            this.gb_projectData.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbo_NetViewImageList
            // 
            this.cbo_NetViewImageList.FormattingEnabled = true;
            this.cbo_NetViewImageList.Items.AddRange(new object[] {
            resources.GetString("cbo_NetViewImageList.Items")});
            resources.ApplyResources(this.cbo_NetViewImageList, "cbo_NetViewImageList");
            this.cbo_NetViewImageList.Name = "cbo_NetViewImageList";
            // 
            // lbl_imageListName
            // 
            resources.ApplyResources(this.lbl_imageListName, "lbl_imageListName");
            this.lbl_imageListName.Name = "lbl_imageListName";
            // 
            // lbl_nodeShapeLibrary
            // 
            resources.ApplyResources(this.lbl_nodeShapeLibrary, "lbl_nodeShapeLibrary");
            this.lbl_nodeShapeLibrary.Name = "lbl_nodeShapeLibrary";
            // 
            // cbo_ShapeLibrary
            // 
            this.cbo_ShapeLibrary.FormattingEnabled = true;
            this.cbo_ShapeLibrary.Items.AddRange(new object[] {
            resources.GetString("cbo_ShapeLibrary.Items")});
            resources.ApplyResources(this.cbo_ShapeLibrary, "cbo_ShapeLibrary");
            this.cbo_ShapeLibrary.Name = "cbo_ShapeLibrary";
            // 
            // opt_ExportedData
            // 
            resources.ApplyResources(this.opt_ExportedData, "opt_ExportedData");
            this.opt_ExportedData.Name = "opt_ExportedData";
            this.opt_ExportedData.TabStop = true;
            this.opt_ExportedData.UseVisualStyleBackColor = true;
            // 
            // opt_liveProject
            // 
            resources.ApplyResources(this.opt_liveProject, "opt_liveProject");
            this.opt_liveProject.Name = "opt_liveProject";
            this.opt_liveProject.TabStop = true;
            this.opt_liveProject.UseVisualStyleBackColor = true;
            // 
            // lbl_Net_View_Name
            // 
            resources.ApplyResources(this.lbl_Net_View_Name, "lbl_Net_View_Name");
            this.lbl_Net_View_Name.Name = "lbl_Net_View_Name";
            // 
            // btn_exportView
            // 
            resources.ApplyResources(this.btn_exportView, "btn_exportView");
            this.btn_exportView.Name = "btn_exportView";
            this.btn_exportView.UseVisualStyleBackColor = true;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Image = global::PowerNet3.Properties.Resources.Cancel_16x16;
            resources.ApplyResources(this.btn_Cancel, "btn_Cancel");
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_Ok
            // 
            this.btn_Ok.Image = global::PowerNet3.Properties.Resources.Tick_Green_16x16;
            resources.ApplyResources(this.btn_Ok, "btn_Ok");
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.UseVisualStyleBackColor = true;
            this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
            // 
            // btn_SaveData
            // 
            this.btn_SaveData.Image = global::PowerNet3.Properties.Resources.Save_Blue_16_h_p;
            resources.ApplyResources(this.btn_SaveData, "btn_SaveData");
            this.btn_SaveData.Name = "btn_SaveData";
            this.btn_SaveData.UseVisualStyleBackColor = true;
            // 
            // lbl_useMirilioProjectView
            // 
            resources.ApplyResources(this.lbl_useMirilioProjectView, "lbl_useMirilioProjectView");
            this.lbl_useMirilioProjectView.Name = "lbl_useMirilioProjectView";
            // 
            // btn_SaveAs
            // 
            this.btn_SaveAs.Image = global::PowerNet3.Properties.Resources.Save_As_16_n_p8;
            resources.ApplyResources(this.btn_SaveAs, "btn_SaveAs");
            this.btn_SaveAs.Name = "btn_SaveAs";
            this.btn_SaveAs.UseVisualStyleBackColor = true;
            // 
            // lbl_nodePropertiesList
            // 
            resources.ApplyResources(this.lbl_nodePropertiesList, "lbl_nodePropertiesList");
            this.lbl_nodePropertiesList.Name = "lbl_nodePropertiesList";
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            resources.GetString("comboBox1.Items")});
            resources.ApplyResources(this.comboBox1, "comboBox1");
            this.comboBox1.Name = "comboBox1";
            // 
            // btn_Import_View
            // 
            resources.ApplyResources(this.btn_Import_View, "btn_Import_View");
            this.btn_Import_View.Name = "btn_Import_View";
            this.btn_Import_View.UseVisualStyleBackColor = true;
            // 
            // comboBox2
            // 
            this.comboBox2.FormattingEnabled = true;
            this.comboBox2.Items.AddRange(new object[] {
            resources.GetString("comboBox2.Items")});
            resources.ApplyResources(this.comboBox2, "comboBox2");
            this.comboBox2.Name = "comboBox2";
            // 
            // gb_projectData
            // 
            this.gb_projectData.Controls.Add(this.btn_SaveData);
            this.gb_projectData.Controls.Add(this.opt_liveProject);
            this.gb_projectData.Controls.Add(this.opt_ExportedData);
            resources.ApplyResources(this.gb_projectData, "gb_projectData");
            this.gb_projectData.Name = "gb_projectData";
            this.gb_projectData.TabStop = false;
            // 
            // scalableRadioButton1
            // 
            resources.ApplyResources(this.scalableRadioButton1, "scalableRadioButton1");
            this.scalableRadioButton1.Name = "scalableRadioButton1";
            this.scalableRadioButton1.TabStop = true;
            this.scalableRadioButton1.UseVisualStyleBackColor = true;
            // 
            // scalableRadioButton2
            // 
            resources.ApplyResources(this.scalableRadioButton2, "scalableRadioButton2");
            this.scalableRadioButton2.Name = "scalableRadioButton2";
            this.scalableRadioButton2.TabStop = true;
            this.scalableRadioButton2.UseVisualStyleBackColor = true;
            // 
            // scalableRadioButton3
            // 
            resources.ApplyResources(this.scalableRadioButton3, "scalableRadioButton3");
            this.scalableRadioButton3.Name = "scalableRadioButton3";
            this.scalableRadioButton3.TabStop = true;
            this.scalableRadioButton3.UseVisualStyleBackColor = true;
            // 
            // scalableRadioButton4
            // 
            resources.ApplyResources(this.scalableRadioButton4, "scalableRadioButton4");
            this.scalableRadioButton4.Name = "scalableRadioButton4";
            this.scalableRadioButton4.TabStop = true;
            this.scalableRadioButton4.UseVisualStyleBackColor = true;
            // 
            // frm_ViewProperties
            // 
            this.AcceptButton = this.btn_Ok;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.Controls.Add(this.scalableRadioButton4);
            this.Controls.Add(this.scalableRadioButton3);
            this.Controls.Add(this.scalableRadioButton2);
            this.Controls.Add(this.scalableRadioButton1);
            this.Controls.Add(this.gb_projectData);
            this.Controls.Add(this.comboBox2);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.lbl_nodePropertiesList);
            this.Controls.Add(this.btn_Import_View);
            this.Controls.Add(this.btn_SaveAs);
            this.Controls.Add(this.lbl_useMirilioProjectView);
            this.Controls.Add(this.btn_Ok);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_exportView);
            this.Controls.Add(this.lbl_Net_View_Name);
            this.Controls.Add(this.lbl_nodeShapeLibrary);
            this.Controls.Add(this.lbl_imageListName);
            this.Controls.Add(this.cbo_ShapeLibrary);
            this.Controls.Add(this.cbo_NetViewImageList);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frm_ViewProperties";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frm_ViewProperties_Load);
            this.gb_projectData.ResumeLayout(false);
            this.gb_projectData.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


    }
}
