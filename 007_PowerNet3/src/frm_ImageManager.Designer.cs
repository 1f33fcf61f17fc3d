using System;
using System.Windows.Forms;
namespace PowerNet3
{
    partial class frm_ImageManager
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm_ImageManager));
            this.lsv_images = new System.Windows.Forms.ListView();
            this.iml_LibraryImages = new System.Windows.Forms.ImageList(this.components);
            this.btn_PropertOrder_Add = new System.Windows.Forms.Button();
            this.btn_PropertOrder_Remove = new System.Windows.Forms.Button();
            this.btn_PropertOrder_Down = new System.Windows.Forms.Button();
            this.btn_PropertOrder_UP = new System.Windows.Forms.Button();
            this.btn_Apply = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.openFileDialogImg = new System.Windows.Forms.OpenFileDialog();
            this.txt_DescriptionEdit = new System.Windows.Forms.TextBox();
            this.lbl_height = new System.Windows.Forms.Label();
            this.lbl_width = new System.Windows.Forms.Label();
            this.btn_linkHnW = new System.Windows.Forms.Button();
            this.gb_imageSize = new System.Windows.Forms.GroupBox();
            this.NUD_Width = new System.Windows.Forms.NumericUpDown();
            this.NUD_Height = new System.Windows.Forms.NumericUpDown();
            this.btn_saveAs = new System.Windows.Forms.Button();
            this.btn_load = new System.Windows.Forms.Button();
            this.saveFileDialogImg = new System.Windows.Forms.SaveFileDialog();
            this.lbl_listDescription = new System.Windows.Forms.Label();
            this.txt_listDescription = new System.Windows.Forms.TextBox();
            this.lbl_filename = new System.Windows.Forms.Label();
            this.lbl_filenameCaption = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.gb_imageSize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NUD_Width)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUD_Height)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // lsv_images
            // 
            resources.ApplyResources(this.lsv_images, "lsv_images");
            this.lsv_images.AutoArrange = false;
            this.tableLayoutPanel1.SetColumnSpan(this.lsv_images, 2);
            this.lsv_images.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lsv_images.HideSelection = false;
            this.lsv_images.MultiSelect = false;
            this.lsv_images.Name = "lsv_images";
            this.lsv_images.ShowGroups = false;
            this.lsv_images.SmallImageList = this.iml_LibraryImages;
            this.lsv_images.TabStop = false;
            this.lsv_images.UseCompatibleStateImageBehavior = false;
            this.lsv_images.View = System.Windows.Forms.View.List;
            this.lsv_images.SelectedIndexChanged += new System.EventHandler(this.lsv_images_SelectedIndexChanged);
            this.lsv_images.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lsv_images_MouseClick);
            // 
            // iml_LibraryImages
            // 
            this.iml_LibraryImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.iml_LibraryImages, "iml_LibraryImages");
            this.iml_LibraryImages.TransparentColor = System.Drawing.Color.Transparent;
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
            // btn_PropertOrder_Remove
            // 
            this.btn_PropertOrder_Remove.Image = global::PowerNet3.UI_Images.MinusRed16;
            resources.ApplyResources(this.btn_PropertOrder_Remove, "btn_PropertOrder_Remove");
            this.btn_PropertOrder_Remove.Name = "btn_PropertOrder_Remove";
            this.btn_PropertOrder_Remove.Tag = "MinusRed";
            this.btn_PropertOrder_Remove.UseVisualStyleBackColor = true;
            this.btn_PropertOrder_Remove.Click += new System.EventHandler(this.btn_PropertOrder_Remove_Click);
            // 
            // btn_PropertOrder_Down
            // 
            this.btn_PropertOrder_Down.Image = global::PowerNet3.UI_Images.ArrowDownBlue16;
            resources.ApplyResources(this.btn_PropertOrder_Down, "btn_PropertOrder_Down");
            this.btn_PropertOrder_Down.Name = "btn_PropertOrder_Down";
            this.btn_PropertOrder_Down.Tag = "ArrowDownBlue";
            this.btn_PropertOrder_Down.UseVisualStyleBackColor = true;
            this.btn_PropertOrder_Down.Click += new System.EventHandler(this.btn_PropertOrder_Down_Click);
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
            // btn_Apply
            // 
            resources.ApplyResources(this.btn_Apply, "btn_Apply");
            this.btn_Apply.Image = global::PowerNet3.UI_Images.Checkmark16;
            this.btn_Apply.Name = "btn_Apply";
            this.btn_Apply.Tag = "Checkmark";
            this.btn_Apply.UseVisualStyleBackColor = true;
            this.btn_Apply.Click += new System.EventHandler(this.btn_Apply_Click);
            // 
            // btn_Cancel
            // 
            resources.ApplyResources(this.btn_Cancel, "btn_Cancel");
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Image = global::PowerNet3.UI_Images.Delete16;
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Tag = "Delete";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.SizeChanged += new System.EventHandler(this.btn_Cancel_SizeChanged);
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // openFileDialogImg
            // 
            this.openFileDialogImg.FileName = "openFileDialog1";
            resources.ApplyResources(this.openFileDialogImg, "openFileDialogImg");
            this.openFileDialogImg.FilterIndex = 2;
            // 
            // txt_DescriptionEdit
            // 
            this.txt_DescriptionEdit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.txt_DescriptionEdit, "txt_DescriptionEdit");
            this.txt_DescriptionEdit.Name = "txt_DescriptionEdit";
            this.txt_DescriptionEdit.TabStop = false;
            this.txt_DescriptionEdit.Leave += new System.EventHandler(this.txt_DescriptionEdit_Leave);
            // 
            // lbl_height
            // 
            resources.ApplyResources(this.lbl_height, "lbl_height");
            this.lbl_height.Name = "lbl_height";
            // 
            // lbl_width
            // 
            resources.ApplyResources(this.lbl_width, "lbl_width");
            this.lbl_width.Name = "lbl_width";
            // 
            // btn_linkHnW
            // 
            resources.ApplyResources(this.btn_linkHnW, "btn_linkHnW");
            this.btn_linkHnW.Image = global::PowerNet3.UI_Images.Link16;
            this.btn_linkHnW.Name = "btn_linkHnW";
            this.btn_linkHnW.TabStop = false;
            this.btn_linkHnW.Tag = "Link";
            this.btn_linkHnW.UseVisualStyleBackColor = true;
            this.btn_linkHnW.Click += new System.EventHandler(this.btn_linkHnW_Click);
            // 
            // gb_imageSize
            // 
            resources.ApplyResources(this.gb_imageSize, "gb_imageSize");
            this.gb_imageSize.Controls.Add(this.NUD_Width);
            this.gb_imageSize.Controls.Add(this.NUD_Height);
            this.gb_imageSize.Controls.Add(this.btn_linkHnW);
            this.gb_imageSize.Controls.Add(this.lbl_width);
            this.gb_imageSize.Controls.Add(this.lbl_height);
            this.gb_imageSize.Name = "gb_imageSize";
            this.tableLayoutPanel2.SetRowSpan(this.gb_imageSize, 2);
            this.gb_imageSize.TabStop = false;
            // 
            // NUD_Width
            // 
            this.NUD_Width.Increment = new decimal(new int[] {
            8,
            0,
            0,
            0});
            resources.ApplyResources(this.NUD_Width, "NUD_Width");
            this.NUD_Width.Maximum = new decimal(new int[] {
            160,
            0,
            0,
            0});
            this.NUD_Width.Minimum = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.NUD_Width.Name = "NUD_Width";
            this.NUD_Width.TabStop = false;
            this.NUD_Width.Value = new decimal(new int[] {
            16,
            0,
            0,
            0});
            this.NUD_Width.ValueChanged += new System.EventHandler(this.NUD_Width_ValueChanged);
            // 
            // NUD_Height
            // 
            this.NUD_Height.Increment = new decimal(new int[] {
            8,
            0,
            0,
            0});
            resources.ApplyResources(this.NUD_Height, "NUD_Height");
            this.NUD_Height.Maximum = new decimal(new int[] {
            160,
            0,
            0,
            0});
            this.NUD_Height.Minimum = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.NUD_Height.Name = "NUD_Height";
            this.NUD_Height.TabStop = false;
            this.NUD_Height.Value = new decimal(new int[] {
            16,
            0,
            0,
            0});
            this.NUD_Height.ValueChanged += new System.EventHandler(this.NUD_Height_ValueChanged);
            // 
            // btn_saveAs
            // 
            resources.ApplyResources(this.btn_saveAs, "btn_saveAs");
            this.btn_saveAs.Image = global::PowerNet3.UI_Images.SaveAs16;
            this.btn_saveAs.Name = "btn_saveAs";
            this.btn_saveAs.Tag = "SaveAs";
            this.btn_saveAs.UseVisualStyleBackColor = true;
            this.btn_saveAs.Click += new System.EventHandler(this.btn_saveAs_Click);
            // 
            // btn_load
            // 
            resources.ApplyResources(this.btn_load, "btn_load");
            this.btn_load.Image = global::PowerNet3.UI_Images.OpenFolderUp16;
            this.btn_load.Name = "btn_load";
            this.btn_load.Tag = "OpenFolderUp";
            this.btn_load.UseVisualStyleBackColor = true;
            this.btn_load.Click += new System.EventHandler(this.btn_load_Click);
            // 
            // lbl_listDescription
            // 
            resources.ApplyResources(this.lbl_listDescription, "lbl_listDescription");
            this.lbl_listDescription.Name = "lbl_listDescription";
            // 
            // txt_listDescription
            // 
            resources.ApplyResources(this.txt_listDescription, "txt_listDescription");
            this.txt_listDescription.Name = "txt_listDescription";
            this.txt_listDescription.TextChanged += new System.EventHandler(this.txt_listDescription_TextChanged);
            // 
            // lbl_filename
            // 
            resources.ApplyResources(this.lbl_filename, "lbl_filename");
            this.lbl_filename.Name = "lbl_filename";
            // 
            // lbl_filenameCaption
            // 
            resources.ApplyResources(this.lbl_filenameCaption, "lbl_filenameCaption");
            this.lbl_filenameCaption.Name = "lbl_filenameCaption";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.lbl_filenameCaption, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.txt_listDescription, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lbl_filename, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lbl_listDescription, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lsv_images, 0, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.BackColor = System.Drawing.SystemColors.Control;
            this.tableLayoutPanel2.Controls.Add(this.btn_PropertOrder_UP, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.btn_PropertOrder_Down, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.gb_imageSize, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.btn_load, 3, 1);
            this.tableLayoutPanel2.Controls.Add(this.btn_PropertOrder_Add, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.btn_saveAs, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.btn_PropertOrder_Remove, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.btn_Apply, 4, 0);
            this.tableLayoutPanel2.Controls.Add(this.btn_Cancel, 4, 1);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // frm_ImageManager
            // 
            this.AcceptButton = this.btn_Apply;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.tableLayoutPanel2);
            this.Controls.Add(this.txt_DescriptionEdit);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frm_ImageManager";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frm_ImageManager_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frm_ImageManager_HelpRequested);
            this.gb_imageSize.ResumeLayout(false);
            this.gb_imageSize.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NUD_Width)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUD_Height)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
