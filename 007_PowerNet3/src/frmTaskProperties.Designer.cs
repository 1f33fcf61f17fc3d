namespace PowerNet3
{
    partial class frmTaskProperties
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTaskProperties));
            this.lbl_caption_showFields = new System.Windows.Forms.Label();
            this.btn_PropertOrder_UP = new System.Windows.Forms.Button();
            this.IML_buttons = new System.Windows.Forms.ImageList(this.components);
            this.btn_PropertOrder_Remove = new System.Windows.Forms.Button();
            this.btn_PropertOrder_Add = new System.Windows.Forms.Button();
            this.Btn_Close = new System.Windows.Forms.Button();
            this.btn_Apply = new System.Windows.Forms.Button();
            this.btn_PropertOrder_Down = new System.Windows.Forms.Button();
            this.lbl_TaskPropertiesAbstract = new System.Windows.Forms.Label();
            this.lst_ChoosenProperties = new System.Windows.Forms.ListBox();
            this.cbo_properties = new System.Windows.Forms.ComboBox();
            this.pnl_parameterProperties = new System.Windows.Forms.Panel();
            this.cbo_Member = new System.Windows.Forms.ComboBox();
            this.cbo_Drives = new System.Windows.Forms.ComboBox();
            this.btn_SelectSpecificParamater = new System.Windows.Forms.Button();
            this.txt_Paramater = new System.Windows.Forms.TextBox();
            this.lbl_Affects = new System.Windows.Forms.Label();
            this.lbl_legendName = new System.Windows.Forms.Label();
            this.lbl_objectType = new System.Windows.Forms.Label();
            this.lbl_use = new System.Windows.Forms.Label();
            this.txt_legendNameOverride = new System.Windows.Forms.TextBox();
            this.cbo_Source = new System.Windows.Forms.ComboBox();
            this.chk_ShowInProperties = new PowerNet3.User_Controls.ScalableCheckBox();
            this.chk_showInCell = new PowerNet3.User_Controls.ScalableCheckBox();
            this.pnl_parameterProperties.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbl_caption_showFields
            // 
            resources.ApplyResources(this.lbl_caption_showFields, "lbl_caption_showFields");
            this.lbl_caption_showFields.Name = "lbl_caption_showFields";
            // 
            // btn_PropertOrder_UP
            // 
            resources.ApplyResources(this.btn_PropertOrder_UP, "btn_PropertOrder_UP");
            this.btn_PropertOrder_UP.Image = global::PowerNet3.UI_Images.ArrowUpBlue16;
            this.btn_PropertOrder_UP.Name = "btn_PropertOrder_UP";
            this.btn_PropertOrder_UP.Tag = "ArrowUpBlue";
            this.btn_PropertOrder_UP.UseVisualStyleBackColor = true;
            this.btn_PropertOrder_UP.Click += new System.EventHandler(this.btn_PropertOrder_UP_Click);
            // 
            // IML_buttons
            // 
            this.IML_buttons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("IML_buttons.ImageStream")));
            this.IML_buttons.TransparentColor = System.Drawing.Color.Transparent;
            this.IML_buttons.Images.SetKeyName(0, "Blue Arrow Down 16 d p.png");
            this.IML_buttons.Images.SetKeyName(1, "Blue Arrow Down 16 n p.png");
            this.IML_buttons.Images.SetKeyName(2, "Blue Arrow Up 16 d p.png");
            this.IML_buttons.Images.SetKeyName(3, "Blue Arrow Up 16 n p.png");
            this.IML_buttons.Images.SetKeyName(4, "Blue Plus 16 d p.png");
            this.IML_buttons.Images.SetKeyName(5, "Blue Plus 16 n p.png");
            this.IML_buttons.Images.SetKeyName(6, "Red Minus 16 d p.png");
            this.IML_buttons.Images.SetKeyName(7, "Red Minus 16 n p.png");
            this.IML_buttons.Images.SetKeyName(8, "CodeLibrary.png");
            this.IML_buttons.Images.SetKeyName(9, "Cost Centre 16 n p.png");
            this.IML_buttons.Images.SetKeyName(10, "User Data Fields 16 n p.png");
            this.IML_buttons.Images.SetKeyName(11, "ShapesLibrary.png");
            // 
            // btn_PropertOrder_Remove
            // 
            resources.ApplyResources(this.btn_PropertOrder_Remove, "btn_PropertOrder_Remove");
            this.btn_PropertOrder_Remove.Image = global::PowerNet3.UI_Images.MinusRed16;
            this.btn_PropertOrder_Remove.Name = "btn_PropertOrder_Remove";
            this.btn_PropertOrder_Remove.Tag = "MinusRed";
            this.btn_PropertOrder_Remove.UseVisualStyleBackColor = true;
            this.btn_PropertOrder_Remove.Click += new System.EventHandler(this.btn_PropertOrder_Remove_Click);
            // 
            // btn_PropertOrder_Add
            // 
            resources.ApplyResources(this.btn_PropertOrder_Add, "btn_PropertOrder_Add");
            this.btn_PropertOrder_Add.Image = global::PowerNet3.UI_Images.PlusBlue16;
            this.btn_PropertOrder_Add.Name = "btn_PropertOrder_Add";
            this.btn_PropertOrder_Add.Tag = "PlusBlue";
            this.btn_PropertOrder_Add.UseVisualStyleBackColor = true;
            this.btn_PropertOrder_Add.Click += new System.EventHandler(this.btn_PropertOrder_Add_Click);
            // 
            // Btn_Close
            // 
            resources.ApplyResources(this.Btn_Close, "Btn_Close");
            this.Btn_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Btn_Close.Image = global::PowerNet3.UI_Images.Delete16;
            this.Btn_Close.Name = "Btn_Close";
            this.Btn_Close.Tag = "Delete";
            this.Btn_Close.UseVisualStyleBackColor = true;
            this.Btn_Close.Click += new System.EventHandler(this.Btn_Close_Click);
            // 
            // btn_Apply
            // 
            resources.ApplyResources(this.btn_Apply, "btn_Apply");
            this.btn_Apply.Image = global::PowerNet3.UI_Images.Checkmark16;
            this.btn_Apply.Name = "btn_Apply";
            this.btn_Apply.Tag = "Checkmark";
            this.btn_Apply.UseVisualStyleBackColor = true;
            this.btn_Apply.Click += new System.EventHandler(this.btn_Apply_Click);
            // 
            // btn_PropertOrder_Down
            // 
            resources.ApplyResources(this.btn_PropertOrder_Down, "btn_PropertOrder_Down");
            this.btn_PropertOrder_Down.Image = global::PowerNet3.UI_Images.ArrowDownBlue16;
            this.btn_PropertOrder_Down.Name = "btn_PropertOrder_Down";
            this.btn_PropertOrder_Down.Tag = "ArrowDownBlue";
            this.btn_PropertOrder_Down.UseVisualStyleBackColor = true;
            this.btn_PropertOrder_Down.Click += new System.EventHandler(this.btn_PropertOrder_Down_Click);
            // 
            // lbl_TaskPropertiesAbstract
            // 
            resources.ApplyResources(this.lbl_TaskPropertiesAbstract, "lbl_TaskPropertiesAbstract");
            this.lbl_TaskPropertiesAbstract.Name = "lbl_TaskPropertiesAbstract";
            // 
            // lst_ChoosenProperties
            // 
            this.lst_ChoosenProperties.DisplayMember = "Rank";
            this.lst_ChoosenProperties.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.lst_ChoosenProperties, "lst_ChoosenProperties");
            this.lst_ChoosenProperties.FormattingEnabled = true;
            this.lst_ChoosenProperties.Name = "lst_ChoosenProperties";
            this.lst_ChoosenProperties.TabStop = false;
            this.lst_ChoosenProperties.ValueMember = "Rank";
            this.lst_ChoosenProperties.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lst_ChoosenProperties_DrawItem);
            this.lst_ChoosenProperties.SelectedIndexChanged += new System.EventHandler(this.lst_ChoosenProperties_SelectedIndexChanged);
            this.lst_ChoosenProperties.Resize += new System.EventHandler(this.lst_ChoosenProperties_Resize);
            // 
            // cbo_properties
            // 
            this.cbo_properties.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbo_properties, "cbo_properties");
            this.cbo_properties.FormattingEnabled = true;
            this.cbo_properties.Name = "cbo_properties";
            this.cbo_properties.TabStop = false;
            this.cbo_properties.SelectedIndexChanged += new System.EventHandler(this.cbo_properties_SelectedIndexChanged);
            this.cbo_properties.SelectionChangeCommitted += new System.EventHandler(this.cbo_properties_SelectionChangeCommitted);
            // 
            // pnl_parameterProperties
            // 
            resources.ApplyResources(this.pnl_parameterProperties, "pnl_parameterProperties");
            this.pnl_parameterProperties.BackColor = System.Drawing.SystemColors.Window;
            this.pnl_parameterProperties.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnl_parameterProperties.Controls.Add(this.chk_ShowInProperties);
            this.pnl_parameterProperties.Controls.Add(this.chk_showInCell);
            this.pnl_parameterProperties.Controls.Add(this.cbo_Member);
            this.pnl_parameterProperties.Controls.Add(this.cbo_Drives);
            this.pnl_parameterProperties.Controls.Add(this.btn_SelectSpecificParamater);
            this.pnl_parameterProperties.Controls.Add(this.txt_Paramater);
            this.pnl_parameterProperties.Controls.Add(this.lbl_Affects);
            this.pnl_parameterProperties.Controls.Add(this.lbl_legendName);
            this.pnl_parameterProperties.Controls.Add(this.lbl_objectType);
            this.pnl_parameterProperties.Controls.Add(this.lbl_use);
            this.pnl_parameterProperties.Controls.Add(this.txt_legendNameOverride);
            this.pnl_parameterProperties.Controls.Add(this.cbo_Source);
            this.pnl_parameterProperties.Name = "pnl_parameterProperties";
            this.pnl_parameterProperties.Resize += new System.EventHandler(this.pnl_parameterProperties_Resize);
            // 
            // cbo_Member
            // 
            this.cbo_Member.DisplayMember = "CustComboItem.Text";
            this.cbo_Member.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbo_Member.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbo_Member.FormattingEnabled = true;
            this.cbo_Member.Items.AddRange(new object[] {
            resources.GetString("cbo_Member.Items"),
            resources.GetString("cbo_Member.Items1"),
            resources.GetString("cbo_Member.Items2"),
            resources.GetString("cbo_Member.Items3")});
            resources.ApplyResources(this.cbo_Member, "cbo_Member");
            this.cbo_Member.Name = "cbo_Member";
            this.cbo_Member.ValueMember = "CustComboItem.Text";
            this.cbo_Member.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cbo_Member_DrawItem);
            this.cbo_Member.SelectionChangeCommitted += new System.EventHandler(this.cbo_Member_SelectionChangeCommitted);
            // 
            // cbo_Drives
            // 
            this.cbo_Drives.DisplayMember = "CustComboItem.Text";
            this.cbo_Drives.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbo_Drives.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbo_Drives.FormattingEnabled = true;
            this.cbo_Drives.Items.AddRange(new object[] {
            resources.GetString("cbo_Drives.Items"),
            resources.GetString("cbo_Drives.Items1"),
            resources.GetString("cbo_Drives.Items2")});
            resources.ApplyResources(this.cbo_Drives, "cbo_Drives");
            this.cbo_Drives.Name = "cbo_Drives";
            this.cbo_Drives.ValueMember = "CustComboItem.Text";
            this.cbo_Drives.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cbo_Drives_DrawItem);
            this.cbo_Drives.SelectionChangeCommitted += new System.EventHandler(this.cbo_Drives_SelectionChangeCommitted);
            // 
            // btn_SelectSpecificParamater
            // 
            resources.ApplyResources(this.btn_SelectSpecificParamater, "btn_SelectSpecificParamater");
            this.btn_SelectSpecificParamater.Name = "btn_SelectSpecificParamater";
            this.btn_SelectSpecificParamater.UseVisualStyleBackColor = true;
            this.btn_SelectSpecificParamater.Click += new System.EventHandler(this.btn_SelectSpecificParamater_Click);
            // 
            // txt_Paramater
            // 
            resources.ApplyResources(this.txt_Paramater, "txt_Paramater");
            this.txt_Paramater.Name = "txt_Paramater";
            this.txt_Paramater.TextChanged += new System.EventHandler(this.txt_Paramater_TextChanged);
            // 
            // lbl_Affects
            // 
            resources.ApplyResources(this.lbl_Affects, "lbl_Affects");
            this.lbl_Affects.Name = "lbl_Affects";
            // 
            // lbl_legendName
            // 
            resources.ApplyResources(this.lbl_legendName, "lbl_legendName");
            this.lbl_legendName.Name = "lbl_legendName";
            // 
            // lbl_objectType
            // 
            resources.ApplyResources(this.lbl_objectType, "lbl_objectType");
            this.lbl_objectType.Name = "lbl_objectType";
            // 
            // lbl_use
            // 
            resources.ApplyResources(this.lbl_use, "lbl_use");
            this.lbl_use.Name = "lbl_use";
            // 
            // txt_legendNameOverride
            // 
            resources.ApplyResources(this.txt_legendNameOverride, "txt_legendNameOverride");
            this.txt_legendNameOverride.Name = "txt_legendNameOverride";
            this.txt_legendNameOverride.TextChanged += new System.EventHandler(this.txt_legendNameOverride_TextChanged);
            // 
            // cbo_Source
            // 
            this.cbo_Source.DisplayMember = "CustComboItem.Text";
            this.cbo_Source.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbo_Source.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbo_Source.FormattingEnabled = true;
            this.cbo_Source.Items.AddRange(new object[] {
            resources.GetString("cbo_Source.Items"),
            resources.GetString("cbo_Source.Items1"),
            resources.GetString("cbo_Source.Items2"),
            resources.GetString("cbo_Source.Items3")});
            resources.ApplyResources(this.cbo_Source, "cbo_Source");
            this.cbo_Source.Name = "cbo_Source";
            this.cbo_Source.ValueMember = "CustComboItem.Text";
            this.cbo_Source.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cbo_Source_DrawItem);
            this.cbo_Source.SelectionChangeCommitted += new System.EventHandler(this.cbo_Source_SelectionChangeCommitted);
            // 
            // chk_ShowInProperties
            // 
            resources.ApplyResources(this.chk_ShowInProperties, "chk_ShowInProperties");
            this.chk_ShowInProperties.Checked = true;
            this.chk_ShowInProperties.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chk_ShowInProperties.LinkStlye = 0;
            this.chk_ShowInProperties.Name = "chk_ShowInProperties";
            this.chk_ShowInProperties.SizeToParent = false;
            this.chk_ShowInProperties.UnderlineColour = System.Drawing.Color.Empty;
            this.chk_ShowInProperties.UseVisualStyleBackColor = true;
            this.chk_ShowInProperties.CheckedChanged += new System.EventHandler(this.chk_ShowInProperties_CheckedChanged);
            // 
            // chk_showInCell
            // 
            resources.ApplyResources(this.chk_showInCell, "chk_showInCell");
            this.chk_showInCell.BackColor = System.Drawing.SystemColors.Window;
            this.chk_showInCell.Checked = true;
            this.chk_showInCell.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chk_showInCell.LinkStlye = 0;
            this.chk_showInCell.Name = "chk_showInCell";
            this.chk_showInCell.SizeToParent = false;
            this.chk_showInCell.UnderlineColour = System.Drawing.Color.Empty;
            this.chk_showInCell.UseVisualStyleBackColor = false;
            this.chk_showInCell.CheckedChanged += new System.EventHandler(this.chk_showInCell_CheckedChanged);
            // 
            // frmTaskProperties
            // 
            this.AcceptButton = this.btn_Apply;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Btn_Close;
            this.Controls.Add(this.pnl_parameterProperties);
            this.Controls.Add(this.cbo_properties);
            this.Controls.Add(this.lst_ChoosenProperties);
            this.Controls.Add(this.lbl_TaskPropertiesAbstract);
            this.Controls.Add(this.btn_PropertOrder_Add);
            this.Controls.Add(this.Btn_Close);
            this.Controls.Add(this.btn_Apply);
            this.Controls.Add(this.btn_PropertOrder_Remove);
            this.Controls.Add(this.btn_PropertOrder_Down);
            this.Controls.Add(this.btn_PropertOrder_UP);
            this.Controls.Add(this.lbl_caption_showFields);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTaskProperties";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmTaskProperties_FormClosing);
            this.Load += new System.EventHandler(this.frmTaskProperties_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmTaskProperties_HelpRequested);
            this.Resize += new System.EventHandler(this.frmTaskProperties_Resize);
            this.pnl_parameterProperties.ResumeLayout(false);
            this.pnl_parameterProperties.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbl_caption_showFields;
        private System.Windows.Forms.Button btn_PropertOrder_UP;
        private System.Windows.Forms.Button btn_PropertOrder_Down;
        private System.Windows.Forms.Button btn_PropertOrder_Remove;
        private System.Windows.Forms.Button btn_PropertOrder_Add;
        private System.Windows.Forms.Button Btn_Close;
        private System.Windows.Forms.Button btn_Apply;
        private System.Windows.Forms.ImageList IML_buttons;
        private System.Windows.Forms.Label lbl_TaskPropertiesAbstract;
        private System.Windows.Forms.ListBox lst_ChoosenProperties;
        private System.Windows.Forms.ComboBox cbo_properties;
        private System.Windows.Forms.Panel pnl_parameterProperties;
        private System.Windows.Forms.Label lbl_legendName;
        private System.Windows.Forms.Label lbl_objectType;
        private System.Windows.Forms.Label lbl_use;
        private System.Windows.Forms.TextBox txt_legendNameOverride;
        private System.Windows.Forms.ComboBox cbo_Source;
        private System.Windows.Forms.ComboBox cbo_Member;
        private System.Windows.Forms.ComboBox cbo_Drives;
        private System.Windows.Forms.Button btn_SelectSpecificParamater;
        private System.Windows.Forms.TextBox txt_Paramater;
        private System.Windows.Forms.Label lbl_Affects;
        private PowerNet3.User_Controls.ScalableCheckBox chk_showInCell;
        private PowerNet3.User_Controls.ScalableCheckBox chk_ShowInProperties;
    }
}
