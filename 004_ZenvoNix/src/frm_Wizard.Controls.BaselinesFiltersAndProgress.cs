/*
 * Wraps the controls of the wizard's baseline, cost, code, resource and progress pages in
 * properties, so that replacing a control also moves its event subscriptions to the new one. Each
 * setter that wires events builds fresh delegates to the form's handler methods, unsubscribes them
 * from the control held in the backing field, stores the new reference, and then subscribes them
 * to it. Setters without handlers only store the reference. Setters are synchronized, so
 * assignments on one form instance run one at a time, while getters just return the field. The
 * four tab pages share one paint handler, and the three tree views each route both check and
 * mouse-down events.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ZenvoNix
{
    partial class frm_Wizard : System.Windows.Forms.Form
    {
        /// <summary>
        /// Radio button for the ALAP report choice. Whatever button is stored here has its
        /// CheckedChanged routed to opt_ReportALAP_CheckedChanged. For radio buttons that event
        /// fires when the button becomes checked and again when it becomes unchecked, so the
        /// handler runs on both transitions.
        /// </summary>
        internal virtual RadioButton opt_ReportALAP
        {
            get
            {
                return _opt_ReportALAP;
            }

            // MethodImplOptions.Synchronized on an instance member locks the form object for the
            // call, so two threads swapping controls on the same form are serialized. The getter
            // takes no lock, so a read during a swap can see either the old or the new control.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // A new delegate is built on every set. It still equals the one subscribed by the
                // previous set, because delegate equality compares target and method, so the -=
                // below removes that earlier subscription rather than doing nothing.
                EventHandler value1 = new EventHandler(opt_ReportALAP_CheckedChanged);
                var withEventsField = _opt_ReportALAP;
                // On the first assignment the field is still null and there is nothing to detach.
                // Without this check the -= would throw NullReferenceException.
                if (withEventsField is not null)
                {
                    withEventsField.CheckedChanged -= value1;
                }

                // The old control must be detached before this overwrite. After it, this class
                // holds no reference to the old control, which would otherwise keep invoking the
                // handler and keep the form reachable through its delegate.
                _opt_ReportALAP = value;
                // The newly stored value is reread and null-checked. Assigning null leaves no
                // subscription at all. Assigning the same button twice removes one subscription
                // and adds one, so the handler still runs once per event, not twice.
                withEventsField = _opt_ReportALAP;
                if (withEventsField is not null)
                {
                    withEventsField.CheckedChanged += value1;
                }
            }
        }

        /// <summary>
        /// Radio button that turns baselines off. It uses the same detach, store and attach
        /// sequence, routing CheckedChanged to opt_noBaselines_CheckedChanged.
        /// </summary>
        internal virtual RadioButton opt_noBaselines
        {
            get
            {
                return _opt_noBaselines;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = new EventHandler(opt_noBaselines_CheckedChanged);
                var withEventsField = _opt_noBaselines;
                if (withEventsField is not null)
                {
                    withEventsField.CheckedChanged -= value1;
                }

                _opt_noBaselines = value;
                withEventsField = _opt_noBaselines;
                if (withEventsField is not null)
                {
                    withEventsField.CheckedChanged += value1;
                }
            }
        }

        /// <summary>
        /// Radio button for the ASAP report choice. Its CheckedChanged goes to
        /// opt_reportASAP_CheckedChanged. Like the ALAP button, it is rewired only through this
        /// setter, so assigning the backing field directly would leave the handler on the old
        /// control.
        /// </summary>
        internal virtual RadioButton opt_reportASAP
        {
            get
            {
                return _opt_reportASAP;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = new EventHandler(opt_reportASAP_CheckedChanged);
                var withEventsField = _opt_reportASAP;
                if (withEventsField is not null)
                {
                    withEventsField.CheckedChanged -= value1;
                }

                _opt_reportASAP = value;
                withEventsField = _opt_reportASAP;
                if (withEventsField is not null)
                {
                    withEventsField.CheckedChanged += value1;
                }
            }
        }

        /// <summary>
        /// Label next to the ALAP baseline list. It has no events, so the synchronized setter only
        /// stores the reference.
        /// </summary>
        internal virtual Label ALAPBaseline
        {
            get
            {
                return _ALAPBaseline;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ALAPBaseline = value;
            }
        }

        /// <summary>
        /// Label for the ASAP baseline list. This is plain storage with no event wiring.
        /// </summary>
        internal virtual Label lbl_asapBaseline
        {
            get
            {
                return _lbl_asapBaseline;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lbl_asapBaseline = value;
            }
        }

        /// <summary>
        /// Drop-down of baselines for the ALAP case. Its SelectedIndexChanged is routed to
        /// cbo_bslnALAP_Change.
        /// </summary>
        internal virtual ComboBox cbo_bslnALAP
        {
            get
            {
                return _cbo_bslnALAP;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // SelectedIndexChanged fires when the selected index changes, including when code
                // sets it. A programmatic selection made after assignment therefore also reaches
                // cbo_bslnALAP_Change.
                EventHandler value1 = new EventHandler(cbo_bslnALAP_Change);
                var withEventsField = _cbo_bslnALAP;
                if (withEventsField is not null)
                {
                    // The earlier control loses its handler before the swap, so only the stored
                    // combo box can trigger the change logic.
                    withEventsField.SelectedIndexChanged -= value1;
                }

                _cbo_bslnALAP = value;
                withEventsField = _cbo_bslnALAP;
                if (withEventsField is not null)
                {
                    withEventsField.SelectedIndexChanged += value1;
                }
            }
        }

        /// <summary>
        /// Drop-down of baselines for the ASAP case. It follows the same pattern as cbo_bslnALAP,
        /// but its SelectedIndexChanged calls cbo_bslnASAP_Change.
        /// </summary>
        internal virtual ComboBox cbo_bslnASAP
        {
            get
            {
                return _cbo_bslnASAP;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = new EventHandler(cbo_bslnASAP_Change);
                var withEventsField = _cbo_bslnASAP;
                if (withEventsField is not null)
                {
                    withEventsField.SelectedIndexChanged -= value1;
                }

                _cbo_bslnASAP = value;
                withEventsField = _cbo_bslnASAP;
                if (withEventsField is not null)
                {
                    withEventsField.SelectedIndexChanged += value1;
                }
            }
        }

        /// <summary>
        /// Tab page for cost centers. Its Paint event goes to ClipTabsRectangle, the same handler
        /// shared by pgeCodes, pgeResources and pgeProgress.
        /// </summary>
        internal virtual TabPage PgeCostCenters
        {
            get
            {
                return _PgeCostCenters;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The PaintEventHandler delegate targets the shared ClipTabsRectangle method.
                // Because equality depends only on target and method, the -= on the old page
                // removes exactly the delegate the previous set added.
                PaintEventHandler value1 = new PaintEventHandler(ClipTabsRectangle);
                var withEventsField = _PgeCostCenters;
                if (withEventsField is not null)
                {
                    withEventsField.Paint -= value1;
                }

                _PgeCostCenters = value;
                withEventsField = _PgeCostCenters;
                if (withEventsField is not null)
                {
                    withEventsField.Paint += value1;
                }
            }
        }

        /// <summary>
        /// Radio button choosing summed cost output. Its CheckedChanged is routed to
        /// OptCostSum_CheckedChanged.
        /// </summary>
        internal virtual RadioButton OptCostSum
        {
            get
            {
                return _OptCostSum;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = new EventHandler(OptCostSum_CheckedChanged);
                var withEventsField = _OptCostSum;
                if (withEventsField is not null)
                {
                    withEventsField.CheckedChanged -= value1;
                }

                _OptCostSum = value;
                withEventsField = _OptCostSum;
                if (withEventsField is not null)
                {
                    withEventsField.CheckedChanged += value1;
                }
            }
        }

        /// <summary>
        /// Radio button choosing individual cost output, paired with OptCostSum. Selecting one
        /// unchecks the other, so a single click can raise CheckedChanged on both and run both
        /// handlers.
        /// </summary>
        internal virtual RadioButton OptCostIndividual
        {
            get
            {
                return _OptCostIndividual;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = new EventHandler(OptCostIndividual_CheckedChanged);
                var withEventsField = _OptCostIndividual;
                if (withEventsField is not null)
                {
                    withEventsField.CheckedChanged -= value1;
                }

                _OptCostIndividual = value;
                withEventsField = _OptCostIndividual;
                if (withEventsField is not null)
                {
                    withEventsField.CheckedChanged += value1;
                }
            }
        }

        /// <summary>
        /// Check box for resource costs. Toggling it calls chk_resourceCosts_CheckedChanged through
        /// the subscription made in this setter.
        /// </summary>
        internal virtual CheckBox chk_resourceCosts
        {
            get
            {
                return _chk_resourceCosts;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = new EventHandler(chk_resourceCosts_CheckedChanged);
                var withEventsField = _chk_resourceCosts;
                if (withEventsField is not null)
                {
                    withEventsField.CheckedChanged -= value1;
                }

                _chk_resourceCosts = value;
                withEventsField = _chk_resourceCosts;
                if (withEventsField is not null)
                {
                    withEventsField.CheckedChanged += value1;
                }
            }
        }

        /// <summary>
        /// Hint label on the cost page. The setter only stores it.
        /// </summary>
        internal virtual Label lbl_selectHint
        {
            get
            {
                return _lbl_selectHint;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lbl_selectHint = value;
            }
        }

        /// <summary>
        /// Tree of cost items. Two handlers are attached, AfterCheck to trvCost_AfterCheck and
        /// MouseDown to trvCost_MouseDown, and both are detached and reattached together on each
        /// swap.
        /// </summary>
        internal virtual TreeView trvCost
        {
            get
            {
                return _trvCost;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Both delegates are created before the old tree is touched. That way the detach
                // and attach steps use equal delegate pairs, and neither event is left on the old
                // tree.
                TreeViewEventHandler value1 = new TreeViewEventHandler(trvCost_AfterCheck);
                MouseEventHandler value2 = new MouseEventHandler(trvCost_MouseDown);
                var withEventsField = _trvCost;
                if (withEventsField is not null)
                {
                    // Both events are removed from the old tree, not just one, so a stale
                    // AfterCheck or MouseDown cannot reach this form after the swap.
                    withEventsField.AfterCheck -= value1;
                    withEventsField.MouseDown -= value2;
                }

                _trvCost = value;
                withEventsField = _trvCost;
                if (withEventsField is not null)
                {
                    withEventsField.AfterCheck += value1;
                    // AfterCheck is raised after a node's Checked value changes, including changes
                    // made in code. A handler that sets child nodes' Checked can therefore run
                    // AfterCheck again for each child.
                    withEventsField.MouseDown += value2;
                }
            }
        }

        /// <summary>
        /// Label that shows how many cost items are selected. It is plain storage.
        /// </summary>
        internal virtual Label lbl_CostSelectedCount
        {
            get
            {
                return _lbl_CostSelectedCount;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lbl_CostSelectedCount = value;
            }
        }

        /// <summary>
        /// Tab page for codes. It shares the ClipTabsRectangle paint handler with the other wizard
        /// tab pages.
        /// </summary>
        internal virtual TabPage pgeCodes
        {
            get
            {
                return _pgeCodes;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                PaintEventHandler value1 = new PaintEventHandler(ClipTabsRectangle);
                var withEventsField = _pgeCodes;
                if (withEventsField is not null)
                {
                    withEventsField.Paint -= value1;
                }

                _pgeCodes = value;
                withEventsField = _pgeCodes;
                if (withEventsField is not null)
                {
                    withEventsField.Paint += value1;
                }
            }
        }

        /// <summary>
        /// Check box for the code-library option. Its CheckedChanged calls
        /// chk_byCodelibrary_CheckedChanged.
        /// </summary>
        internal virtual CheckBox chk_byCodelibrary
        {
            get
            {
                return _chk_byCodelibrary;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = new EventHandler(chk_byCodelibrary_CheckedChanged);
                var withEventsField = _chk_byCodelibrary;
                if (withEventsField is not null)
                {
                    withEventsField.CheckedChanged -= value1;
                }

                _chk_byCodelibrary = value;
                withEventsField = _chk_byCodelibrary;
                if (withEventsField is not null)
                {
                    withEventsField.CheckedChanged += value1;
                }
            }
        }

        /// <summary>
        /// Label for the count of selected codes. It is plain storage.
        /// </summary>
        internal virtual Label lbl_CodesSelectedCount
        {
            get
            {
                return _lbl_CodesSelectedCount;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lbl_CodesSelectedCount = value;
            }
        }

        /// <summary>
        /// Intro label on the codes page. The setter only stores it.
        /// </summary>
        internal virtual Label lbl_code_intro
        {
            get
            {
                return _lbl_code_intro;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lbl_code_intro = value;
            }
        }

        /// <summary>
        /// Subtitle label on the codes page. It has no handlers.
        /// </summary>
        internal virtual Label lbl_codesSubtitle
        {
            get
            {
                return _lbl_codesSubtitle;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lbl_codesSubtitle = value;
            }
        }

        /// <summary>
        /// Tree of codes. It is wired the same way as trvCost, with AfterCheck going to
        /// trvCodes_AfterCheck and MouseDown going to trvCodes_MouseDown.
        /// </summary>
        internal virtual TreeView trvCodes
        {
            get
            {
                return _trvCodes;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Both delegates are built first so the old tree is detached from exactly the pair
                // that the previous set attached.
                TreeViewEventHandler value1 = new TreeViewEventHandler(trvCodes_AfterCheck);
                MouseEventHandler value2 = new MouseEventHandler(trvCodes_MouseDown);
                var withEventsField = _trvCodes;
                if (withEventsField is not null)
                {
                    withEventsField.AfterCheck -= value1;
                    withEventsField.MouseDown -= value2;
                }

                _trvCodes = value;
                withEventsField = _trvCodes;
                if (withEventsField is not null)
                {
                    withEventsField.AfterCheck += value1;
                    withEventsField.MouseDown += value2;
                }
            }
        }

        /// <summary>
        /// Tab page for resources. Its Paint event also goes to ClipTabsRectangle.
        /// </summary>
        internal virtual TabPage pgeResources
        {
            get
            {
                return _pgeResources;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                PaintEventHandler value1 = new PaintEventHandler(ClipTabsRectangle);
                var withEventsField = _pgeResources;
                if (withEventsField is not null)
                {
                    withEventsField.Paint -= value1;
                }

                _pgeResources = value;
                withEventsField = _pgeResources;
                if (withEventsField is not null)
                {
                    withEventsField.Paint += value1;
                }
            }
        }

        /// <summary>
        /// Radio button for summed resource output. Unlike optResIndividual, its setter subscribes
        /// nothing, so its CheckedChanged runs no handler from this class.
        /// </summary>
        internal virtual RadioButton optResSum
        {
            get
            {
                return _optResSum;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _optResSum = value;
            }
        }

        /// <summary>
        /// Radio button for individual resource output. Its CheckedChanged calls
        /// optResIndividual_CheckedChanged. Since the two resource options share a group, that
        /// handler also runs when the summed option is chosen and this button becomes unchecked.
        /// </summary>
        internal virtual RadioButton optResIndividual
        {
            get
            {
                return _optResIndividual;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = new EventHandler(optResIndividual_CheckedChanged);
                var withEventsField = _optResIndividual;
                if (withEventsField is not null)
                {
                    withEventsField.CheckedChanged -= value1;
                }

                _optResIndividual = value;
                withEventsField = _optResIndividual;
                if (withEventsField is not null)
                {
                    withEventsField.CheckedChanged += value1;
                }
            }
        }

        /// <summary>
        /// Tree of resources. Its AfterCheck goes to trvResources_AfterCheck and its MouseDown to
        /// trvResources_MouseDown, and both are moved together on each assignment.
        /// </summary>
        internal virtual TreeView trvResources
        {
            get
            {
                return _trvResources;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The delegates are created up front so the detach below compares equal to the
                // pair attached by the previous set.
                TreeViewEventHandler value1 = new TreeViewEventHandler(trvResources_AfterCheck);
                MouseEventHandler value2 = new MouseEventHandler(trvResources_MouseDown);
                var withEventsField = _trvResources;
                if (withEventsField is not null)
                {
                    withEventsField.AfterCheck -= value1;
                    withEventsField.MouseDown -= value2;
                }

                _trvResources = value;
                withEventsField = _trvResources;
                if (withEventsField is not null)
                {
                    withEventsField.AfterCheck += value1;
                    withEventsField.MouseDown += value2;
                }
            }
        }

        /// <summary>
        /// Label for the count of selected resources. It is plain storage.
        /// </summary>
        internal virtual Label lbl_ResourceSelectedCount
        {
            get
            {
                return _lbl_ResourceSelectedCount;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lbl_ResourceSelectedCount = value;
            }
        }

        /// <summary>
        /// Label on the codes page. Only the reference is kept here.
        /// </summary>
        internal virtual Label lbl_Codes_Shift
        {
            get
            {
                return _lbl_Codes_Shift;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lbl_Codes_Shift = value;
            }
        }

        /// <summary>
        /// Tab page holding the progress and log controls. It uses the same shared
        /// ClipTabsRectangle paint handler as the other pages.
        /// </summary>
        internal virtual TabPage pgeProgress
        {
            get
            {
                return _pgeProgress;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                PaintEventHandler value1 = new PaintEventHandler(ClipTabsRectangle);
                var withEventsField = _pgeProgress;
                if (withEventsField is not null)
                {
                    withEventsField.Paint -= value1;
                }

                _pgeProgress = value;
                withEventsField = _pgeProgress;
                if (withEventsField is not null)
                {
                    withEventsField.Paint += value1;
                }
            }
        }

        /// <summary>
        /// Button that saves the log. Its Click calls cmd_saveLog_Click.
        /// </summary>
        internal virtual Button cmd_saveLog
        {
            get
            {
                return _cmd_saveLog;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The Click subscription is moved in the same detach, store, attach order, so a
                // replaced button no longer triggers a save.
                EventHandler value1 = new EventHandler(cmd_saveLog_Click);
                var withEventsField = _cmd_saveLog;
                if (withEventsField is not null)
                {
                    withEventsField.Click -= value1;
                }

                _cmd_saveLog = value;
                withEventsField = _cmd_saveLog;
                if (withEventsField is not null)
                {
                    withEventsField.Click += value1;
                }
            }
        }

        /// <summary>
        /// Label for overall progress text, stored without events.
        /// </summary>
        internal virtual Label lbl_OverallProgress
        {
            get
            {
                return _lbl_OverallProgress;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lbl_OverallProgress = value;
            }
        }

        /// <summary>
        /// Label for the current job's progress text, stored without events.
        /// </summary>
        internal virtual Label lbl_JobProgress
        {
            get
            {
                return _lbl_JobProgress;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lbl_JobProgress = value;
            }
        }

        /// <summary>
        /// Progress bar for the whole run. The setter only swaps the reference, so any code
        /// updating it goes through this property.
        /// </summary>
        internal virtual ProgressBar PBOverall
        {
            get
            {
                return _PBOverall;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _PBOverall = value;
            }
        }

        /// <summary>
        /// Progress bar for the current job. It is plain storage like PBOverall.
        /// </summary>
        internal virtual ProgressBar PBJob
        {
            get
            {
                return _PBJob;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _PBJob = value;
            }
        }

        /// <summary>
        /// Save dialog kept on the form. It has no events wired here.
        /// </summary>
        internal virtual SaveFileDialog CDSave
        {
            get
            {
                return _CDSave;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _CDSave = value;
            }
        }

        /// <summary>
        /// Image list held by the form. It is plain storage.
        /// </summary>
        internal virtual ImageList imgList1
        {
            get
            {
                return _imgList1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _imgList1 = value;
            }
        }

        /// <summary>
        /// Picture box on the form. Only the reference is stored.
        /// </summary>
        internal virtual PictureBox PictureBox1
        {
            get
            {
                return _PictureBox1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _PictureBox1 = value;
            }
        }

        /// <summary>
        /// Check box for debug listing. Its CheckedChanged calls chk_listDebug_CheckedChanged.
        /// </summary>
        internal virtual CheckBox chk_listDebug
        {
            get
            {
                return _chk_listDebug;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = new EventHandler(chk_listDebug_CheckedChanged);
                var withEventsField = _chk_listDebug;
                if (withEventsField is not null)
                {
                    withEventsField.CheckedChanged -= value1;
                }

                _chk_listDebug = value;
                withEventsField = _chk_listDebug;
                if (withEventsField is not null)
                {
                    withEventsField.CheckedChanged += value1;
                }
            }
        }

        /// <summary>
        /// Help button with two subscriptions: Click to btn_Help_Click and HelpRequested to
        /// btn_Help_HelpRequested.
        /// </summary>
        internal virtual Button btn_Help
        {
            get
            {
                return _btn_Help;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = new EventHandler(btn_Help_Click);
                // HelpRequested is a separate event from Click. WinForms raises it when the user
                // asks for help while the control has focus, typically with F1, so both delegates
                // must be moved together.
                HelpEventHandler value2 = new HelpEventHandler(btn_Help_HelpRequested);
                var withEventsField = _btn_Help;
                if (withEventsField is not null)
                {
                    withEventsField.Click -= value1;
                    withEventsField.HelpRequested -= value2;
                }

                _btn_Help = value;
                withEventsField = _btn_Help;
                if (withEventsField is not null)
                {
                    withEventsField.Click += value1;
                    withEventsField.HelpRequested += value2;
                }
            }
        }

        /// <summary>
        /// Image list for log entries. Plain storage.
        /// </summary>
        internal virtual ImageList IML_log
        {
            get
            {
                return _IML_log;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _IML_log = value;
            }
        }

        /// <summary>
        /// List view that holds the log. Its ClientSizeChanged goes to lst_log_ClientSizeChanged.
        /// </summary>
        internal virtual ListView lst_log
        {
            get
            {
                return _lst_log;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // ClientSizeChanged fires whenever the list's inner area changes size, for example
                // on a form resize or when a scroll bar appears. The handler therefore runs on
                // each such change of the stored list.
                EventHandler value1 = new EventHandler(lst_log_ClientSizeChanged);
                var withEventsField = _lst_log;
                if (withEventsField is not null)
                {
                    withEventsField.ClientSizeChanged -= value1;
                }

                _lst_log = value;
                withEventsField = _lst_log;
                if (withEventsField is not null)
                {
                    withEventsField.ClientSizeChanged += value1;
                }
            }
        }

        /// <summary>
        /// Column header of the log list, stored without events.
        /// </summary>
        internal virtual ColumnHeader ch_icon
        {
            get
            {
                return _ch_icon;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ch_icon = value;
            }
        }

        /// <summary>
        /// Group box around the log filter check boxes. Only the reference is stored.
        /// </summary>
        internal virtual GroupBox GroupBoxfilter
        {
            get
            {
                return _GroupBoxfilter;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GroupBoxfilter = value;
            }
        }

        /// <summary>
        /// Filter check box for error entries. Its CheckedChanged calls
        /// chk_filterErrors_CheckedChanged.
        /// </summary>
        internal virtual CheckBox chk_filterErrors
        {
            get
            {
                return _chk_filterErrors;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = new EventHandler(chk_filterErrors_CheckedChanged);
                var withEventsField = _chk_filterErrors;
                if (withEventsField is not null)
                {
                    withEventsField.CheckedChanged -= value1;
                }

                _chk_filterErrors = value;
                withEventsField = _chk_filterErrors;
                if (withEventsField is not null)
                {
                    withEventsField.CheckedChanged += value1;
                }
            }
        }

        /// <summary>
        /// Filter check box for info entries. Toggling it runs chk_info_CheckedChanged.
        /// </summary>
        internal virtual CheckBox chk_info
        {
            get
            {
                return _chk_info;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = new EventHandler(chk_info_CheckedChanged);
                var withEventsField = _chk_info;
                if (withEventsField is not null)
                {
                    withEventsField.CheckedChanged -= value1;
                }

                _chk_info = value;
                withEventsField = _chk_info;
                if (withEventsField is not null)
                {
                    withEventsField.CheckedChanged += value1;
                }
            }
        }

        /// <summary>
        /// Filter check box for baseline warning entries. Its CheckedChanged goes to
        /// chk_filterbaselineWarning_CheckedChanged.
        /// </summary>
        internal virtual CheckBox chk_filterbaselineWarning
        {
            get
            {
                return _chk_filterbaselineWarning;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = new EventHandler(chk_filterbaselineWarning_CheckedChanged);
                var withEventsField = _chk_filterbaselineWarning;
                if (withEventsField is not null)
                {
                    withEventsField.CheckedChanged -= value1;
                }

                _chk_filterbaselineWarning = value;
                withEventsField = _chk_filterbaselineWarning;
                if (withEventsField is not null)
                {
                    withEventsField.CheckedChanged += value1;
                }
            }
        }

        /// <summary>
        /// Filter check box for warning entries. It has a separate handler,
        /// chk_filterwarning_CheckedChanged, and is swapped with the same detach-first order as the
        /// other filters.
        /// </summary>
        internal virtual CheckBox chk_filterwarning
        {
            get
            {
                return _chk_filterwarning;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = new EventHandler(chk_filterwarning_CheckedChanged);
                var withEventsField = _chk_filterwarning;
                if (withEventsField is not null)
                {
                    withEventsField.CheckedChanged -= value1;
                }

                _chk_filterwarning = value;
                withEventsField = _chk_filterwarning;
                if (withEventsField is not null)
                {
                    withEventsField.CheckedChanged += value1;
                }
            }
        }

        /// <summary>
        /// Tooltip component for the filter controls. Only the reference is stored.
        /// </summary>
        internal virtual ToolTip tooltipfilters
        {
            get
            {
                return _tooltipfilters;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _tooltipfilters = value;
            }
        }

        /// <summary>
        /// Check box for showing actual values. Its CheckedChanged calls
        /// chk_ShowActual_CheckedChanged.
        /// </summary>
        internal virtual CheckBox chk_ShowActual
        {
            get
            {
                return _chk_ShowActual;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = new EventHandler(chk_ShowActual_CheckedChanged);
                var withEventsField = _chk_ShowActual;
                if (withEventsField is not null)
                {
                    withEventsField.CheckedChanged -= value1;
                }

                _chk_ShowActual = value;
                withEventsField = _chk_ShowActual;
                if (withEventsField is not null)
                {
                    withEventsField.CheckedChanged += value1;
                }
            }
        }

        /// <summary>
        /// Group box around the column and curve options. Plain storage.
        /// </summary>
        internal virtual GroupBox grp_Columns
        {
            get
            {
                return _grp_Columns;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _grp_Columns = value;
            }
        }

        /// <summary>
        /// Check box for showing the earned curve. Its CheckedChanged calls
        /// chk_ShowEarnedCurve_CheckedChanged.
        /// </summary>
        internal virtual CheckBox chk_ShowEarnedCurve
        {
            get
            {
                return _chk_ShowEarnedCurve;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The delegate built here equals the one added by the previous set, so the old
                // check box's subscription is removed rather than left running.
                EventHandler value1 = new EventHandler(chk_ShowEarnedCurve_CheckedChanged);
                var withEventsField = _chk_ShowEarnedCurve;
                if (withEventsField is not null)
                {
                    withEventsField.CheckedChanged -= value1;
                }

                _chk_ShowEarnedCurve = value;
                withEventsField = _chk_ShowEarnedCurve;
                if (withEventsField is not null)
                {
                    withEventsField.CheckedChanged += value1;
                }
            }
        }

        /// <summary>
        /// Check box for showing the live curve. Toggling it runs chk_ShowLiveCurve_CheckedChanged.
        /// </summary>
        internal virtual CheckBox chk_ShowLiveCurve
        {
            get
            {
                return _chk_ShowLiveCurve;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = new EventHandler(chk_ShowLiveCurve_CheckedChanged);
                var withEventsField = _chk_ShowLiveCurve;
                if (withEventsField is not null)
                {
                    withEventsField.CheckedChanged -= value1;
                }

                // The field is overwritten only after the old check box is detached. Reassigning
                // the same box therefore leaves exactly one subscription on it.
                _chk_ShowLiveCurve = value;
                withEventsField = _chk_ShowLiveCurve;
                if (withEventsField is not null)
                {
                    withEventsField.CheckedChanged += value1;
                }
            }
        }
    }
}
