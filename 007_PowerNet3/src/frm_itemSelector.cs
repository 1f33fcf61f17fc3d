/*
 * Shows one modal picker that lets the user choose a code library from an owner-drawn list, a cost
 * centre from a tree, or a user-defined field from a details list, and returns the chosen name or
 * the caller's default. Each Get...AsString method sets f_mode, hides all three controls, fills
 * and shows the one it needs, and calls SizeFormforMode before ShowDialog, so the form is sized
 * and laid out for that mode before it appears. While a control is filled the OK button is
 * disabled; the selection handlers enable it again, and btn_ok_Click settles the final
 * DialogResult. ResizeContent places the active control between the tag line and the button panel,
 * and each mode's window size is read from and saved to application settings.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Teamplan;
using PowerNet3.Properties;
using static PowerNet3.Managers;
namespace PowerNet3
{
    public partial class frm_itemSelector : Form
    {
        /// <summary>
        /// Picks which control, layout branch and pair of size settings are used.
        /// </summary>
        private enum Mode { Codes, Costs, UDFs };
        /// <summary>
        /// Set by every Get...AsString method before sizing, and read again on closing to choose
        /// which size settings are saved.
        /// </summary>
        private Mode f_mode = Mode.Codes;
        private string f_IconSizeS;
        /// <summary>
        /// Parsed from the string size, so Convert.ToInt32 throws FormatException if
        /// ViewManager.Iconsize is not a whole number; used as the icon square when list items are
        /// drawn.
        /// </summary>
        private int f_IconSizeI;
        private Image CodeLib;
        /// <summary>
        /// Drawn instead of CodeLib for the item that is both selected and focused.
        /// </summary>
        private Image CobelibSelected;
        /// <summary>
        /// Added to imageList1 at index 0, the image index given to the tree's root node.
        /// </summary>
        private Image CostCentre;
        public delegate void NoArguments();

        public frm_itemSelector()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Runs twice per picker: SizeFormforMode calls it directly so scaling and images exist
        /// before measuring, and ShowDialog raises it again as the real Load event.
        /// </summary>
        private void frm_itemSelector_Load(object sender, EventArgs e)
        {
            ViewManager.ScaleFontAndImages(this, null);
            ViewManager.TrimToScreenSize(this);
            GiveFocustoSelectedItem();

            f_IconSizeS = ViewManager.Iconsize;
            f_IconSizeI = Convert.ToInt32(f_IconSizeS);

            CodeLib = ViewManager.GetImageForScale("CodeLib");
            CobelibSelected = ViewManager.GetImageForScale("SelCodeLib");
            CostCentre = ViewManager.GetImageForScale("Cost_Centre");

            lstCodes.ItemHeight = f_IconSizeI + 1;

            // Clearing first keeps the second run from adding CostCentre again, so it stays at
            // index 0.
            imageList1.Images.Clear();
            imageList1.ImageSize = new Size(f_IconSizeI, f_IconSizeI);

            imageList1.Images.Add(CostCentre);

            // Item height follows the font rather than the icon; for example, if "M" measures 15
            // px tall, each row is 21 px.
            lstCodes.ItemHeight = TextRenderer.MeasureText("M", this.Font).Height + 6;

        }
        /// <summary>
        /// If more than one control were visible, the one checked last would keep the focus;
        /// HideAllModalControls leaves only one visible.
        /// </summary>
        private void GiveFocustoSelectedItem()
        {
            if (lstCodes.Visible) lstCodes.Select();
            if (trv_CostCentres.Visible) trv_CostCentres.Select();
            if (lsv_UDF.Visible) lsv_UDF.Select();
        }
        private void HideAllModalControls()
        {
            lstCodes.Visible = false;
            trv_CostCentres.Visible = false;
            lsv_UDF.Visible = false;
        }
        /// <summary>
        /// Gives the bounds for the active picker control: it starts under the tag line and ends
        /// above the info label and the button panel. ResizeContent must set lbl_info.MaximumSize
        /// first, because its width is the divisor here.
        /// </summary>
        private Rectangle CommonControlSize()
        {
            Graphics g = this.CreateGraphics();
            int H1 = (int)g.MeasureString(lbl_tagLine.Text, lbl_tagLine.Font).Height;
            SizeF s = g.MeasureString(lbl_info.Text, lbl_info.Font);                                          // we need to know how "long" the   
            int H2 = (int)s.Height;                                                                           // label-text is - and how tall     
            // Number of wrapped lines in the info label; for example, text 600 px wide with a
            // maximum of 250 px gives Ceiling(2.4) = 3 lines.
            int I2 = (int)Math.Ceiling(s.Width / (double)(lbl_info.MaximumSize.Width));                       // font-size is to compute offset 
            H2 *= I2;
            g.Dispose();
            // The height reduces to flp_OKCancel.Top - H1 - H2; for example, with the panel top at
            // 360, H1 = 20 and three info lines of 15 px, it is 360 - 20 - 45 = 295.
            return new Rectangle(lbl_tagLine.Left, lbl_tagLine.Bottom, CommonControlWidth(), ClientRectangle.Height - (H2+H1+(ClientRectangle.Height - flp_OKCancel.Top)));
        }
        /// <summary>
        /// Keeps the same margin on both sides; a client width of 400 with the tag line at left 12
        /// gives 376.
        /// </summary>
        private int CommonControlWidth()
        {
            return ClientRectangle.Width - (2 * lbl_tagLine.Left);
        }
        /// <summary>
        /// lstCodes.Text is the selected item's text; the caller's default comes back on Cancel, on
        /// closing the window, or when OK was turned into Cancel because a placeholder was chosen.
        /// </summary>
        internal string GetCodeLibraryAsString(string defaultResult, Form Owner, Project MirilioProject)
        {
            f_mode = Mode.Codes;
            this.Text = Langs.GT("frm_Caption_CodePicker");
            this.Icon = Properties.Resources.Codes_x16;
            HideAllModalControls();
            lbl_tagLine.Text = Langs.GT("frm_Select_CodeLibTagLine");

            PopulateListWithCodeLibraries(lstCodes, MirilioProject, defaultResult);
            lstCodes.Visible = true;
            SizeFormforMode(f_mode);

            this.ShowDialog(Owner);
            // Reading DialogResult after ShowDialog returns works because the same instance keeps
            // its controls until it is disposed.
            if (DialogResult == System.Windows.Forms.DialogResult.OK) return lstCodes.Text;
            else return defaultResult;
        }
        /// <summary>
        /// Same as GetCodeLibraryAsString, but shows SortCodeInfo in lbl_info under the list.
        /// </summary>
        internal string GetCodeLibraryAsStringWithSortCodeInfo(string defaultResult, Form Owner, Project MirilioProject, string SortCodeInfo)
        {
            f_mode = Mode.Codes;
            this.Icon = Properties.Resources.Codes_x16;
            HideAllModalControls();
            lbl_tagLine.Text = Langs.GT("frm_Select_CodeLibTagLine");

            // Makes room for the info label; ResizeContent later recomputes the list bounds from
            // the label's measured height.
            lstCodes.Height -= 20;

            PopulateListWithCodeLibraries(lstCodes, MirilioProject, defaultResult);
            
            lbl_info.Top = lstCodes.Top + lstCodes.Height + 5;
            lbl_info.Left = lstCodes.Left;
            lbl_info.Visible = true;
            lbl_info.Text = SortCodeInfo;

            lstCodes.Visible = true;
            SizeFormforMode(f_mode);

            this.ShowDialog(Owner);
            if (DialogResult == System.Windows.Forms.DialogResult.OK) return lstCodes.Text;
            else return defaultResult;
        }
        /// <summary>
        /// Returns the node text kept by btn_ok_Click, so the root node's caption is returned if
        /// the root was chosen.
        /// </summary>
        internal string GetCostCentreAsString(string defaultResult, Form Owner, Project MirilioProject)
        {
            f_mode = Mode.Costs;
            this.Text = Langs.GT("frm_Caption_CostPicker");
            this.Icon = Properties.Resources.Costs_x16;
            HideAllModalControls();
            lbl_tagLine.Text = Langs.GT("frm_Select_CostLibTagLine");

            PopulateTreeWithCostCentres(trv_CostCentres, MirilioProject, defaultResult);
            trv_CostCentres.Visible = true;
            SizeFormforMode(f_mode);

            this.ShowDialog(Owner);
            // A null check is needed here because OK can be pressed with no node selected. The
            // node is the one OK kept: Mono's tree forgets its selection once the dialog is closed.
            TreeNode Chosen = trv_CostCentres.Tag as TreeNode;
            if (DialogResult == System.Windows.Forms.DialogResult.OK && Chosen != null) return Chosen.Text;
            else return defaultResult;
        }
        /// <summary>
        /// Both out values get defaults first, so they are assigned on every return path, including
        /// Cancel.
        /// </summary>
        internal string GetUDFAsString(string defaultResult, Form Owner, Project MirilioProject, bool BarOnly, out ProjectValueDefinition.TaskValueDataType NumericType, out ppObjectType TaskbaseType)
        {
            f_mode = Mode.UDFs;
            NumericType = ProjectValueDefinition.TaskValueDataType.Unkown;
            TaskbaseType = ppObjectType.ppTaskBase;

            this.Text = Langs.GT("frm_Caption_UDFPicker");
            this.Icon = Properties.Resources.UDFx16;

            HideAllModalControls();

            lbl_tagLine.Text = Langs.GT("frm_Select_UDFTagLine");
            lsv_UDF.MultiSelect = false;
            lsv_UDF.View = System.Windows.Forms.View.Details;
            lsv_UDF.Columns[0].Text = Langs.GT("UDF_Name");
            lsv_UDF.Columns[1].Text = Langs.GT("UDF_ObjectType");
            lsv_UDF.Columns[2].Text = Langs.GT("UDF_ValueType");
            lsv_UDF.Columns[3].Text = string.Empty;

            lsv_UDF.Visible = true;

            PopulateListviewWithAvaialbleUDFs(lsv_UDF, MirilioProject, defaultResult, BarOnly);
            SizeFormforMode(f_mode);

            this.ShowDialog(Owner);
            if (DialogResult == System.Windows.Forms.DialogResult.OK && lsv_UDF.SelectedItems.Count == 1)
            {
                // SubItems[3] holds the raw type code and SubItems[4] the object type number, both
                // written by AddUDFStoList.
                NumericType = ListUDFDataType(lsv_UDF.SelectedItems[0].SubItems[3].Text);
                TaskbaseType = (ppObjectType)(Convert.ToInt32(lsv_UDF.SelectedItems[0].SubItems[4].Text));
                return lsv_UDF.SelectedItems[0].Text;
            }
            else return defaultResult;
        }

        /// <summary>
        /// Turns the raw type code kept in a row back into the enum; these are the same code
        /// strings AddUDFStoList turns into display labels, and any other code gives Unkown.
        /// </summary>
        private ProjectValueDefinition.TaskValueDataType ListUDFDataType(string Text)
        {
            switch (Text)
            {
                case "9":
                    return ProjectValueDefinition.TaskValueDataType.isString;
                case "6":
                    return ProjectValueDefinition.TaskValueDataType.isInteger;
                case "8":
                    return ProjectValueDefinition.TaskValueDataType.isFloat;
                case "0":
                    return ProjectValueDefinition.TaskValueDataType.isBool;
                case "13":
                    return ProjectValueDefinition.TaskValueDataType.isDate;
                case "24":
                    return ProjectValueDefinition.TaskValueDataType.isURL;
                default:
                    return ProjectValueDefinition.TaskValueDataType.Unkown;
            }            
        }

        /// <summary>
        /// Fills the list with bar fields, or with task and then milestone fields, and picks the
        /// row to select. OK stays disabled until a selection raises lsv_UDF_SelectedIndexChanged.
        /// A null Default throws at Trim.
        /// </summary>
        private void PopulateListviewWithAvaialbleUDFs(ListView lsv, Project Proj, string Default, bool BarOnly)
        {
            btn_ok.Enabled = false;
            // Without a project the list is neither cleared nor filled; only the red message is
            // shown.
            if (Proj == null)
            {
                lbl_tagLine.Text = Langs.GT("NotconnectedCantShowUDF");
                lbl_tagLine.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                lbl_tagLine.ForeColor = System.Drawing.Color.Black;

                lsv.Items.Clear();
                Default = Default.Trim();
                string s = "";
                int Defindex = -1;

                if (BarOnly)
                {
                    s = Proj.ListOfUDFsAsCommaSeparatedString(ppObjectType.ppBar);
                    AddUDFStoList(lsv, Langs.GT("ppObjectTypeppBar"), s, Default, ref Defindex, (int)ppObjectType.ppBar);
                }
                else
                {
                    s = Proj.ListOfUDFsAsCommaSeparatedString(ppObjectType.ppTask);
                    AddUDFStoList(lsv, Langs.GT("ppObjectTypeppTask"), s, Default, ref Defindex, (int)ppObjectType.ppTask);
                    s = Proj.ListOfUDFsAsCommaSeparatedString(ppObjectType.ppMilestone);
                    AddUDFStoList(lsv, Langs.GT("ppObjectTypeppMilestone"), s, Default, ref Defindex, (int)ppObjectType.ppMilestone);
                }
                // Selecting a row raises SelectedIndexChanged, which enables OK.
                if (Defindex > -1)
                {
                    lsv.Items[Defindex].Selected = true;
                    lbl_tagLine.ForeColor = System.Drawing.Color.Black;
                }
                else if (Default.Length > 0)
                {
                    lbl_tagLine.Text = string.Format(Langs.GT("ItemNotInProject"),Default);
                    lbl_tagLine.ForeColor = System.Drawing.Color.Blue;
                }
                else if (lsv.Items.Count > 0)
                {
                    lsv.Items[0].Selected = true;
                    lbl_tagLine.ForeColor = System.Drawing.Color.Black;
                }
                // Applies the 60/20/20 column split right after filling.
                lsv_UDF_Resize(null, null);
            }
        }
        /// <summary>
        /// UDFLst alternates name and type code, e.g. "Cost,9,Qty,6" gives two rows. The row index
        /// of a name equal to Default is written into DefIndex; if the name appears again, also
        /// across calls, the later row wins.
        /// </summary>
        private void AddUDFStoList(ListView lsv, string ObjectType, string UDFLst, string Default, ref int DefIndex, int ObjectTypeNumber)
        {
            string[] sa = UDFLst.Split(',');
            ListViewItem lvi;
            // With fewer than two entries, for example an empty list split into one empty
            // string, the method returns before any row is added. Without this
            // check, sa[i + 1] would be read past the end.
            if (sa.GetUpperBound(0) < 1) return;
            // Steps by two so that sa[i] is always a name and sa[i + 1] its code.
            for (int i = 0; i <= sa.GetUpperBound(0); i += 2)
            {
                lvi = lsv.Items.Add(sa[i]);                 // add the udf-name 
                if (sa[i] == Default) { DefIndex = lsv.Items.Count - 1; }

                lvi.SubItems.Add(ObjectType);               // add the object type 
                string s = "";
                switch (sa[i + 1])
                {
                    case "9":
                        s = Langs.GT("DataType_String");
                        break;
                    case "6":
                        s = Langs.GT("DataType_NumericInt");
                        break;
                    case "8":
                        s = Langs.GT("DataType_NumericFloat");
                        break;
                    case "0":
                        s = Langs.GT("DataType_Boolean");
                        break;
                    case "13":
                        s = Langs.GT("DataType_Date");
                        break;
                    case "24":
                        s = Langs.GT("DataType_URL");
                        break;
                }
                lvi.SubItems.Add(s);
                lvi.SubItems.Add(sa[i + 1]);            // hold 'hidden' coding for 
                // SubItems[4]; GetUDFAsString casts it back to ppObjectType.
                lvi.SubItems.Add(ObjectTypeNumber.ToString());
                
            }
        }
        /// <summary>
        /// Builds a tree under a root node whose key is "-1", then selects and expands the node
        /// matching Default, or expands everything when there is none. OK is enabled only through
        /// AfterSelect once a node is selected. A null Default throws at Trim.
        /// </summary>
        private void PopulateTreeWithCostCentres(TreeView TRV, Project Proj, string Default)
        {
            btn_ok.Enabled = false;
            if (Proj == null)
            {
                lbl_tagLine.Text = Langs.GT("NotconnectedCantShowCosts");
                lbl_tagLine.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                lbl_tagLine.ForeColor = System.Drawing.Color.Black;
                TRV.Nodes.Clear();
                Default = Default.Trim();
                TreeNode TN = TRV.Nodes.Add("-1", Langs.GT("CostCentresRootNode"), 0);
                TreeNode DefTN = null;
                BuildCostTree(TN, Proj.CostCentres, ref DefTN, Default);
                // Setting SelectedNode raises AfterSelect, which enables OK.
                if (DefTN != null) { TRV.SelectedNode = DefTN; TRV.SelectedNode.Expand(); DefTN = null; }
                else 
                { 
                    TRV.ExpandAll();
                    // A default equal to the root caption counts as found, so no "not in project"
                    // message is shown for it.
                    if (Default.Length > 0 && Default != Langs.GT("CostCentresRootNode"))
                    {
                        lbl_tagLine.Text = string.Format(Langs.GT("ItemNotInProject"),Default);
                        lbl_tagLine.ForeColor = System.Drawing.Color.Blue;
                    }
                }
            }
        }
        /// <summary>
        /// Walks the cost centres depth first, keyed by ID and shown by name. Each name match
        /// overwrites DefaultItem, so with duplicate names the last one visited is chosen.
        /// </summary>
        private void BuildCostTree(TreeNode ParentTN, CostCentres CSC, ref TreeNode DefaultItem, string DefaultItemName)
        {
            foreach (CostCentre C in CSC)
            {
                TreeNode TN = ParentTN.Nodes.Add(C.ID.ToString(), C.Name);
                if (C.Name == DefaultItemName) DefaultItem = TN;
                if (C.SubCostCentres.Count > 0) BuildCostTree(TN, C.SubCostCentres, ref DefaultItem, DefaultItemName);
            }
        }
        /// <summary>
        /// Fills the list with library names, selects the default, a red "[MISSING]" placeholder
        /// for an unknown default, or the first entry, and enables OK in every branch. A null
        /// Default throws at Trim, which is outside the try.
        /// </summary>
        private void PopulateListWithCodeLibraries(ListBox LB, Project Proj, string Default)
        {
            btn_ok.Enabled = false;
            LB.Items.Clear();
            bool FoundDefault = false;
            int IndexDefault = -1;
            Default = Default.Trim();

            try
            {
                if (Proj == null)
                {
                    lbl_tagLine.Text = Langs.GT("NotconnectedCantShowCodes");
                    lbl_tagLine.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    lbl_tagLine.ForeColor = System.Drawing.Color.Black;
                    foreach (ICodeLibrary CL in Proj.AllCodeLibrarys)
                    {
                        LB.Items.Add(CL.Name);
                        if (CL.Name == Default)
                        {
                            FoundDefault = true;
                            IndexDefault = LB.Items.Count - 1;
                        }
                    }
                }
                if (FoundDefault)
                {
                    LB.SelectedIndex = IndexDefault;
                    btn_ok.Enabled = true;
                }
                else
                {
                    // Without a project, a non-empty default still gets the placeholder, so the
                    // list is not left empty.
                    if (Default.Length > 0)
                    {
                        // For Default "ABC" this adds "[" + the MISSING text + "] ABC";
                        // btn_ok_Click and lstCodes_DrawItem both recognise it by that text.
                        LB.Items.Add("[" + Langs.GT("MISSING") + "] " + Default);
                        LB.SelectedIndex = LB.Items.Count - 1;
                        btn_ok.Enabled = true;
                    }
                    else
                    {
                        if (LB.Items.Count > 0) LB.SelectedIndex = 0;
                        btn_ok.Enabled = true;
                    }
                }
            }
            catch (Exception E)
            {
                Logging.Msg(Logging.MessageType.ERROR, E.Message, "Project invalid", "PopulateListWithCodeLibraries");
            }
        }

        /// <summary>
        /// The OK button is also the form's AcceptButton, so Enter runs this too.
        /// </summary>
        private void btn_ok_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.OK;
            // Kept in every mode; only GetCostCentreAsString reads it.
            trv_CostCentres.Tag = trv_CostCentres.SelectedNode;
            if (f_mode == Mode.Codes)
            {
                // Choosing the placeholder, e.g. "[MISSING] ABC", turns OK into Cancel, so the
                // caller gets its own default back.
                if (lstCodes.Text.Contains(Langs.GT("MISSING"))) DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
            this.Close();
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Repaints a 16 px strip on the left, the icon column, so the icons swap between selected
        /// and unselected; OK is enabled only while exactly one item is selected.
        /// </summary>
        private void lstCodes_SelectedIndexChanged(object sender, EventArgs e)
        {
            Rectangle rs = lstCodes.ClientRectangle;            // size of list body
            lstCodes.Invalidate(new Rectangle(rs.Left, rs.Top, 16, this.CreateParams.Height));
            if (lstCodes.SelectedItems.Count == 1) this.btn_ok.Enabled = true;
            else this.btn_ok.Enabled = false;
        }

        private void frm_itemSelector_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Opens the help target named by the language table with the shell; marking the event
            // handled stops it from going on to the parent.
            System.Diagnostics.Process.Start(Langs.GT("helpURL_Picker"));
            hlpevent.Handled = true;
        }

        /// <summary>
        /// Draws each row as an icon square of f_IconSizeI followed by the text 2 px to its right,
        /// in red for MISSING placeholders.
        /// </summary>
        private void lstCodes_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            // Index is -1 when the list has no items, so only the background is drawn.
            if (e.Index < 0) return;
            Brush b = Brushes.Black;

            if (lstCodes.Items[e.Index].ToString().Contains(Langs.GT("MISSING")))
            {
                b = Brushes.Red;
            }

            Rectangle r = new Rectangle(e.Bounds.Left, e.Bounds.Top, f_IconSizeI, f_IconSizeI);
            Rectangle s = new Rectangle(e.Bounds.Left + f_IconSizeI + 2, e.Bounds.Top + 2, e.Bounds.Width, e.Bounds.Height);

            // Only the selected item that has focus gets the selected icon; a selected item
            // without focus shows the plain one.
            if (e.Index == lstCodes.SelectedIndex && (e.State & DrawItemState.Focus) == DrawItemState.Focus)
            {
                e.Graphics.DrawImageUnscaledAndClipped(this.CobelibSelected, r);
            }
            else
            {
                e.Graphics.DrawImageUnscaledAndClipped(this.CodeLib, r);
            }
            e.Graphics.DrawString(lstCodes.Items[e.Index].ToString(), e.Font, b, s, StringFormat.GenericDefault);

            e.DrawFocusRectangle();

        }

        private void lsv_UDF_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lsv_UDF.SelectedItems.Count > 0) btn_ok.Enabled = true;
            else btn_ok.Enabled = false;
        }

        private void lsv_UDF_Resize(object sender, EventArgs e)
        {
            ResizeUDFView(false);
        }
        /// <summary>
        /// Splits the client width 60/20/20 over the name, object type and value type columns; a
        /// width of 500 gives 300, 100 and 100. The raw code column keeps its width.
        /// </summary>
        private void ResizeUDFView(bool force)
        {
            // Resize events are ignored while the list is hidden; ResizeContent passes force =
            // true to size the columns anyway.
            if (!force && !lsv_UDF.Visible) return;
            double W = (double)(lsv_UDF.ClientRectangle.Width);
            lsv_UDF.Columns[0].Width = (int)(W * 0.6);
            lsv_UDF.Columns[1].Width = (int)(W * 0.2);
            lsv_UDF.Columns[2].Width = (int)(W * 0.2);
        }

        private void trv_CostCentres_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (trv_CostCentres.SelectedNode != null) btn_ok.Enabled = true;
            else btn_ok.Enabled = false;
        }
        /// <summary>
        /// Lays out the tag line, the active control and the info label from the top down, after
        /// setting a minimum form size that fits the button panel plus two margins. The minimum
        /// height is 300.
        /// </summary>
        private void ResizeContent()
        {
            SuspendLayout();



            if (lsv_UDF.Visible) lsv_UDF.Invalidate(lsv_UDF.ClientRectangle);
            lbl_tagLine.Top = 15;
            int minWidth = flp_OKCancel.Width + (lstCodes.Left * 2);
            MinimumSize = new Size(minWidth, 300);
            ViewManager.AssertFormIsMinSize(this);
            // Must come before CommonControlSize, which divides by this width to count wrapped
            // lines of the label.
            lbl_info.MaximumSize = new Size(CommonControlWidth(), 0);

            switch (f_mode)
            {
                case Mode.Codes:
                    lstCodes.Top = lbl_tagLine.Bottom;
                    // Bounds replaces the Top set on the previous line; the info label is then
                    // placed right under the control.
                    lstCodes.Bounds = CommonControlSize();
                    lbl_info.Top = lstCodes.Bottom;
                    break;
                case Mode.Costs:
                    trv_CostCentres.Top = lbl_tagLine.Bottom;
                    trv_CostCentres.Bounds = CommonControlSize();
                    lbl_info.Top = trv_CostCentres.Bottom;
                    break;
                case Mode.UDFs:
                    lsv_UDF.Top = lbl_tagLine.Bottom;
                    lsv_UDF.Bounds = CommonControlSize();
                    lbl_info.Top = lsv_UDF.Bottom;
                    break;
            }
            ResizeUDFView(true);

            ResumeLayout();
        }

        /// <summary>
        /// Order matters: Load prepares scaling, fonts and images, the saved size is applied, and
        /// then the content is laid out for that size.
        /// </summary>
        private void SizeFormforMode(Mode frmMode)
        {
            this.frm_itemSelector_Load(null, null);
            this.Size = GetSizeforMode(frmMode);
            ResizeContent();
        }
        /// <summary>
        /// Returns the saved size for the mode, cut down to the working area of the screen, so a
        /// saved 1200 x 900 on a 1024 x 768 area becomes 1024 x 768.
        /// </summary>
        private System.Drawing.Size GetSizeforMode(Mode frmMode)
        {
            Size S = new Size(100, 100);

            switch (frmMode)
            {
                case Mode.Codes:
                    S = new Size(Settings.Default.PickerWidth_code, Settings.Default.PickerHeight_code);
                    break;
                case Mode.Costs:
                    S = new Size(Settings.Default.PickerWidth_cost, Settings.Default.PickerHeight_cost);
                    break;
                case Mode.UDFs:
                    S = new Size(Settings.Default.PickerWidth_udf, Settings.Default.PickerHeight_udf);
                    break;
            }
            Rectangle wa = Screen.GetWorkingArea(this);
            if (S.Width > wa.Width) S.Width = wa.Width;
            if (S.Height > wa.Height) S.Height = wa.Height;
            return S;
        }

        /// <summary>
        /// Saves the form's current size under the given mode's keys and writes the settings to
        /// disk.
        /// </summary>
        private void SizeFormforMode_Save(Mode frmMode)
        {
            switch (frmMode)
            {
                case Mode.Codes:
                    Settings.Default.PickerHeight_code = this.Height;
                    Settings.Default.PickerWidth_code = this.Width;
                    break;
                case Mode.Costs:
                    Settings.Default.PickerHeight_cost = this.Height;
                    Settings.Default.PickerWidth_cost = this.Width;
                    break;
                case Mode.UDFs:
                    Settings.Default.PickerHeight_udf = this.Height;
                    Settings.Default.PickerWidth_udf = this.Width;
                    break;
            }
            Settings.Default.Save();
        }

        private void frm_itemSelector_Resize(object sender, EventArgs e)
        {
            this.ResizeContent();
        }

        /// <summary>
        /// Runs however the form closes, Cancel included, so the last size is kept for the next
        /// picker of the same mode.
        /// </summary>
        private void frm_itemSelector_FormClosing(object sender, FormClosingEventArgs e)
        {
            SizeFormforMode_Save(f_mode);
        }

        /// <summary>
        /// Lays the content out again once the form is shown, so the measurements use the form as
        /// it appears on screen.
        /// </summary>
        private void frm_itemSelector_Shown(object sender, EventArgs e)
        {
            this.frm_itemSelector_Resize(this, null);
        }

    }


}
