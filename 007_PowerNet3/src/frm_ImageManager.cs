/*
 * Edits an image collection, meaning an ordered list of image descriptions with a shared pixel
 * size and a collection name, and can make it the image list of the current view. On load the form
 * takes the image list path from the current view definition, falls back to a default file if
 * needed, and loads that file into WorkingCollection. Every edit changes
 * WorkingCollection.DisplayImageList first and then rebuilds the list view and image list from it,
 * so item positions match list positions. Apply points the view definition at the file and saves
 * it, and Cancel empties the collection; both then close the form. Renaming in place is driven by
 * f_ImageinEdit and f_editingImageName: a right-click sets them, and commit or revert clears them.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using PowerNet3;
using static PowerNet3.Managers;

namespace PowerNet3
{
    public partial class frm_ImageManager : System.Windows.Forms.Form
    {

        private ListView lsv_images;
        private Button btn_PropertOrder_Add;
        private Button btn_PropertOrder_Remove;
        private Button btn_PropertOrder_Down;
        private Button btn_PropertOrder_UP;
        private Button btn_Apply;
        private ImageList iml_LibraryImages;
        private Button btn_Cancel;
        /// <summary>
        /// Position in DisplayImageList of the entry whose description is being edited, or -1 when
        /// none is; a right-click sets it and CommittextChange or RevertImageNameChange resets it.
        /// </summary>
        private int f_ImageinEdit = -1;
        private OpenFileDialog openFileDialogImg;
        /// <summary>
        /// True only while the edit box is open; commit and revert check and clear it, so Leave and
        /// Enter cannot apply the same edit twice.
        /// </summary>
        private bool f_editingImageName = false;
        /// <summary>
        /// While true, a change to either size control is copied to the other; LoadImageCollection
        /// turns it off when the stored height and width differ.
        /// </summary>
        private bool f_linkHeightToWidth = true;
        /// <summary>
        /// Holds only a file name, without a directory; Apply joins it to Langs.DocPaths.Images, so
        /// the saved path always lies in the images folder.
        /// </summary>
        private string f_CurrentFilename = String.Empty;
        private TextBox txt_DescriptionEdit;
        private Label lbl_height;
        private Label lbl_width;
        private Button btn_linkHnW;
        private GroupBox gb_imageSize;
        private NumericUpDown NUD_Width;
        private NumericUpDown NUD_Height;
        private Button btn_saveAs;
        private Button btn_load;
        private SaveFileDialog saveFileDialogImg;
        /// <summary>
        /// Apply and Cancel set this to null just before the form closes.
        /// </summary>
        private DisplayImageCollection WorkingCollection = new DisplayImageCollection();
        private Label lbl_listDescription;
        private TextBox txt_listDescription;
        private Label lbl_filename;
        private Label lbl_filenameCaption;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;

        public frm_ImageManager()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        private void frm_ImageManager_Load(object sender, EventArgs e)
        {
            this.Icon = global::PowerNet3.Properties.Resources.ImageIcon;
            // Fonts and button images are scaled for the current view definition before any
            // content is filled in.
            PowerNetViewDefinition vd= ViewManager.GetCurrentViewDefinition();
            ViewManager.ScaleFontAndImages(this, vd);
                        
            f_CurrentFilename = System.IO.Path.GetFileName(vd.ImageListPath);

            // If the stored path has no file name or the file does not exist, the default file in
            // the images folder is used, and that path is written back into the view definition.
            if (f_CurrentFilename == String.Empty || !System.IO.File.Exists(vd.ImageListPath))  // default to locals images, load from system folders.
            {
                vd.ImageListPath = Langs.DocPaths.Images + "DefaultImages.dic";
                f_CurrentFilename = System.IO.Path.GetFileName(vd.ImageListPath);
                WorkingCollection.CollectionName = "Default Images";
                // Saves the freshly constructed collection under the name "Default Images" so that
                // a file exists for the load at 413.
                WorkingCollection.Save();
            }

            txt_listDescription.Text = WorkingCollection.CollectionName;
            lbl_filename.Text = f_CurrentFilename;
            Managers.ViewManager.TrimToScreenSize(this);
            // Reads the path from the view definition again, so it picks up the default path
            // written at 404.
            LoadImageCollection(Managers.ViewManager.GetCurrentViewDefinition().ImageListPath);

        }
        
        /// <summary>
        /// Loads a collection file into WorkingCollection and refreshes the size controls and the
        /// list view; btn_load_Click ignores the return value.
        /// </summary>
        private bool LoadImageCollection(string pathname)
        {
            WorkingCollection.Load(pathname);
            if (WorkingCollection == null) return false;

            // A file with no entries gets an empty list, so later Add, Clear and the populate loop
            // have a list to work on.
            if (WorkingCollection.DisplayImageList == null) WorkingCollection.DisplayImageList = new List<DisplayImageCollection.ImageDescription>();
            // Sets the image size without rebuilding, because the rebuild happens at 433.
            ResizeImageList(WorkingCollection.ImageHeight, WorkingCollection.ImageWidth, false);

            // Linking must be off before the values are assigned. For a stored size of 16x32 with
            // linking on, setting the height to 16 copies it to the width, and then setting the
            // width to 32 copies it to the height, ending at 32x32.
            if (WorkingCollection.ImageHeight != WorkingCollection.ImageWidth)
            {
                f_linkHeightToWidth = false;
                btn_linkHnW.Tag = "LinkForbid";
                Managers.ViewManager.SetimageForControlType(btn_linkHnW, null);
            }
            // Each assignment raises ValueChanged, which rebuilds the list and writes the value
            // back. The values must lie within the designer's range of 8 to 160, or NumericUpDown
            // throws.
            NUD_Height.Value = WorkingCollection.ImageHeight;
            NUD_Width.Value = WorkingCollection.ImageWidth;
            PopulateListViewFromDescriptiveList(WorkingCollection.DisplayImageList, lsv_images);
            // save the filename for later, use it on the listview and apply update so that we load these as the view image later.
            f_CurrentFilename = System.IO.Path.GetFileName(pathname);
            txt_listDescription.Text = WorkingCollection.CollectionName;
            return true;
        }
        
        private void btn_saveAs_Click(object sender, EventArgs e)
        {
            saveFileDialogImg.Title = Langs.GT("SaveFileAsDialogPrompt");
            saveFileDialogImg.DefaultExt = ".dic";
            saveFileDialogImg.Filter = "Network Viewer Image Collection | *.dic";
            saveFileDialogImg.AddExtension = true;
            saveFileDialogImg.InitialDirectory = Langs.DocPaths.Images;
            saveFileDialogImg.OverwritePrompt = true;
            saveFileDialogImg.FileName = Langs.GT("NewFile");
            if (saveFileDialogImg.ShowDialog() == DialogResult.OK)
            {
                // The size shown in the controls is written into the collection before saving, so
                // the file records the current size.
                WorkingCollection.ImageHeight = (int)NUD_Height.Value;
                WorkingCollection.ImageWidth = (int)NUD_Width.Value;
                f_CurrentFilename = System.IO.Path.GetFileName(saveFileDialogImg.FileName);
                // Saves to the chosen directory. Only the file name is kept afterwards, so a later
                // Apply refers to a file of that name in the images folder.
                WorkingCollection.Save(System.IO.Path.GetDirectoryName(saveFileDialogImg.FileName), f_CurrentFilename);
                f_CurrentFilename = System.IO.Path.GetFileName(saveFileDialogImg.FileName);
                lbl_filename.Text = f_CurrentFilename;
            }
        }

        /// <summary>
        /// Rebuilds the list view and the image list together, so list entry i, image i and item i
        /// always agree. Image files are read through WorkingCollection whatever list is passed.
        /// Each item's key is the entry's stored index, and its text numbers from 1: the third
        /// entry, "Router", shows "(3) Router" with image 2.
        /// </summary>
        private void PopulateListViewFromDescriptiveList(List<DisplayImageCollection.ImageDescription> Descriptions, ListView LS)
        {
            LS.Clear();
            iml_LibraryImages.Images.Clear();

            DisplayImageCollection ImageCollection = WorkingCollection;
            int i=0;
            foreach (DisplayImageCollection.ImageDescription id in Descriptions)
            {
                iml_LibraryImages.Images.Add(ImageCollection.GetImageFromFile(id.Path));
                LS.Items.Add(id.index.ToString(), FormatImageDisplayName(i+1,id.Description), i);
                i++;
            }
        }

        private string FormatImageDisplayName(int indx, string desc)
        {
            return "(" + indx.ToString() + ") " + desc;
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            // Both lists are emptied before the reference is dropped, and the dialog returns
            // Cancel.
            WorkingCollection.DisplayImageList.Clear(); WorkingCollection.DisplayImages.Clear();
            WorkingCollection = null;
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void btn_Apply_Click(object sender, EventArgs e)
        {

            // Points the current view definition at the images folder plus the current file name,
            // then saves the collection.
            Managers.ViewManager.GetCurrentViewDefinition().ImageListPath = Langs.DocPaths.Images + f_CurrentFilename;
            WorkingCollection.Save();
            WorkingCollection = null;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void lsv_images_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The move buttons are enabled only where a neighbour exists, which keeps index-1 and
            // index+1 in range in the move handlers. With a single item, only Remove is enabled.
            if (lsv_images.SelectedItems.Count == 0)
            {
                btn_PropertOrder_UP.Enabled = false;
                btn_PropertOrder_Down.Enabled = false;
                btn_PropertOrder_Remove.Enabled = false;
            }
            else
            {
                int maxindex = lsv_images.Items.Count - 1;
                int index = lsv_images.SelectedItems[0].Index;
                btn_PropertOrder_UP.Enabled = true;
                btn_PropertOrder_Down.Enabled = true;
                btn_PropertOrder_Remove.Enabled = true;
                if (index == 0)
                {
                    btn_PropertOrder_UP.Enabled = false;
                }
                if (index == maxindex)
                {
                    btn_PropertOrder_Down.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Swaps the selected entry with the one above it and rebuilds the view. The rebuild clears
        /// the items, so the moved item is selected again at its new position. For example,
        /// selecting index 3 swaps entries 2 and 3 and then selects item 2.
        /// </summary>
        private void btn_PropertOrder_UP_Click(object sender, EventArgs e)
        {
            if (lsv_images == null) return;
            if (lsv_images.SelectedItems.Count == 0) return;
            int index = lsv_images.SelectedItems[0].Index;
            DisplayImageCollection.ImageDescription s = WorkingCollection.DisplayImageList[index - 1];
            WorkingCollection.DisplayImageList[index - 1] = WorkingCollection.DisplayImageList[index];
            WorkingCollection.DisplayImageList[index] = s;
            PopulateListViewFromDescriptiveList(WorkingCollection.DisplayImageList, lsv_images);
            lsv_images.Items[index - 1].Selected = true;
            lsv_images.Items[index - 1].EnsureVisible();
            lsv_images.Focus();
        }

        /// <summary>
        /// Mirrors the Up handler, swapping the entry with the one below it and selecting index+1.
        /// </summary>
        private void btn_PropertOrder_Down_Click(object sender, EventArgs e)
        {
            if (lsv_images == null) return;
            if (lsv_images.SelectedItems.Count == 0) return;
            int index = lsv_images.SelectedItems[0].Index;
            DisplayImageCollection.ImageDescription s = WorkingCollection.DisplayImageList[index];
            WorkingCollection.DisplayImageList[index] = WorkingCollection.DisplayImageList[index + 1];
            WorkingCollection.DisplayImageList[index + 1] = s;
            PopulateListViewFromDescriptiveList(WorkingCollection.DisplayImageList, lsv_images);
            lsv_images.Items[index + 1].Selected = true;
            lsv_images.Items[index + 1].EnsureVisible();
            lsv_images.Focus();
        }

        private void btn_PropertOrder_Add_Click(object sender, EventArgs e)
        {
            if (lsv_images == null) return;

            // The file dialog is shared with btn_load_Click, so its filter, filter index, title
            // and file name are set again each time.
            DialogFilterHelper DFH = new DialogFilterHelper();
            openFileDialogImg.Filter = DFH.GetAllKnownImageFormatsAsFilterText();
            openFileDialogImg.FilterIndex = 1;
            openFileDialogImg.FileName = "";
            openFileDialogImg.Title = Langs.GT("ImportImageBrowser");
            openFileDialogImg.Multiselect = true;

            if (openFileDialogImg.ShowDialog() == DialogResult.OK)
            {
                // This separate collection is used only to read the image files.
                DisplayImageCollection ImageCollection = new DisplayImageCollection();
                foreach (string filename in openFileDialogImg.FileNames)
                {
                    DisplayImageCollection.ImageDescription id = new DisplayImageCollection.ImageDescription();
                    id.Path = filename;
                    id.Description = System.IO.Path.GetFileNameWithoutExtension(id.Path);
                    // Taking the count before adding makes the new entry's position, stored index
                    // and image index the same. With 5 entries, a new file gets index 5 and shows
                    // as "(6) name".
                    int indx = WorkingCollection.DisplayImageList.Count;
                    id.index = indx;
                    WorkingCollection.DisplayImageList.Add(id);
                    iml_LibraryImages.Images.Add(ImageCollection.GetImageFromFile(id.Path));
                    // Items are appended directly rather than rebuilt, using the same "(n)
                    // description" format as FormatImageDisplayName.
                    lsv_images.Items.Add(id.index.ToString(), "(" + (indx + 1).ToString() + ") " + id.Description, indx);
                    lsv_images.Items[indx].EnsureVisible();
                }

                lsv_images.Focus();
            }

        }

        private void btn_PropertOrder_Remove_Click(object sender, EventArgs e)
        {
            if (lsv_images == null) return;
            if (lsv_images.SelectedItems.Count == 0) return;
            int index = lsv_images.SelectedItems[0].Index;
            // After the removal and rebuild, the view scrolls to the item just above the removed
            // one, or to the first item; no item is left selected.
            WorkingCollection.DisplayImageList.RemoveAt(index);
            PopulateListViewFromDescriptiveList(WorkingCollection.DisplayImageList, lsv_images);
            if (index == 0)
            {
                if (lsv_images.Items.Count < 1) { /* nothing to do */ } else { lsv_images.Items[0].EnsureVisible(); }// could be empty...
            }
            else
            {
                lsv_images.Items[index - 1].EnsureVisible();
            }
        }

        /// <summary>
        /// A right-click on an item lays txt_DescriptionEdit over the item's text, to the right of
        /// its icon. With an icon width of 16, the box starts 20 px into the item's bounds, is the
        /// bounds width minus 20 wide, and is 17 px high.
        /// </summary>
        private void lsv_images_MouseClick(object sender, MouseEventArgs e)
        {
            ListView LS = sender as ListView;
            if (e.Button == MouseButtons.Right)
            {
                ListViewHitTestInfo h = LS.HitTest(e.Location);
                if (h.Item == null) return;
                f_ImageinEdit = h.Item.Index;
                // Item bounds are relative to the list view, so the list view's Top and Left are
                // added to place the box, which belongs to the form.
                txt_DescriptionEdit.Top = lsv_images.Top + h.Item.Bounds.Top + 2;
                txt_DescriptionEdit.Left = lsv_images.Left + (int)NUD_Width.Value+4 + h.Item.Bounds.Left;
                txt_DescriptionEdit.Height = (int)NUD_Height.Value + 1;
                txt_DescriptionEdit.Width = h.Item.Bounds.Width - ((int)NUD_Width.Value + 4);
                txt_DescriptionEdit.Text = WorkingCollection.DisplayImageList[f_ImageinEdit].Description;
                txt_DescriptionEdit.Visible = true;
                txt_DescriptionEdit.Focus();
                f_editingImageName = true;
            }
        }

        /// <summary>
        /// Moving focus away from the edit box commits the edit.
        /// </summary>
        private void txt_DescriptionEdit_Leave(object sender, EventArgs e)
        {
            if (f_editingImageName) CommittextChange();
        }


        private void CommittextChange()
        {
            // The flag is cleared first, so a Leave raised while the box is hidden or the list is
            // rebuilt returns at once.
            if (!f_editingImageName) return;
            f_editingImageName = false;
            WorkingCollection.DisplayImageList[f_ImageinEdit].Description = txt_DescriptionEdit.Text;
            lsv_images.Items[f_ImageinEdit].Name = FormatImageDisplayName( f_ImageinEdit, txt_DescriptionEdit.Text);
            txt_DescriptionEdit.Visible = false;
            // The rebuild shows the new description from the list.
            PopulateListViewFromDescriptiveList(WorkingCollection.DisplayImageList, lsv_images);
            lsv_images.Items[f_ImageinEdit].EnsureVisible();
            f_ImageinEdit = -1;
        }

        /// <summary>
        /// Closes the edit box without storing anything. The typed text was never written to the
        /// list, so the rebuild shows the old description.
        /// </summary>
        private void RevertImageNameChange()
        {
            if (!f_editingImageName) return;
            f_editingImageName = false;
            txt_DescriptionEdit.Visible = false;
            PopulateListViewFromDescriptiveList(WorkingCollection.DisplayImageList, lsv_images);
            lsv_images.Items[f_ImageinEdit].EnsureVisible();            
            f_ImageinEdit = -1;
        }

        private void btn_linkHnW_Click(object sender, EventArgs e)
        {
            if (f_linkHeightToWidth)
            {
                f_linkHeightToWidth = false;
                // The Tag names the button's icon, as the designer's Tags do. It is set before
                // SetimageForControlType is called with the button, and turning the link back on
                // does not equalise the values until one of them next changes.
                btn_linkHnW.Tag = "LinkForbid";
            }
            else
            {
                btn_linkHnW.Tag = "Link";
                f_linkHeightToWidth = true;
            }
            Managers.ViewManager.SetimageForControlType(btn_linkHnW, null);
        }

        private void NUD_Height_ValueChanged(object sender, EventArgs e)
        {
            if (f_linkHeightToWidth)
            {
                // With linking on, this assignment raises NUD_Width_ValueChanged, which copies the
                // same value back. Since the value is unchanged, no further event follows, but the
                // list is rebuilt once in each handler.
                NUD_Width.Value = NUD_Height.Value;
            }
            ResizeImageList((int)NUD_Height.Value, (int)NUD_Width.Value, true);
            WorkingCollection.ImageHeight = (int)NUD_Height.Value;
        }

        private void NUD_Width_ValueChanged(object sender, EventArgs e)
        {
            if (f_linkHeightToWidth)
            {
                NUD_Height.Value = NUD_Width.Value;
            }
            ResizeImageList((int)NUD_Height.Value, (int)NUD_Width.Value, true);
            WorkingCollection.ImageWidth = (int)NUD_Width.Value;
        }

        /// <summary>
        /// Sets the pixel size of the image list. With RePopulateNow set, the images are added
        /// again at the new size by rebuilding the list.
        /// </summary>
        private void ResizeImageList(int newHeight, int newWidth, bool RePopulateNow)
        {
            iml_LibraryImages.ImageSize = new Size(newWidth, newHeight);
            if (RePopulateNow)// re populate the list	
            {
                PopulateListViewFromDescriptiveList(WorkingCollection.DisplayImageList, lsv_images);
            }
        }

        private void btn_load_Click(object sender, EventArgs e)
        {
            openFileDialogImg.Filter = "Network Viewer Images Collection | *.dic";
            openFileDialogImg.Title = Langs.GT("ImportImageCollectionBrowser");
            openFileDialogImg.InitialDirectory = Langs.DocPaths.Images;
            openFileDialogImg.FileName = "";
            if (openFileDialogImg.ShowDialog() == DialogResult.OK)
            {
                // LoadImageCollection already sets f_CurrentFilename but does not update the
                // label, so the label is set here.
                LoadImageCollection(openFileDialogImg.FileName);
                f_CurrentFilename = System.IO.Path.GetFileName(openFileDialogImg.FileName);
                lbl_filename.Text = f_CurrentFilename;
            }
        }

        private void txt_listDescription_TextChanged(object sender, EventArgs e)
        {
            // An empty box leaves the previous collection name in place, so clearing the text
            // never blanks the name.
            if (txt_listDescription.Text.Length > 0)
                WorkingCollection.CollectionName = txt_listDescription.Text;
        }

        private void frm_ImageManager_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Opens the localised help target through the shell and marks the request as handled.
            System.Diagnostics.Process.Start(Langs.GT("helpURL_ImageManager"));
            hlpevent.Handled = true;
        }

        /// <summary>
        /// While a description is being edited, Enter commits the edit and returns true. This
        /// consumes the key, so Form's own handling never clicks the AcceptButton (Apply).
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (f_editingImageName)
            {
                if (keyData == Keys.Enter || keyData == Keys.Return)
                {
                    CommittextChange();
                    return true;
                }
                else if (keyData == Keys.Escape)
                {
                    // Escape reverts the edit and returns without calling the base method, so the
                    // CancelButton is not triggered and the form stays open.
                    RevertImageNameChange();
                    return false;
                }
                else return base.ProcessDialogKey(keyData);
            }
            else
            {
                return base.ProcessDialogKey(keyData);
            }
        }

        /// <summary>
        /// Keeps Apply and the four list buttons the same size as Cancel whenever Cancel is
        /// resized, for example by scaling.
        /// </summary>
        private void btn_Cancel_SizeChanged(object sender, EventArgs e)
        {
            Button B = sender as Button;
            Size S = B.Size;
            btn_Apply.Size = S;
            btn_PropertOrder_UP.Size = S;
            btn_PropertOrder_Down.Size = S;
            btn_PropertOrder_Add.Size = S;
            btn_PropertOrder_Remove.Size = S;
        }
    }
}
