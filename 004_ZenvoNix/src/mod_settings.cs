/*
 * Holds the reporting wizard's options as shared static state: report type and scope, which chart
 * curves to draw, two baseline choices, the day-length override, graph display flags, main window
 * geometry and the checked tree nodes for codes, costs and resources. ApplyDefaultSettings fills
 * most fields with defaults, LoadUSerSettings copies stored values from the application settings
 * into the fields, and SaveUserSettings writes them back and persists them. Other code reads and
 * changes the state through properties, some of whose setters check ranges with PE2.Assert. Tree
 * selections are kept only in memory as flag arrays indexed in depth-first node order, so a Save
 * call must come before the matching Restore.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ZenvoNix
{
    [StandardModule]
    internal sealed class mod_settings
    {
        /// <summary>
        /// Which plan reports compare against; ReportingBaselineName turns it into "ASAP", "ALAP"
        /// or "Live".
        /// </summary>
        private static ReportAgainst m_ReportingBaseline;
        private static RescheduleOpt m_ForecastReschedule;
        private static ReportType m_SelectedReport;
        private static ReportScope m_selectedScope;
        private static bool m_HideIntro;
        private static string m_projectName;
        /// <summary>
        /// Filled by setASAPBaseline; an id of -9 means no baseline is chosen.
        /// </summary>
        private static BaselineInfo m_bsln1;
        /// <summary>
        /// Filled by setALAPBaseline; an id of -9 means none and -111 means the current plan with
        /// float.
        /// </summary>
        private static BaselineInfo m_bsln2;
        /// <summary>
        /// Only setALAPBaseline's -111 path, the ALAPasFloat property, LoadUSerSettings and
        /// defaults change this; choosing id -9 in either baseline setter clears it.
        /// </summary>
        private static bool m_alapAsFloat;
        private static bool m_VarianceGraph;
        private static bool m_OverideDayLength;
        private static double m_OverrideDayHours;
        /// <summary>
        /// Slot 0 is never used; slot k holds the checked state of the k-th node in depth-first
        /// order, so the length is the node count plus one.
        /// </summary>
        private static bool[] m_codes;
        private static bool[] m_costs;
        private static bool[] m_resources;
        private static bool m_YAsPercentage;
        private static bool m_FilterByCodeLib;
        private static bool m_CostsAsSum;
        private static bool m_ResourceAsSum;
        private static bool m_SmoothGraph;
        private static bool m_ShadeNonworking;
        private static bool m_truthmode;
        private static bool m_progressAsEndOfDay;
        /// <summary>
        /// Backs both ShowActualCurve and ShowActual.
        /// </summary>
        private static bool m_ShowActual;
        private static bool m_ShowActualForecast;
        private static bool m_ShowEarnedForecast;
        private static bool m_ShowEarned;
        private static bool m_ShowASAP;
        private static bool m_ShowALAP;
        private static bool m_ShowLive;
        /// <summary>
        /// Backs the UseAlterenateActuals property and the useLazyActualCost setting.
        /// </summary>
        private static bool m_useLazyActualCost;
        private static bool m_ShowOPCWasDays;
        private static bool m_includeresourceCosts;
        private static FormWindowState m_frm_mainWindowState;
        private static Size m_frm_mainSize;
        private static Point m_frm_location;
        /// <summary>
        /// A value type kept in static fields, so assignments such as m_bsln1.BslnName change the
        /// stored copy directly.
        /// </summary>
        private struct BaselineInfo
        {
            internal long bslnid;
            internal bool bslnAvailable;
            internal string BslnName;
        }
        /// <summary>
        /// asap is 0, alap is 1 and neither is 2; the ReportingBaseline setter asserts that range.
        /// </summary>
        [Serializable]
        public enum ReportAgainst
        {
            asap,
            alap,
            neither
        }

        /// <summary>
        /// cNotSet (0) is only the unassigned value; the SelectedReportScope setter accepts cView
        /// through cAllOpen only.
        /// </summary>
        public enum ReportScope
        {
            cNotSet,
            cView,
            cBranch,
            cProject,
            cAllOpen
        }

        /// <summary>
        /// ByNone (0) and ByMax (5) only bound the range; the SelectedReport setter accepts values
        /// 1 to 4.
        /// </summary>
        public enum ReportType
        {
            ByNone,
            ByProgressDuration,
            ByCostCenter,
            ByResource,
            ByOPCWeighting,
            ByMax
        }

        /// <summary>
        /// Numbering starts at 1, so FullReschedule is 1, Estimated 2 and NoReshedule 3, and the
        /// zero default matches no member.
        /// </summary>
        public enum RescheduleOpt
        {
            FullReschedule = 1,
            Estimated,
            NoReshedule
        }

        private static bool m_debug = false;
        /// <summary>
        /// Must be assigned before Notes.ShowReportDescription runs, because that method writes to
        /// its lbl_reportDesc label.
        /// </summary>
        internal static frm_Wizard c_frm_Wizard;

        public static bool DebugMode
        {
            get
            {
                return m_debug;
            }
            set
            {
                m_debug = value;
            }
        }

        public static bool IncludeResourceCosts
        {
            get
            {
                return m_includeresourceCosts;
            }
            set
            {
                m_includeresourceCosts = value;
            }
        }

        public static bool ShowOPCW_AsDays
        {
            get
            {
                return m_ShowOPCWasDays;
            }
            set
            {
                m_ShowOPCWasDays = value;
            }
        }
        // Should we add the Actuals Curve to the chart
        public static bool ShowActualCurve
        {
            // Reads and writes the same m_ShowActual field as ShowActual, so the two properties
            // always agree.
            get
            {
                return m_ShowActual;
            }
            set
            {
                m_ShowActual = value;
            }
        }
        // Should we add the ASAP Curve to the chart
        public static bool ShowASAP
        {
            get
            {
                return m_ShowASAP;
            }
            set
            {
                m_ShowASAP = value;
            }
        }
        // Should we add the ALAP Curve to the chart
        public static bool ShowALAP
        {
            get
            {
                return m_ShowALAP;
            }
            set
            {
                m_ShowALAP = value;
            }
        }
        // Should we add the Live forecast curve to the chart
        public static bool ShowLive
        {
            get
            {
                return m_ShowLive;
            }
            set
            {
                m_ShowLive = value;
            }
        }
        // Should we add the Earned curve to the chart
        public static bool ShowEarned
        {
            get
            {
                return m_ShowEarned;
            }
            set
            {
                m_ShowEarned = value;
            }
        }
        // Should we add the Earned forecast curve to the chart
        public static bool ShowEarnedForecast
        {
            get
            {
                return m_ShowEarnedForecast;
            }
            set
            {
                m_ShowEarnedForecast = value;
            }
        }
        // Should we add the Actual curve to the chart
        public static bool ShowActual
        {
            get
            {
                return m_ShowActual;
            }
            set
            {
                m_ShowActual = value;
            }
        }
        // Should we add the Actual forecast curve to the chart
        public static bool ShowActualForecast
        {
            get
            {
                return m_ShowActualForecast;
            }
            set
            {
                m_ShowActualForecast = value;
            }
        }

        /// <summary>
        /// Persisted under the useLazyActualCost setting.
        /// </summary>
        public static bool UseAlterenateActuals
        {
            get
            {
                return m_useLazyActualCost;
            }
            set
            {
                m_useLazyActualCost = value;
            }
        }

        public static string Version
        {
            get
            {
                // Fixed text with padding spaces; it does not depend on any state.
                return " EVA Reporter    ";
            }
        }

        public static bool progressPeriodAsEndOfDay
        {
            get
            {
                return m_progressAsEndOfDay;
            }
            set
            {
                m_progressAsEndOfDay = value;
            }
        }

        public static ReportScope SelectedReportScope
        {
            get
            {
                return m_selectedScope;
            }
            set
            {
                // Make sure we don't have not set or Max
                if (value >= ReportScope.cView & value <= ReportScope.cAllOpen)
                {
                    m_selectedScope = value;
                }
                else
                {
                    // An out-of-range value such as cNotSet leaves the previous scope in place.
                    PE2.Assert(false);
                }
            }
        }

        public static bool Y_Axis_As_Percentage
        {
            get
            {
                return m_YAsPercentage;
            }
            set
            {
                m_YAsPercentage = value;
            }
        }

        /// <summary>
        /// After ApplyDefaultSettings the array has one element, so its upper bound is 0 and
        /// nothing is restored until SaveSelectedCodes has run.
        /// </summary>
        public static void RestoreSelectedCodes(ref TreeView trv)
        {
            // The tree must have no more nodes than when the flags were saved; an extra node makes
            // DrillTree_Set index past the array end and throw.
            if (Information.UBound(m_codes, 1) != 0)
            {
                int Count = 0;
                TreeNodeCollection nodes = trv.Nodes;
                DrillTree_Set(ref nodes, ref Count, ref m_codes);
            }
        }

        public static void SaveSelectedCodes(ref TreeView trv)
        {
            // The +1 keeps slot 0 spare because numbering starts at 1; for example, a tree of 3
            // nodes in all (GetNodeCount(true) counts every level) gives an array of length 4
            // using slots 1 to 3.
            int n = trv.GetNodeCount(true) + 1;
            m_codes = new bool[n];
            int Count = 0;
            TreeNodeCollection nodes = trv.Nodes;
            DrillTree_Get(ref nodes, ref Count, ref m_codes);
        }

        /// <summary>
        /// Numbers nodes in depth-first order, each node before its children and the children
        /// before the next sibling; with root A holding B and C, followed by root D, the numbers
        /// are A=1, B=2, C=3, D=4. Count is passed by ref so numbering continues across recursive
        /// calls. Only true values are written, so this relies on the caller passing a freshly
        /// allocated all-false array.
        /// </summary>
        private static void DrillTree_Get(ref TreeNodeCollection treenodes, ref int Count, ref bool[] Coll)
        {
            foreach (TreeNode one in treenodes)
            {
                Count = Count + 1;
                if (one.Checked)
                {
                    Coll[Count] = true;
                }

                if (one.Nodes.Count > 0)
                {
                    TreeNodeCollection nodes = one.Nodes;
                    DrillTree_Get(ref nodes, ref Count, ref Coll);
                }
            }
        }

        /// <summary>
        /// Walks the nodes in the same order as DrillTree_Get, so the same tree shape gets each
        /// flag back on the same node. It only sets Checked to true and never clears it, so nodes
        /// that are already checked stay checked.
        /// </summary>
        private static void DrillTree_Set(ref TreeNodeCollection treenodes, ref int Count, ref bool[] Coll)
        {
            foreach (TreeNode one in treenodes)
            {
                Count = Count + 1;
                if (Coll[Count])
                {
                    one.Checked = true;
                }

                if (one.Nodes.Count > 0)
                {
                    TreeNodeCollection nodes = one.Nodes;
                    DrillTree_Set(ref nodes, ref Count, ref Coll);
                }
            }
        }

        /// <summary>
        /// Same guard and restore as RestoreSelectedCodes, using the resource flags.
        /// </summary>
        public static void RestoreSelectedResources(ref TreeView trv)
        {
            if (Information.UBound(m_resources, 1) != 0)
            {
                int Count = 0;
                TreeNodeCollection nodes = trv.Nodes;
                DrillTree_Set(ref nodes, ref Count, ref m_resources);
            }
        }

        /// <summary>
        /// Same numbering as SaveSelectedCodes; it replaces any earlier resource flags.
        /// </summary>
        public static void SaveSelectedResources(ref TreeView trv)
        {
            int n = trv.GetNodeCount(true) + 1;
            m_resources = new bool[n];
            int Count = 0;
            TreeNodeCollection nodes = trv.Nodes;
            DrillTree_Get(ref nodes, ref Count, ref m_resources);
        }

        /// <summary>
        /// Same guard and restore as RestoreSelectedCodes, using the cost flags.
        /// </summary>
        public static void RestoreSelectedCosts(ref TreeView trv)
        {
            if (Information.UBound(m_costs, 1) != 0)
            {
                int Count = 0;
                TreeNodeCollection nodes = trv.Nodes;
                DrillTree_Set(ref nodes, ref Count, ref m_costs);
            }
        }

        /// <summary>
        /// Same numbering as SaveSelectedCodes; it replaces any earlier cost flags.
        /// </summary>
        public static void SaveSelectedCosts(ref TreeView trv)
        {
            int n = trv.GetNodeCount(true) + 1;
            m_costs = new bool[n];
            int Count = 0;
            TreeNodeCollection nodes = trv.Nodes;
            DrillTree_Get(ref nodes, ref Count, ref m_costs);
        }

        /// <summary>
        /// The report type goes through the SelectedReport setter and its range check, while the
        /// scope is written straight to the field. The method always returns true. It leaves both
        /// baselines, ShadeNonworking, the debug flag, the alternate-actuals, OPC-as-days and
        /// resource-cost options unchanged.
        /// </summary>
        public static bool ApplyDefaultSettings()
        {
            SelectedReport = ReportType.ByProgressDuration;  // Defualt the analysis type to cost/Duration
            m_selectedScope = ReportScope.cView; // default the scope of report to the current view
            bool r = true;
            m_FilterByCodeLib = false; // don't filter by code library
            m_HideIntro = false; // Don't hide the intro screen
            m_alapAsFloat = false;
            m_VarianceGraph = false; // Plot absolute rather than variance
            m_OverideDayLength = false; // override average day length to use for OPC calcs
                                        // use the average day length to make weighting calculations
            m_YAsPercentage = false; // display Y-axis as percentages
            m_OverrideDayHours = 8; // number of working hours overriden by the user
                                    // default to untouched (full reschedule)
            m_ForecastReschedule = RescheduleOpt.FullReschedule; // Resechedule structure
                                                                 // report  against the most optimistic
            m_ReportingBaseline = ReportAgainst.asap; // Tag for the reporting baseline
                                                      // don't include Resources in reports by default
            m_ResourceAsSum = false;
            m_CostsAsSum = false;
            m_SmoothGraph = true;
            m_truthmode = false;
            m_progressAsEndOfDay = false;
            m_ShowActualForecast = true;
            m_ShowActual = true;
            m_ShowEarnedForecast = true;
            m_ShowEarned = true;
            m_ShowASAP = true;
            m_ShowALAP = true;
            m_ShowLive = true;
            m_frm_mainWindowState = FormWindowState.Normal;
            m_frm_mainSize = new Size(900, 330);
            m_frm_location = new Point(100, 100);
            // Filters on 
            m_codes = new bool[1];
            // One-element arrays have upper bound 0, which the Restore methods treat as nothing
            // saved.
            m_costs = new bool[1];
            m_resources = new bool[1];
            return r;
        }
        // should the ALAP calculation add logic to generate a ALAP plot with floats
        public static bool ALAPasFloat
        {
            get
            {
                return m_alapAsFloat;
            }
            set
            {
                m_alapAsFloat = value;
            }
        }
        // Test to see if we want to calculate Forecasts
        // for Reporting (it makes a big difference to the proceessing time required)
        public static bool CalculateForecasts
        {
            // Uses a non-short-circuit OR of the three forecast curve flags, so the result is true
            // when any one of Live, Actual forecast or Earned forecast is shown.
            get
            {
                // Calculates whether out reports will require forecasting
                return m_ShowLive | m_ShowActualForecast | m_ShowEarnedForecast;
            }
        }

        public static bool FilterByCodeLib
        {
            get
            {
                return m_FilterByCodeLib;
            }
            set
            {
                m_FilterByCodeLib = value;
            }
        }

        public static bool DisplayVarianceGraph
        {
            get
            {
                return m_VarianceGraph;
            }
            set
            {
                m_VarianceGraph = value;
            }
        }

        /// <summary>
        /// The id is taken by ref but never changed. An id with no matching baseline summary leaves
        /// m_bsln1 holding its previous values, and the scan stops at the first match.
        /// </summary>
        public static void setASAPBaseline(ref long bslnid)
        {
            if (bslnid == -9L)
            {
                m_bsln1.BslnName = Langs.GT("None");
                m_bsln1.bslnid = -9L;
                m_bsln1.bslnAvailable = false;
                // Choosing no ASAP baseline also switches off ALAP-as-float, which setALAPBaseline
                // turns on for id -111.
                ALAPasFloat = false;
            }
            else
            {
                foreach (Teamplan.BaselineSummary bslnSum in PE2.m_Proj.BaselineSummaries)
                {
                    if (bslnSum.BaselineId == bslnid)
                    {
                        Teamplan.BaselineSummary found = bslnSum;
                        m_bsln1.BslnName = found.Name;
                        m_bsln1.bslnid = found.BaselineId;
                        m_bsln1.bslnAvailable = BaselineAvailableStatus(ref found);
                        return;
                    }
                }
            }
        }

        public static string bsln_ASAP_name
        {
            get
            {
                return m_bsln1.BslnName;
            }
        }

        public static string bsln_ASAP_ID
        {
            get
            {
                // The id comes back as text, so the no-baseline value -9 reads as "-9".
                return Conversions.ToString(m_bsln1.bslnid);
            }
        }

        public static string bsln_ASAP_Available
        {
            get
            {
                // Conversions.ToString turns the flag into "True" or "False".
                return Conversions.ToString(m_bsln1.bslnAvailable);
            }
        }

        public static void setALAPBaseline(ref long bslnid)
        {
            // ALAPasFloat is cleared first, so only the -111 branch leaves it set.
            ALAPasFloat = false;
            if (bslnid == -9L)
            {
                // Use the current plan as our ALAP
                m_bsln2.BslnName = Langs.GT("None");
                m_bsln2.bslnid = -9L;
                m_bsln2.bslnAvailable = false;
            }
            else if (bslnid == -111L)
            {
                // Use the current plan as our ALAP
                m_bsln2.BslnName = Langs.GT("UseASAPWithFloat");
                m_bsln2.bslnid = -111L;
                m_bsln2.bslnAvailable = false;
                // Flag that we want all activities on the Critical path
                ALAPasFloat = true;
            }
            else
            {
                // As in setASAPBaseline, an unmatched id leaves m_bsln2 unchanged.
                foreach (Teamplan.BaselineSummary bslnSum in PE2.m_Proj.BaselineSummaries)
                {
                    if (bslnSum.BaselineId == bslnid)
                    {
                        Teamplan.BaselineSummary found = bslnSum;
                        m_bsln2.BslnName = found.Name;
                        m_bsln2.bslnid = found.BaselineId;
                        m_bsln2.bslnAvailable = BaselineAvailableStatus(ref found);
                        return;
                    }
                }
            }
        }

        public static string bsln_ALAP_ID
        {
            get
            {
                return Conversions.ToString(m_bsln2.bslnid);
            }
        }

        public static string bsln_ALAP_Available
        {
            get
            {
                string r = Conversions.ToString(m_bsln2.bslnAvailable);
                return r;
            }
        }

        public static string bsln_ALAP_name
        {
            get
            {
                return m_bsln2.BslnName;
            }
        }

        /// <summary>
        /// For a local project the result depends on the baseline file existing on disk; for any
        /// other project it is always true. The ref parameter is only read.
        /// </summary>
        private static bool BaselineAvailableStatus(ref Teamplan.BaselineSummary bslnSum)
        {
            bool r;
            if (PE2.m_Proj.IsLocalProject)
            {
                r = File.Exists(bslnSum.Pathname);
            }
            else
            {
                r = true;
            }

            return r;
        }

        public static bool HideIntroPage
        {
            get
            {
                return m_HideIntro;
            }
            set
            {
                m_HideIntro = value;
            }
        }

        public static ReportType SelectedReport
        {
            get
            {
                // The field starts as ByNone (0), so reading it before defaults or stored settings
                // have set it trips this assertion.
                PE2.Assert(m_SelectedReport > 0);
                return m_SelectedReport;
            }
            set
            {
                // No longer supporting Code Breakdown reporting - which affects
                // the number range from 1 to 5
                if (value > ReportType.ByNone & value < ReportType.ByMax)
                {
                    m_SelectedReport = value;
                }
                else
                {
                    PE2.Assert(false);
                }
            }
        }

        /// <summary>
        /// Values are copied straight into the fields and bypass the property checks, so a stored
        /// scope of cNotSet or report type of ByNone is accepted as is. Only baseline names are
        /// restored, not their ids or availability. On any exception a message box is shown and
        /// false is returned, and fields assigned before the failure keep their new values.
        /// </summary>
        public static bool LoadUSerSettings()
        {
            bool result;
            try
            {
                // test to see if this is the first time the user has used this
                if (Operators.CompareString(My.MySettingsProperty.Settings.BaselineALAPName, "[FirstUse]", false) == 0)
                {
                    My.MySettingsProperty.Settings.BaselineALAPName = Langs.GT("None");
                }

                if (Operators.CompareString(My.MySettingsProperty.Settings.BaselineASAPName, "[FirstUse]", false) == 0)
                {
                    My.MySettingsProperty.Settings.BaselineASAPName = Langs.GT("None");
                }

                // Load values from my.settings where possible
                m_SelectedReport = My.MySettingsProperty.Settings.SelectedReport;
                m_YAsPercentage = My.MySettingsProperty.Settings.YAsPercentage;
                m_HideIntro = My.MySettingsProperty.Settings.HideIntro;
                // m_bsln1 takes the BaselineALAPName setting and m_bsln2 takes BaselineASAPName,
                // the same pairing SaveUserSettings writes, so names round-trip between the two
                // methods.
                m_bsln1.BslnName = My.MySettingsProperty.Settings.BaselineALAPName;
                m_bsln2.BslnName = My.MySettingsProperty.Settings.BaselineASAPName;
                m_alapAsFloat = My.MySettingsProperty.Settings.alapAsFloat;
                m_VarianceGraph = My.MySettingsProperty.Settings.VarianceGraph;
                m_selectedScope = My.MySettingsProperty.Settings.selectedScope;
                m_OverideDayLength = My.MySettingsProperty.Settings.OverideDayLength;
                m_OverrideDayHours = My.MySettingsProperty.Settings.OverrideDayHours;
                // This value is overwritten later by the stored ForecastReschedule setting.
                m_ForecastReschedule = RescheduleOpt.FullReschedule; // Currently not available as a user option
                m_FilterByCodeLib = My.MySettingsProperty.Settings.FilterByCodeLib;
                m_ReportingBaseline = My.MySettingsProperty.Settings.ReportingBaseline;
                m_CostsAsSum = My.MySettingsProperty.Settings.CostsAsSum;
                m_ResourceAsSum = My.MySettingsProperty.Settings.ResourceAsSum;
                m_SmoothGraph = My.MySettingsProperty.Settings.SmoothGraph;
                m_ShadeNonworking = My.MySettingsProperty.Settings.ShadeNonworking;
                // Truth mode and debug mode are always reset to false rather than loaded.
                m_truthmode = false;
                m_progressAsEndOfDay = My.MySettingsProperty.Settings.progressAsEndOfDay;
                m_useLazyActualCost = My.MySettingsProperty.Settings.useLazyActualCost;
                m_ShowOPCWasDays = My.MySettingsProperty.Settings.ShowOPCWasDays;
                m_includeresourceCosts = My.MySettingsProperty.Settings.includeresourceCosts;
                // Global debug mode setting
                m_debug = false;
                m_ShowActualForecast = My.MySettingsProperty.Settings.ShowActualForecast;
                m_ShowActual = My.MySettingsProperty.Settings.ShowActual;
                m_ShowEarnedForecast = My.MySettingsProperty.Settings.ShowEarnedForecast;
                m_ShowEarned = My.MySettingsProperty.Settings.ShowEarned;
                m_ShowASAP = My.MySettingsProperty.Settings.ShowASAP;
                m_ShowALAP = My.MySettingsProperty.Settings.ShowALAP;
                m_ShowLive = My.MySettingsProperty.Settings.ShowLive;
                m_ForecastReschedule = My.MySettingsProperty.Settings.ForecastReschedule;
                // Initialise the User interface size information
                m_frm_mainWindowState = My.MySettingsProperty.Settings.frm_mainWindowState;
                // Builds new Size and Point values from the stored components.
                m_frm_mainSize = new Size(My.MySettingsProperty.Settings.frm_mainSize.Width, My.MySettingsProperty.Settings.frm_mainSize.Height);
                m_frm_location = new Point(My.MySettingsProperty.Settings.frm_location.X, My.MySettingsProperty.Settings.frm_location.Y);
                result = true;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Interaction.MsgBox("Error Reading user settings");
                result = false;
                ProjectData.ClearProjectError();
            }

            return result;
        }

        /// <summary>
        /// The result is a boxed bool: true after Save succeeds, false after any exception, which
        /// also shows a message box.
        /// </summary>
        public static object SaveUserSettings()
        {
            object result;
            try
            {
                My.MySettingsProperty.Settings.SelectedReport = m_SelectedReport;
                My.MySettingsProperty.Settings.YAsPercentage = m_YAsPercentage;
                My.MySettingsProperty.Settings.HideIntro = m_HideIntro;
                My.MySettingsProperty.Settings.BaselineALAPName = m_bsln1.BslnName;
                My.MySettingsProperty.Settings.BaselineASAPName = m_bsln2.BslnName;
                My.MySettingsProperty.Settings.alapAsFloat = m_alapAsFloat;
                My.MySettingsProperty.Settings.VarianceGraph = m_VarianceGraph;
                My.MySettingsProperty.Settings.selectedScope = m_selectedScope;
                My.MySettingsProperty.Settings.OverideDayLength = m_OverideDayLength;
                // The field is a double, but the setting holds a float, so it is narrowed here; a
                // value such as 7.5 survives exactly.
                My.MySettingsProperty.Settings.OverrideDayHours = (float)m_OverrideDayHours;
                My.MySettingsProperty.Settings.FilterByCodeLib = m_FilterByCodeLib;
                My.MySettingsProperty.Settings.ReportingBaseline = m_ReportingBaseline;
                My.MySettingsProperty.Settings.CostsAsSum = m_CostsAsSum;
                My.MySettingsProperty.Settings.ResourceAsSum = m_ResourceAsSum;
                My.MySettingsProperty.Settings.SmoothGraph = m_SmoothGraph;
                My.MySettingsProperty.Settings.ShadeNonworking = m_ShadeNonworking;
                My.MySettingsProperty.Settings.progressAsEndOfDay = m_progressAsEndOfDay;
                My.MySettingsProperty.Settings.useLazyActualCost = m_useLazyActualCost;
                My.MySettingsProperty.Settings.ShowOPCWasDays = m_ShowOPCWasDays;
                My.MySettingsProperty.Settings.includeresourceCosts = m_includeresourceCosts;
                My.MySettingsProperty.Settings.ShowActual = m_ShowActual;
                My.MySettingsProperty.Settings.ShowActualForecast = m_ShowActualForecast;
                My.MySettingsProperty.Settings.ShowEarned = m_ShowEarned;
                My.MySettingsProperty.Settings.ShowEarnedForecast = m_ShowEarnedForecast;
                My.MySettingsProperty.Settings.ShowASAP = m_ShowASAP;
                My.MySettingsProperty.Settings.ShowALAP = m_ShowALAP;
                My.MySettingsProperty.Settings.ShowLive = m_ShowLive;
                My.MySettingsProperty.Settings.VarianceGraph = m_VarianceGraph;
                My.MySettingsProperty.Settings.ForecastReschedule = m_ForecastReschedule; // Currently not available as a user option
                My.MySettingsProperty.Settings.frm_mainWindowState = m_frm_mainWindowState;
                My.MySettingsProperty.Settings.frm_mainSize = m_frm_mainSize;
                My.MySettingsProperty.Settings.frm_location = m_frm_location;
                My.MySettingsProperty.Settings.Save();
                result = true;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Interaction.MsgBox("Error Reading user settings");
                result = false;
                ProjectData.ClearProjectError();
            }

            return result;
        }

        /// <summary>
        /// Turning the override on while the hours are 0 resets them to 8; for example, hours of
        /// 7.5 are kept and hours of 0 become 8. Turning it off leaves the hours as they are.
        /// </summary>
        public static bool OverideDayLength
        {
            get
            {
                return m_OverideDayLength;
            }
            set
            {
                m_OverideDayLength = value;
                if (value && m_OverrideDayHours == 0d)
                {
                    m_OverrideDayHours = 8;
                }
            }
        }

        public static double OverrideDayHours
        {
            get
            {
                return m_OverrideDayHours;
            }
            set
            {
                // The value is stored before the checks, so an out-of-range value is kept; the
                // accepted range is strictly between 0 and 24 hours.
                m_OverrideDayHours = value;
                PE2.Assert(value > 0d);
                PE2.Assert(value < 24d);
            }
        }

        public static RescheduleOpt RescheduleOption
        {
            get
            {
                return m_ForecastReschedule;
            }
            set
            {
                // Only FullReschedule (1) and Estimated (2) pass; NoReshedule (3) trips the second
                // assertion.
                PE2.Assert(value >= RescheduleOpt.FullReschedule);
                PE2.Assert(value <= RescheduleOpt.Estimated);
                m_ForecastReschedule = value;
            }
        }

        public static ReportAgainst ReportingBaseline
        {
            get
            {
                return m_ReportingBaseline;
            }
            set
            {
                // The range covers all three members, 0 to 2.
                PE2.Assert(value >= ReportAgainst.asap);
                PE2.Assert(value <= ReportAgainst.neither);
                m_ReportingBaseline = value;
            }
        }

        public static string ReportingBaselineName
        {
            get
            {
                string result;
                // neither is labelled "Live"; any other unmatched value falls back to "ASAP" after
                // the assertion.
                switch (m_ReportingBaseline)
                {
                    case ReportAgainst.asap:
                        {
                            result = "ASAP";
                            break;
                        }
                    case ReportAgainst.alap:
                        {
                            result = "ALAP";
                            break;
                        }
                    case ReportAgainst.neither:
                        {
                            result = "Live";
                            break;
                        }
                    default:
                        {
                            PE2.Assert(false);
                            result = "ASAP";
                            break;
                        }
                }

                return result;
            }
        }
        // Should the Analysis All report sumarise costs
        public static bool CostsAsSum
        {
            get
            {
                return m_CostsAsSum;
            }
            set
            {
                m_CostsAsSum = value;
            }
        }
        // Should the Analysis all report only sumarmarise resources
        public static bool resourcesAsSum
        {
            get
            {
                return m_ResourceAsSum;
            }
            set
            {
                m_ResourceAsSum = value;
            }
        }
        // Set a Smooth datapoint Line
        public static bool SmoothGraph
        {
            get
            {
                return m_SmoothGraph;
            }
            set
            {
                m_SmoothGraph = value;
            }
        }
        // Option to shade incomplete work blue and non working periods in red and pink on rgraphs
        public static bool ShadeNonworking
        {
            get
            {
                return m_ShadeNonworking;
            }
            set
            {
                m_ShadeNonworking = value;
            }
        }

        /// <summary>
        /// Read-only; both ApplyDefaultSettings and LoadUSerSettings force it to false.
        /// </summary>
        public static bool Truthmode
        {
            get
            {
                return m_truthmode;
            }
        }

        /// <summary>
        /// Starts at 10; neither LoadUSerSettings nor SaveUserSettings touches it.
        /// </summary>
        private static short m_TPVersion = 10;
        public static short TeamplanVersion
        {
            get
            {
                return m_TPVersion;
            }
            set
            {
                m_TPVersion = value;
            }
        }

        /// <summary>
        /// Starts as "En-Gb"; it is not loaded from or saved to the user settings.
        /// </summary>
        private static string m_UserLanguagecode = "En-Gb";
        public static string UserLanguagecode
        {
            get
            {
                return m_UserLanguagecode;
            }
            set
            {
                m_UserLanguagecode = value;
            }
        }

        /// <summary>
        /// Window state, size and location are defaulted to Normal, 900x330 and (100,100) and are
        /// loaded and saved with the other user settings.
        /// </summary>
        public static FormWindowState frm_mainWindowState
        {
            get
            {
                return m_frm_mainWindowState;
            }
            set
            {
                m_frm_mainWindowState = value;
            }
        }

        public static Size frm_mainSize
        {
            get
            {
                return m_frm_mainSize;
            }
            set
            {
                m_frm_mainSize = value;
            }
        }

        public static Point frm_location
        {
            get
            {
                return m_frm_location;
            }
            set
            {
                m_frm_location = value;
            }
        }
    }
}
