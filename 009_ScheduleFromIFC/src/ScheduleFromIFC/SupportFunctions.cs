/*
 * Drives a step-by-step wizard inside a WinForms panel and supplies small helper types for its
 * pages. UserFormLogic keeps the current stage, the parent form and one cached user control per
 * stage in static fields. PageNext and PageBack work out a neighbouring stage and pass it to
 * DisplaySelectedUserControl, which swaps that stage's control into FormPanel and calls its
 * OnLoad. Each control's StatusChange event feeds back into pnl_Generic_StatusChanged, which sets
 * the parent form's Back, Next and OK buttons. FormPanel must be assigned before any page is
 * displayed.
 */
using Microsoft.CSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PowerNet3;

namespace ScheduleFromIFC
{
    public static class UserFormLogic
    {

        /// <summary>
        /// Stages in wizard order; NoRequest0 has no page, and asking to display it hits the
        /// default case, which is logged and returns false.
        /// </summary>
        public enum ProfilePage { NoRequest0, ProjectSelector1, Analysis2, Sort3, Codes4, UDFs5 }
        /// <summary>
        /// Set before the try block, so it records the requested stage even when displaying that
        /// stage then fails.
        /// </summary>
        static ProfilePage m_CurPage;
        public static Panel FormPanel { get; set; }

        #region UserControlHandlers

        /// <summary>
        /// The page now on screen; GetCurrentSubForm and RefreshControlLocks read it, and it is
        /// null until the first display or after ResetStatics.
        /// </summary>
        static uc_Base m_CurSubControl;
        /// <summary>
        /// One instance per stage, built on first visit and kept so a page keeps its state when the
        /// user moves away and back.
        /// </summary>
        static ScheduleFromIFC.UserControls.uc_ModelSelector pnl_ModelSelector;
        static ScheduleFromIFC.UserControls.uc_properties pnl_properties;
        static ScheduleFromIFC.UserControls.uc_Codes pnl_Codes;
        static ScheduleFromIFC.UserControls.uc_UDFProp pnl_UDF;
        static ScheduleFromIFC.UserControls.uc_SortOrder pnl_sort;


        static frmMain m_ParentForm;
        /// <summary>
        /// Application.DoEvents can dispatch queued clicks that call back into
        /// DisplaySelectedUserControl; while this is set, those nested calls return true at once
        /// and change nothing.
        /// </summary>
        static bool m_PreventRentry=false;
        private static void LogInternal(string Message, string Details = "", MessageType mType = MessageType.eSeriousError)
        {
            Shared.LG.AddMsg(Message, Details, mType);
        }
        /// <summary>
        /// Returns true once the page is shown, or false after logging any exception. The old page
        /// is trimmed to a single control, the new one is added beside it, and the finally block
        /// then removes the old one, so the panel never stands empty while the new page loads.
        /// </summary>
        internal static bool DisplaySelectedUserControl(frmMain ParentForm, ProfilePage SelPage)
        {
            if (m_PreventRentry == true)
            {
                return true;
            }
            Cursor.Current = Cursors.WaitCursor;
            m_CurPage = SelPage;

            try
            {
                m_PreventRentry = true;
                // The guard is already set, so any message handled here cannot start a second page
                // switch.
                Application.DoEvents();
                m_ParentForm = ParentForm;
                // Leaves exactly one control, the page being replaced, at index 0.
                while (FormPanel.Controls.Count > 1)
                {
                    FormPanel.Controls.RemoveAt(0);
                }

                switch (SelPage)
                {
                    case ProfilePage.ProjectSelector1:
                        // The handler is attached only when the control is created, so revisiting
                        // a stage never adds a duplicate subscription.
                        if (pnl_ModelSelector == null)
                        {
                            pnl_ModelSelector = new UserControls.uc_ModelSelector();
                            pnl_ModelSelector.StatusChange += pnl_Generic_StatusChanged;
                        }
                        pnl_ModelSelector.Dock = DockStyle.Fill;
                        FormPanel.Controls.Add(pnl_ModelSelector);
                        m_CurSubControl = pnl_ModelSelector;
                        // Runs on every visit, after the control is docked, added and made
                        // current, so the page can rely on its final layout.
                        pnl_ModelSelector.OnLoad();
                        return true;
                    case ProfilePage.Analysis2:
                        if (pnl_properties == null)
                        {
                            pnl_properties = new UserControls.uc_properties();
                            pnl_properties.StatusChange += pnl_Generic_StatusChanged;
                        }
                        pnl_properties.Dock = DockStyle.Fill;
                        FormPanel.Controls.Add(pnl_properties);
                        m_CurSubControl = pnl_properties;
                        pnl_properties.OnLoad();

                        return true;
                    case ProfilePage.Sort3:
                        if (pnl_sort == null)
                        {
                            pnl_sort = new UserControls.uc_SortOrder();
                            pnl_sort.StatusChange += pnl_Generic_StatusChanged;
                        }
                        pnl_sort.Dock = DockStyle.Fill;
                        FormPanel.Controls.Add(pnl_sort);
                        m_CurSubControl = pnl_sort;
                        pnl_sort.OnLoad();

                        return true;

                    case ProfilePage.Codes4:
                        if (pnl_Codes == null)
                        {
                            pnl_Codes = new UserControls.uc_Codes();
                            pnl_Codes.StatusChange += pnl_Generic_StatusChanged;
                        }
                        pnl_Codes.Dock = DockStyle.Fill;
                        FormPanel.Controls.Add(pnl_Codes);
                        m_CurSubControl = pnl_Codes;
                        pnl_Codes.OnLoad();

                        return true;

                    case ProfilePage.UDFs5:
                        if (pnl_UDF == null)
                        {
                            pnl_UDF = new UserControls.uc_UDFProp();
                            pnl_UDF.StatusChange += pnl_Generic_StatusChanged;
                        }
                        pnl_UDF.Dock = DockStyle.Fill;
                        FormPanel.Controls.Add(pnl_UDF);
                        m_CurSubControl = pnl_UDF;
                        pnl_UDF.OnLoad();

                        return true;

                    // Reached for NoRequest0 or any value outside the enum; the catch below turns
                    // the exception into a logged error and a false result.
                    default:
                        throw new Exception("unknown control requested - i");
                }

            }
            catch (Exception ex)
            {
                LogInternal("Error in procedure DispalySelectedUserControl", ex.Message, MessageType.eError);
                return false;
            }
            finally
            {
                // After a successful add the panel holds the old page at index 0 and the new one
                // at index 1; for example Count 2 drops to 1, leaving only the new page.
                if (FormPanel.Controls.Count > 1)
                {
                    FormPanel.Controls.RemoveAt(0);
                }
                Cursor.Current = Cursors.Default;
                Application.DoEvents();
                // Released last, after the final DoEvents, so messages handled there still cannot
                // re-enter.
                m_PreventRentry = false;
            }
        }

        #region InterfaceToCurrentUserControl
        /// <summary>
        /// Suspending drawing around the rescale avoids a repaint for each text change; it acts on
        /// whichever page was last displayed.
        /// </summary>
        public static void RescaleCurrentForm()
        {
            var x = GetCurrentSubForm();
            DrawingControl.SuspendDrawing(x);
            x.RescaleControlText(x);
            DrawingControl.ResumeDrawing(x);
        }
        /// <summary>
        /// Calling OnLeave and then OnLoad makes the page rebuild itself under the new user mode.
        /// </summary>
        public static void UpdateUserModeCurrentForm()
        {
            var x = GetCurrentSubForm();
            DrawingControl.SuspendDrawing(x);
            x.OnLeave();
            x.OnLoad();
            DrawingControl.ResumeDrawing(x);
        }
        public static void SendResizeEnd()
        {
           var x= GetCurrentSubForm();
            // No page has been displayed yet, so there is nothing to notify.
            if (x == null) return;

            x.OnResizeEnd();
        }
        /// <summary>
        /// Re-evaluates the buttons by replaying the status handler with the current page as
        /// sender; with no page shown, the handler returns without changes.
        /// </summary>
        public static void RefreshControlLocks()
        {
            
            pnl_Generic_StatusChanged(m_CurSubControl,null);
        }
        #endregion

        static uc_Base GetCurrentSubForm()
        {
            return m_CurSubControl;
        }

        private static void pnl_Generic_StatusChanged(object sender, EventArgs e)
        {
            // Senders that are not uc_Base are ignored, leaving the buttons untouched.
            uc_Base theControl = sender as uc_Base;
            if (theControl == null)
            {
                return;
            }
            m_ParentForm.btn_Back.Enabled = theControl.CanGoBack();
            m_ParentForm.btn_Next.Enabled = theControl.CanGoNext();
            m_ParentForm.btn_OK.Enabled = theControl.CanExecute();
        }


        #endregion


        #region PageControl


        /// <summary>
        /// Passing true means the stage is always the direct successor; from UDFs5 GetNextStage
        /// logs an error and returns ProjectSelector1, so Next wraps to the start.
        /// </summary>
        internal static void PageNext()
        {
            ProfilePage newPage = GetNextEditableStage(m_CurPage, true);
            DisplaySelectedUserControl(m_ParentForm, newPage);
        }
        /// <summary>
        /// From ProjectSelector1 the previous stage is itself, so Back redisplays the first page.
        /// </summary>
        internal static void PageBack()
        {
            ProfilePage newPage = GetPreviousEditableStage(m_CurPage, true);
            DisplaySelectedUserControl(m_ParentForm, newPage);
        }
        /// <summary>
        /// Drops the cached pages so the next visit to each stage builds a fresh control; unlike
        /// ResetStatics it keeps the current page, parent form and re-entry flag.
        /// </summary>
        internal static void ClearDownForms()
        {
            pnl_ModelSelector = null;
            pnl_properties = null;
            pnl_Codes = null;
            pnl_UDF = null;
            pnl_sort = null;
        }

        private static ProfilePage GetNextStage(ProfilePage CurPage)
        {
            switch (CurPage)
            {
                case ProfilePage.NoRequest0:
                    return ProfilePage.ProjectSelector1;
                case ProfilePage.ProjectSelector1:
                    return ProfilePage.Analysis2;
                case ProfilePage.Analysis2:
                    return ProfilePage.Sort3;
                case ProfilePage.Sort3:
                    return ProfilePage.Codes4;
                case ProfilePage.Codes4:
                    return ProfilePage.UDFs5;
                default:
                    LogInternal("Invalid stage", "Procedure GetNextStage", MessageType.eError);
                    return ProfilePage.ProjectSelector1;
            }
        }

        private static ProfilePage GetPreviousStage(ProfilePage CurPage)
        {
            switch (CurPage)
            {
                case ProfilePage.ProjectSelector1:
                    return ProfilePage.ProjectSelector1;
                case ProfilePage.Analysis2:
                    return ProfilePage.ProjectSelector1;
                case ProfilePage.Sort3:
                    return ProfilePage.Analysis2;
                case ProfilePage.Codes4:
                    return ProfilePage.Sort3;
                case ProfilePage.UDFs5:
                    return ProfilePage.Codes4;
                default:
                    LogInternal("Invalid stage", "Procedure GetPreviousStage", MessageType.eError);
                    return ProfilePage.ProjectSelector1;
            }
        }
        /// <summary>
        /// With the flag true it returns after one step; otherwise it steps until isEditableStage
        /// accepts a stage, and since GetNextStage never returns NoRequest0 the loop still ends
        /// after one step.
        /// </summary>
        private static ProfilePage GetNextEditableStage(ProfilePage CurPage, bool AllowEditOnAllStages)
        {
            ProfilePage x = CurPage;
            do
            {
                x = GetNextStage(x);
                if (AllowEditOnAllStages == true)
                {
                    return x;
                }
            } while (!isEditableStage(x));
            return x;
        }
        /// <summary>
        /// Mirrors GetNextEditableStage; GetPreviousStage never returns NoRequest0, so this also
        /// takes exactly one step.
        /// </summary>
        private static ProfilePage GetPreviousEditableStage(ProfilePage CurPage, bool AllowEditAll)
        {
            ProfilePage x = CurPage;
            do
            {
                x = GetPreviousStage(x);
                if (AllowEditAll == true)
                {
                    return x;
                }
            } while (!isEditableStage(x));
            return x;
        }

        /// <summary>
        /// NoRequest0 is the only stage reported as not editable.
        /// </summary>
        private static bool isEditableStage(ProfilePage CurPage)
        {
            switch (CurPage)
            {
                case ProfilePage.NoRequest0:
                    return false;
                case ProfilePage.ProjectSelector1: return true;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Returns the class to its start state, apart from m_CurPage and FormPanel, which keep
        /// their values.
        /// </summary>
        internal static void ResetStatics()
        {
            m_CurSubControl=null;
            pnl_ModelSelector=null;
            pnl_properties=null;
            pnl_Codes=null;
            pnl_UDF=null;
            pnl_sort=null;


            m_ParentForm=null;
            m_PreventRentry=false;
        }
        #endregion

    }

    #region GenericClasses
    class ComboObject
    {
        /*
         * This class is used by all comboboxes.
         * The first string is what's shown in the UI, 
         * The object is what's returned
         */

        public string Name;        // String shown in combobox
        public object ObjRef;          // Reference for combobox

        /// <summary>
        /// A ComboBox with no DisplayMember shows each item's ToString, so this makes Name the
        /// visible text.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
    /// <summary>
    /// Identifies a user-defined field by its name, the object type it belongs to and its field
    /// type; List.Contains and similar lookups use this Equals.
    /// </summary>
    class UDFDef:IEquatable<UDFDef>
    {
        internal string Name;
        internal Teamplan.ppObjectType ppType;
        internal Teamplan.ppUDTFieldType udftype;

        /// <summary>
        /// Two definitions are equal only when all three parts match exactly.
        /// </summary>
        public bool Equals(UDFDef other)
        {
            if (Name != other.Name) return false;
            if (udftype != other.udftype) return false;
            if (ppType != other.ppType) return false;
            return true;
        }

        /// <summary>
        /// Works like Equals except that tasks and milestones count as the same object type; for
        /// example the same name and field type on ppTask and ppMilestone gives true, but a
        /// different field type gives false whatever the object types.
        /// </summary>
        internal bool IsLike(UDFDef other)
        {
            if (Name != other.Name) return false;
            if (udftype != other.udftype) return false;
            if (ppType == Teamplan.ppObjectType.ppTask && other.ppType == Teamplan.ppObjectType.ppMilestone) return true;
            if (ppType == Teamplan.ppObjectType.ppMilestone && other.ppType == Teamplan.ppObjectType.ppTask) return true;
            if (ppType != other.ppType) return false;
            return true;
        }



        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Collects names in list order: every ppEnum field qualifies whatever type is asked for,
        /// plus the fields whose type equals the one requested; duplicate names are kept.
        /// </summary>
        internal static string[] ListQualifyingNames(List<UDFDef> Udfs, Teamplan.ppUDTFieldType type)
        {
            List<string> retVal = new List<string>();

            // Add enum types
            foreach (var x in Udfs)
            {
                if (x.udftype == Teamplan.ppUDTFieldType.ppEnum)
                {
                    retVal.Add(x.Name);
                }
                else if (x.udftype == type)
                {
                    retVal.Add(x.Name);
                }
            }
            return retVal.ToArray();
        }
    }

    class NumeruicAlphaString
    {
        internal string WholeString;
        /// <summary>
        /// Holds a number alongside the text it goes with.
        /// </summary>
        internal float NumberPart;

    }
    class Sort_AlphaNumeric : IComparer<string>
    {
        /// <summary>
        /// Uses plain culture-aware String.Compare, so digits are compared as characters: "10"
        /// sorts before "9".
        /// </summary>
        public int Compare(string x, string y)
        {
            return String.Compare(x, y);
        }
    }
    #endregion
}
