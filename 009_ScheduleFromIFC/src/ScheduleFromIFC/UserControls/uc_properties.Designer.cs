namespace ScheduleFromIFC.UserControls
{
    partial class uc_properties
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uc_properties));
            this.lsb_properties = new System.Windows.Forms.ListBox();
            this.ctxmProperties = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lsb_Selected = new System.Windows.Forms.ListBox();
            this.grp_analysis = new System.Windows.Forms.GroupBox();
            this.trv_Preview = new System.Windows.Forms.TreeView();
            this.lsv_Analysis = new System.Windows.Forms.ListView();
            this.colVal = new System.Windows.Forms.ColumnHeader();
            this.colText = new System.Windows.Forms.ColumnHeader();
            this.btn_peek = new System.Windows.Forms.Button();
            this.lbl_Avail = new System.Windows.Forms.Label();
            this.lbl_sp = new System.Windows.Forms.Label();
            this.btn_add = new System.Windows.Forms.Button();
            this.btn_remove = new System.Windows.Forms.Button();
            this.btn_up = new System.Windows.Forms.Button();
            this.btn_down = new System.Windows.Forms.Button();
            this.txt_search = new System.Windows.Forms.TextBox();
            this.btn_clearSearch = new System.Windows.Forms.Button();
            this.lbl_NameProperty = new System.Windows.Forms.Label();
            this.cbo_Name = new System.Windows.Forms.ComboBox();
            this.lbl_DefaultName = new System.Windows.Forms.Label();
            this.txt_Missing = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btn_PreviewPopOnly = new System.Windows.Forms.Button();
            this.lbl_propertiesTitle = new System.Windows.Forms.Label();
            this.ctxmProperties.SuspendLayout();
            this.grp_analysis.SuspendLayout();
            this.SuspendLayout();
            // 
            // lsb_properties
            // 
            this.lsb_properties.ContextMenuStrip = this.ctxmProperties;
            this.lsb_properties.FormattingEnabled = true;
            resources.ApplyResources(this.lsb_properties, "lsb_properties");
            this.lsb_properties.Name = "lsb_properties";
            this.lsb_properties.SelectedIndexChanged += new System.EventHandler(this.UpdateButtonConetxtStates);
            this.lsb_properties.DoubleClick += new System.EventHandler(this.lsb_properties_DoubleClick);
            this.lsb_properties.Enter += new System.EventHandler(this.UpdateButtonConetxtStates);
            this.lsb_properties.Leave += new System.EventHandler(this.UpdateButtonConetxtStates);
            // 
            // ctxmProperties
            // 
            this.ctxmProperties.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem});
            this.ctxmProperties.Name = "ctxmProperties";
            resources.ApplyResources(this.ctxmProperties, "ctxmProperties");
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // lsb_Selected
            // 
            resources.ApplyResources(this.lsb_Selected, "lsb_Selected");
            this.lsb_Selected.ContextMenuStrip = this.ctxmProperties;
            this.lsb_Selected.FormattingEnabled = true;
            this.lsb_Selected.Name = "lsb_Selected";
            this.lsb_Selected.SelectedIndexChanged += new System.EventHandler(this.UpdateButtonConetxtStates);
            this.lsb_Selected.Enter += new System.EventHandler(this.UpdateButtonConetxtStates);
            this.lsb_Selected.Leave += new System.EventHandler(this.UpdateButtonConetxtStates);
            // 
            // grp_analysis
            // 
            resources.ApplyResources(this.grp_analysis, "grp_analysis");
            this.grp_analysis.Controls.Add(this.trv_Preview);
            this.grp_analysis.Controls.Add(this.lsv_Analysis);
            this.grp_analysis.Name = "grp_analysis";
            this.grp_analysis.TabStop = false;
            // 
            // trv_Preview
            // 
            resources.ApplyResources(this.trv_Preview, "trv_Preview");
            this.trv_Preview.Name = "trv_Preview";
            this.trv_Preview.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("trv_Preview.Nodes")))});
            this.trv_Preview.TabStop = false;
            // 
            // lsv_Analysis
            // 
            this.lsv_Analysis.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colVal,
            this.colText});
            this.lsv_Analysis.ContextMenuStrip = this.ctxmProperties;
            this.lsv_Analysis.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lsv_Analysis.HideSelection = false;
            resources.ApplyResources(this.lsv_Analysis, "lsv_Analysis");
            this.lsv_Analysis.Name = "lsv_Analysis";
            this.lsv_Analysis.ShowGroups = false;
            this.lsv_Analysis.TabStop = false;
            this.lsv_Analysis.UseCompatibleStateImageBehavior = false;
            this.lsv_Analysis.View = System.Windows.Forms.View.Details;
            this.lsv_Analysis.Resize += new System.EventHandler(this.lsv_Analysis_Resize);
            // 
            // colVal
            // 
            resources.ApplyResources(this.colVal, "colVal");
            // 
            // colText
            // 
            resources.ApplyResources(this.colText, "colText");
            // 
            // btn_peek
            // 
            resources.ApplyResources(this.btn_peek, "btn_peek");
            this.btn_peek.Name = "btn_peek";
            this.btn_peek.UseVisualStyleBackColor = true;
            this.btn_peek.Click += new System.EventHandler(this.btn_peek_Click);
            // 
            // lbl_Avail
            // 
            resources.ApplyResources(this.lbl_Avail, "lbl_Avail");
            this.lbl_Avail.Name = "lbl_Avail";
            // 
            // lbl_sp
            // 
            resources.ApplyResources(this.lbl_sp, "lbl_sp");
            this.lbl_sp.Name = "lbl_sp";
            // 
            // btn_add
            // 
            resources.ApplyResources(this.btn_add, "btn_add");
            this.btn_add.Name = "btn_add";
            this.btn_add.UseVisualStyleBackColor = true;
            this.btn_add.Click += new System.EventHandler(this.btn_add_Click);
            // 
            // btn_remove
            // 
            resources.ApplyResources(this.btn_remove, "btn_remove");
            this.btn_remove.Name = "btn_remove";
            this.btn_remove.UseVisualStyleBackColor = true;
            this.btn_remove.Click += new System.EventHandler(this.btn_remove_Click);
            // 
            // btn_up
            // 
            resources.ApplyResources(this.btn_up, "btn_up");
            this.btn_up.Name = "btn_up";
            this.btn_up.UseVisualStyleBackColor = true;
            this.btn_up.Click += new System.EventHandler(this.btn_up_Click);
            // 
            // btn_down
            // 
            resources.ApplyResources(this.btn_down, "btn_down");
            this.btn_down.Name = "btn_down";
            this.btn_down.UseVisualStyleBackColor = true;
            this.btn_down.Click += new System.EventHandler(this.btn_down_Click);
            // 
            // txt_search
            // 
            resources.ApplyResources(this.txt_search, "txt_search");
            this.txt_search.Name = "txt_search";
            this.txt_search.TextChanged += new System.EventHandler(this.txt_search_TextChanged);
            // 
            // btn_clearSearch
            // 
            this.btn_clearSearch.BackColor = System.Drawing.SystemColors.Window;
            this.btn_clearSearch.BackgroundImage = global::ScheduleFromIFC.Properties.Resources.Delete16;
            resources.ApplyResources(this.btn_clearSearch, "btn_clearSearch");
            this.btn_clearSearch.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.btn_clearSearch.Name = "btn_clearSearch";
            this.btn_clearSearch.UseVisualStyleBackColor = false;
            this.btn_clearSearch.Click += new System.EventHandler(this.btn_clearSearch_Click);
            // 
            // lbl_NameProperty
            // 
            resources.ApplyResources(this.lbl_NameProperty, "lbl_NameProperty");
            this.lbl_NameProperty.Name = "lbl_NameProperty";
            this.toolTip1.SetToolTip(this.lbl_NameProperty, resources.GetString("lbl_NameProperty.ToolTip"));
            // 
            // cbo_Name
            // 
            this.cbo_Name.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbo_Name.FormattingEnabled = true;
            resources.ApplyResources(this.cbo_Name, "cbo_Name");
            this.cbo_Name.Name = "cbo_Name";
            this.cbo_Name.SelectionChangeCommitted += new System.EventHandler(this.cbo_Name_SelectionChangeCommitted);
            // 
            // lbl_DefaultName
            // 
            resources.ApplyResources(this.lbl_DefaultName, "lbl_DefaultName");
            this.lbl_DefaultName.BackColor = System.Drawing.SystemColors.Control;
            this.lbl_DefaultName.Name = "lbl_DefaultName";
            // 
            // txt_Missing
            // 
            resources.ApplyResources(this.txt_Missing, "txt_Missing");
            this.txt_Missing.Name = "txt_Missing";
            this.txt_Missing.TextChanged += new System.EventHandler(this.txt_Missing_TextChanged);
            // 
            // btn_PreviewPopOnly
            // 
            resources.ApplyResources(this.btn_PreviewPopOnly, "btn_PreviewPopOnly");
            this.btn_PreviewPopOnly.Name = "btn_PreviewPopOnly";
            this.btn_PreviewPopOnly.UseVisualStyleBackColor = true;
            this.btn_PreviewPopOnly.Click += new System.EventHandler(this.btn_PreviewPopOnly_Click);
            // 
            // lbl_propertiesTitle
            // 
            this.lbl_propertiesTitle.AccessibleRole = System.Windows.Forms.AccessibleRole.TitleBar;
            resources.ApplyResources(this.lbl_propertiesTitle, "lbl_propertiesTitle");
            this.lbl_propertiesTitle.Name = "lbl_propertiesTitle";
            // 
            // uc_properties
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbl_propertiesTitle);
            this.Controls.Add(this.btn_PreviewPopOnly);
            this.Controls.Add(this.txt_Missing);
            this.Controls.Add(this.lbl_DefaultName);
            this.Controls.Add(this.cbo_Name);
            this.Controls.Add(this.lbl_NameProperty);
            this.Controls.Add(this.btn_clearSearch);
            this.Controls.Add(this.txt_search);
            this.Controls.Add(this.btn_peek);
            this.Controls.Add(this.btn_down);
            this.Controls.Add(this.btn_up);
            this.Controls.Add(this.btn_remove);
            this.Controls.Add(this.btn_add);
            this.Controls.Add(this.lbl_sp);
            this.Controls.Add(this.lbl_Avail);
            this.Controls.Add(this.grp_analysis);
            this.Controls.Add(this.lsb_Selected);
            this.Controls.Add(this.lsb_properties);
            this.Name = "uc_properties";
            this.Resize += new System.EventHandler(this.uc_properties_Resize);
            this.ctxmProperties.ResumeLayout(false);
            this.grp_analysis.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListBox lsb_properties;
        private System.Windows.Forms.ListBox lsb_Selected;
        private System.Windows.Forms.GroupBox grp_analysis;
        private System.Windows.Forms.Label lbl_Avail;
        private System.Windows.Forms.Label lbl_sp;
        private System.Windows.Forms.Button btn_peek;
        private System.Windows.Forms.Button btn_add;
        private System.Windows.Forms.Button btn_remove;
        private System.Windows.Forms.Button btn_up;
        private System.Windows.Forms.Button btn_down;
        private System.Windows.Forms.ListView lsv_Analysis;
        private System.Windows.Forms.ColumnHeader colText;
        private System.Windows.Forms.ColumnHeader colVal;
        private System.Windows.Forms.TextBox txt_search;
        private System.Windows.Forms.Button btn_clearSearch;
        private System.Windows.Forms.Label lbl_NameProperty;
        private System.Windows.Forms.ComboBox cbo_Name;
        private System.Windows.Forms.Label lbl_DefaultName;
        private System.Windows.Forms.TextBox txt_Missing;
        private System.Windows.Forms.TreeView trv_Preview;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btn_PreviewPopOnly;
        private System.Windows.Forms.Label lbl_propertiesTitle;
        private System.Windows.Forms.ContextMenuStrip ctxmProperties;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
    }
}
