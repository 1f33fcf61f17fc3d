using System;
using System.Collections.Generic;
using System.Drawing;
using Teamplan;
using ScheduleFromIFC.UserControls;

namespace ScheduleFromIFC
{
    /// <summary>
    /// State shared by the add-in, the wizard pages and TPF for one run of the wizard; Dispose
    /// clears it once the form is closed.
    /// </summary>
    internal static class Shared
    {
        internal static Teamplan.Application tpAPP;
        internal static Teamplan.Project tpPrj;
        internal static bool Abort;

        internal static List<IFCModel> SelectedModels = new List<IFCModel>();
        internal static Dictionary<string, IFCModel> ModelFromGuid;
        internal static Dictionary<string, List<string>> UniqueValueCombinations;
        internal static List<string> UniqueValueCombinationKeysSorted;

        internal static List<string> HierarchyLevels = new List<string>();
        internal static List<string> CodeProperties = new List<string>();
        internal static string DefaultNameText = string.Empty;
        internal static string NameOverrideProperty;
        internal static List<UDFPropertMap> PropertyUDFMap;

        internal static Logging LG = new Logging();

        internal static void Dispose()
        {
            tpAPP = null;
            tpPrj = null;
            Abort = false;
            SelectedModels = new List<IFCModel>();
            ModelFromGuid = null;
            UniqueValueCombinations = null;
            UniqueValueCombinationKeysSorted = null;
            HierarchyLevels = new List<string>();
            CodeProperties = new List<string>();
            DefaultNameText = string.Empty;
            NameOverrideProperty = null;
            PropertyUDFMap = null;
            UserFormLogic.ResetStatics();
        }

        /// <summary>
        /// The user's window and zoom settings, kept in Properties.Settings between runs.
        /// </summary>
        internal static class ST
        {
            internal static Size FrmMainSize = new Size(800, 600);
            internal static Point FrmMainLocation = new Point(100, 100);
            internal static int FrmMain_SplitterDistance = 300;
            /// <summary>The zoom track bar's value, 5 to 20.</summary>
            internal static int ScaleNumber = 10;
            /// <summary>The display scaling, 1 at 96 dpi; fonts are divided by it.</summary>
            internal static float WindowsZoomFactor = 1f;

            /// <summary>Each zoom step is one point of the base font.</summary>
            internal static float BaseFontSize
            {
                get { return ScaleNumber; }
            }

            internal static void LoadSettings()
            {
                Properties.Settings s = Properties.Settings.Default;
                FrmMainSize = s.FrmMainSize;
                FrmMainLocation = s.FrmMainLocation;
                FrmMain_SplitterDistance = s.FrmMain_SplitterDistance;
                ScaleNumber = s.ScaleNumber;
                using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                {
                    WindowsZoomFactor = g.DpiX / 96f;
                }
            }

            internal static void SaveSettings()
            {
                Properties.Settings s = Properties.Settings.Default;
                s.FrmMainSize = FrmMainSize;
                s.FrmMainLocation = FrmMainLocation;
                s.FrmMain_SplitterDistance = FrmMain_SplitterDistance;
                s.ScaleNumber = ScaleNumber;
                s.Save();
            }
        }
    }
}
