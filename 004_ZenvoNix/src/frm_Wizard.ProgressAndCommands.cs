/*
 * Drives the wizard form's job and overall progress bars, its log list, its status labels, its
 * command buttons and its options page. Each UI helper reaches its control through
 * mod_settings.c_frm_Wizard rather than through this. When a report worker thread calls a helper,
 * the helper checks InvokeRequired and re-enters itself on the UI thread through Invoke. The
 * Finish button starts PE2.CreateReport, and the Quit button and form events either cancel that
 * work or shut it down. The Options button loads the current settings into the options-page
 * controls, and the options Close button validates them and saves them back.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace ZenvoNix
{
    internal partial class frm_Wizard : Form
    {
        /// <summary>
        /// Walks the tree depth first. Each checked node writes one id at lst[itmcnt] and advances
        /// itmcnt, so the caller must supply an array large enough for every checked node. The
        /// "PRoot" node maps to PE2.NOFILTER. Any other node name loses its first character and is
        /// parsed as a long, so "F42" gives 42. Children are visited whether or not their parent is
        /// checked, so a checked child under an unchecked parent is still collected.
        /// </summary>
        private void SetFilterList_DrillDown(ref TreeNodeCollection Pnode, ref long[] lst, ref int itmcnt)
        {
            foreach (TreeNode node in Pnode)
            {
                if (node.Checked)
                {
                    if (node.Name == "PRoot")
                    {
                        lst[itmcnt] = PE2.NOFILTER;
                    }
                    else
                    {
                        lst[itmcnt] = Conversions.ToLong(Strings.Mid(node.Name, 2));
                    }
                    // The checked block throws OverflowException on overflow instead of wrapping
                    // silently.
                    itmcnt = checked(itmcnt + 1);
                }
                if (node.Nodes.Count > 0)
                {
                    // node.Nodes is a property and cannot be passed by ref, so it is first copied
                    // to a local.
                    TreeNodeCollection childNodes = node.Nodes;
                    SetFilterList_DrillDown(ref childNodes, ref lst, ref itmcnt);
                }
            }
        }

        /// <summary>
        /// Replaces the caller's array with a new two-entry list: a single NOFILTER entry followed
        /// by the TERMINUS marker.
        /// </summary>
        private void ClearFilterList(ref long[] lst)
        {
            lst = new long[2];
            lst[0] = PE2.NOFILTER;
            lst[1] = PE2.TERMINUS;
        }

        /// <summary>
        /// The caption is the version string, then three spaces, then the localized page title. An
        /// unlisted page raises an assert and returns only the version and the spaces.
        /// </summary>
        private string GetPageCaptions(PageNames pge)
        {
            string caption = mod_settings.Version + "   ";
            switch (pge)
            {
                case PageNames.baseline:
                    caption += Langs.GT("pc_Baselines");
                    break;
                case PageNames.chooseReportType:
                    caption += Langs.GT("pc_chooseReport");
                    break;
                case PageNames.Codes:
                    caption += Langs.GT("pc_CodeLibs");
                    break;
                case PageNames.Costs:
                    caption += Langs.GT("pc_Cost");
                    break;
                case PageNames.Intro:
                    caption += Langs.GT("pc_Introduction");
                    break;
                case PageNames.Options:
                    caption += Langs.GT("pcRepOptions");
                    break;
                case PageNames.Progress:
                    caption += Langs.GT("pc_Create");
                    break;
                case PageNames.Resources:
                    caption += Langs.GT("pc_SelectRes");
                    break;
                case PageNames.Scope:
                    caption += Langs.GT("pc_Scope");
                    break;
                default:
                    PE2.Assert(false);
                    break;
            }
            return caption;
        }

        /// <summary>
        /// For an unlisted scope the assert fires and the label is set to the empty description.
        /// </summary>
        private void ShowScopeDescription()
        {
            string description = "";
            switch (mod_settings.SelectedReportScope)
            {
                case mod_settings.ReportScope.cAllOpen:
                    description = Langs.GT("ShowScopeDescription_SelectedReportScope");
                    break;
                case mod_settings.ReportScope.cBranch:
                    description = Langs.GT("ShowScopeDescription_cBranch");
                    break;
                case mod_settings.ReportScope.cProject:
                    description = Langs.GT("ShowScopeDescription_cProject");
                    break;
                case mod_settings.ReportScope.cView:
                    description = Langs.GT("ShowScopeDescription_CView");
                    break;
                default:
                    PE2.Assert(false);
                    break;
            }
            lbl_scopeDescription.Text = description;
        }

        /// <summary>
        /// Resets the job bar to a range of 32 starting at 1 and sets how many increments make one
        /// bar step. The threshold is floor(setsize / 30). For example, 300 gives 10 and 95 gives
        /// 3. Any setsize of 30 or less gives 1. The method returns early when the wizard form does
        /// not exist.
        /// </summary>
        public void UI30Job(long setsize)
        {
            if (mod_settings.c_frm_Wizard == null)
            {
                return;
            }
            ProgressBar bar = mod_settings.c_frm_Wizard.PBJob;
            if (bar.InvokeRequired)
            {
                // Calls the method again on the UI thread with the same setsize and blocks until
                // that call finishes.
                bar.Invoke(new UI30Delegate(UI30Job), setsize);
            }
            else
            {
                bar.Maximum = 32;
                bar.Value = 1;
                if (setsize > 30L)
                {
                    f_informUserThreshold_job = checked((long)Conversion.Int(setsize / 30d));
                }
                else
                {
                    f_informUserThreshold_job = 1L;
                }
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Counts one unit of job work and moves the bar one step when the count reaches the
        /// threshold set by UI30Job. On a worker thread the count is incremented before marshaling,
        /// and the re-entered call on the UI thread increments it again before resetting it to
        /// zero.
        /// </summary>
        public void IncUIProgressjob()
        {
            if (mod_settings.c_frm_Wizard == null)
            {
                return;
            }
            ProgressBar bar = mod_settings.c_frm_Wizard.PBJob;
            f_informUserCount_job = checked(f_informUserCount_job + 1L);
            if (f_informUserCount_job >= f_informUserThreshold_job)
            {
                if (bar.InvokeRequired)
                {
                    bar.Invoke(new NoArgsDeligate(IncUIProgressjob));
                }
                else
                {
                    // ProgressBar.Value throws when set above Maximum, so once the bar reaches 32
                    // further increments leave it there.
                    if (bar.Value < bar.Maximum)
                    {
                        bar.Value = checked(bar.Value + 1);
                    }
                    f_informUserCount_job = 0L;
                    Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// Expects mod_settings.c_frm_Wizard to be set. It fills the job bar, sets the status to
        /// the localized "idle", and then counts one step on the overall bar.
        /// </summary>
        public void UICompletejob()
        {
            ProgressBar bar = mod_settings.c_frm_Wizard.PBJob;
            if (bar.InvokeRequired)
            {
                bar.Invoke(new NoArgsDeligate(UICompletejob));
            }
            else
            {
                bar.Value = bar.Maximum;
                WriteStatusText(Langs.GT("idle"));
                Application.DoEvents();
                // One finished job counts as one unit toward the overall bar, whose threshold
                // comes from UI30Total.
                IncUIProgressTotal();
            }
        }

        /// <summary>
        /// Applies the same 32-step scaling as UI30Job to the overall bar, storing the result in
        /// the _OA counter fields. For example, a setsize of 60 gives a threshold of 2.
        /// </summary>
        public void UI30Total(long setsize)
        {
            ProgressBar bar = mod_settings.c_frm_Wizard.PBOverall;
            if (bar.InvokeRequired)
            {
                bar.Invoke(new UI30Delegate(UI30Total), setsize);
            }
            else
            {
                bar.Maximum = 32;
                bar.Value = 1;
                if (setsize > 30L)
                {
                    f_informUserThreshold_OA = checked((long)Conversion.Int(setsize / 30d));
                }
                else
                {
                    f_informUserThreshold_OA = 1L;
                }
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Advances the overall bar with the same counting, threshold and clamping rules as
        /// IncUIProgressjob. It is reached only from UICompletejob and UICompleteTotal.
        /// </summary>
        private void IncUIProgressTotal()
        {
            ProgressBar bar = mod_settings.c_frm_Wizard.PBOverall;
            f_informUserCount_OA = checked(f_informUserCount_OA + 1L);
            if (f_informUserCount_OA >= f_informUserThreshold_OA)
            {
                if (bar.InvokeRequired)
                {
                    bar.Invoke(new NoArgsDeligate(IncUIProgressTotal));
                }
                else
                {
                    if (bar.Value < bar.Maximum)
                    {
                        bar.Value = checked(bar.Value + 1);
                    }
                    f_informUserCount_OA = 0L;
                    Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// Fills the overall bar, shows the localized "Complete" status, and then counts one more
        /// overall step. The bar stays full because of the clamp in IncUIProgressTotal.
        /// </summary>
        public void UICompleteTotal(bool Complete)
        {
            ProgressBar bar = mod_settings.c_frm_Wizard.PBOverall;
            if (bar.InvokeRequired)
            {
                bar.Invoke(new BoolDeligate(UICompleteTotal), Complete);
            }
            else
            {
                bar.Value = bar.Maximum;
                WriteStatusText(Langs.GT("Complete"));
                Application.DoEvents();
                IncUIProgressTotal();
            }
        }

        private void cmd_Back_Click(object sender, EventArgs e)
        {
            SetPreviousPage();
        }

        private void cmd_Next_Click(object sender, EventArgs e)
        {
            SetNextPage();
        }

        /// <summary>
        /// Locks the navigation buttons, relabels Quit as Abort, and clears the log records. It
        /// then stops any report thread that is still running and starts a new report run.
        /// </summary>
        private void cmd_Finnish_Click(object sender, EventArgs e)
        {
            cmd_Finnish.Enabled = false;
            cmd_Options.Enabled = false;
            cmd_Back.Enabled = false;
            cmd_Options.Enabled = false;
            cmd_Quit.Text = Langs.GT("Abort");
            PE2.ClearLogRecords();
            try
            {
                if (PE2.ReportExecutionThread != null)
                {
                    if (PE2.ReportExecutionThread.IsAlive)
                    {
                        // If Abort throws, the catch logs a warning and the null assignment below
                        // is skipped.
                        PE2.ReportExecutionThread.Abort();
                    }
                    PE2.ReportExecutionThread = null;
                }
            }
            catch (Exception ex)
            {
                PE2.logError("Warning, Thread shutdown was delayed" + ex.Message);
            }
            if (mod_settings.DebugMode)
            {
                // In debug mode the report runs on the UI thread and blocks the form until it
                // returns. The InvokeRequired branches of the helpers are then never taken.
                PE2.CreateReport();
            }
            else
            {
                PE2.ReportExecutionThread = new Thread(() => PE2.CreateReport());
                PE2.ReportExecutionThread.Name = "EVAReport";
                // A foreground thread keeps the process alive until the report finishes, even if
                // the form closes.
                PE2.ReportExecutionThread.IsBackground = false;
                PE2.ReportExecutionThread.Start();
            }
            // In the threaded case this runs straight after Start, not when the report ends.
            // cmd_Quit_Click decides between abort and close from the thread's state, not from
            // this caption.
            cmd_Quit.Text = Langs.GT("Close");
            cmd_saveLog.Enabled = true;
        }

        /// <summary>
        /// Appends one line, with a leading space, using the given image index and scrolls it into
        /// view. Errors are swallowed both when marshaling and when adding, so logging never throws
        /// back into the report code.
        /// </summary>
        public void WriteToLogScreen(string Msg, int imageindex)
        {
            if (mod_settings.c_frm_Wizard == null)
            {
                return;
            }
            ListView log = mod_settings.c_frm_Wizard.lst_log;
            if (log.InvokeRequired)
            {
                try
                {
                    log.Invoke(new SetLogText(WriteToLogScreen), Msg, imageindex);
                }
                catch (Exception)
                {
                }
            }
            else
            {
                try
                {
                    log.Items.Add(" " + Msg, imageindex);
                    // Setting TopItem to the last item keeps the newest entry visible.
                    log.TopItem = log.Items[checked(log.Items.Count - 1)];
                    Application.DoEvents();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Adds a batch of prepared items in one call instead of one per message. A failed
        /// cross-thread Invoke breaks into an attached debugger and is otherwise ignored.
        /// </summary>
        public void WriteToLogArrayScreen(ListView.ListViewItemCollection Entries)
        {
            if (mod_settings.c_frm_Wizard == null)
            {
                return;
            }
            ListView log = mod_settings.c_frm_Wizard.lst_log;
            if (log.InvokeRequired)
            {
                try
                {
                    log.Invoke(new WriteBulkToLog(WriteToLogArrayScreen), Entries);
                }
                catch (Exception)
                {
                    if (System.Diagnostics.Debugger.IsAttached)
                    {
                        System.Diagnostics.Debugger.Break();
                    }
                }
            }
            else
            {
                try
                {
                    log.Items.AddRange(Entries);
                    // If both the list and Entries are empty, the index is -1, and the exception
                    // that follows is swallowed by the catch below.
                    log.TopItem = log.Items[checked(log.Items.Count - 1)];
                    Application.DoEvents();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Sets the job-level status label, marshaling to the UI thread when needed. It expects the
        /// wizard form to exist.
        /// </summary>
        public void WriteStatusText(string msg)
        {
            Label label = mod_settings.c_frm_Wizard.lbl_JobProgress;
            if (label.InvokeRequired)
            {
                label.Invoke(new WriteStatus(WriteStatusText), msg);
            }
            else
            {
                label.Text = msg;
            }
        }

        /// <summary>
        /// Sets the overall-progress label in the same way as WriteStatusText.
        /// </summary>
        public void WriteOverallProgress(string msg)
        {
            Label label = mod_settings.c_frm_Wizard.lbl_OverallProgress;
            if (label.InvokeRequired)
            {
                label.Invoke(new WriteStatus(WriteOverallProgress), msg);
            }
            else
            {
                label.Text = msg;
            }
        }

        /// <summary>
        /// While a report thread is running, the user is asked to confirm. A yes only logs the
        /// abort and sets PE2.m_AbandonExport, and the thread itself is not aborted here. With no
        /// running report, the program is terminated and the form closes.
        /// </summary>
        private void cmd_Quit_Click(object sender, EventArgs e)
        {
            if (PE2.ReportExecutionThread != null && PE2.ReportExecutionThread.IsAlive)
            {
                if (Interaction.MsgBox(Langs.GT("AbortReport"), MsgBoxStyle.YesNo | MsgBoxStyle.Question, Langs.GT("Confirm")) == MsgBoxResult.Yes)
                {
                    PE2.logError(Langs.GT("UserAbort"));
                    PE2.m_AbandonExport = true;
                }
            }
            else
            {
                PE2.Terminate("");
                Close();
            }
        }

        private void chk_VarianceGraph_CheckedChanged(object sender, EventArgs e)
        {
            mod_settings.DisplayVarianceGraph = chk_VarianceGraph.Checked;
        }

        private void chk_SmoothGraph_CheckedChanged(object sender, EventArgs e)
        {
            mod_settings.SmoothGraph = chk_SmoothGraph.Checked;
        }

        private void chk_XasPercentage_CheckedChanged(object sender, EventArgs e)
        {
            mod_settings.Y_Axis_As_Percentage = chk_XasPercentage.Checked;
        }

        private void chk_ShowHoldiay_CheckedChanged(object sender, EventArgs e)
        {
            mod_settings.ShadeNonworking = chk_ShowHoldiay.Checked;
        }

        /// <summary>
        /// The two intro checkboxes hold opposite values. Setting chk_showIntro here fires its own
        /// handler, which writes the same HideIntroPage value again.
        /// </summary>
        private void chk_ShowIntroPage_CheckedChanged(object sender, EventArgs e)
        {
            mod_settings.HideIntroPage = !chk_ShowIntroPage.Checked;
            chk_showIntro.Checked = !chk_ShowIntroPage.Checked;
        }

        /// <summary>
        /// The button state comes from the stored UseAlterenateActuals setting, not from the
        /// checkbox's new value, and this handler does not update that setting.
        /// </summary>
        private void chk_alternateActuals_CheckedChanged(object sender, EventArgs e)
        {
            cmd_addLazyAct.Enabled = !mod_settings.UseAlterenateActuals;
        }

        private void chk_opcwasDays_CheckedChanged(object sender, EventArgs e)
        {
            mod_settings.ShowOPCW_AsDays = chk_opcwasDays.Checked;
        }

        private void chk_pp_as_EndDate_CheckedChanged(object sender, EventArgs e)
        {
            mod_settings.progressPeriodAsEndOfDay = chk_pp_as_EndDate.Checked;
        }

        /// <summary>
        /// Copies every stored option into the options-page controls and switches to tab 8. The
        /// navigation and Quit buttons stay disabled until cmd_optsClose_Click restores them.
        /// Setting Checked fires the matching CheckedChanged handlers, which write the same values
        /// straight back to mod_settings.
        /// </summary>
        private void cmd_Options_Click(object sender, EventArgs e)
        {
            f_OptionsDispalyed = true;
            this.Text = GetPageCaptions(PageNames.Options);
            chk_VarianceGraph.Checked = mod_settings.DisplayVarianceGraph;
            chk_OverideDayLength.Checked = mod_settings.OverideDayLength;
            txt_hrsPerDay.Text = Conversions.ToString(mod_settings.OverrideDayHours);
            chk_XasPercentage.Checked = mod_settings.Y_Axis_As_Percentage;
            chk_SmoothGraph.Checked = mod_settings.SmoothGraph;
            chk_ShowHoldiay.Checked = mod_settings.ShadeNonworking;
            chk_ShowIntroPage.Checked = !mod_settings.HideIntroPage;
            chk_pp_as_EndDate.Checked = mod_settings.progressPeriodAsEndOfDay;
            chk_alternateActuals.Checked = mod_settings.UseAlterenateActuals;
            chk_opcwasDays.Checked = mod_settings.ShowOPCW_AsDays;
            chk_listDebug.Checked = mod_settings.DebugMode;
            chk_listDebug.Visible = false;
            // The dialog goes through a local so it can be passed by ref, and it is stored back in
            // case the callee replaced it.
            ColorDialog colourDialog = ColourDlg;
            GetRecentCustomColoursList(ref colourDialog);
            ColourDlg = colourDialog;
            // For any value other than the two known options, the box is shown unchecked while the
            // stored option is set to NoReshedule.
            switch (mod_settings.RescheduleOption)
            {
                case mod_settings.RescheduleOpt.FullReschedule:
                    chk_NoReschedule.Checked = false;
                    break;
                case mod_settings.RescheduleOpt.NoReshedule:
                    chk_NoReschedule.Checked = true;
                    break;
                default:
                    chk_NoReschedule.Checked = false;
                    mod_settings.RescheduleOption = mod_settings.RescheduleOpt.NoReshedule;
                    break;
            }
            chk_ShowActual.Checked = mod_settings.ShowActualCurve;
            chk_ShowALAPCurve.Checked = mod_settings.ShowALAP;
            chk_ShowASAPCurve.Checked = mod_settings.ShowASAP;
            chk_ShowActualForecast.Checked = mod_settings.ShowActualForecast;
            chk_ShowEarnedCurve.Checked = mod_settings.ShowEarned;
            chk_ShowEarnedForecast.Checked = mod_settings.ShowEarnedForecast;
            chk_ShowLiveCurve.Checked = mod_settings.ShowLive;
            lbl_ColourASAP.BackColor = ZenvoNix.My.MySettingsProperty.Settings.ColourASAP;
            lbl_ColourALAP.BackColor = ZenvoNix.My.MySettingsProperty.Settings.ColourALAP;
            lbl_ColourActual.BackColor = ZenvoNix.My.MySettingsProperty.Settings.ColourActual;
            lbl_ColourActualForecast.BackColor = ZenvoNix.My.MySettingsProperty.Settings.ColourActualForecast;
            lbl_ColourEarned.BackColor = ZenvoNix.My.MySettingsProperty.Settings.ColourEarned;
            lbl_ColourEarnedForecast.BackColor = ZenvoNix.My.MySettingsProperty.Settings.ColourEarnedForecast;
            lbl_ColourLive.BackColor = ZenvoNix.My.MySettingsProperty.Settings.ColourLive;
            // cmd_optsClose_Click later restores the tab as (int)f_CurPage, so page numbers and
            // tab indices must stay aligned.
            MPageCntrl.SelectedIndex = 8;
            cmd_Next.Enabled = false;
            cmd_Back.Enabled = false;
            cmd_Options.Enabled = false;
            cmd_Quit.Enabled = false;
            cmd_addLazyAct.Enabled = mod_settings.UseAlterenateActuals;
        }

        private void chk_NoReschedule_CheckedChanged(object sender, EventArgs e)
        {
            if (chk_NoReschedule.Checked)
            {
                mod_settings.RescheduleOption = mod_settings.RescheduleOpt.NoReshedule;
            }
            else
            {
                mod_settings.RescheduleOption = mod_settings.RescheduleOpt.FullReschedule;
            }
        }

        private void chk_OverideDayLength_CheckedChanged(object sender, EventArgs e)
        {
            txt_hrsPerDay.Enabled = chk_OverideDayLength.Checked;
            mod_settings.OverideDayLength = chk_OverideDayLength.Checked;
        }

        /// <summary>
        /// Only colours the text red when it is not numeric or lies outside 1 to 24 hours. The
        /// stored value is checked and saved when the options page closes.
        /// </summary>
        private void txt_hrsPerDay_TextChanged(object sender, EventArgs e)
        {
            string text = txt_hrsPerDay.Text;
            Color colour = Color.Black;
            if (!Information.IsNumeric(text))
            {
                txt_hrsPerDay.ForeColor = Color.Red;
                return;
            }
            if (Conversions.ToSingle(text) < 1f || Conversions.ToSingle(text) > 24f)
            {
                colour = Color.Red;
            }
            txt_hrsPerDay.ForeColor = colour;
        }

        /// <summary>
        /// Allows digits, keypad digits, decimal points, Back, Delete, Enter and the left and right
        /// arrows. Any other key is suppressed, and the flag is set so the following KeyPress is
        /// also marked handled.
        /// </summary>
        private void txt_hrsPerDay_KeyDown(object sender, KeyEventArgs e)
        {
            f_handledFlag = false;
            switch ((Keys)e.KeyValue)
            {
                case Keys.Back:
                case Keys.Enter:
                case Keys.Left:
                case Keys.Right:
                case Keys.Delete:
                case Keys.D0:
                case Keys.D1:
                case Keys.D2:
                case Keys.D3:
                case Keys.D4:
                case Keys.D5:
                case Keys.D6:
                case Keys.D7:
                case Keys.D8:
                case Keys.D9:
                case Keys.NumPad0:
                case Keys.NumPad1:
                case Keys.NumPad2:
                case Keys.NumPad3:
                case Keys.NumPad4:
                case Keys.NumPad5:
                case Keys.NumPad6:
                case Keys.NumPad7:
                case Keys.NumPad8:
                case Keys.NumPad9:
                case Keys.Decimal:
                case Keys.OemPeriod:
                    return;
            }
            e.SuppressKeyPress = true;
            f_handledFlag = true;
        }

        /// <summary>
        /// KeyPress follows KeyDown for the same keystroke, so it reuses the decision stored in
        /// f_handledFlag.
        /// </summary>
        private void txt_hrsPerDay_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = f_handledFlag;
        }

        private void cmd_ResetWeighting_Click(object sender, EventArgs e)
        {
            PE2.ReclaculateWeights();
        }

        /// <summary>
        /// Works only on a local project. After the user confirms, it saves the project and builds
        /// one field name per progress period using the regional date mask. It collects the names
        /// that do not yet exist as expanded-task fields, creates them as float fields, and reports
        /// how many were added.
        /// </summary>
        private void cmd_addLazyAct_Click(object sender, EventArgs e)
        {
            Collection missingFields = new Collection();
            Teamplan.Project project = PE2.m_Proj;
            if (!project.IsLocalProject)
            {
                Interaction.MsgBox(Langs.GT("CantAddUDFSToEnterprise"), MsgBoxStyle.Critical, Langs.GT("ActionUnavailable"));
                return;
            }
            if (Interaction.MsgBox(Langs.GT("ConfirmAltActuals"), MsgBoxStyle.YesNo | MsgBoxStyle.Question, Langs.GT("AlternateActuals")) == MsgBoxResult.Yes)
            {
                project.Save();
                string dateMask = Conversions.ToString(PE2.GetRegionalDateFormatMask());
                foreach (Teamplan.ProgressPeriod period in project.AllProgressPeriods)
                {
                    string fieldName = PE2.BuildUDFName(period, dateMask);
                    if (!PE2.UDFS_Exist(fieldName, Teamplan.ppObjectType.ppExpandedTask))
                    {
                        missingFields.Add(fieldName);
                    }
                }
                if (missingFields.Count > 0)
                {
                    Assert_UDF_exists(Teamplan.ppUDTFieldType.ppFloat, Teamplan.ppObjectType.ppExpandedTask, ref project, ref missingFields);
                    Interaction.MsgBox(Conversions.ToString(missingFields.Count) + Langs.GT("UDFsAdded"), MsgBoxStyle.Information, null);
                }
            }
        }

        /// <summary>
        /// Checks each name again before adding it. Float is the only supported type, and any other
        /// type logs an error for each name without adding a field.
        /// </summary>
        private void Assert_UDF_exists(Teamplan.ppUDTFieldType fieldType, Teamplan.ppObjectType objectType, ref Teamplan.Project project, ref Collection names)
        {
            foreach (string name in names)
            {
                if (PE2.UDFS_Exist(name, objectType))
                    continue;
                switch (fieldType)
                {
                    case Teamplan.ppUDTFieldType.ppFloat:
                        project.AddFloatingUDF(objectType, name);
                        break;
                    default:
                        PE2.logError(Langs.GT("UnexpectedError") + " " + name);
                        break;
                }
            }
        }

        /// <summary>
        /// The hours value is normalized and written back before the column check, so it is kept
        /// even when closing is refused. Colours and the other settings are saved, and the previous
        /// page restored, only when at least one curve is selected. Otherwise the user stays on the
        /// options page.
        /// </summary>
        private void cmd_optsClose_Click(object sender, EventArgs e)
        {
            f_OptionsDispalyed = false;
            mod_settings.OverrideDayHours = ValidateHrsPerDay(txt_hrsPerDay.Text);
            txt_hrsPerDay.Text = Conversions.ToString(mod_settings.OverrideDayHours);
            if (meetsMinimumColumnRequirements())
            {
                UpdateColourSettings();
                mod_settings.SaveUserSettings();
                MPageCntrl.SelectedIndex = (int)f_CurPage;
                SetNavigationButtonEnabledStates(f_CurPage);
                cmd_Options.Enabled = true;
                cmd_Quit.Enabled = true;
                this.Text = GetPageCaptions(f_CurPage);
            }
        }

        /// <summary>
        /// Reads the textbox text and falls back to 7.5 hours when the text is not numeric or lies
        /// outside 1 to 24. For example, "30" gives 7.5 and "8" gives 8.
        /// </summary>
        private float ValidateHrsPerDay(string currentText)
        {
            string text = txt_hrsPerDay.Text;
            float defaultHours = 7.5f;
            if (!Information.IsNumeric(text))
            {
                return defaultHours;
            }
            float hours = Conversions.ToSingle(text);
            if (hours < 1f || hours > 24f)
            {
                return defaultHours;
            }
            return hours;
        }

        /// <summary>
        /// Passes when at least one of the seven curve checkboxes is checked. When none is checked,
        /// the user is told to select a column and false is returned.
        /// </summary>
        private bool meetsMinimumColumnRequirements()
        {
            if (chk_ShowActualForecast.Checked
                || chk_ShowActual.Checked
                || chk_ShowALAPCurve.Checked
                || chk_ShowASAPCurve.Checked
                || chk_ShowEarnedCurve.Checked
                || chk_ShowEarnedForecast.Checked
                || chk_ShowLiveCurve.Checked)
            {
                return true;
            }
            Interaction.MsgBox(Langs.GT("SelectMinColumns"), MsgBoxStyle.OkOnly, null);
            return false;
        }

        /// <summary>
        /// While the options page is open, the labels' BackColor values hold the working colour
        /// choices, and this copies them into the persisted settings.
        /// </summary>
        private void UpdateColourSettings()
        {
            ZenvoNix.My.MySettingsProperty.Settings.ColourASAP = lbl_ColourASAP.BackColor;
            ZenvoNix.My.MySettingsProperty.Settings.ColourALAP = lbl_ColourALAP.BackColor;
            ZenvoNix.My.MySettingsProperty.Settings.ColourActual = lbl_ColourActual.BackColor;
            ZenvoNix.My.MySettingsProperty.Settings.ColourActualForecast = lbl_ColourActualForecast.BackColor;
            ZenvoNix.My.MySettingsProperty.Settings.ColourEarned = lbl_ColourEarned.BackColor;
            ZenvoNix.My.MySettingsProperty.Settings.ColourEarnedForecast = lbl_ColourEarnedForecast.BackColor;
            ZenvoNix.My.MySettingsProperty.Settings.ColourLive = lbl_ColourLive.BackColor;
        }

        /// <summary>
        /// This checkbox's state equals HideIntroPage, which is the opposite of chk_ShowIntroPage.
        /// </summary>
        private void chk_showIntro_CheckedChanged(object sender, EventArgs e)
        {
            mod_settings.HideIntroPage = chk_showIntro.Checked;
        }

        /// <summary>
        /// The report type is written whether this button became checked or unchecked, and only the
        /// description refresh depends on it being checked. f_suppressEvents blocks all four report
        /// handlers while the form sets them up.
        /// </summary>
        private void opt_report_Duration_CheckedChanged(object sender, EventArgs e)
        {
            if (f_suppressEvents)
            {
                return;
            }
            mod_settings.SelectedReport = mod_settings.ReportType.ByProgressDuration;
            if (opt_report_Duration.Checked)
            {
                Notes.ShowReportDescription();
            }
        }

        private void opt_report_Cost_CheckedChanged(object sender, EventArgs e)
        {
            if (f_suppressEvents)
            {
                return;
            }
            mod_settings.SelectedReport = mod_settings.ReportType.ByCostCenter;
            if (opt_report_Cost.Checked)
            {
                Notes.ShowReportDescription();
            }
        }

        private void opt_report_Resource_CheckedChanged(object sender, EventArgs e)
        {
            if (f_suppressEvents)
            {
                return;
            }
            mod_settings.SelectedReport = mod_settings.ReportType.ByResource;
            if (opt_report_Resource.Checked)
            {
                Notes.ShowReportDescription();
            }
        }

        private void Opt_weighted_CheckedChanged(object sender, EventArgs e)
        {
            if (f_suppressEvents)
            {
                return;
            }
            mod_settings.SelectedReport = mod_settings.ReportType.ByOPCWeighting;
            if (Opt_weighted.Checked)
            {
                Notes.ShowReportDescription();
            }
        }

        /// <summary>
        /// All four scope buttons hand off to scopeChanged, which works out the selection itself.
        /// </summary>
        private void opt_ScopeView_CheckedChanged(object sender, EventArgs e)
        {
            scopeChanged();
        }

        private void opt_ScopeBranch_CheckedChanged(object sender, EventArgs e)
        {
            scopeChanged();
        }

        private void opt_ScopeProject_CheckedChanged(object sender, EventArgs e)
        {
            scopeChanged();
        }

        private void opt_ScopeAllprojects_CheckedChanged(object sender, EventArgs e)
        {
            scopeChanged();
        }

        private void opt_reportASAP_CheckedChanged(object sender, EventArgs e)
        {
            StatisticsChanged();
        }

        /// <summary>
        /// Sets neither only when this option is checked, but rescans the available baselines on
        /// every change.
        /// </summary>
        private void opt_noBaselines_CheckedChanged(object sender, EventArgs e)
        {
            if (opt_noBaselines.Checked)
            {
                mod_settings.ReportingBaseline = mod_settings.ReportAgainst.neither;
            }
            FindAvaialbleReportingBaselines();
        }

        private void opt_ReportALAP_CheckedChanged(object sender, EventArgs e)
        {
            StatisticsChanged();
        }

        /// <summary>
        /// If both options were checked, ALAP would win because its assignment comes later. Neither
        /// is stored when both are clear.
        /// </summary>
        private void StatisticsChanged()
        {
            if (opt_reportASAP.Checked)
            {
                mod_settings.ReportingBaseline = mod_settings.ReportAgainst.asap;
            }
            if (opt_ReportALAP.Checked)
            {
                mod_settings.ReportingBaseline = mod_settings.ReportAgainst.alap;
            }
            if (!opt_reportASAP.Checked && !opt_ReportALAP.Checked)
            {
                mod_settings.ReportingBaseline = mod_settings.ReportAgainst.neither;
            }
        }

        /// <summary>
        /// Both cost options write CostsAsSum, and for a radio pair they always agree on the same
        /// value.
        /// </summary>
        private void OptCostIndividual_CheckedChanged(object sender, EventArgs e)
        {
            mod_settings.CostsAsSum = !OptCostIndividual.Checked;
        }

        private void OptCostSum_CheckedChanged(object sender, EventArgs e)
        {
            mod_settings.CostsAsSum = OptCostSum.Checked;
        }

        private void chk_resourceCosts_CheckedChanged(object sender, EventArgs e)
        {
            mod_settings.IncludeResourceCosts = chk_resourceCosts.Checked;
        }

        /// <summary>
        /// Only the individual option writes resourcesAsSum here.
        /// </summary>
        private void optResIndividual_CheckedChanged(object sender, EventArgs e)
        {
            mod_settings.resourcesAsSum = !optResIndividual.Checked;
        }

        private void chk_ShowASAPCurve_CheckedChanged(object sender, EventArgs e)
        {
            mod_settings.ShowASAP = chk_ShowASAPCurve.Checked;
        }

        private void chk_ShowALAPCurve_CheckedChanged(object sender, EventArgs e)
        {
            mod_settings.ShowALAP = chk_ShowALAPCurve.Checked;
        }

        private void chk_ShowLiveCurve_CheckedChanged(object sender, EventArgs e)
        {
            mod_settings.ShowLive = chk_ShowLiveCurve.Checked;
        }

        private void chk_ShowEarnedCurve_CheckedChanged(object sender, EventArgs e)
        {
            mod_settings.ShowEarned = chk_ShowEarnedCurve.Checked;
        }

        private void chk_EarnedForecast_CheckedChanged(object sender, EventArgs e)
        {
            mod_settings.ShowEarnedForecast = chk_ShowEarnedForecast.Checked;
        }

        private void chk_ShowActualForecast_CheckedChanged(object sender, EventArgs e)
        {
            mod_settings.ShowActualForecast = chk_ShowActualForecast.Checked;
        }

        private void chk_ShowActual_CheckedChanged(object sender, EventArgs e)
        {
            mod_settings.ShowActual = chk_ShowActual.Checked;
        }

        /// <summary>
        /// On success the button is disabled so the same log is not saved twice. On failure it
        /// stays enabled so the user can try again.
        /// </summary>
        private void cmd_saveLog_Click(object sender, EventArgs e)
        {
            if (SaveLog())
            {
                Interaction.MsgBox(Langs.GT("LogSaved"), MsgBoxStyle.Information, Langs.GT("SaveOK"));
                cmd_saveLog.Enabled = false;
                return;
            }
            Interaction.MsgBox(Langs.GT("SaveFailed"), MsgBoxStyle.Information, Langs.GT("Failed"));
        }

        /// <summary>
        /// Terminates with the "x close" reason unless the close came from Application.Exit.
        /// </summary>
        private void frm_Wizard_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (e.CloseReason != CloseReason.ApplicationExitCall)
            {
                PE2.Terminate("x close");
            }
        }

        /// <summary>
        /// Records the window state, size and location in mod_settings before the form closes.
        /// </summary>
        private void frm_Wizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            mod_settings.frm_mainWindowState = WindowState;
            mod_settings.frm_mainSize = Size;
            mod_settings.frm_location = Location;
        }
    }
}
