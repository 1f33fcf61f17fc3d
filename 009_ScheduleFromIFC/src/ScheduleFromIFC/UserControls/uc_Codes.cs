using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ScheduleFromIFC.UserControls
{
    /// <summary>
    /// Fourth wizard page: the checked properties become code libraries, and their values become
    /// the codes assigned to the activities; the choice is kept in Shared.CodeProperties.
    /// </summary>
    public partial class uc_Codes : uc_Base
    {
        public uc_Codes()
        {
            InitializeComponent();
            SetFormText();
        }

        public override void OnLoad()
        {
            PopulatePropertiesList();
            RescaleControlText(this);
            OnStatusChange();
        }

        #region Interface Methods Overrides
        public override bool CanExecute()
        {
            return Shared.HierarchyLevels.Count > 0;
        }
        #endregion

        private void SetFormText()
        {
            lbl_CodesTitle.Text = Langs.GT("CODES_Title", "select properties to create code libraries");
            lbl_SelLibraries.Text = Langs.GT("CODES_SelLibraries", "Properties that become code libraries");
            toolTip1.SetToolTip(clb_Properties, Langs.GT("CODES_TIP_Selected", "Each checked property becomes a code library"));
            toolTip1.SetToolTip(btn_peek, Langs.GT("CODES_ANALYZE_TIP", "Analyze a property to see the codes it would create"));
            btn_peek.ImageKey = "Details";
        }

        /// <summary>
        /// Lists every property of the selected models; those already in Shared.CodeProperties
        /// stay checked.
        /// </summary>
        private void PopulatePropertiesList()
        {
            // The handler is detached while the list is rebuilt, so adding pre-checked items does
            // not edit Shared.CodeProperties while it is being replaced.
            clb_Properties.ItemCheck -= clb_Properties_ItemCheck;
            clb_Properties.Items.Clear();
            List<string> kept = new List<string>();
            foreach (RankedName rn in TPF.ReadModelProperties(Shared.SelectedModels))
            {
                bool isChecked = Shared.CodeProperties.Contains(rn.Name);
                if (isChecked) kept.Add(rn.Name);
                clb_Properties.Items.Add(rn.Name, isChecked);
            }
            // Names no longer found in the selected models are dropped, so CodeProperties only
            // holds names that are listed.
            Shared.CodeProperties = kept;
            clb_Properties.ItemCheck += clb_Properties_ItemCheck;
        }

        private void clb_Properties_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            string prop = (string)clb_Properties.Items[e.Index];
            // ItemCheck fires before the state changes, so e.NewValue decides. Removing first
            // keeps each name at most once.
            Shared.CodeProperties.Remove(prop);
            if (e.NewValue == CheckState.Checked)
            {
                Shared.CodeProperties.Add(prop);
            }
        }

        /// <summary>
        /// Lists the distinct values of the selected property, one code each, with their counts.
        /// </summary>
        private void btn_peek_Click(object sender, EventArgs e)
        {
            // Peek uses the highlighted item, checked or not. With none highlighted it does
            // nothing.
            if (clb_Properties.SelectedItem == null) return;
            string prop = clb_Properties.SelectedItem.ToString();
            lsv_Analysis.Items.Clear();
            int ItemCount;
            Dictionary<string, int> entries = TPF.GetDistinctEntriesForProperty(prop, out ItemCount);
            // The first row is a summary of the distinct count.
            lsv_Analysis.Items.Add(string.Format(Langs.GT("SummariseDistinctEntries", "{0} has {1} Distinct entries"), prop, entries.Count));
            foreach (string entry in entries.Keys)
            {
                ListViewItem lvi = new ListViewItem(entry);
                // "x 12" means the value occurs 12 times.
                lvi.SubItems.Add("x " + entries[entry].ToString());
                lsv_Analysis.Items.Add(lvi);
            }
        }
    }
}
