using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ScheduleFromIFC.UserControls
{
    /// <summary>
    /// First wizard page: lists the project's models for the chosen range and keeps the checked
    /// ones in Shared.SelectedModels, which every later page reads.
    /// </summary>
    public partial class uc_ModelSelector : uc_Base
    {
        public uc_ModelSelector()
        {
            InitializeComponent();
            SetFormText();
        }

        public override void OnLoad()
        {
            // The list is read again on every visit, so models added in the host meanwhile show.
            ListModels();
            RescaleControlText(this);
        }

        #region Interface Methods Overrides
        public override bool CanGoBack()
        {
            return false;
        }
        public override bool CanGoNext()
        {
            return Shared.SelectedModels.Count > 0;
        }
        #endregion

        private void SetFormText()
        {
            lbl_SelectTitle.Text = Langs.GT("SELECT_ChooseModels", "Choose the models to build the schedule from");
            rdo_Selected.Text = Langs.GT("SELECT_ShowActive", "Selected model");
            rdo_Models.Text = Langs.GT("SELECT_ShowModels", "Models");
            rdo_Group.Text = Langs.GT("SELECT_ShowGroups", "Group models");
            rdo_All.Text = Langs.GT("SELECT_ShowAll", "All");
        }

        private TPF.ModelRange SelectedRange()
        {
            if (rdo_Selected.Checked) return TPF.ModelRange.Selected;
            if (rdo_Group.Checked) return TPF.ModelRange.Group;
            if (rdo_All.Checked) return TPF.ModelRange.All;
            return TPF.ModelRange.Models;
        }

        /// <summary>
        /// Fills the list for the current range; models already in Shared.SelectedModels stay
        /// checked, and models no longer listed are dropped from it.
        /// </summary>
        private void ListModels()
        {
            clb_Models.ItemCheck -= clb_Models_ItemCheck;
            clb_Models.Items.Clear();
            List<ComboObject> models = TPF.GetModelList(Shared.tpPrj, Shared.tpAPP, SelectedRange());
            List<Teamplan.IFCModel> kept = new List<Teamplan.IFCModel>();
            foreach (ComboObject co in models)
            {
                // The "no model" entry, and any entry that is no IFCModel, stands for none.
                Teamplan.IFCModel mdl = co.ObjRef as Teamplan.IFCModel;
                bool isChecked = mdl != null && Shared.SelectedModels.Contains(mdl);
                if (isChecked) kept.Add(mdl);
                clb_Models.Items.Add(co, isChecked);
            }
            Shared.SelectedModels = kept;
            clb_Models.ItemCheck += clb_Models_ItemCheck;
            OnStatusChange();
        }

        private void rdo_Range_CheckedChanged(object sender, EventArgs e)
        {
            // Both the button losing and the one gaining the check raise this; only the latter
            // lists again.
            if (((RadioButton)sender).Checked)
            {
                ListModels();
            }
        }

        /// <summary>
        /// ItemCheck is raised before the item's state changes, so the new state comes from the
        /// event arguments.
        /// </summary>
        private void clb_Models_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            Teamplan.IFCModel mdl = ((ComboObject)clb_Models.Items[e.Index]).ObjRef as Teamplan.IFCModel;
            if (mdl != null)
            {
                if (e.NewValue == CheckState.Checked)
                {
                    if (!Shared.SelectedModels.Contains(mdl)) Shared.SelectedModels.Add(mdl);
                }
                else
                {
                    Shared.SelectedModels.Remove(mdl);
                }
            }
            OnStatusChange();
        }
    }
}
