namespace ScheduleFromIFC.UserControls
{
    partial class uc_UDFProp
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
            this.lbl_UDFTitle = new System.Windows.Forms.Label();
            this.lbl_UDFSelection = new System.Windows.Forms.Label();
            this.lsb_properties = new System.Windows.Forms.ListBox();
            this.btn_add = new System.Windows.Forms.Button();
            this.btn_remove = new System.Windows.Forms.Button();
            this.btn_test = new System.Windows.Forms.Button();
            this.dgv_UDFMap = new System.Windows.Forms.DataGridView();
            this.colPropertyName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colUDFName = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colDataType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colObjType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.lsv_Test = new System.Windows.Forms.ListView();
            this.colVal = new System.Windows.Forms.ColumnHeader();
            this.colText = new System.Windows.Forms.ColumnHeader();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_UDFMap)).BeginInit();
            this.SuspendLayout();
            // 
            // lbl_UDFTitle
            // 
            this.lbl_UDFTitle.AccessibleRole = System.Windows.Forms.AccessibleRole.TitleBar;
            this.lbl_UDFTitle.AutoSize = true;
            this.lbl_UDFTitle.Location = new System.Drawing.Point(0, 4);
            this.lbl_UDFTitle.Name = "lbl_UDFTitle";
            this.lbl_UDFTitle.Size = new System.Drawing.Size(70, 13);
            this.lbl_UDFTitle.TabIndex = 0;
            this.lbl_UDFTitle.Text = "lbl_UDFTitle";
            // 
            // lbl_UDFSelection
            // 
            this.lbl_UDFSelection.AutoSize = true;
            this.lbl_UDFSelection.Location = new System.Drawing.Point(0, 30);
            this.lbl_UDFSelection.Name = "lbl_UDFSelection";
            this.lbl_UDFSelection.Size = new System.Drawing.Size(80, 13);
            this.lbl_UDFSelection.TabIndex = 1;
            this.lbl_UDFSelection.Text = "lbl_UDFSelection";
            // 
            // lsb_properties
            // 
            this.lsb_properties.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lsb_properties.FormattingEnabled = true;
            this.lsb_properties.Location = new System.Drawing.Point(0, 50);
            this.lsb_properties.Name = "lsb_properties";
            this.lsb_properties.Size = new System.Drawing.Size(200, 259);
            this.lsb_properties.TabIndex = 2;
            this.lsb_properties.DoubleClick += new System.EventHandler(this.btn_add_Click);
            // 
            // btn_add
            // 
            this.btn_add.Location = new System.Drawing.Point(206, 50);
            this.btn_add.MinimumSize = new System.Drawing.Size(24, 24);
            this.btn_add.Name = "btn_add";
            this.btn_add.Size = new System.Drawing.Size(30, 30);
            this.btn_add.TabIndex = 3;
            this.btn_add.UseVisualStyleBackColor = true;
            this.btn_add.Click += new System.EventHandler(this.btn_add_Click);
            // 
            // btn_remove
            // 
            this.btn_remove.Location = new System.Drawing.Point(206, 86);
            this.btn_remove.MinimumSize = new System.Drawing.Size(24, 24);
            this.btn_remove.Name = "btn_remove";
            this.btn_remove.Size = new System.Drawing.Size(30, 30);
            this.btn_remove.TabIndex = 4;
            this.btn_remove.UseVisualStyleBackColor = true;
            this.btn_remove.Click += new System.EventHandler(this.btn_remove_Click);
            // 
            // btn_test
            // 
            this.btn_test.Location = new System.Drawing.Point(206, 122);
            this.btn_test.MinimumSize = new System.Drawing.Size(24, 24);
            this.btn_test.Name = "btn_test";
            this.btn_test.Size = new System.Drawing.Size(30, 30);
            this.btn_test.TabIndex = 5;
            this.btn_test.UseVisualStyleBackColor = true;
            this.btn_test.Click += new System.EventHandler(this.btn_test_Click);
            // 
            // dgv_UDFMap
            // 
            this.dgv_UDFMap.AllowUserToAddRows = false;
            this.dgv_UDFMap.AllowUserToDeleteRows = false;
            this.dgv_UDFMap.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgv_UDFMap.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgv_UDFMap.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colPropertyName,
            this.colUDFName,
            this.colDataType,
            this.colObjType});
            this.dgv_UDFMap.Location = new System.Drawing.Point(242, 50);
            this.dgv_UDFMap.MultiSelect = false;
            this.dgv_UDFMap.Name = "dgv_UDFMap";
            this.dgv_UDFMap.RowHeadersVisible = false;
            this.dgv_UDFMap.Size = new System.Drawing.Size(464, 160);
            this.dgv_UDFMap.TabIndex = 6;
            this.dgv_UDFMap.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_UDFMap_CellValueChanged);
            this.dgv_UDFMap.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgv_UDFMap_CurrentCellDirtyStateChanged);
            // 
            // colPropertyName
            // 
            this.colPropertyName.Name = "colPropertyName";
            this.colPropertyName.ReadOnly = true;
            // 
            // colUDFName
            // 
            this.colUDFName.Name = "colUDFName";
            // 
            // colDataType
            // 
            this.colDataType.Name = "colDataType";
            // 
            // colObjType
            // 
            this.colObjType.Name = "colObjType";
            // 
            // lsv_Test
            // 
            this.lsv_Test.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lsv_Test.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colVal,
            this.colText});
            this.lsv_Test.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lsv_Test.HideSelection = false;
            this.lsv_Test.Location = new System.Drawing.Point(242, 216);
            this.lsv_Test.Name = "lsv_Test";
            this.lsv_Test.Size = new System.Drawing.Size(464, 93);
            this.lsv_Test.TabIndex = 7;
            this.lsv_Test.TabStop = false;
            this.lsv_Test.UseCompatibleStateImageBehavior = false;
            this.lsv_Test.View = System.Windows.Forms.View.Details;
            // 
            // colVal
            // 
            this.colVal.Width = 360;
            // 
            // colText
            // 
            this.colText.Width = 80;
            // 
            // uc_UDFProp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lsv_Test);
            this.Controls.Add(this.dgv_UDFMap);
            this.Controls.Add(this.btn_test);
            this.Controls.Add(this.btn_remove);
            this.Controls.Add(this.btn_add);
            this.Controls.Add(this.lsb_properties);
            this.Controls.Add(this.lbl_UDFSelection);
            this.Controls.Add(this.lbl_UDFTitle);
            this.Name = "uc_UDFProp";
            this.Size = new System.Drawing.Size(712, 317);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_UDFMap)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label lbl_UDFTitle;
        private System.Windows.Forms.Label lbl_UDFSelection;
        private System.Windows.Forms.ListBox lsb_properties;
        private System.Windows.Forms.Button btn_add;
        private System.Windows.Forms.Button btn_remove;
        private System.Windows.Forms.Button btn_test;
        private System.Windows.Forms.DataGridView dgv_UDFMap;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPropertyName;
        private System.Windows.Forms.DataGridViewComboBoxColumn colUDFName;
        private System.Windows.Forms.DataGridViewComboBoxColumn colDataType;
        private System.Windows.Forms.DataGridViewComboBoxColumn colObjType;
        private System.Windows.Forms.ListView lsv_Test;
        private System.Windows.Forms.ColumnHeader colVal;
        private System.Windows.Forms.ColumnHeader colText;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
