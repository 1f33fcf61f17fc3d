namespace PowerNet3
{
    partial class frm_itemSelector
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm_itemSelector));
            this.lstCodes = new System.Windows.Forms.ListBox();
            this.lbl_tagLine = new System.Windows.Forms.Label();
            this.btn_ok = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.trv_CostCentres = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.lsv_UDF = new System.Windows.Forms.ListView();
            this.ch_name = new System.Windows.Forms.ColumnHeader();
            this.ch_objType = new System.Windows.Forms.ColumnHeader();
            this.ch_ValueType = new System.Windows.Forms.ColumnHeader();
            this.ch_ValueTypeNumber = new System.Windows.Forms.ColumnHeader();
            this.lbl_info = new System.Windows.Forms.Label();
            this.flp_OKCancel = new System.Windows.Forms.FlowLayoutPanel();
            this.flp_OKCancel.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstCodes
            // 
            resources.ApplyResources(this.lstCodes, "lstCodes");
            this.lstCodes.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lstCodes.FormattingEnabled = true;
            this.lstCodes.Name = "lstCodes";
            this.lstCodes.TabStop = false;
            this.lstCodes.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lstCodes_DrawItem);
            this.lstCodes.SelectedIndexChanged += new System.EventHandler(this.lstCodes_SelectedIndexChanged);
            // 
            // lbl_tagLine
            // 
            resources.ApplyResources(this.lbl_tagLine, "lbl_tagLine");
            this.lbl_tagLine.Name = "lbl_tagLine";
            // 
            // btn_ok
            // 
            resources.ApplyResources(this.btn_ok, "btn_ok");
            this.btn_ok.Image = UI_Images.Checkmark16;
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Tag = "Checkmark";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // btn_cancel
            // 
            resources.ApplyResources(this.btn_cancel, "btn_cancel");
            this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_cancel.Image = UI_Images.Delete16;
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Tag = "Delete";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // trv_CostCentres
            // 
            resources.ApplyResources(this.trv_CostCentres, "trv_CostCentres");
            this.trv_CostCentres.ImageList = this.imageList1;
            this.trv_CostCentres.Name = "trv_CostCentres";
            this.trv_CostCentres.TabStop = false;
            this.trv_CostCentres.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trv_CostCentres_AfterSelect);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.imageList1, "imageList1");
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // lsv_UDF
            // 
            resources.ApplyResources(this.lsv_UDF, "lsv_UDF");
            this.lsv_UDF.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ch_name,
            this.ch_objType,
            this.ch_ValueType,
            this.ch_ValueTypeNumber});
            this.lsv_UDF.FullRowSelect = true;
            this.lsv_UDF.HideSelection = false;
            this.lsv_UDF.MultiSelect = false;
            this.lsv_UDF.Name = "lsv_UDF";
            this.lsv_UDF.TabStop = false;
            this.lsv_UDF.UseCompatibleStateImageBehavior = false;
            this.lsv_UDF.View = System.Windows.Forms.View.Details;
            this.lsv_UDF.SelectedIndexChanged += new System.EventHandler(this.lsv_UDF_SelectedIndexChanged);
            this.lsv_UDF.Resize += new System.EventHandler(this.lsv_UDF_Resize);
            // 
            // ch_name
            // 
            resources.ApplyResources(this.ch_name, "ch_name");
            // 
            // ch_objType
            // 
            resources.ApplyResources(this.ch_objType, "ch_objType");
            // 
            // ch_ValueType
            // 
            resources.ApplyResources(this.ch_ValueType, "ch_ValueType");
            // 
            // ch_ValueTypeNumber
            // 
            resources.ApplyResources(this.ch_ValueTypeNumber, "ch_ValueTypeNumber");
            // 
            // lbl_info
            // 
            resources.ApplyResources(this.lbl_info, "lbl_info");
            this.lbl_info.Name = "lbl_info";
            // 
            // flp_OKCancel
            // 
            resources.ApplyResources(this.flp_OKCancel, "flp_OKCancel");
            this.flp_OKCancel.Controls.Add(this.btn_cancel);
            this.flp_OKCancel.Controls.Add(this.btn_ok);
            this.flp_OKCancel.Name = "flp_OKCancel";
            // 
            // frm_itemSelector
            // 
            this.AcceptButton = this.btn_ok;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.btn_cancel;
            this.Controls.Add(this.lbl_tagLine);
            this.Controls.Add(this.lstCodes);
            this.Controls.Add(this.trv_CostCentres);
            this.Controls.Add(this.flp_OKCancel);
            this.Controls.Add(this.lsv_UDF);
            this.Controls.Add(this.lbl_info);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frm_itemSelector";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frm_itemSelector_FormClosing);
            this.Load += new System.EventHandler(this.frm_itemSelector_Load);
            this.Shown += new System.EventHandler(this.frm_itemSelector_Shown);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frm_itemSelector_HelpRequested);
            this.Resize += new System.EventHandler(this.frm_itemSelector_Resize);
            this.flp_OKCancel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ListBox lstCodes;
        private System.Windows.Forms.Label lbl_tagLine;
        private System.Windows.Forms.Button btn_ok;
        private System.Windows.Forms.Button btn_cancel;
        private System.Windows.Forms.TreeView trv_CostCentres;
        private System.Windows.Forms.ListView lsv_UDF;
        private System.Windows.Forms.ColumnHeader ch_name;
        private System.Windows.Forms.ColumnHeader ch_objType;
        private System.Windows.Forms.ColumnHeader ch_ValueType;
        private System.Windows.Forms.ColumnHeader ch_ValueTypeNumber;
        private System.Windows.Forms.Label lbl_info;
        private System.Windows.Forms.FlowLayoutPanel flp_OKCancel;
        private System.Windows.Forms.ImageList imageList1;
    }
}
