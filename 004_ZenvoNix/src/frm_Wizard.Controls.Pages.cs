using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ZenvoNix
{
    internal partial class frm_Wizard : Form
    {
        internal virtual System.Windows.Forms.TabControl MPageCntrl
        {
            get
            {
                return _MPageCntrl;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.Windows.Forms.HelpEventHandler handler = pgeBaselines_HelpRequested;
                var withEventsField = _MPageCntrl;
                if (withEventsField != null)
                {
                    withEventsField.HelpRequested -= handler;
                }

                _MPageCntrl = value;
                withEventsField = value;
                if (withEventsField != null)
                {
                    withEventsField.HelpRequested += handler;
                }
            }
        }

        internal virtual System.Windows.Forms.TabPage pgeOptions
        {
            get
            {
                return _pgeOptions;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.Windows.Forms.PaintEventHandler handler = ClipTabsRectangle;
                var withEventsField = _pgeOptions;
                if (withEventsField != null)
                {
                    withEventsField.Paint -= handler;
                }

                _pgeOptions = value;
                withEventsField = value;
                if (withEventsField != null)
                {
                    withEventsField.Paint += handler;
                }
            }
        }

        internal virtual System.Windows.Forms.TabPage pgeIntro
        {
            get
            {
                return _pgeIntro;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.Windows.Forms.PaintEventHandler handler = ClipTabsRectangle;
                System.Windows.Forms.HelpEventHandler handler1 = pgeBaselines_HelpRequested;
                var withEventsField = _pgeIntro;
                if (withEventsField != null)
                {
                    withEventsField.Paint -= handler;
                    withEventsField.HelpRequested -= handler1;
                }

                _pgeIntro = value;
                withEventsField = value;
                if (withEventsField != null)
                {
                    withEventsField.Paint += handler;
                    withEventsField.HelpRequested += handler1;
                }
            }
        }

        internal virtual System.Windows.Forms.Button cmd_Quit
        {
            get
            {
                return _cmd_Quit;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = cmd_Quit_Click;
                var withEventsField = _cmd_Quit;
                if (withEventsField != null)
                {
                    withEventsField.Click -= handler;
                }

                _cmd_Quit = value;
                withEventsField = value;
                if (withEventsField != null)
                {
                    withEventsField.Click += handler;
                }
            }
        }

        internal virtual System.Windows.Forms.Button cmd_Options
        {
            get
            {
                return _cmd_Options;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = cmd_Options_Click;
                var withEventsField = _cmd_Options;
                if (withEventsField != null)
                {
                    withEventsField.Click -= handler;
                }

                _cmd_Options = value;
                withEventsField = value;
                if (withEventsField != null)
                {
                    withEventsField.Click += handler;
                }
            }
        }

        internal virtual System.Windows.Forms.Button cmd_Finnish
        {
            get
            {
                return _cmd_Finnish;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = cmd_Finnish_Click;
                var withEventsField = _cmd_Finnish;
                if (withEventsField != null)
                {
                    withEventsField.Click -= handler;
                }

                _cmd_Finnish = value;
                withEventsField = value;
                if (withEventsField != null)
                {
                    withEventsField.Click += handler;
                }
            }
        }

        internal virtual System.Windows.Forms.Button cmd_Next
        {
            get
            {
                return _cmd_Next;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = cmd_Next_Click;
                var withEventsField = _cmd_Next;
                if (withEventsField != null)
                {
                    withEventsField.Click -= handler;
                }

                _cmd_Next = value;
                withEventsField = value;
                if (withEventsField != null)
                {
                    withEventsField.Click += handler;
                }
            }
        }

        internal virtual System.Windows.Forms.Button cmd_Back
        {
            get
            {
                return _cmd_Back;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = cmd_Back_Click;
                var withEventsField = _cmd_Back;
                if (withEventsField != null)
                {
                    withEventsField.Click -= handler;
                }

                _cmd_Back = value;
                withEventsField = value;
                if (withEventsField != null)
                {
                    withEventsField.Click += handler;
                }
            }
        }

        internal virtual System.Windows.Forms.CheckBox chk_ElapsedTime
        {
            get
            {
                return _chk_ElapsedTime;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _chk_ElapsedTime = value;
            }
        }

        internal virtual System.Windows.Forms.CheckBox chk_pp_as_EndDate
        {
            get
            {
                return _chk_pp_as_EndDate;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = chk_pp_as_EndDate_CheckedChanged;
                var withEventsField = _chk_pp_as_EndDate;
                if (withEventsField != null)
                {
                    withEventsField.CheckedChanged -= handler;
                }

                _chk_pp_as_EndDate = value;
                withEventsField = value;
                if (withEventsField != null)
                {
                    withEventsField.CheckedChanged += handler;
                }
            }
        }

        internal virtual System.Windows.Forms.CheckBox chk_opcwasDays
        {
            get
            {
                return _chk_opcwasDays;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = chk_opcwasDays_CheckedChanged;
                var withEventsField = _chk_opcwasDays;
                if (withEventsField != null)
                {
                    withEventsField.CheckedChanged -= handler;
                }

                _chk_opcwasDays = value;
                withEventsField = value;
                if (withEventsField != null)
                {
                    withEventsField.CheckedChanged += handler;
                }
            }
        }

        internal virtual System.Windows.Forms.CheckBox chk_alternateActuals
        {
            get
            {
                return _chk_alternateActuals;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = chk_alternateActuals_CheckedChanged;
                EventHandler handler1 = chk_alternateActuals_Click;
                var withEventsField = _chk_alternateActuals;
                if (withEventsField != null)
                {
                    withEventsField.CheckedChanged -= handler;
                    withEventsField.Click -= handler1;
                }

                _chk_alternateActuals = value;
                withEventsField = value;
                if (withEventsField != null)
                {
                    withEventsField.CheckedChanged += handler;
                    withEventsField.Click += handler1;
                }
            }
        }

        internal virtual System.Windows.Forms.CheckBox chk_ShowIntroPage
        {
            get
            {
                return _chk_ShowIntroPage;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = chk_ShowIntroPage_CheckedChanged;
                var withEventsField = _chk_ShowIntroPage;
                if (withEventsField != null)
                {
                    withEventsField.CheckedChanged -= handler;
                }

                _chk_ShowIntroPage = value;
                withEventsField = value;
                if (withEventsField != null)
                {
                    withEventsField.CheckedChanged += handler;
                }
            }
        }

        internal virtual System.Windows.Forms.CheckBox chk_ShowHoldiay
        {
            get
            {
                return _chk_ShowHoldiay;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = chk_ShowHoldiay_CheckedChanged;
                var withEventsField = _chk_ShowHoldiay;
                if (withEventsField != null)
                {
                    withEventsField.CheckedChanged -= handler;
                }

                _chk_ShowHoldiay = value;
                withEventsField = value;
                if (withEventsField != null)
                {
                    withEventsField.CheckedChanged += handler;
                }
            }
        }

        internal virtual System.Windows.Forms.CheckBox chk_XasPercentage
        {
            get
            {
                return _chk_XasPercentage;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = chk_XasPercentage_CheckedChanged;
                var withEventsField = _chk_XasPercentage;
                if (withEventsField != null)
                {
                    withEventsField.CheckedChanged -= handler;
                }

                _chk_XasPercentage = value;
                withEventsField = value;
                if (withEventsField != null)
                {
                    withEventsField.CheckedChanged += handler;
                }
            }
        }

        internal virtual System.Windows.Forms.CheckBox chk_SmoothGraph
        {
            get
            {
                return _chk_SmoothGraph;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = chk_SmoothGraph_CheckedChanged;
                var withEventsField = _chk_SmoothGraph;
                if (withEventsField != null)
                {
                    withEventsField.CheckedChanged -= handler;
                }

                _chk_SmoothGraph = value;
                withEventsField = value;
                if (withEventsField != null)
                {
                    withEventsField.CheckedChanged += handler;
                }
            }
        }

        internal virtual System.Windows.Forms.CheckBox chk_VarianceGraph
        {
            get
            {
                return _chk_VarianceGraph;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = chk_VarianceGraph_CheckedChanged;
                var withEventsField = _chk_VarianceGraph;
                if (withEventsField != null)
                {
                    withEventsField.CheckedChanged -= handler;
                }

                _chk_VarianceGraph = value;
                withEventsField = value;
                if (withEventsField != null)
                {
                    withEventsField.CheckedChanged += handler;
                }
            }
        }

        internal virtual System.Windows.Forms.CheckBox chk_OverideDayLength
        {
            get
            {
                return _chk_OverideDayLength;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = chk_OverideDayLength_CheckedChanged;
                var withEventsField = _chk_OverideDayLength;
                if (withEventsField != null)
                {
                    withEventsField.CheckedChanged -= handler;
                }

                _chk_OverideDayLength = value;
                withEventsField = value;
                if (withEventsField != null)
                {
                    withEventsField.CheckedChanged += handler;
                }
            }
        }

        internal virtual System.Windows.Forms.TextBox txt_hrsPerDay
        {
            get
            {
                return _txt_hrsPerDay;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = txt_hrsPerDay_TextChanged;
                KeyEventHandler handler1 = txt_hrsPerDay_KeyDown;
                KeyPressEventHandler handler2 = txt_hrsPerDay_KeyPress;
                var withEventsField = _txt_hrsPerDay;
                if (withEventsField != null)
                {
                    withEventsField.TextChanged -= handler;
                    withEventsField.KeyDown -= handler1;
                    withEventsField.KeyPress -= handler2;
                }

                _txt_hrsPerDay = value;
                withEventsField = value;
                if (withEventsField != null)
                {
                    withEventsField.TextChanged += handler;
                    withEventsField.KeyDown += handler1;
                    withEventsField.KeyPress += handler2;
                }
            }
        }

        internal virtual System.Windows.Forms.Button cmd_addLazyAct
        {
            get
            {
                return _cmd_addLazyAct;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = cmd_addLazyAct_Click;
                var withEventsField = _cmd_addLazyAct;
                if (withEventsField != null)
                {
                    withEventsField.Click -= handler;
                }

                _cmd_addLazyAct = value;
                withEventsField = value;
                if (withEventsField != null)
                {
                    withEventsField.Click += handler;
                }
            }
        }

        internal virtual System.Windows.Forms.Button cmd_ResetWeighting
        {
            get
            {
                return _cmd_ResetWeighting;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = cmd_ResetWeighting_Click;
                var withEventsField = _cmd_ResetWeighting;
                if (withEventsField != null)
                {
                    withEventsField.Click -= handler;
                }

                _cmd_ResetWeighting = value;
                withEventsField = value;
                if (withEventsField != null)
                {
                    withEventsField.Click += handler;
                }
            }
        }

        internal virtual System.Windows.Forms.Button cmd_optsClose
        {
            get
            {
                return _cmd_optsClose;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = cmd_optsClose_Click;
                var withEventsField = _cmd_optsClose;
                if (withEventsField != null)
                {
                    withEventsField.Click -= handler;
                }

                _cmd_optsClose = value;
                withEventsField = value;
                if (withEventsField != null)
                {
                    withEventsField.Click += handler;
                }
            }
        }

        internal virtual System.Windows.Forms.CheckBox chk_showIntro
        {
            get
            {
                return _chk_showIntro;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = chk_showIntro_CheckedChanged;
                var withEventsField = _chk_showIntro;
                if (withEventsField != null)
                {
                    withEventsField.CheckedChanged -= handler;
                }

                _chk_showIntro = value;
                withEventsField = value;
                if (withEventsField != null)
                {
                    withEventsField.CheckedChanged += handler;
                }
            }
        }

        internal virtual System.Windows.Forms.Label lbl_welcomeDetail
        {
            get
            {
                return _lbl_welcomeDetail;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lbl_welcomeDetail = value;
            }
        }

        internal virtual System.Windows.Forms.Label lbl_WelcomePe2
        {
            get
            {
                return _lbl_WelcomePe2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lbl_WelcomePe2 = value;
            }
        }

        internal virtual System.Windows.Forms.OpenFileDialog CD1
        {
            get
            {
                return _CD1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _CD1 = value;
            }
        }

        internal virtual System.Windows.Forms.TabPage pgeReport
        {
            get
            {
                return _pgeReport;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.Windows.Forms.PaintEventHandler handler = ClipTabsRectangle;
                System.Windows.Forms.HelpEventHandler handler1 = pgeBaselines_HelpRequested;
                var withEventsField = _pgeReport;
                if (withEventsField != null)
                {
                    withEventsField.Paint -= handler;
                    withEventsField.HelpRequested -= handler1;
                }

                _pgeReport = value;
                withEventsField = value;
                if (withEventsField != null)
                {
                    withEventsField.Paint += handler;
                    withEventsField.HelpRequested += handler1;
                }
            }
        }

        internal virtual System.Windows.Forms.GroupBox GroupBox1
        {
            get
            {
                return _GroupBox1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox1 = value;
            }
        }

        internal virtual System.Windows.Forms.RadioButton Opt_weighted
        {
            get
            {
                return _Opt_weighted;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = Opt_weighted_CheckedChanged;
                var withEventsField = _Opt_weighted;
                if (withEventsField != null)
                {
                    withEventsField.CheckedChanged -= handler;
                }

                _Opt_weighted = value;
                withEventsField = value;
                if (withEventsField != null)
                {
                    withEventsField.CheckedChanged += handler;
                }
            }
        }

        internal virtual System.Windows.Forms.RadioButton opt_report_Resource
        {
            get
            {
                return _opt_report_Resource;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = opt_report_Resource_CheckedChanged;
                var withEventsField = _opt_report_Resource;
                if (withEventsField != null)
                {
                    withEventsField.CheckedChanged -= handler;
                }

                _opt_report_Resource = value;
                withEventsField = value;
                if (withEventsField != null)
                {
                    withEventsField.CheckedChanged += handler;
                }
            }
        }

        internal virtual System.Windows.Forms.RadioButton opt_report_Cost
        {
            get
            {
                return _opt_report_Cost;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = opt_report_Cost_CheckedChanged;
                var withEventsField = _opt_report_Cost;
                if (withEventsField != null)
                {
                    withEventsField.CheckedChanged -= handler;
                }

                _opt_report_Cost = value;
                withEventsField = value;
                if (withEventsField != null)
                {
                    withEventsField.CheckedChanged += handler;
                }
            }
        }

        internal virtual System.Windows.Forms.RadioButton opt_report_Duration
        {
            get
            {
                return _opt_report_Duration;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = opt_report_Duration_CheckedChanged;
                var withEventsField = _opt_report_Duration;
                if (withEventsField != null)
                {
                    withEventsField.CheckedChanged -= handler;
                }

                _opt_report_Duration = value;
                withEventsField = value;
                if (withEventsField != null)
                {
                    withEventsField.CheckedChanged += handler;
                }
            }
        }

        internal virtual System.Windows.Forms.Label lbl_selectDimension
        {
            get
            {
                return _lbl_selectDimension;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lbl_selectDimension = value;
            }
        }

        internal virtual System.Windows.Forms.GroupBox GroupBox2
        {
            get
            {
                return _GroupBox2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox2 = value;
            }
        }

        internal virtual System.Windows.Forms.Label lbl_reportDesc
        {
            get
            {
                return _lbl_reportDesc;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lbl_reportDesc = value;
            }
        }

        internal virtual System.Windows.Forms.TabPage pgeScope
        {
            get
            {
                return _pgeScope;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.Windows.Forms.PaintEventHandler handler = ClipTabsRectangle;
                System.Windows.Forms.HelpEventHandler handler1 = pgeBaselines_HelpRequested;
                var withEventsField = _pgeScope;
                if (withEventsField != null)
                {
                    withEventsField.Paint -= handler;
                    withEventsField.HelpRequested -= handler1;
                }

                _pgeScope = value;
                withEventsField = value;
                if (withEventsField != null)
                {
                    withEventsField.Paint += handler;
                    withEventsField.HelpRequested += handler1;
                }
            }
        }

        internal virtual System.Windows.Forms.GroupBox GroupBox3
        {
            get
            {
                return _GroupBox3;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox3 = value;
            }
        }

        internal virtual System.Windows.Forms.Label lbl_scopeDescription
        {
            get
            {
                return _lbl_scopeDescription;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lbl_scopeDescription = value;
            }
        }

        internal virtual System.Windows.Forms.GroupBox GroupBox4
        {
            get
            {
                return _GroupBox4;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox4 = value;
            }
        }

        internal virtual System.Windows.Forms.RadioButton opt_ScopeAllprojects
        {
            get
            {
                return _opt_ScopeAllprojects;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = opt_ScopeAllprojects_CheckedChanged;
                var withEventsField = _opt_ScopeAllprojects;
                if (withEventsField != null)
                {
                    withEventsField.CheckedChanged -= handler;
                }

                _opt_ScopeAllprojects = value;
                withEventsField = value;
                if (withEventsField != null)
                {
                    withEventsField.CheckedChanged += handler;
                }
            }
        }

        internal virtual System.Windows.Forms.RadioButton opt_ScopeProject
        {
            get
            {
                return _opt_ScopeProject;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = opt_ScopeProject_CheckedChanged;
                var withEventsField = _opt_ScopeProject;
                if (withEventsField != null)
                {
                    withEventsField.CheckedChanged -= handler;
                }

                _opt_ScopeProject = value;
                withEventsField = value;
                if (withEventsField != null)
                {
                    withEventsField.CheckedChanged += handler;
                }
            }
        }

        internal virtual System.Windows.Forms.RadioButton opt_ScopeBranch
        {
            get
            {
                return _opt_ScopeBranch;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = opt_ScopeBranch_CheckedChanged;
                var withEventsField = _opt_ScopeBranch;
                if (withEventsField != null)
                {
                    withEventsField.CheckedChanged -= handler;
                }

                _opt_ScopeBranch = value;
                withEventsField = value;
                if (withEventsField != null)
                {
                    withEventsField.CheckedChanged += handler;
                }
            }
        }

        internal virtual System.Windows.Forms.RadioButton opt_ScopeView
        {
            get
            {
                return _opt_ScopeView;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = opt_ScopeView_CheckedChanged;
                var withEventsField = _opt_ScopeView;
                if (withEventsField != null)
                {
                    withEventsField.CheckedChanged -= handler;
                }

                _opt_ScopeView = value;
                withEventsField = value;
                if (withEventsField != null)
                {
                    withEventsField.CheckedChanged += handler;
                }
            }
        }

        internal virtual System.Windows.Forms.Label lbl_Scope_intro
        {
            get
            {
                return _lbl_Scope_intro;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lbl_Scope_intro = value;
            }
        }

        internal virtual System.Windows.Forms.TabPage pgeBaselines
        {
            get
            {
                return _pgeBaselines;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.Windows.Forms.PaintEventHandler handler = ClipTabsRectangle;
                System.Windows.Forms.HelpEventHandler handler1 = pgeBaselines_HelpRequested;
                var withEventsField = _pgeBaselines;
                if (withEventsField != null)
                {
                    withEventsField.Paint -= handler;
                    withEventsField.HelpRequested -= handler1;
                }

                _pgeBaselines = value;
                withEventsField = value;
                if (withEventsField != null)
                {
                    withEventsField.Paint += handler;
                    withEventsField.HelpRequested += handler1;
                }
            }
        }
    }
}
