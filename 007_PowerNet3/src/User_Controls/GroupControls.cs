using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PowerNet3.User_Controls
{
    public partial class GroupControls : UserControl
    {

        // Over-ride default constructor
        public GroupControls()
        {
            InitializeComponent();
        }

        // Called once when this tab is first used
        public void Initalise()
        {
            // The view definition is fetched inside BuildTabController, so it must run before the
            // values are populated.
            BuildTabController();
            PopulateTaskArrangmentValues();
        }

        // Types UI event handling
        bool f_suppressEvents = false;
        /// <summary>
        /// Lets callers mute the handlers while they change controls from code.
        /// </summary>
        internal bool SuppressEvents
        {
            get { return f_suppressEvents; }
            set { f_suppressEvents = value; }
        }

        // used to construct expand/collapse control for panel
        private DynamicTabController TasksPanel_Arrange = null;
        // Grouping controls are affected by schedule view state in use
        PowerNetViewDefinition CurViewDef = null;

        // create controls list
        private void BuildTabController()
        {
            this.TasksPanel_Arrange = new DynamicTabController("Task Arrangement");
            this.TasksPanel_Arrange.ExpandedState = true;

            TasksPanel_Arrange.AddControl(grp_GroupControls);
            TasksPanel_Arrange.AddControl(rdo_GroupBySummary);
            TasksPanel_Arrange.AddControl(chk_Show_FullPath);
            TasksPanel_Arrange.AddControl(rdo_GroupTasksByCode);
            TasksPanel_Arrange.AddControl(rdo_NoGrouping);
            TasksPanel_Arrange.AddControl(chk_ShowHeadings);
            TasksPanel_Arrange.AddControl(lbl_GroupingCodeTask);
            TasksPanel_Arrange.AddControl(btn_SelectGroupingCode);

            // fetch definition we amend
            CurViewDef = Managers.ViewManager.GetCurrentViewDefinition();

            // Initial setting of expanding and collapsing controls if required.
            if (TasksPanel_Arrange.ExpandedState != Properties.Settings.Default.TasksPanel_ArrangeExpandedState)
                TasksPanel_Arrange.ToggleState();
        }


        // Event handling
        private void chk_ShowHeadings_CheckedChanged(object sender, EventArgs e)
        {
            if (f_suppressEvents) return;

            // Update data
            CurViewDef.GroupHeadings_Display = chk_ShowHeadings.Checked;

            // update chart
            Managers.RenderEngine.Redraw();

            // Moves focus to the group box so no option keeps a focus outline after the change.
            HideFocus();
        }

        // This is a must do everytime a new file is loaded
        internal void HideFocus()
        {
            // Remove final focus on control
            this.grp_GroupControls.Focus();
        }
        // update grouping mode in response to events
        private void SetGroupingMode()
        {
            // Any exception here is swallowed, so a failed recalculation leaves the mode written
            // but the chart and selections unchanged.
            try
            {
                // Write new setting
                if (rdo_NoGrouping.Checked)
                    CurViewDef.GroupMode = PowerNetViewDefinition.TaskGroupMode.None;
                // These are separate ifs, not else-ifs: with radio buttons only one is checked, so
                // at most one assignment takes effect.
                if (rdo_GroupBySummary.Checked)
                    CurViewDef.GroupMode = PowerNetViewDefinition.TaskGroupMode.BySummaries;
                if (rdo_GroupTasksByCode.Checked)
                    CurViewDef.GroupMode = PowerNetViewDefinition.TaskGroupMode.ByCode;

                // depending on mode enables/disables code selection controls
                SetCodeSelectorEnabledState();

                // Controller may not be initialised yet!
                if (Managers.InterfaceManager != null)
                {
                    //To recalc groups and re-render chart
                    Managers.RenderEngine.RecalcGroupingDataByMode();

                    //Drop any existing selections
                    Managers.InterfaceManager.SelectedTask = null;
                    // Selections are cleared after regrouping since the previously selected task
                    // or link may belong to a group that no longer exists.
                    Managers.InterfaceManager.SelectedLink = null;
                }

                HideFocus();
            }
            catch (Exception) { }

        }


        private void SetCodeSelectorEnabledState()
        {
            // Headings apply to either grouping mode; full path only to summary grouping and the
            // code picker only to code grouping.
            chk_ShowHeadings.Enabled = CurViewDef.GroupMode != PowerNetViewDefinition.TaskGroupMode.None;

            chk_Show_FullPath.Enabled = (CurViewDef.GroupMode == PowerNetViewDefinition.TaskGroupMode.BySummaries);
            lbl_GroupingCodeTask.Enabled = (CurViewDef.GroupMode == PowerNetViewDefinition.TaskGroupMode.ByCode);
            btn_SelectGroupingCode.Enabled = (CurViewDef.GroupMode == PowerNetViewDefinition.TaskGroupMode.ByCode);
        }


        // Unified picker to select code for grouping by code
        private void btn_SelectGroupingCode_Click(object sender, EventArgs e)
        {
            // allow change of code value
            lbl_GroupingCodeTask.Text = Managers.ViewManager.ShowCodeLibraryPickerWithSortCodeInfo(lbl_GroupingCodeTask.Text, null);

            // SAve new code setting
            if (CurViewDef.GroupingCode != lbl_GroupingCodeTask.Text)
            {
                // The data refresh only runs when the picked code differs, so choosing the same
                // code again does nothing.
                CurViewDef.GroupingCode = lbl_GroupingCodeTask.Text;

                // Naughty: must have refresh data
                // BUT READ FORM MODIFIED ORDER OF USAGE ISSUE
                frm_Main f = this.ParentForm as frm_Main;
                // ParentForm is cast with "as", so hosting this control in any other form makes f
                // null and this call throws.
                f.tsb_refreshData_click(null, null);
            }
        }

        private void chk_Show_FullPath_CheckedChanged(object sender, EventArgs e)
        {
            if (f_suppressEvents) return;

            // Update data
            CurViewDef.Grouping_Show_FullSummaryPath = chk_Show_FullPath.Checked;

            // update chart
            Managers.RenderEngine.Redraw();

            HideFocus();
        }

        // This is used when the code colour mode has been edited as a result of edits to code libraries
        internal void RefreshRemotelyEditedDisplayValues()
        {
            lbl_GroupingCodeTask.Text = CurViewDef.GroupingCode;
        }


        /// <summary>
        /// These handle Click, not CheckedChanged, so only user clicks change the mode; setting
        /// Checked from code in PopulateTaskArrangmentValues does not.
        /// </summary>
        private void rdo_NoGrouping_Click(object sender, EventArgs e)
        {
            if (f_suppressEvents) return;

            SetGroupingMode();
        }

        private void rdo_GroupBySummary_Click(object sender, EventArgs e)
        {
            if (f_suppressEvents) return;

            SetGroupingMode();
        }

        private void rdo_GroupTasksByCode_Click(object sender, EventArgs e)
        {
            if (f_suppressEvents) return;

            SetGroupingMode();
        }




        // This is used to read the current display values display for this pane
        internal void PopulateTaskArrangmentValues()
        {
            // Setting Checked below fires CheckedChanged; the flag stops those handlers from
            // writing back to the view definition and redrawing during the load.
            f_suppressEvents = true;
            chk_ShowHeadings.Checked = CurViewDef.GroupHeadings_Display;
            chk_Show_FullPath.Checked = CurViewDef.Grouping_Show_FullSummaryPath;
            lbl_GroupingCodeTask.Text = CurViewDef.GroupingCode;

            switch (CurViewDef.GroupMode)
            {
                case PowerNetViewDefinition.TaskGroupMode.None:
                    rdo_NoGrouping.Checked = true;
                    break;

                case PowerNetViewDefinition.TaskGroupMode.BySummaries:
                    rdo_GroupBySummary.Checked = true;
                    break;

                case PowerNetViewDefinition.TaskGroupMode.ByCode:
                    rdo_GroupTasksByCode.Checked = true;
                    break;
            }

            // From mode, enable/disable controls in this panel - same as when mode selected
            SetCodeSelectorEnabledState();

            // Must be reached for the panel to respond again; an exception above would leave every
            // handler returning early.
            f_suppressEvents = false;
        }

        // Called wehn form resized
        internal void GroupControls_Resize(int controlwidth)
        {
            // Handle scroll bar when visible
            controlwidth -= SystemInformation.VerticalScrollBarWidth;

            // Base controll we are working from
            this.Width = controlwidth;
            // sets height to 100% to manage mouse wheel scrolling
            this.Height = this.Parent.Height;

            try
            {
                // 2 cell markers  +  outline to panel. Native sort = 8 pixels
                controlwidth -= 10;
                grp_GroupControls.Width = controlwidth - 2;
                controlwidth -= 4;
                chk_ArrangeTasks.Width = controlwidth;

                // Vertical displacement - this is taken from rdo_NoGrouping's height as a whole pixel spacer
                int ht = rdo_NoGrouping.Height / 2;
                int curtop = ht;

                // When collapsed no rows are laid out, curtop stays at the gap, and the group box
                // shrinks to that height less its top.
                if (TasksPanel_Arrange.ExpandedState)
                {
                    // Elements stack inside the big bordered box
                    rdo_NoGrouping.Top = curtop;
                    curtop += rdo_NoGrouping.Height + ht;
                    rdo_GroupBySummary.Top = curtop;
                    curtop += rdo_GroupBySummary.Height + ht;
                    chk_Show_FullPath.Top = curtop;
                    curtop += chk_Show_FullPath.Height + ht;
                    rdo_GroupTasksByCode.Top = curtop;
                    curtop += rdo_GroupTasksByCode.Height + ht;
                    lbl_GroupingCodeTask.Top = curtop;
                    btn_SelectGroupingCode.Top = curtop;
                    curtop += lbl_GroupingCodeTask.Height + ht;
                    chk_ShowHeadings.Top = curtop;
                    curtop += chk_ShowHeadings.Height + ht;
                }

                grp_GroupControls.Height = curtop - grp_GroupControls.Top;
                // Leaves 15 pixels below the group box before the spacer label.
                curtop = grp_GroupControls.Bottom + 15;

                // blot port headings again
                // OVercome winform resizes; Label is used to fake bottom pixel mark for checkbox cell
                lbl_spacer.Top = curtop;
                // Text matches the background so the label only takes space and shows nothing.
                lbl_spacer.ForeColor = lbl_spacer.BackColor;
                // Total height includes twice the spacer's height, so the scrolling panel keeps
                // room below the last border.
                curtop += lbl_spacer.Height * 2;

                //Ensures panel sroll-out doesn't overlap with final panel border!
                this.Height = curtop;


                // prevent exception in control managment
                grp_GroupControls.MinimumSize = new System.Drawing.Size(100, 100);

            }
            catch (Exception) { throw; }
        }


        // Control acctivation handling
        private void chk_ArrangeTasks_CheckedChanged(object sender, EventArgs e)
        {
            TasksPanel_Arrange.ToggleState();
            // The expanded state is stored in user settings, so it is shared by every instance of
            // this panel.
            Properties.Settings.Default.TasksPanel_ArrangeExpandedState = TasksPanel_Arrange.ExpandedState;

            // mnaully call 'resize' on this control to update control position and visibility state
            GroupControls_Resize(this.Width + SystemInformation.VerticalScrollBarWidth);

            // NB Persisting this data in user settings would be an issue if showign two different types in diferent panes.
        }


        private void grp_GroupControls_Resize(object sender, EventArgs e)
        {

        }

        // Wuickfix: windows sizing following exception. Should be adjusted from default though. Typically called once.
        private void GroupControls_FontChanged(object sender, EventArgs e)
        {
            this.MinimumSize = new System.Drawing.Size(100, 100);
            lbl_spacer.ForeColor = lbl_spacer.BackColor;
        }
    }
}
