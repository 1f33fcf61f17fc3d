/*
 * Lets the user pick, from the property names that TPF reads out of Shared.SelectedModels, an
 * ordered list of properties that become the levels of the schedule hierarchy. The names sit in
 * mPropertiesList_Ranked, which the search box re-ranks and filters into the left list box. Every
 * selection, focus change or add/remove runs UpdateButtonConetxtStates, which writes
 * Shared.HierarchyLevels and sets CanProceed, and that in turn gates CanGoNext and CanExecute. The
 * lower right panel shows either a count of values for one property or a preview tree of the
 * chosen levels, and the name override and missing-value text are stored in Shared as soon as they
 * change. OnLoad must fill the property list before it builds the name combo, because the combo is
 * built from the same ranked list.
 */
using ScheduleFromIFC.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ScheduleFromIFC.UserControls
{
    public partial class uc_properties : uc_Base
    {
        /// <summary>
        /// Backing field for CanProceed; read directly only by its property.
        /// </summary>
        bool _CanProceed;
        bool CanProceed
        {
            get
            {
                return _CanProceed;
            }
            set
            {
                // Every change of the flag calls OnStatusChange, so whatever the base class drives
                // from it sees the new value of CanGoNext and CanExecute at once.
                _CanProceed = value;
                OnStatusChange();
            }
        }

        /// <summary>
        /// The ranked property names from the selected models; replaced on each
        /// PopulatePropertiesList and re-ranked in place by every search.
        /// </summary>
        private List<RankedName> mPropertiesList_Ranked = new List<RankedName>();

        public uc_properties()
        {
            InitializeComponent();
            SetFormText();
            SetDefaultImages();
            // A TextBox with AutoSize on keeps its own height, so it is turned off here so that
            // ResizePanel can match txt_Missing to the height of cbo_Name.
            txt_Missing.AutoSize = false;
        }

        public override void OnLoad()
        {
            OnStatusChange();
            DisplayPreviewControls(true);
            PopulatePropertiesList();
            List<string> DefaultPropertyNames = new List<string>();
            DefaultPropertyNames.Add(Langs.GT("NoOverrideName"));   //use Nothing for no name override.
            // Passing empty search text makes FilterAndCopyProperties reset the ranks and copy
            // every name, so the -1 limit is not used here.
            DefaultPropertyNames.AddRange(FilterAndCopyProperties(mPropertiesList_Ranked, -1, string.Empty));
            cbo_Name.DataSource = DefaultPropertyNames;
            // SelectionChangeCommitted is raised only by a user action, so it is called by hand to
            // store the first combo entry (the no-override text) in Shared.NameOverrideProperty.
            cbo_Name_SelectionChangeCommitted(null, null);
            uc_properties_Resize(null, null);
            RescaleControlText(this);
        }
        public override void RescaleControlText(UserControl UC)
        {
            // Rescaling text changes control sizes, so the layout is redone right after.
            base.RescaleControlText(this);
            ResizePanel();
        }

        #region Interface Methods Overrides
        public override bool CanGoBack()
        {
            return true;
        }
        public override bool CanGoNext()
        {
            // True once at least one hierarchy level is chosen, as set by
            // UpdateButtonConetxtStates.
            return CanProceed;
        }
        public override bool CanExecute()
        {
            return CanProceed;
        }
        #endregion

        public void ResizePanel()
        {
            int LeftRightGap = 20;
            int NoOfGaps = 5;

            int usableWidth = this.ClientRectangle.Width;
            int DistanceUsed = 0;   //track this so we only have to calc new size once.
            // The two side panels share the width left after one button column and two gaps; e.g.
            // width 600 and btn_add 30 wide give (600 - (30 + 10)) / 2 = 280, so lsb_properties
            // spans 0 to 280, the buttons start at 285 and the right panels at 285 + 30 + 5 = 320.
            int ButtonMenuWidth = (usableWidth - (btn_add.Width + (2 * NoOfGaps))) / 2;

            //Move the left panel lsb_properties to Left
            lsb_properties.Left = DistanceUsed;
            lsb_properties.Width = ButtonMenuWidth;
            DistanceUsed = DistanceUsed + lsb_properties.Width + NoOfGaps;
            //place the Text box and the find button, then move the text box
            btn_clearSearch.Height = txt_search.Height;
            btn_clearSearch.Width = txt_search.Height;
            //Right to left please
            btn_clearSearch.Left = DistanceUsed - (btn_clearSearch.Width + 5);
            // The search box fills the space from just right of its label up to the clear button,
            // which was placed first from the right.
            txt_search.Left = lbl_Avail.Right + LeftRightGap;
            txt_search.Width = btn_clearSearch.Left - txt_search.Left;

            //Move the Add buttons
            btn_add.Left = DistanceUsed;
            btn_remove.Left = DistanceUsed;
            btn_up.Left = DistanceUsed;
            btn_down.Left = DistanceUsed;

            //move the extra buttons
            btn_peek.Left = DistanceUsed;
            btn_PreviewPopOnly.Left = DistanceUsed;
            //move the Right Panels

            DistanceUsed = btn_add.Right + NoOfGaps;

            //Name panel
            lbl_NameProperty.Left = DistanceUsed;
            cbo_Name.Left = DistanceUsed;
            lbl_DefaultName.Left = cbo_Name.Right + NoOfGaps;
            //Missing value panel
            //Insert the missing value box after the two gaps so you can see the title.
            txt_Missing.Left = lsb_Selected.Right - txt_Missing.Width;
            // lsb_Selected.Right is read before lsb_Selected is moved further down, so it reflects
            // the position the box had at this point in the call. The space is split 60/40; e.g.
            // 300 pixels give the combo 180 and the missing-value box 120.
            int CmbNmSpace = txt_Missing.Right - (cbo_Name.Left + NoOfGaps);
            cbo_Name.Width = (int)(CmbNmSpace * 0.6F);
            txt_Missing.Width = (int)(CmbNmSpace * 0.4F);
            txt_Missing.Height = cbo_Name.Height;   //the whole point what that they be the same size.
            //hierarchy panel
            lbl_sp.Left = DistanceUsed;
            lsb_Selected.Left = DistanceUsed;
            lsb_Selected.Width = ButtonMenuWidth - 5;
            //Preview panel
            grp_analysis.Left = DistanceUsed;
            grp_analysis.Width = ButtonMenuWidth - 5;

            //Now all the complicated Shifty upwards Top things:
            //line us up along the top.
            txt_search.Top = lbl_propertiesTitle.Bottom + NoOfGaps;
            lbl_Avail.Top = txt_search.Top;
            lbl_sp.Top = lbl_Avail.Top;
            btn_clearSearch.Top = txt_search.Top;
            //move the left panels
            int LeftTop = txt_search.Bottom + 2;
            lsb_properties.Top = LeftTop;
            lsb_properties.Height = this.ClientRectangle.Height - LeftRightGap - LeftTop;
            // Half of what remains after one gap; it becomes the height of the selected list, and
            // the name row and analysis group fill the rest below it.
            int listBoxHeight = (lsb_properties.Height - LeftRightGap) / 2;
            lsb_Selected.Top = LeftTop;
            lsb_Selected.Height = listBoxHeight;
            //Move the auto buttons down to match the list box top, then shift the lower legt panel down to match them.
            btn_add.Top = LeftTop;   //matches the label text box top
            btn_remove.Top = btn_add.Bottom + NoOfGaps;
            btn_up.Top = btn_remove.Bottom + NoOfGaps;
            btn_down.Top = btn_up.Bottom + NoOfGaps;
            if (lsb_Selected.Bottom < btn_down.Bottom)
            { //We've shrunk the window so the hierarchy box has gone off the bottom.
                lsb_Selected.Height = btn_down.Bottom - lsb_Selected.Top;
            }

            //Adjust the lower left panels with the same, while resizing them.
            LeftTop = lsb_Selected.Bottom + NoOfGaps;
            lbl_NameProperty.Top = LeftTop;
            lbl_DefaultName.Top = LeftTop;
            LeftTop = lbl_NameProperty.Bottom;
            cbo_Name.Top = LeftTop;
            txt_Missing.Top = LeftTop;
            //Above the left analysis box is the extra button panel:
            int AnalyzerTop = txt_Missing.Bottom + NoOfGaps;
            grp_analysis.Top = AnalyzerTop;
            // Ends the analysis group level with the bottom of the left list box, so both columns
            // finish at the same line.
            grp_analysis.Height = lsb_properties.Bottom - AnalyzerTop;
            //line up the analyze buttons with the rectangle above the list box.
            btn_peek.Top = grp_analysis.Top + (grp_analysis.Font.Height)/2;
            // The two analysis buttons stack below btn_peek, which sits half a font height into
            // the group box, below its caption.
            btn_PreviewPopOnly.Top = btn_peek.Bottom + NoOfGaps;
        }

        private void uc_properties_Resize(object sender, EventArgs e)
        {
            ResizePanel();
        }

        private void SetFormText()
        {
            lbl_propertiesTitle.Text = Langs.GT("PROP_Title", "select properties to form the project hierarchy");
            lbl_Avail.Text = Langs.GT("PROP_Available");
            lbl_sp.Text = Langs.GT("PROP_Selected");
            grp_analysis.Text = Langs.GT("PROP_Peek");
            lbl_NameProperty.Text = Langs.GT("PROP_ActivityName", "Property for activity name");
            lbl_DefaultName.Text = Langs.GT("PROP_MissingName", "Text for missing values");
            txt_Missing.Text = Langs.GT("PROP_DefaultName", "<untitled>");

            toolTip1.SetToolTip(lsb_properties,     Langs.GT("PROP_TIP_Available", "These are the properties available in the IFC models"));
            toolTip1.SetToolTip(lsb_Selected,       Langs.GT("PROP_TIP_Selected", "Each selected property becomes a summary level in the schedule."));
            toolTip1.SetToolTip(txt_search,         Langs.GT("PROP_FIND_TIP", "Find property by name"));
            toolTip1.SetToolTip(btn_peek,           Langs.GT("PROP_ANALYZE_TIP", "Analyze a property to ensure it has enough entries to make a good hierarchy level"));
            toolTip1.SetToolTip(btn_PreviewPopOnly, Langs.GT("PROP_PREVIEW_TIP", "Preview the final structure as a tree view"));
            
            ctxmProperties.Items[0].Text = Langs.GT("CntxtMenu_Copy", "Copy to clipboard");
        }

        private void SetDefaultImages()
        {
            btn_add.ImageKey = "ArrowRight";
            btn_remove.ImageKey = "ArrowLeft";
            btn_up.ImageKey = "ArrowUp";
            btn_down.ImageKey = "ArrowDown";
            btn_clearSearch.ImageKey = "Delete";
            btn_peek.ImageKey = "Details";
            btn_PreviewPopOnly.ImageKey = "Summarise";
        }

        #region Logging
        private void LogInternal(string Message, string Details = "", MessageType mType = MessageType.eSeriousError)
        {
            // Forwards to the shared log; the message type defaults to a serious error unless the
            // caller passes another.
            Shared.LG.AddMsg(Message, Details, mType);
        }

        private void LogAnalysis(string Message, string Count)
        {
            // Called from another thread, the call is re-posted to the UI thread through Invoke
            // with the same arguments, and this call returns so the item is added only once.
            if (this.lsv_Analysis.InvokeRequired)
            {
                AddToLog d = new AddToLog(LogAnalysis);
                this.lsv_Analysis.Invoke(d, new object[] { Message, Count });
                return;
            }
            ListViewItem mLogLine = new ListViewItem(Message);
            mLogLine.SubItems.Add(Count);
            lsv_Analysis.Items.Add(mLogLine);
        }

        private void LogAnalysisClear()
        {
            try
            {
                // Any exception from clearing is swallowed, so a failed clear leaves old lines and
                // does not stop the analysis.
                this.lsv_Analysis.Items.Clear();
            }
            catch (Exception)
            {
                //nothing
            }
        }
        private delegate void AddToLog(string msg, string Val);

        private void lsv_Analysis_Resize(object sender, EventArgs e)
        {
            try
            {
                int LogWidth = lsv_Analysis.ClientRectangle.Width;
                // The count column takes an eighth of the width but at least 50 pixels; e.g. 600
                // gives 75 and 525 for the text, while 300 gives 37, raised to 50, leaving 250.
                int TextWidth = (LogWidth / 8);
                if (TextWidth < 50) TextWidth = 50;
                lsv_Analysis.Columns[0].Width = LogWidth - TextWidth;
                lsv_Analysis.Columns[1].Width = TextWidth;
            }
            catch (Exception)
            {
                //nothing
            }
        }
        #endregion

        #region List Change functions
        private void PopulatePropertiesList()
        {
            lsb_properties.DataSource = null;   //clear first, or we can't clear after.
            // Replaces the ranked list with a fresh read, dropping any ranks a previous search
            // left on it.
            mPropertiesList_Ranked = TPF.ReadModelProperties(Shared.SelectedModels);
            lsb_properties.DataSource = FilterAndCopyProperties(mPropertiesList_Ranked, -1, string.Empty);
            // The DataSource change may leave a new selection, so button states and hierarchy
            // levels are refreshed.
            UpdateButtonConetxtStates(null, null);
        }

        /// <summary>
        /// Builds the list of names to display. MaxScore is an exclusive upper bound on
        /// PrimaryScore. With no search text every name is copied once and MaxScore is not
        /// applied.
        /// </summary>
        private List<string> FilterAndCopyProperties(List<RankedName> SourceList, int MaxScore, string SearchText)
        {
            List<string> TargetList = new List<string>();

            if (string.IsNullOrWhiteSpace(SearchText))
            {
                NameMatching.DefaultRankNames(SourceList); //zero scores and ensure unique
                foreach (RankedName rn in SourceList)
                {
                    TargetList.Add(rn.Name);
                }
                return TargetList;
            }
            else
            {
                NameMatching.ReRankNames(txt_search.Text, SourceList);  //find a rank for the text
            }
            //Copy with filter
            foreach (RankedName rn in SourceList)
            {
                // Only names ranked below the limit pass; with the limit of 4 from the search box,
                // scores 0 to 3 are kept and 4 or more are hidden.
                if (rn.PrimaryScore < MaxScore)
                    TargetList.Add(rn.Name);
            }
            return TargetList;
        }
        #endregion

        #region Button States and Actions
        private void UpdateButtonConetxtStates(object sender, EventArgs e)
        {
            //enable if we have a selection to work with
            bool CanAdd = (this.lsb_properties.SelectedIndex > -1);
            btn_add.Enabled = CanAdd;
            //to remove (Includes up/down)
            int Sel = this.lsb_Selected.SelectedIndex;
            int MaxSel = this.lsb_Selected.Items.Count;
            bool CanRemove = Sel > -1;
            btn_remove.Enabled = CanRemove;
            //Reset
            btn_up.Enabled = false;
            btn_down.Enabled = false;
            // Up needs an item above and down an item below; e.g. with 3 items, index 0 enables
            // only down, 1 enables both, 2 enables only up.
            if (CanRemove)
            {   //so we must have items in the select list
                if (Sel > 0)
                {   //not at the top
                    if (MaxSel > 1)
                    {   //more than one item
                        btn_up.Enabled = true;
                    }
                }
                //now down
                if (Sel < MaxSel - 1)
                {   //not at the bottom
                    if (MaxSel > 1)
                    {   //more than one item
                        btn_down.Enabled = true;
                    }
                }
            }
            // Runs on every selection, focus and list change, so Shared.HierarchyLevels always
            // follows the current order of lsb_Selected.
            Shared.HierarchyLevels = ConvertListBoxItemsToText(lsb_Selected);
            CanProceed = Shared.HierarchyLevels.Count > 0; // enough levels selected
        }

        private void btn_add_Click(object sender, EventArgs e)
        {
            if (lsb_properties.SelectedItem == null)
                return;
            // Each property can appear only once as a level, so a repeat add does nothing.
            if (this.lsb_Selected.Items.Contains(lsb_properties.SelectedItem))
                return;
            this.lsb_Selected.Items.Add(lsb_properties.SelectedItem);
            UpdateButtonConetxtStates(null, null);
        }

        private void btn_remove_Click(object sender, EventArgs e)
        {
            this.lsb_Selected.Items.Remove(lsb_Selected.SelectedItem);
            UpdateButtonConetxtStates(null, null);
        }

        private void btn_up_Click(object sender, EventArgs e)
        {
            string temp = lsb_Selected.SelectedItem as string;
            // Swaps the selected item with the one above; the index is read again after each
            // assignment, so the order of these lines matters.
            lsb_Selected.Items[lsb_Selected.SelectedIndex] = lsb_Selected.Items[lsb_Selected.SelectedIndex - 1];
            lsb_Selected.Items[lsb_Selected.SelectedIndex - 1] = temp;
            // Moving the selection raises SelectedIndexChanged, which is wired to
            // UpdateButtonConetxtStates, so the new order reaches Shared.HierarchyLevels and the
            // up/down states are recalculated.
            lsb_Selected.SelectedIndex = lsb_Selected.SelectedIndex - 1;
        }

        private void btn_down_Click(object sender, EventArgs e)
        {
            // Mirror of the up move: the item below is held, the selected item moves down, then
            // the held one fills its old slot.
            string temp = lsb_Selected.Items[lsb_Selected.SelectedIndex + 1] as string;
            lsb_Selected.Items[lsb_Selected.SelectedIndex + 1] = lsb_Selected.Items[lsb_Selected.SelectedIndex];
            lsb_Selected.Items[lsb_Selected.SelectedIndex] = temp;
            lsb_Selected.SelectedIndex = lsb_Selected.SelectedIndex + 1;
        }

        private void btn_peek_Click(object sender, EventArgs e)
        {
            DisplayPreviewControls(true);
            if (this.lsb_properties.SelectedItem == null)
                return;
            // The analysis panel is shown first, so the list view is visible even when nothing is
            // selected and the call returns.
            AnalyseProperty(this.lsb_properties.SelectedItem.ToString());          
        }

        private void DisplayPreviewControls(bool ShowAnalysis)
        {
            // Layout is suspended so the dock and visibility changes below are applied in one
            // pass; each property is set only when it differs.
            this.SuspendLayout();
            if (ShowAnalysis)
            {
                if (lsv_Analysis.Dock != DockStyle.Fill)
                    lsv_Analysis.Dock = DockStyle.Fill;
                if (!lsv_Analysis.Visible)
                    lsv_Analysis.Visible = true;
                if (trv_Preview.Visible)
                    trv_Preview.Visible = false;
            }
            else
            {
                if (!trv_Preview.Visible)
                    trv_Preview.Visible = true;
                if (trv_Preview.Dock != DockStyle.Fill)
                    trv_Preview.Dock = DockStyle.Fill;
                if (lsv_Analysis.Visible)
                    lsv_Analysis.Visible = false;
            }
            this.ResumeLayout();
        }

        private void AnalyseProperty(string PropSelItem)
        {
            LogAnalysisClear();
            LogAnalysis(string.Format(Langs.GT("Analyzing", "Analyzing {0}"), PropSelItem), string.Empty);

            int ItemCount;
            // Maps each distinct value of the property to the number of items carrying it, and
            // returns the total item count through ItemCount.
            Dictionary<string, int> EntryCount = TPF.GetDistinctEntriesWithCountForProperty(PropSelItem, out ItemCount);
            LogAnalysis(string.Format(Langs.GT("SummariseDistinctEntries", "{0} has {1} Distinct entries"), PropSelItem, EntryCount.Count), string.Empty);
            int BlankEntry =0;
            // Items with no value are counted under the empty key, which is also counted among the
            // distinct entries reported above.
            if (EntryCount.ContainsKey(string.Empty))
            {
              BlankEntry = EntryCount[string.Empty];
            }

            LogAnalysis(string.Format(Langs.GT("SummariseBlankEntries", "There are {0} blank entries out of {1} items"), BlankEntry, ItemCount), "");

            int i = 0;
            string Txt;
            foreach (string Entry in EntryCount.Keys)
            {
                if (Entry == string.Empty)
                {
                    // The empty key is shown with the current missing-value text, so the list
                    // matches what the schedule will show for blanks.
                    Txt = this.txt_Missing.Text;
                }
                else
                {
                    Txt = Entry;
                }
                LogAnalysis(Txt, "x " + EntryCount[Entry].ToString());
                i++;
                // At most 25 value lines are shown; e.g. with 40 distinct values, 25 lines are
                // added, then the notice "first 25 of 40", and the method returns.
                if (i >= 25)
                {
                    LogAnalysis (string.Format(Langs.GT("ShowingXofY", "Only showing first {0} entries of {1}"), i, EntryCount.Count), string.Empty);
                    return;
                }
            }
        }
        #endregion

         private void txt_search_TextChanged(object sender, EventArgs e)
        {
            lsb_properties.SuspendLayout();
            lsb_properties.DataSource = null;
            // The DataSource is cleared first and set to a new filtered list, so the box rebuilds
            // from the re-ranked names on every key press.
            lsb_properties.DataSource = FilterAndCopyProperties(mPropertiesList_Ranked, 4, txt_search.Text);
            lsb_properties.ResumeLayout();
        }

        private void btn_clearSearch_Click(object sender, EventArgs e)
        {
            // Setting the text raises TextChanged, which refills the list with every name because
            // the search text is now empty.
            txt_search.Text = string.Empty;
        }



        private void btn_preview_Click(object sender, EventArgs e)
        {

        }

        private void btn_PreviewPopOnly_Click(object sender, EventArgs e)
        {
            DisplayPreviewControls(false);

            List<string> SelectedLevels = ConvertListBoxItemsToText(lsb_Selected);

            trv_Preview.Nodes.Clear();

            // Blank values are filled with the missing-value text while the matrix is built, so
            // they form their own branch in the tree.
            Dictionary<string, List<string>> dict = TPF.BuildPropertyMatrix(SelectedLevels, this.txt_Missing.Text);
            //convert dipctionary to property names list.
            List<string> Properties = TPF.DictionaryToKeyList(dict);
            // The keys are put in alpha-numeric order before the tree is built, and the tree keeps
            // that order.
            Sort_AlphaNumeric byNode = new Sort_AlphaNumeric();
            Properties.Sort(byNode);
            // The chosen name property is passed as the combo text, which may be the no-override
            // entry set up in OnLoad.
            TPF.PopulatePreviewTree(this.txt_Missing.Text, cbo_Name.Text, trv_Preview, dict, Properties);
        }

        private List<string> ConvertListBoxItemsToText(ListBox LSB)
        {
            List<string> PropertyList = new List<string>();

            // Each item is cast to string; the items come from lsb_properties, whose data source
            // is a list of strings.
            foreach (string s in LSB.Items)
            {
                PropertyList.Add(s);
            }
            return PropertyList;
        }

        /// <summary>
        /// Shortcut to add items.
        /// </summary>
        private void lsb_properties_DoubleClick(object sender, EventArgs e)
        {
            btn_add_Click(null, null);
        }

        private void cbo_Name_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The value is stored in Shared when the user commits a choice and once by hand from
            // OnLoad.
            Shared.NameOverrideProperty = cbo_Name.Text;
        }


        private void txt_Missing_TextChanged(object sender, EventArgs e)
        {
            //store the sting.
            Shared.DefaultNameText = txt_Missing.Text;
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // One menu serves both list boxes and the analysis list view; SourceControl tells
            // which of them opened it, and so which copy method to use.
            if (ctxmProperties.SourceControl is ListView)
            {
                Logging.CopyListViewToClipBoard(ctxmProperties.SourceControl as ListView);
            }
            if (ctxmProperties.SourceControl is ListBox)
            {
                Logging.CopyListBoxToClipBoard(ctxmProperties.SourceControl as ListBox);
            }
        }

        public override void OnResizeEnd()
        {
            // Relays the end of a window resize to the same layout that the Resize event uses.
            this.ResizePanel();
        }
    }
}
