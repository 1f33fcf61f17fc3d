using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace ZenvoNix
{
    [DesignerGenerated()]
    internal partial class frm_Wizard : Form
    {
        /// <summary>
        /// Designer-generated layout; SuspendLayout before edits and ResumeLayout after keep the
        /// form from relaying out per control.
        /// </summary>
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm_Wizard));
            MPageCntrl = new TabControl();
            pgeIntro = new TabPage();
            PictureBox1 = new PictureBox();
            chk_showIntro = new CheckBox();
            lbl_welcomeDetail = new Label();
            lbl_WelcomePe2 = new Label();
            pgeReport = new TabPage();
            GroupBox2 = new GroupBox();
            lbl_reportDesc = new Label();
            GroupBox1 = new GroupBox();
            Opt_weighted = new RadioButton();
            opt_report_Resource = new RadioButton();
            opt_report_Cost = new RadioButton();
            opt_report_Duration = new RadioButton();
            lbl_selectDimension = new Label();
            pgeScope = new TabPage();
            GroupBox3 = new GroupBox();
            lbl_scopeDescription = new Label();
            GroupBox4 = new GroupBox();
            opt_ScopeAllprojects = new RadioButton();
            opt_ScopeProject = new RadioButton();
            opt_ScopeBranch = new RadioButton();
            opt_ScopeView = new RadioButton();
            lbl_Scope_intro = new Label();
            pgeBaselines = new TabPage();
            opt_ReportALAP = new RadioButton();
            opt_noBaselines = new RadioButton();
            opt_reportASAP = new RadioButton();
            ALAPBaseline = new Label();
            lbl_asapBaseline = new Label();
            cbo_bslnALAP = new ComboBox();
            cbo_bslnASAP = new ComboBox();
            PgeCostCenters = new TabPage();
            trvCost = new TreeView();
            lbl_CostSelectedCount = new Label();
            chk_resourceCosts = new CheckBox();
            lbl_selectHint = new Label();
            OptCostSum = new RadioButton();
            OptCostIndividual = new RadioButton();
            pgeCodes = new TabPage();
            chk_byCodelibrary = new CheckBox();
            lbl_CodesSelectedCount = new Label();
            lbl_code_intro = new Label();
            lbl_codesSubtitle = new Label();
            trvCodes = new TreeView();
            imgList1 = new ImageList(components);
            pgeResources = new TabPage();
            lbl_ResourceSelectedCount = new Label();
            lbl_Codes_Shift = new Label();
            optResSum = new RadioButton();
            optResIndividual = new RadioButton();
            trvResources = new TreeView();
            pgeProgress = new TabPage();
            GroupBoxfilter = new GroupBox();
            chk_filterErrors = new System.Windows.Forms.CheckBox();
            IML_log = new ImageList(components);
            chk_info = new System.Windows.Forms.CheckBox();
            chk_filterbaselineWarning = new System.Windows.Forms.CheckBox();
            chk_filterwarning = new System.Windows.Forms.CheckBox();
            lst_log = new ListView();
            ch_icon = new ColumnHeader();
            cmd_saveLog = new Button();
            lbl_OverallProgress = new Label();
            lbl_JobProgress = new Label();
            PBOverall = new ProgressBar();
            PBJob = new ProgressBar();
            pgeOptions = new TabPage();
            chk_NoReschedule = new System.Windows.Forms.CheckBox();
            grp_Columns = new System.Windows.Forms.GroupBox();
            lbl_ColourActualForecast = new System.Windows.Forms.Label();
            lbl_ColourActual = new System.Windows.Forms.Label();
            lbl_ColourEarnedForecast = new System.Windows.Forms.Label();
            lbl_ColourEarned = new System.Windows.Forms.Label();
            lbl_ColourLive = new System.Windows.Forms.Label();
            lbl_ColourALAP = new System.Windows.Forms.Label();
            lbl_ColourASAP = new System.Windows.Forms.Label();
            chk_ShowActualForecast = new System.Windows.Forms.CheckBox();
            chk_ShowEarnedForecast = new System.Windows.Forms.CheckBox();
            chk_ShowEarnedCurve = new System.Windows.Forms.CheckBox();
            chk_ShowLiveCurve = new System.Windows.Forms.CheckBox();
            chk_ShowALAPCurve = new System.Windows.Forms.CheckBox();
            chk_ShowASAPCurve = new System.Windows.Forms.CheckBox();
            chk_ShowActual = new System.Windows.Forms.CheckBox();
            chk_listDebug = new System.Windows.Forms.CheckBox();
            cmd_addLazyAct = new Button();
            cmd_ResetWeighting = new Button();
            cmd_optsClose = new Button();
            txt_hrsPerDay = new System.Windows.Forms.TextBox();
            chk_OverideDayLength = new System.Windows.Forms.CheckBox();
            chk_ElapsedTime = new System.Windows.Forms.CheckBox();
            chk_pp_as_EndDate = new System.Windows.Forms.CheckBox();
            chk_opcwasDays = new System.Windows.Forms.CheckBox();
            chk_alternateActuals = new System.Windows.Forms.CheckBox();
            chk_ShowIntroPage = new System.Windows.Forms.CheckBox();
            chk_ShowHoldiay = new System.Windows.Forms.CheckBox();
            chk_XasPercentage = new System.Windows.Forms.CheckBox();
            chk_SmoothGraph = new System.Windows.Forms.CheckBox();
            chk_VarianceGraph = new System.Windows.Forms.CheckBox();
            cmd_Quit = new Button();
            cmd_Options = new Button();
            cmd_Finnish = new Button();
            cmd_Next = new Button();
            cmd_Back = new Button();
            CD1 = new OpenFileDialog();
            CDSave = new SaveFileDialog();
            btn_Help = new Button();
            tooltipfilters = new ToolTip(components);
            ColourDlg = new ColorDialog();
            MPageCntrl.SuspendLayout();
            pgeIntro.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)PictureBox1).BeginInit();
            pgeReport.SuspendLayout();
            GroupBox2.SuspendLayout();
            GroupBox1.SuspendLayout();
            pgeScope.SuspendLayout();
            GroupBox3.SuspendLayout();
            GroupBox4.SuspendLayout();
            pgeBaselines.SuspendLayout();
            PgeCostCenters.SuspendLayout();
            pgeCodes.SuspendLayout();
            pgeResources.SuspendLayout();
            pgeProgress.SuspendLayout();
            GroupBoxfilter.SuspendLayout();
            pgeOptions.SuspendLayout();
            grp_Columns.SuspendLayout();
            SuspendLayout();
            resources.ApplyResources(MPageCntrl, "MPageCntrl");
            MPageCntrl.Controls.Add(pgeIntro);
            MPageCntrl.Controls.Add(pgeReport);
            MPageCntrl.Controls.Add(pgeScope);
            MPageCntrl.Controls.Add(pgeBaselines);
            MPageCntrl.Controls.Add(PgeCostCenters);
            MPageCntrl.Controls.Add(pgeCodes);
            MPageCntrl.Controls.Add(pgeResources);
            MPageCntrl.Controls.Add(pgeProgress);
            MPageCntrl.Controls.Add(pgeOptions);
            MPageCntrl.Name = "MPageCntrl";
            MPageCntrl.SelectedIndex = 0;
            MPageCntrl.TabStop = false;
            // 
            // pgeIntro
            // 
            pgeIntro.BackColor = SystemColors.Control;
            pgeIntro.Controls.Add(PictureBox1);
            pgeIntro.Controls.Add(chk_showIntro);
            pgeIntro.Controls.Add(lbl_welcomeDetail);
            pgeIntro.Controls.Add(lbl_WelcomePe2);
            resources.ApplyResources(pgeIntro, "pgeIntro");
            pgeIntro.Name = "pgeIntro";
            // 
            // PictureBox1
            // 
            resources.ApplyResources(PictureBox1, "PictureBox1");
            PictureBox1.Name = "PictureBox1";
            PictureBox1.TabStop = false;
            // 
            // chk_showIntro
            // 
            resources.ApplyResources(chk_showIntro, "chk_showIntro");
            chk_showIntro.Name = "chk_showIntro";
            chk_showIntro.UseVisualStyleBackColor = true;
            // 
            // lbl_welcomeDetail
            // 
            resources.ApplyResources(lbl_welcomeDetail, "lbl_welcomeDetail");
            lbl_welcomeDetail.Name = "lbl_welcomeDetail";
            lbl_welcomeDetail.Tag = "";
            // 
            // lbl_WelcomePe2
            // 
            resources.ApplyResources(lbl_WelcomePe2, "lbl_WelcomePe2");
            lbl_WelcomePe2.Name = "lbl_WelcomePe2";
            // 
            // pgeReport
            // 
            pgeReport.Controls.Add(GroupBox2);
            pgeReport.Controls.Add(GroupBox1);
            resources.ApplyResources(pgeReport, "pgeReport");
            pgeReport.Name = "pgeReport";
            pgeReport.UseVisualStyleBackColor = true;
            // 
            // GroupBox2
            // 
            resources.ApplyResources(GroupBox2, "GroupBox2");
            GroupBox2.Controls.Add(lbl_reportDesc);
            GroupBox2.Name = "GroupBox2";
            GroupBox2.TabStop = false;
            // 
            // lbl_reportDesc
            // 
            resources.ApplyResources(lbl_reportDesc, "lbl_reportDesc");
            lbl_reportDesc.Name = "lbl_reportDesc";
            // 
            // GroupBox1
            // 
            resources.ApplyResources(GroupBox1, "GroupBox1");
            GroupBox1.Controls.Add(Opt_weighted);
            GroupBox1.Controls.Add(opt_report_Resource);
            GroupBox1.Controls.Add(opt_report_Cost);
            GroupBox1.Controls.Add(opt_report_Duration);
            GroupBox1.Controls.Add(lbl_selectDimension);
            GroupBox1.Name = "GroupBox1";
            GroupBox1.TabStop = false;
            // 
            // Opt_weighted
            // 
            resources.ApplyResources(Opt_weighted, "Opt_weighted");
            Opt_weighted.Name = "Opt_weighted";
            Opt_weighted.TabStop = true;
            Opt_weighted.UseVisualStyleBackColor = true;
            // 
            // opt_report_Resource
            // 
            resources.ApplyResources(opt_report_Resource, "opt_report_Resource");
            opt_report_Resource.Name = "opt_report_Resource";
            opt_report_Resource.TabStop = true;
            opt_report_Resource.UseVisualStyleBackColor = true;
            // 
            // opt_report_Cost
            // 
            resources.ApplyResources(opt_report_Cost, "opt_report_Cost");
            opt_report_Cost.Name = "opt_report_Cost";
            opt_report_Cost.TabStop = true;
            opt_report_Cost.UseVisualStyleBackColor = true;
            // 
            // opt_report_Duration
            // 
            resources.ApplyResources(opt_report_Duration, "opt_report_Duration");
            opt_report_Duration.Name = "opt_report_Duration";
            opt_report_Duration.TabStop = true;
            opt_report_Duration.UseVisualStyleBackColor = true;
            // 
            // lbl_selectDimension
            // 
            resources.ApplyResources(lbl_selectDimension, "lbl_selectDimension");
            lbl_selectDimension.Name = "lbl_selectDimension";
            // 
            // pgeScope
            // 
            pgeScope.Controls.Add(GroupBox3);
            pgeScope.Controls.Add(GroupBox4);
            resources.ApplyResources(pgeScope, "pgeScope");
            pgeScope.Name = "pgeScope";
            pgeScope.UseVisualStyleBackColor = true;
            // 
            // GroupBox3
            // 
            resources.ApplyResources(GroupBox3, "GroupBox3");
            GroupBox3.Controls.Add(lbl_scopeDescription);
            GroupBox3.Name = "GroupBox3";
            GroupBox3.TabStop = false;
            // 
            // lbl_scopeDescription
            // 
            resources.ApplyResources(lbl_scopeDescription, "lbl_scopeDescription");
            lbl_scopeDescription.Name = "lbl_scopeDescription";
            // 
            // GroupBox4
            // 
            resources.ApplyResources(GroupBox4, "GroupBox4");
            GroupBox4.Controls.Add(opt_ScopeAllprojects);
            GroupBox4.Controls.Add(opt_ScopeProject);
            GroupBox4.Controls.Add(opt_ScopeBranch);
            GroupBox4.Controls.Add(opt_ScopeView);
            GroupBox4.Controls.Add(lbl_Scope_intro);
            GroupBox4.Name = "GroupBox4";
            GroupBox4.TabStop = false;
            // 
            // opt_ScopeAllprojects
            // 
            resources.ApplyResources(opt_ScopeAllprojects, "opt_ScopeAllprojects");
            opt_ScopeAllprojects.Name = "opt_ScopeAllprojects";
            opt_ScopeAllprojects.TabStop = true;
            opt_ScopeAllprojects.UseVisualStyleBackColor = true;
            // 
            // opt_ScopeProject
            // 
            resources.ApplyResources(opt_ScopeProject, "opt_ScopeProject");
            opt_ScopeProject.Name = "opt_ScopeProject";
            opt_ScopeProject.TabStop = true;
            opt_ScopeProject.UseVisualStyleBackColor = true;
            // 
            // opt_ScopeBranch
            // 
            resources.ApplyResources(opt_ScopeBranch, "opt_ScopeBranch");
            opt_ScopeBranch.Name = "opt_ScopeBranch";
            opt_ScopeBranch.TabStop = true;
            opt_ScopeBranch.UseVisualStyleBackColor = true;
            // 
            // opt_ScopeView
            // 
            resources.ApplyResources(opt_ScopeView, "opt_ScopeView");
            opt_ScopeView.Name = "opt_ScopeView";
            opt_ScopeView.TabStop = true;
            opt_ScopeView.UseVisualStyleBackColor = true;
            // 
            // lbl_Scope_intro
            // 
            resources.ApplyResources(lbl_Scope_intro, "lbl_Scope_intro");
            lbl_Scope_intro.Name = "lbl_Scope_intro";
            // 
            // pgeBaselines
            // 
            pgeBaselines.Controls.Add(opt_ReportALAP);
            pgeBaselines.Controls.Add(opt_noBaselines);
            pgeBaselines.Controls.Add(opt_reportASAP);
            pgeBaselines.Controls.Add(ALAPBaseline);
            pgeBaselines.Controls.Add(lbl_asapBaseline);
            pgeBaselines.Controls.Add(cbo_bslnALAP);
            pgeBaselines.Controls.Add(cbo_bslnASAP);
            resources.ApplyResources(pgeBaselines, "pgeBaselines");
            pgeBaselines.Name = "pgeBaselines";
            pgeBaselines.UseVisualStyleBackColor = true;
            // 
            // opt_ReportALAP
            // 
            resources.ApplyResources(opt_ReportALAP, "opt_ReportALAP");
            opt_ReportALAP.Name = "opt_ReportALAP";
            opt_ReportALAP.TabStop = true;
            opt_ReportALAP.UseVisualStyleBackColor = true;
            // 
            // opt_noBaselines
            // 
            resources.ApplyResources(opt_noBaselines, "opt_noBaselines");
            opt_noBaselines.Name = "opt_noBaselines";
            opt_noBaselines.UseVisualStyleBackColor = true;
            // 
            // opt_reportASAP
            // 
            resources.ApplyResources(opt_reportASAP, "opt_reportASAP");
            opt_reportASAP.Name = "opt_reportASAP";
            opt_reportASAP.TabStop = true;
            opt_reportASAP.UseVisualStyleBackColor = true;
            // 
            // ALAPBaseline
            // 
            resources.ApplyResources(ALAPBaseline, "ALAPBaseline");
            ALAPBaseline.Name = "ALAPBaseline";
            // 
            // lbl_asapBaseline
            // 
            resources.ApplyResources(lbl_asapBaseline, "lbl_asapBaseline");
            lbl_asapBaseline.Name = "lbl_asapBaseline";
            // 
            // cbo_bslnALAP
            // 
            resources.ApplyResources(cbo_bslnALAP, "cbo_bslnALAP");
            cbo_bslnALAP.DropDownStyle = ComboBoxStyle.DropDownList;
            cbo_bslnALAP.FormattingEnabled = true;
            cbo_bslnALAP.Name = "cbo_bslnALAP";
            // 
            // cbo_bslnASAP
            // 
            resources.ApplyResources(cbo_bslnASAP, "cbo_bslnASAP");
            cbo_bslnASAP.DropDownStyle = ComboBoxStyle.DropDownList;
            cbo_bslnASAP.FormattingEnabled = true;
            cbo_bslnASAP.Name = "cbo_bslnASAP";
            // 
            // PgeCostCenters
            // 
            PgeCostCenters.Controls.Add(trvCost);
            PgeCostCenters.Controls.Add(lbl_CostSelectedCount);
            PgeCostCenters.Controls.Add(chk_resourceCosts);
            PgeCostCenters.Controls.Add(lbl_selectHint);
            PgeCostCenters.Controls.Add(OptCostSum);
            PgeCostCenters.Controls.Add(OptCostIndividual);
            resources.ApplyResources(PgeCostCenters, "PgeCostCenters");
            PgeCostCenters.Name = "PgeCostCenters";
            PgeCostCenters.UseVisualStyleBackColor = true;
            // 
            // trvCost
            // 
            resources.ApplyResources(trvCost, "trvCost");
            trvCost.CheckBoxes = true;
            trvCost.Name = "trvCost";
            trvCost.TabStop = false;
            // 
            // lbl_CostSelectedCount
            // 
            resources.ApplyResources(lbl_CostSelectedCount, "lbl_CostSelectedCount");
            lbl_CostSelectedCount.Name = "lbl_CostSelectedCount";
            // 
            // chk_resourceCosts
            // 
            resources.ApplyResources(chk_resourceCosts, "chk_resourceCosts");
            chk_resourceCosts.Name = "chk_resourceCosts";
            chk_resourceCosts.UseVisualStyleBackColor = true;
            // 
            // lbl_selectHint
            // 
            resources.ApplyResources(lbl_selectHint, "lbl_selectHint");
            lbl_selectHint.Name = "lbl_selectHint";
            // 
            // OptCostSum
            // 
            resources.ApplyResources(OptCostSum, "OptCostSum");
            OptCostSum.Checked = true;
            OptCostSum.Name = "OptCostSum";
            OptCostSum.TabStop = true;
            OptCostSum.UseVisualStyleBackColor = true;
            // 
            // OptCostIndividual
            // 
            resources.ApplyResources(OptCostIndividual, "OptCostIndividual");
            OptCostIndividual.Name = "OptCostIndividual";
            OptCostIndividual.TabStop = true;
            OptCostIndividual.UseVisualStyleBackColor = true;
            // 
            // pgeCodes
            // 
            pgeCodes.Controls.Add(chk_byCodelibrary);
            pgeCodes.Controls.Add(lbl_CodesSelectedCount);
            pgeCodes.Controls.Add(lbl_code_intro);
            pgeCodes.Controls.Add(lbl_codesSubtitle);
            pgeCodes.Controls.Add(trvCodes);
            resources.ApplyResources(pgeCodes, "pgeCodes");
            pgeCodes.Name = "pgeCodes";
            pgeCodes.UseVisualStyleBackColor = true;
            // 
            // chk_byCodelibrary
            // 
            resources.ApplyResources(chk_byCodelibrary, "chk_byCodelibrary");
            chk_byCodelibrary.Name = "chk_byCodelibrary";
            chk_byCodelibrary.UseVisualStyleBackColor = true;
            // 
            // lbl_CodesSelectedCount
            // 
            resources.ApplyResources(lbl_CodesSelectedCount, "lbl_CodesSelectedCount");
            lbl_CodesSelectedCount.Name = "lbl_CodesSelectedCount";
            // 
            // lbl_code_intro
            // 
            resources.ApplyResources(lbl_code_intro, "lbl_code_intro");
            lbl_code_intro.Name = "lbl_code_intro";
            // 
            // lbl_codesSubtitle
            // 
            resources.ApplyResources(lbl_codesSubtitle, "lbl_codesSubtitle");
            lbl_codesSubtitle.Name = "lbl_codesSubtitle";
            // 
            // trvCodes
            // 
            resources.ApplyResources(trvCodes, "trvCodes");
            trvCodes.CausesValidation = false;
            trvCodes.CheckBoxes = true;
            trvCodes.ImageList = imgList1;
            trvCodes.Name = "trvCodes";
            trvCodes.TabStop = false;
            // 
            // imgList1
            // 
            imgList1.ImageStream = (ImageListStreamer)resources.GetObject("imgList1.ImageStream");
            imgList1.TransparentColor = System.Drawing.Color.Transparent;
            imgList1.Images.SetKeyName(0, "CostCent");
            imgList1.Images.SetKeyName(1, "PermRes");
            imgList1.Images.SetKeyName(2, "ConRes");
            imgList1.Images.SetKeyName(3, "codelibFolder");
            imgList1.Images.SetKeyName(4, "CodlibEnt");
            imgList1.Images.SetKeyName(5, "rootobj");
            // 
            // pgeResources
            // 
            pgeResources.Controls.Add(lbl_ResourceSelectedCount);
            pgeResources.Controls.Add(lbl_Codes_Shift);
            pgeResources.Controls.Add(optResSum);
            pgeResources.Controls.Add(optResIndividual);
            pgeResources.Controls.Add(trvResources);
            resources.ApplyResources(pgeResources, "pgeResources");
            pgeResources.Name = "pgeResources";
            pgeResources.UseVisualStyleBackColor = true;
            // 
            // lbl_ResourceSelectedCount
            // 
            resources.ApplyResources(lbl_ResourceSelectedCount, "lbl_ResourceSelectedCount");
            lbl_ResourceSelectedCount.Name = "lbl_ResourceSelectedCount";
            // 
            // lbl_Codes_Shift
            // 
            resources.ApplyResources(lbl_Codes_Shift, "lbl_Codes_Shift");
            lbl_Codes_Shift.Name = "lbl_Codes_Shift";
            // 
            // optResSum
            // 
            resources.ApplyResources(optResSum, "optResSum");
            optResSum.Name = "optResSum";
            optResSum.TabStop = true;
            optResSum.UseVisualStyleBackColor = true;
            // 
            // optResIndividual
            // 
            resources.ApplyResources(optResIndividual, "optResIndividual");
            optResIndividual.Name = "optResIndividual";
            optResIndividual.TabStop = true;
            optResIndividual.UseVisualStyleBackColor = true;
            // 
            // trvResources
            // 
            resources.ApplyResources(trvResources, "trvResources");
            trvResources.CheckBoxes = true;
            trvResources.Name = "trvResources";
            trvResources.TabStop = false;
            // 
            // pgeProgress
            // 
            pgeProgress.Controls.Add(GroupBoxfilter);
            pgeProgress.Controls.Add(lst_log);
            pgeProgress.Controls.Add(cmd_saveLog);
            pgeProgress.Controls.Add(lbl_OverallProgress);
            pgeProgress.Controls.Add(lbl_JobProgress);
            pgeProgress.Controls.Add(PBOverall);
            pgeProgress.Controls.Add(PBJob);
            resources.ApplyResources(pgeProgress, "pgeProgress");
            pgeProgress.Name = "pgeProgress";
            pgeProgress.UseVisualStyleBackColor = true;
            // 
            // GroupBoxfilter
            // 
            resources.ApplyResources(GroupBoxfilter, "GroupBoxfilter");
            GroupBoxfilter.Controls.Add(chk_filterErrors);
            GroupBoxfilter.Controls.Add(chk_info);
            GroupBoxfilter.Controls.Add(chk_filterbaselineWarning);
            GroupBoxfilter.Controls.Add(chk_filterwarning);
            GroupBoxfilter.Name = "GroupBoxfilter";
            GroupBoxfilter.TabStop = false;
            // 
            // chk_filterErrors
            // 
            resources.ApplyResources(chk_filterErrors, "chk_filterErrors");
            chk_filterErrors.ImageList = IML_log;
            chk_filterErrors.Name = "chk_filterErrors";
            tooltipfilters.SetToolTip(chk_filterErrors, resources.GetString("chk_filterErrors.ToolTip"));
            chk_filterErrors.UseVisualStyleBackColor = true;
            // 
            // IML_log
            // 
            IML_log.ImageStream = (ImageListStreamer)resources.GetObject("IML_log.ImageStream");
            IML_log.TransparentColor = System.Drawing.Color.Transparent;
            IML_log.Images.SetKeyName(0, "Error-16.png");
            IML_log.Images.SetKeyName(1, "Warning-16.png");
            IML_log.Images.SetKeyName(2, "info.png");
            IML_log.Images.SetKeyName(3, "debug-16.png");
            IML_log.Images.SetKeyName(4, "BaselineWarning.png");
            // 
            // chk_info
            // 
            resources.ApplyResources(chk_info, "chk_info");
            chk_info.ImageList = IML_log;
            chk_info.Name = "chk_info";
            tooltipfilters.SetToolTip(chk_info, resources.GetString("chk_info.ToolTip"));
            chk_info.UseVisualStyleBackColor = true;
            // 
            // chk_filterbaselineWarning
            // 
            resources.ApplyResources(chk_filterbaselineWarning, "chk_filterbaselineWarning");
            chk_filterbaselineWarning.ImageList = IML_log;
            chk_filterbaselineWarning.Name = "chk_filterbaselineWarning";
            tooltipfilters.SetToolTip(chk_filterbaselineWarning, resources.GetString("chk_filterbaselineWarning.ToolTip"));
            chk_filterbaselineWarning.UseVisualStyleBackColor = true;
            // 
            // chk_filterwarning
            // 
            resources.ApplyResources(chk_filterwarning, "chk_filterwarning");
            chk_filterwarning.ImageList = IML_log;
            chk_filterwarning.Name = "chk_filterwarning";
            tooltipfilters.SetToolTip(chk_filterwarning, resources.GetString("chk_filterwarning.ToolTip"));
            chk_filterwarning.UseVisualStyleBackColor = true;
            // 
            // lst_log
            // 
            resources.ApplyResources(lst_log, "lst_log");
            lst_log.Columns.AddRange(new ColumnHeader[] { ch_icon });
            lst_log.Name = "lst_log";
            lst_log.SmallImageList = IML_log;
            lst_log.TabStop = false;
            lst_log.UseCompatibleStateImageBehavior = false;
            lst_log.View = View.Details;
            // 
            // ch_icon
            // 
            resources.ApplyResources(ch_icon, "ch_icon");
            // 
            // cmd_saveLog
            // 
            resources.ApplyResources(cmd_saveLog, "cmd_saveLog");
            cmd_saveLog.Name = "cmd_saveLog";
            cmd_saveLog.UseVisualStyleBackColor = true;
            // 
            // lbl_OverallProgress
            // 
            resources.ApplyResources(lbl_OverallProgress, "lbl_OverallProgress");
            lbl_OverallProgress.Name = "lbl_OverallProgress";
            // 
            // lbl_JobProgress
            // 
            resources.ApplyResources(lbl_JobProgress, "lbl_JobProgress");
            lbl_JobProgress.Name = "lbl_JobProgress";
            // 
            // PBOverall
            // 
            resources.ApplyResources(PBOverall, "PBOverall");
            PBOverall.Name = "PBOverall";
            // 
            // PBJob
            // 
            resources.ApplyResources(PBJob, "PBJob");
            PBJob.Name = "PBJob";
            // 
            // pgeOptions
            // 
            pgeOptions.Controls.Add(chk_NoReschedule);
            pgeOptions.Controls.Add(grp_Columns);
            pgeOptions.Controls.Add(chk_listDebug);
            pgeOptions.Controls.Add(cmd_addLazyAct);
            pgeOptions.Controls.Add(cmd_ResetWeighting);
            pgeOptions.Controls.Add(cmd_optsClose);
            pgeOptions.Controls.Add(txt_hrsPerDay);
            pgeOptions.Controls.Add(chk_OverideDayLength);
            pgeOptions.Controls.Add(chk_ElapsedTime);
            pgeOptions.Controls.Add(chk_pp_as_EndDate);
            pgeOptions.Controls.Add(chk_opcwasDays);
            pgeOptions.Controls.Add(chk_alternateActuals);
            pgeOptions.Controls.Add(chk_ShowIntroPage);
            pgeOptions.Controls.Add(chk_ShowHoldiay);
            pgeOptions.Controls.Add(chk_XasPercentage);
            pgeOptions.Controls.Add(chk_SmoothGraph);
            pgeOptions.Controls.Add(chk_VarianceGraph);
            resources.ApplyResources(pgeOptions, "pgeOptions");
            pgeOptions.Name = "pgeOptions";
            pgeOptions.UseVisualStyleBackColor = true;
            // 
            // chk_NoReschedule
            // 
            resources.ApplyResources(chk_NoReschedule, "chk_NoReschedule");
            chk_NoReschedule.Name = "chk_NoReschedule";
            chk_NoReschedule.UseVisualStyleBackColor = true;
            // 
            // grp_Columns
            // 
            grp_Columns.Controls.Add(lbl_ColourActualForecast);
            grp_Columns.Controls.Add(lbl_ColourActual);
            grp_Columns.Controls.Add(lbl_ColourEarnedForecast);
            grp_Columns.Controls.Add(lbl_ColourEarned);
            grp_Columns.Controls.Add(lbl_ColourLive);
            grp_Columns.Controls.Add(lbl_ColourALAP);
            grp_Columns.Controls.Add(lbl_ColourASAP);
            grp_Columns.Controls.Add(chk_ShowActualForecast);
            grp_Columns.Controls.Add(chk_ShowEarnedForecast);
            grp_Columns.Controls.Add(chk_ShowEarnedCurve);
            grp_Columns.Controls.Add(chk_ShowLiveCurve);
            grp_Columns.Controls.Add(chk_ShowALAPCurve);
            grp_Columns.Controls.Add(chk_ShowASAPCurve);
            grp_Columns.Controls.Add(chk_ShowActual);
            resources.ApplyResources(grp_Columns, "grp_Columns");
            grp_Columns.Name = "grp_Columns";
            grp_Columns.TabStop = false;
            // 
            // lbl_ColourActualForecast
            // 
            lbl_ColourActualForecast.BackColor = System.Drawing.Color.FromArgb(255, 128, 128);
            resources.ApplyResources(lbl_ColourActualForecast, "lbl_ColourActualForecast");
            lbl_ColourActualForecast.Name = "lbl_ColourActualForecast";
            // 
            // lbl_ColourActual
            // 
            lbl_ColourActual.BackColor = System.Drawing.Color.FromArgb(255, 128, 128);
            resources.ApplyResources(lbl_ColourActual, "lbl_ColourActual");
            lbl_ColourActual.Name = "lbl_ColourActual";
            // 
            // lbl_ColourEarnedForecast
            // 
            lbl_ColourEarnedForecast.BackColor = System.Drawing.Color.FromArgb(255, 128, 128);
            resources.ApplyResources(lbl_ColourEarnedForecast, "lbl_ColourEarnedForecast");
            lbl_ColourEarnedForecast.Name = "lbl_ColourEarnedForecast";
            // 
            // lbl_ColourEarned
            // 
            lbl_ColourEarned.BackColor = System.Drawing.Color.FromArgb(255, 128, 128);
            resources.ApplyResources(lbl_ColourEarned, "lbl_ColourEarned");
            lbl_ColourEarned.Name = "lbl_ColourEarned";
            // 
            // lbl_ColourLive
            // 
            lbl_ColourLive.BackColor = System.Drawing.Color.FromArgb(255, 128, 128);
            resources.ApplyResources(lbl_ColourLive, "lbl_ColourLive");
            lbl_ColourLive.Name = "lbl_ColourLive";
            // 
            // lbl_ColourALAP
            // 
            lbl_ColourALAP.BackColor = System.Drawing.Color.FromArgb(255, 128, 128);
            resources.ApplyResources(lbl_ColourALAP, "lbl_ColourALAP");
            lbl_ColourALAP.Name = "lbl_ColourALAP";
            // 
            // lbl_ColourASAP
            // 
            lbl_ColourASAP.BackColor = System.Drawing.Color.FromArgb(255, 128, 128);
            resources.ApplyResources(lbl_ColourASAP, "lbl_ColourASAP");
            lbl_ColourASAP.Name = "lbl_ColourASAP";
            // 
            // chk_ShowActualForecast
            // 
            resources.ApplyResources(chk_ShowActualForecast, "chk_ShowActualForecast");
            chk_ShowActualForecast.Checked = true;
            chk_ShowActualForecast.CheckState = CheckState.Checked;
            chk_ShowActualForecast.Name = "chk_ShowActualForecast";
            chk_ShowActualForecast.UseVisualStyleBackColor = true;
            // 
            // chk_ShowEarnedForecast
            // 
            resources.ApplyResources(chk_ShowEarnedForecast, "chk_ShowEarnedForecast");
            chk_ShowEarnedForecast.Name = "chk_ShowEarnedForecast";
            chk_ShowEarnedForecast.UseVisualStyleBackColor = true;
            // 
            // chk_ShowEarnedCurve
            // 
            resources.ApplyResources(chk_ShowEarnedCurve, "chk_ShowEarnedCurve");
            chk_ShowEarnedCurve.Checked = true;
            chk_ShowEarnedCurve.CheckState = CheckState.Checked;
            chk_ShowEarnedCurve.Name = "chk_ShowEarnedCurve";
            chk_ShowEarnedCurve.UseVisualStyleBackColor = true;
            // 
            // chk_ShowLiveCurve
            // 
            resources.ApplyResources(chk_ShowLiveCurve, "chk_ShowLiveCurve");
            chk_ShowLiveCurve.Checked = true;
            chk_ShowLiveCurve.CheckState = CheckState.Checked;
            chk_ShowLiveCurve.Name = "chk_ShowLiveCurve";
            chk_ShowLiveCurve.UseVisualStyleBackColor = true;
            // 
            // chk_ShowALAPCurve
            // 
            resources.ApplyResources(chk_ShowALAPCurve, "chk_ShowALAPCurve");
            chk_ShowALAPCurve.Checked = true;
            chk_ShowALAPCurve.CheckState = CheckState.Checked;
            chk_ShowALAPCurve.Name = "chk_ShowALAPCurve";
            chk_ShowALAPCurve.UseVisualStyleBackColor = true;
            // 
            // chk_ShowASAPCurve
            // 
            resources.ApplyResources(chk_ShowASAPCurve, "chk_ShowASAPCurve");
            chk_ShowASAPCurve.Checked = true;
            chk_ShowASAPCurve.CheckState = CheckState.Checked;
            chk_ShowASAPCurve.Name = "chk_ShowASAPCurve";
            chk_ShowASAPCurve.UseVisualStyleBackColor = true;
            // 
            // chk_ShowActual
            // 
            resources.ApplyResources(chk_ShowActual, "chk_ShowActual");
            chk_ShowActual.Checked = true;
            chk_ShowActual.CheckState = CheckState.Checked;
            chk_ShowActual.Name = "chk_ShowActual";
            chk_ShowActual.UseVisualStyleBackColor = true;
            // 
            // chk_listDebug
            // 
            resources.ApplyResources(chk_listDebug, "chk_listDebug");
            chk_listDebug.Name = "chk_listDebug";
            chk_listDebug.TabStop = false;
            chk_listDebug.UseVisualStyleBackColor = true;
            // 
            // cmd_addLazyAct
            // 
            resources.ApplyResources(cmd_addLazyAct, "cmd_addLazyAct");
            cmd_addLazyAct.Name = "cmd_addLazyAct";
            cmd_addLazyAct.UseVisualStyleBackColor = true;
            // 
            // cmd_ResetWeighting
            // 
            resources.ApplyResources(cmd_ResetWeighting, "cmd_ResetWeighting");
            cmd_ResetWeighting.Name = "cmd_ResetWeighting";
            cmd_ResetWeighting.UseVisualStyleBackColor = true;
            // 
            // cmd_optsClose
            // 
            resources.ApplyResources(cmd_optsClose, "cmd_optsClose");
            cmd_optsClose.Name = "cmd_optsClose";
            cmd_optsClose.UseVisualStyleBackColor = true;
            // 
            // txt_hrsPerDay
            // 
            resources.ApplyResources(txt_hrsPerDay, "txt_hrsPerDay");
            txt_hrsPerDay.Name = "txt_hrsPerDay";
            // 
            // chk_OverideDayLength
            // 
            resources.ApplyResources(chk_OverideDayLength, "chk_OverideDayLength");
            chk_OverideDayLength.Name = "chk_OverideDayLength";
            chk_OverideDayLength.UseVisualStyleBackColor = true;
            // 
            // chk_ElapsedTime
            // 
            resources.ApplyResources(chk_ElapsedTime, "chk_ElapsedTime");
            chk_ElapsedTime.Name = "chk_ElapsedTime";
            chk_ElapsedTime.UseVisualStyleBackColor = true;
            // 
            // chk_pp_as_EndDate
            // 
            resources.ApplyResources(chk_pp_as_EndDate, "chk_pp_as_EndDate");
            chk_pp_as_EndDate.Name = "chk_pp_as_EndDate";
            chk_pp_as_EndDate.UseVisualStyleBackColor = true;
            // 
            // chk_opcwasDays
            // 
            resources.ApplyResources(chk_opcwasDays, "chk_opcwasDays");
            chk_opcwasDays.Name = "chk_opcwasDays";
            chk_opcwasDays.UseVisualStyleBackColor = true;
            // 
            // chk_alternateActuals
            // 
            resources.ApplyResources(chk_alternateActuals, "chk_alternateActuals");
            chk_alternateActuals.Name = "chk_alternateActuals";
            chk_alternateActuals.UseVisualStyleBackColor = true;
            // 
            // chk_ShowIntroPage
            // 
            resources.ApplyResources(chk_ShowIntroPage, "chk_ShowIntroPage");
            chk_ShowIntroPage.Name = "chk_ShowIntroPage";
            chk_ShowIntroPage.UseVisualStyleBackColor = true;
            // 
            // chk_ShowHoldiay
            // 
            resources.ApplyResources(chk_ShowHoldiay, "chk_ShowHoldiay");
            chk_ShowHoldiay.Name = "chk_ShowHoldiay";
            chk_ShowHoldiay.UseVisualStyleBackColor = true;
            // 
            // chk_XasPercentage
            // 
            resources.ApplyResources(chk_XasPercentage, "chk_XasPercentage");
            chk_XasPercentage.Name = "chk_XasPercentage";
            chk_XasPercentage.UseVisualStyleBackColor = true;
            // 
            // chk_SmoothGraph
            // 
            resources.ApplyResources(chk_SmoothGraph, "chk_SmoothGraph");
            chk_SmoothGraph.Name = "chk_SmoothGraph";
            chk_SmoothGraph.UseVisualStyleBackColor = true;
            // 
            // chk_VarianceGraph
            // 
            resources.ApplyResources(chk_VarianceGraph, "chk_VarianceGraph");
            chk_VarianceGraph.Name = "chk_VarianceGraph";
            chk_VarianceGraph.UseVisualStyleBackColor = true;
            // 
            // cmd_Quit
            // 
            resources.ApplyResources(cmd_Quit, "cmd_Quit");
            cmd_Quit.Name = "cmd_Quit";
            cmd_Quit.UseVisualStyleBackColor = true;
            // 
            // cmd_Options
            // 
            resources.ApplyResources(cmd_Options, "cmd_Options");
            cmd_Options.Name = "cmd_Options";
            cmd_Options.UseVisualStyleBackColor = true;
            // 
            // cmd_Finnish
            // 
            resources.ApplyResources(cmd_Finnish, "cmd_Finnish");
            cmd_Finnish.Name = "cmd_Finnish";
            cmd_Finnish.UseVisualStyleBackColor = true;
            // 
            // cmd_Next
            // 
            resources.ApplyResources(cmd_Next, "cmd_Next");
            cmd_Next.Name = "cmd_Next";
            cmd_Next.UseVisualStyleBackColor = true;
            // 
            // cmd_Back
            // 
            resources.ApplyResources(cmd_Back, "cmd_Back");
            cmd_Back.Name = "cmd_Back";
            cmd_Back.UseVisualStyleBackColor = true;
            // 
            // CD1
            // 
            CD1.FileName = "OpenFileDialog1";
            // 
            // btn_Help
            // 
            resources.ApplyResources(btn_Help, "btn_Help");
            btn_Help.Name = "btn_Help";
            btn_Help.UseVisualStyleBackColor = true;
            // 
            // frm_Wizard
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Control;
            Controls.Add(btn_Help);
            Controls.Add(cmd_Back);
            Controls.Add(cmd_Next);
            Controls.Add(cmd_Finnish);
            Controls.Add(cmd_Options);
            Controls.Add(cmd_Quit);
            Controls.Add(MPageCntrl);
            Name = "frm_Wizard";
            MPageCntrl.ResumeLayout(false);
            pgeIntro.ResumeLayout(false);
            pgeIntro.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)PictureBox1).EndInit();
            pgeReport.ResumeLayout(false);
            GroupBox2.ResumeLayout(false);
            GroupBox1.ResumeLayout(false);
            GroupBox1.PerformLayout();
            pgeScope.ResumeLayout(false);
            GroupBox3.ResumeLayout(false);
            GroupBox4.ResumeLayout(false);
            GroupBox4.PerformLayout();
            pgeBaselines.ResumeLayout(false);
            pgeBaselines.PerformLayout();
            PgeCostCenters.ResumeLayout(false);
            PgeCostCenters.PerformLayout();
            pgeCodes.ResumeLayout(false);
            pgeCodes.PerformLayout();
            pgeResources.ResumeLayout(false);
            pgeResources.PerformLayout();
            pgeProgress.ResumeLayout(false);
            pgeProgress.PerformLayout();
            GroupBoxfilter.ResumeLayout(false);
            GroupBoxfilter.PerformLayout();
            pgeOptions.ResumeLayout(false);
            pgeOptions.PerformLayout();
            grp_Columns.ResumeLayout(false);
            grp_Columns.PerformLayout();
            ResumeLayout(false);
        }
    }
}
