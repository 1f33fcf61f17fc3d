/*
 * Runs a schedule-building add-in inside the host application. ApplicationStart keeps the host
 * object, and Execute passes it to Shared and calls LoadSettings on Shared.ST. Execute then shows
 * the main form modally, and after it closes calls SaveSettings, clears the log and disposes
 * Shared. Private helpers fill toolbar-shortcut and backstage-help argument objects with localized
 * text and hand them to a ToolbarHelper.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using AddIn;
using Teamplan;

namespace ScheduleFromIFC
{
    public class AddinMain : IGarbelioAPPAddIn
    {
        private string _AddonName = "ScheduleFromIFC";
        private string _AssemblyFileName = "ScheduleFromIFC";
        private string _TabGroupName = Langs.GT("TOOLBAR_TabGroupName", "Add-Ins");
        private string _TabName = Langs.GT("TOOLBAR_TabName", "Add-Ins");            
        private string _AddonFolderName = "ScheduleFromIFC";

        // Application object

        private Teamplan.Application tpApp;

        // Application-level events

        public void Load() { }

        private void AddToolbarShortCuts(ToolbarHelper tBH)
        {
            ToolbarHelper.ToolbarHelperArguments e = new ToolbarHelper.ToolbarHelperArguments();
            e.AddinsPath = tBH.GetV14AddonsPath();
            e.AssemblyFileName = _AssemblyFileName;
            e.TabGroupName = _TabGroupName;
            e.TabName = _TabName;
            e.ShortcutText = Langs.GT("TOOLBAR_ShortCutText", "Schedule from IFC");
            e.ToolTipContent = Langs.GT("TOOLBAR_TooltipText", "Creates a schedule based on IFC model content");
            e.ToolTipTitle = Langs.GT("TOOLBAR_TooltipTitle", "Schedule from IFC");
            // The icon path is relative, e.g. "ScheduleFromIFC\SFIFC.ico", and is resolved under
            // AddinsPath.
            e.IconFileName = _AddonFolderName + "\\SFIFC.ico";
            e.FunctionName = "";

            tBH.UpdateShortcut(e);
        }

        public void ApplicationStart(object application)
        {
            // The "as" cast leaves tpApp null, without throwing, if the host passes some other
            // object type.
            tpApp = application as Teamplan.Application;
            // Replaces the initial name with the runtime type name ("AddinMain" unless
            // subclassed), which ShowMessage uses as its default caption.
            _AddonName = GetType().Name;
        }

        public void Execute(string function_data)
        {
            Shared.ST.LoadSettings();
            Shared.tpAPP = tpApp;

            frmMain fMN = new frmMain();
            // ShowDialog blocks until the form closes, so the save and cleanup below run only
            // after the user is done.
            fMN.ShowDialog();

            Shared.ST.SaveSettings();

            Shared.LG.ClearLog();
            Shared.Dispose();
        }

        private DialogResult ShowMessage(string text, string caption = "", MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Error)
        {
            // Only an empty caption, the default, falls back to the add-in name; a null caption is
            // passed to MessageBox unchanged.
            if (caption == string.Empty)
            {
                caption = _AddonName;
            }
            return MessageBox.Show(text, caption, buttons, icon);
        }

        private void AddHelpEntries(ToolbarHelper tbh)
        {
            List<ToolbarHelper.XMLHelpItem> help_items = new List<ToolbarHelper.XMLHelpItem>();
            help_items.Add(DefineHelpItemTest_LocalFile(tbh));

            tbh.AddHelptoBackstage(help_items, "AddIns");
        }

        private ToolbarHelper.XMLHelpItem DefineHelpItemTest_LocalFile(ToolbarHelper tbh)
        {
            ToolbarHelper.XMLHelpItem item = new ToolbarHelper.XMLHelpItem();

            item.Caption = Langs.GT("HELP_Caption", "Schedule from IFC Help");
            item.Description = Langs.GT("HELP_Description", "Builds a schedule from model meta data");
            item.Type = "file";
            // The add-ons path is joined to the folder name with no separator, so it must already
            // end in a backslash for the path to be valid.
            item.Filename = tbh.GetCSharpAddonsPath() + _AddonFolderName + "\\User Guide for Schedule from IFC.pdf";
            item.IconID = "1";

            return item;
        }
    }
}
