/*
 * Serves as the host-facing add-in entry point. The host hands over its application object through
 * Launch or ApplicationStart. Execute builds the viewer's managers on the first call and
 * afterwards only brings the window forward. LaunchPowerNet3 creates the shared managers held in
 * the static Managers class and routes interface commands and view events back into this class.
 * String commands arrive in m_IntfMan_CommandRaised; the data-loading ones end in
 * ShowCurrentProjectData, which gathers task and link data from the live project or a saved view,
 * feeds it to the render engine and refreshes the interface. ClearManagers tears everything down,
 * and the next Execute or ApplicationReset rebuilds it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using Teamplan;

namespace PowerNet3
{
    public class PN3 : AddIn.IGarbelioAPPAddIn
    {
        /// <summary>
        /// Stored by Launch or ApplicationStart and handed to the view manager each time the
        /// managers are built or rebuilt.
        /// </summary>
        private Teamplan.Application _tp_app = null;
        /// <summary>
        /// Re-entry guard for ShowCurrentProjectData, set on entry and cleared in its finally
        /// block. A nested call during a load, for example from ProjectView_Changed, returns
        /// USERCANCEL instead of rebuilding.
        /// </summary>
        private bool entrylock = false;

        public void Launch(Teamplan.Application tpApp)
        {
            _tp_app = tpApp;
            Execute(string.Empty);
        }

        public void ApplicationStart(object application)
        {
            // The "as" cast leaves the field null, rather than throwing, if the object is not the
            // expected application type.
            _tp_app = application as Teamplan.Application;
        }


        public void Execute(string function_data)
        {
            // InterfaceManager is null both on the first call and after ClearManagers, so either
            // case rebuilds everything.
            if(Managers.InterfaceManager==null)
            {
                LaunchPowerNet3 ();
                // ViewManager stays null when initialisation failed, because the catch in
                // LaunchPowerNet3 clears all managers.
                if (Managers.ViewManager != null)
                  Managers.ViewManager.SetApplication(_tp_app);
             
                System.Threading.Thread.Sleep(10);
                // Goes through the command handler as if the interface had raised
                // "ReadOpenProject", loading the live project with a reset view. If initialisation
                // failed, ShowCurrentProjectData finds no interface manager and returns ERROR.
                m_IntfMan_CommandRaised(null, "ReadOpenProject", null);
            }
            else
            {
                Managers.InterfaceManager.BringToFront();
            }
        }

        public void Load()
        {
        }



        private void LaunchPowerNet3()
        {
            AppDomain.CurrentDomain.UnhandledException += new
            UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            try
            {
                TeamplanConversions.buildColourTranslationTable();
                Langs.InitaliseModule();
                Langs.DocPaths.ValidateFolders();   //this happens in langs init, handles missing links

                // Creation order follows the constructor arguments: the view handler feeds the
                // shape manager, both render engines share that one shape manager, and the main
                // engine is passed to the interface.
                Managers.ViewManager = new ViewHandler();
                Managers.ViewManager.ProjectViewChanged += new EventHandler(ProjectView_Changed);
                Managers.ViewManager.ShapeSetChanged += new EventHandler(ShapeSet_Changed);

                Managers.ShapeManager = new PNShapeManager(Managers.ViewManager, true);
                Managers.RenderEngine = new PNRenderEngine("MainDisplayArea", Managers.ShapeManager);
                Managers.CompactRenderEngine = new PNRenderEngine("CompactDisplayArea", Managers.ShapeManager);

                Managers.PrntLayoutMan = new PrinterLayoutSettings_manager();
                // The print profile path comes from the language module's document paths, so Langs
                // must be initialised first.
                Managers.PrntLayoutMan.Load(Langs.DocPaths.PrintSettings + "CurrentProfile.xml");



                Managers.InterfaceManager = new PNetInterface(Managers.RenderEngine);
                // Every command the interface raises is routed to m_IntfMan_CommandRaised.
                Managers.InterfaceManager.CommandRecieved += new PNetInterface.PostInterfaceCommand(m_IntfMan_CommandRaised);

            }
            catch (Exception e)
            {
                // Any failure is written to the console and the event log, then Terminate clears
                // all managers, leaving Managers.InterfaceManager null.
                Console.WriteLine("Powerproject Networkviewer error during initialization " + e.Message);
                SendMessageToEventviewer("Powerproject Networkviewer error during initialization \n" + e.StackTrace.ToString());
                Terminate("Initialization Failure");
            }
        }

        /// <summary>
        /// Writes an error entry to the Windows Application event log. Any exception, such as
        /// lacking rights to use the event source, is swallowed so logging cannot break the caller.
        /// </summary>
        private void SendMessageToEventviewer(string msg)
        {
            // test for permissions is irksome. So lazy.
            try
            {
                using (EventLog eventLog = new EventLog("Application"))
                {
                    eventLog.Source = "Powerproject";
                    eventLog.WriteEntry(msg, EventLogEntryType.Error, 101, 1);
                }
            }

            catch (Exception)
            {
            }
        }

        void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            //this should not have been allowed to escape, must place in event log for analysis
            Exception ex = (Exception)e.ExceptionObject;
            // Message and stack trace go into two separate event log entries before the user is
            // told where to look.
            SendMessageToEventviewer("Powerproject Network viewer unrecoverable error. " + ex.Message);
            SendMessageToEventviewer("Powerproject Network viewer unrecoverable error. " + ex.StackTrace);
            MessageBox.Show(" An unmanageable error was encountered. See event log for details", "Network Viewer");
        }

        private void UpgradeMySetings()
        {
            // stil have issues with settings versions getting mixed up by installer
            // and only end up usign the key value pairs
            if (PowerNet3.Properties.Settings.Default.MustUpgrade)
            {
                PowerNet3.Properties.Settings.Default.Upgrade();
                PowerNet3.Properties.Settings.Default.MustUpgrade = false;
                PowerNet3.Properties.Settings.Default.Save();
            }
        }

    /// <summary>
    /// Event-handler shaped wrapper so a child object's event can trigger Terminate.
    /// </summary>
    private void Terminate_requested(object Caller, EventArgs e)
    {
        Terminate("child Source");
    }

    private void Terminate(string Source)
    {
        // Shutdown consists only of ClearManagers; the next Execute then builds a fresh set.
        ClearManagers();
    }

    void ClearManagers()
    {
        // Layout and interface managers get Clear() before being dropped; the other managers are
        // only set to null.
        if (Managers.LayoutManager != null)
            Managers.LayoutManager.Clear();
        Managers.LayoutManager = null;

        if (Managers.InterfaceManager != null)
            Managers.InterfaceManager.Clear();
        Managers.InterfaceManager = null;

        Managers.RenderEngine = null;
        Managers.ViewManager = null;
        Managers.ShapeManager = null;
        Managers.PrntLayoutMan = null;
    }

    private void m_IntfMan_CommandRaised(PNetInterface Caller, string Cmnd, string[] Args)
    {
        // Commands are chosen by name alone; neither Caller nor Args is read, and "Open" does
        // nothing.
        switch (Cmnd)
        {
            case "Open":
                break;

            case "OpenTestData":
                // Loads a saved view from file through the SavedViewX path, with a reset view.
                ShowCurrentProjectData(ViewHandler.ViewType.SavedViewX, true);
                break;

            case "SaveTestData":
                // Saves the task and link data currently held by the main render engine.
                Managers.ViewManager.SaveViewData(Managers.RenderEngine.CurrentTaskData, Managers.RenderEngine.CurrentLinkData);
                break;

            case "ReadOpenProject":
                // ReadOpenProject resets the view and selection, whereas RefreshOpenProject below
                // reloads while keeping the selected task and link.
                ShowCurrentProjectData(ViewHandler.ViewType.LiveProjectView, true);
                break;

            case "RefreshOpenProject":
                ShowCurrentProjectData(ViewHandler.ViewType.LiveProjectView, false);
                break;

            case "ShowTaskProperties":
                Managers.ViewManager.ShowTaskPropertiesDialog();
                break;

            case "ManageImages":
                Managers.ViewManager.ShowImageManager();
                break;

            case "ManageViews":
                Managers.ViewManager.ShowViewManager();
                break;

            case "ManageShapes":
                Managers.ViewManager.ShowShapeManager(Managers.ShapeManager);
                break;

            case "ShowMessageLog":
                Managers.ViewManager.ShowMessageLog();
                break;

            case "ApplicationReset":
                ClearManagers();
                LaunchPowerNet3();
                Managers.ViewManager.SetApplication(_tp_app);
                // Launching again creates a new interface manager and view manager, so this hands
                // the application on and uses the live project directly instead of going through Execute.
                System.Threading.Thread.Sleep(10);
                ShowCurrentProjectData(ViewHandler.ViewType.LiveProjectView, true);


                break;


            case "Terminate":
                // Afterwards the next Execute finds no interface manager and relaunches.
                ClearManagers();
                break;

            default:
                // Any unlisted command name pauses an attached debugger and is otherwise ignored.
                Debugger.Break();
                break;
        }
    }

    // network control
    private ViewHandler.CreateViewReturnConstants ShowCurrentProjectData(ViewHandler.ViewType FileOrProject, bool ResetView)
    {
        if (entrylock)
            return ViewHandler.CreateViewReturnConstants.USERCANCEL;
        else
        {
            try
            {
                // The lock is set inside the try, so every return below, including the early error
                // returns, passes through finally and releases it.
                entrylock = true;
                // The selected task's id is saved before the rebuild so a refresh without reset
                // can reselect it; 0 means nothing was selected.
                int SelectedTaskID = 0;
                if (Managers.InterfaceManager == null)
                    return ViewHandler.CreateViewReturnConstants.ERROR;

                if (Managers.InterfaceManager.SelectedTask != null)
                    SelectedTaskID = Managers.InterfaceManager.SelectedTask.MirilioId;

                // TD and LD are filled by the view manager. GD starts empty and is handed to
                // AddGroupingDataByMode together with them.
                List<TaskBaseData> TD = new List<TaskBaseData>();
                List<LinkData> LD = new List<LinkData>();
                List<GroupData> GD = new List<GroupData>();
                ViewHandler.CreateViewReturnConstants Result = ViewHandler.CreateViewReturnConstants.NOTIMPLIMENTED;
                // The main engine's world data is cleared before any new data is gathered.
                if (Managers.RenderEngine != null)
                    Managers.RenderEngine.ClearWorldData();

                switch (FileOrProject)
                {
                    case ViewHandler.ViewType.LiveProjectView:

                        // CreateView fills TD and LD from the open project. Any result other than
                        // SUCCESS clears HasTasks and the selection and is logged by
                        // HandleCreateView_LiveError.
                        Result = Managers.ViewManager.CreateView(ViewHandler.ViewType.LiveProjectView, TD, LD);
                        if (Result != ViewHandler.CreateViewReturnConstants.SUCCESS)
                        {
                            Managers.ViewManager.HasTasks = false;
                            Managers.InterfaceManager.SelectedTask = null;

                            return HandleCreateView_LiveError("Master.ShowCurrentProjectData", Result);
                        }
                        Managers.ViewManager.HasTasks = true;
                        Managers.InterfaceManager.SelectedTask = null;



                        break;

                    case ViewHandler.ViewType.SavedViewX:
                        // LoadViewData may replace the lists through ref. A null list ends the
                        // load with FILELOADERROR.
                        Managers.ViewManager.LoadViewData(ref TD, ref LD);
                        if (TD == null || LD == null)
                            return ViewHandler.CreateViewReturnConstants.FILELOADERROR;
                        break;

                    default:
                        return ViewHandler.CreateViewReturnConstants.NOTIMPLIMENTED;
                }

                // ensure null clean layout manager at this stage, remove object
                // and anything dependant on its state. Any such events is an event to refresh anyway

                if (Managers.LayoutManager != null)
                {
                    Managers.LayoutManager = null;
                }
                Managers.RenderEngine.AddGroupingDataByMode(TD, LD, GD);

                // Engines and interface controls receive the new data before guides are refreshed
                // and printing is enabled.
                TransferDataToEngines(TD, LD, GD, ResetView);
                Managers.InterfaceManager.RefreshGuides();

                Managers.InterfaceManager.PrintButtonsEnabled = true;

                // On reset, the compact engine is emptied and the selection cleared. Otherwise the
                // link display is refreshed and the task saved at entry is reselected by id.
                if (ResetView == true)
                {
                    if (Managers.CompactRenderEngine != null)
                    {
                        Managers.CompactRenderEngine.ClearWorldData();
                    }
                    Managers.InterfaceManager.SelectedTask = null;
                    Managers.InterfaceManager.SelectedLink = null;
                }
                else
                {
                    // load from file can use same IDs as the old ones were made to work
                    Managers.InterfaceManager.RefreshSelectedLinkDisplay();
                    Managers.InterfaceManager.RefreshSelectedTaskDispaly(SelectedTaskID);
                }

                // A single redraw after all data and selection changes.
                Managers.RenderEngine.Redraw();

                return Result;
            }

            catch (Exception ex)
            {
                // Any exception is logged with a localised text plus the exception message, and
                // the caller gets ERROR; finally still releases the lock.
                Logging.Msg(Logging.MessageType.EXCEPTION, Langs.GT("UnexpectedError"), ex.Message, "Master.ShowCurrentProjectData");
                return ViewHandler.CreateViewReturnConstants.ERROR;
            }
            finally
            {
                entrylock = false;
            }
        }
    }

    private void UpdateGroupModeAndRedisplay()
    {
            // Grouping is recomputed before the thumbnail is drawn, so the minimap reflects the
            // new grouping; these are the same closing steps TransferDataToEngines uses.
            Managers.RenderEngine.RecalcGroupingDataByMode();
            Image MiniMapBg = Managers.RenderEngine.DrawThumbnail();
            Managers.InterfaceManager.setMiniMapBackground(MiniMapBg);
            Managers.InterfaceManager.ForceRedaw();
    }

    private static void TransferDataToEngines(List<TaskBaseData> TD, List<LinkData> LD,
                                             List<GroupData> GD, bool resetView)
        {
            // Interface controls and search properties are prepared first and world data is set
            // next. Only then is the thumbnail drawn, so the minimap shows the new data.
            Managers.InterfaceManager.PopulateDynamicLinkCategories();
            Managers.InterfaceManager.ResetViewControls(resetView);

            Managers.ViewManager.Search_PopulateSearchablePropertiesList();

            Managers.RenderEngine.SetWorldData(Managers.LayoutManager.GetGrid(), TD, LD, GD, false);

            Image MiniMapBg = Managers.RenderEngine.DrawThumbnail();
            Managers.InterfaceManager.setMiniMapBackground(MiniMapBg);
            Managers.InterfaceManager.ForceRedaw();
        }


        private ViewHandler.CreateViewReturnConstants HandleCreateView_LiveError(string PN, ViewHandler.CreateViewReturnConstants Result)
        {
            // Logs one ERROR per failure code, with localised detail naming what was missing, and
            // always returns the code unchanged. USERCANCEL returns without a log entry, and any
            // unlisted code gets the "unexpected" text.
            switch (Result)
            {
                case ViewHandler.CreateViewReturnConstants.APPLICATIONNOTOPEN:
                    Logging.Msg(Logging.MessageType.ERROR, Langs.GT("BadView"), Langs.GT("CantConnect_No_APP"), PN);
                    return Result;

                case ViewHandler.CreateViewReturnConstants.PROJECTNOTOPEN:
                    Logging.Msg(Logging.MessageType.ERROR, Langs.GT("BadView"), Langs.GT("CantConnect_No_Proj"), PN);
                    return Result;

                case ViewHandler.CreateViewReturnConstants.VIEWNOTOPEN:
                    Logging.Msg(Logging.MessageType.ERROR, Langs.GT("BadView"), Langs.GT("CantConnect_No_View"), PN);
                    return Result;

                case ViewHandler.CreateViewReturnConstants.NOTASKS:
                    Logging.Msg(Logging.MessageType.ERROR, Langs.GT("BadView"), Langs.GT("CantConnect_No_Tasks"), PN);
                    return Result;

                case ViewHandler.CreateViewReturnConstants.OBJECTDISPOSED:
                    Logging.Msg(Logging.MessageType.ERROR, Langs.GT("BadView"), Langs.GT("CantConnect_No_Disposed"), PN);
                    return Result;

                case ViewHandler.CreateViewReturnConstants.USERCANCEL:
                    return Result;

                default:
                    Logging.Msg(Logging.MessageType.ERROR, Langs.GT("BadView"), Langs.GT("CantConnect_Unexpected"), PN);
                    return Result;
            }
        }
        #region EventHandling with external classes

        /* Stuff from the interface object to work on properties that it shouldn't care about */
        private void ProjectView_Changed(object Caller, EventArgs e)
        {
            // Non-null event args request a full reset; null args reload while keeping the current
            // selection.
            ShowCurrentProjectData(ViewHandler.ViewType.LiveProjectView, (e != null));
        }

        private void ShapeSet_Changed(object Caller, EventArgs e)
        {
            // Each manager is null-checked because ClearManagers may already have dropped it.
            // Libraries are saved before both engines are told the shapes changed.
            if (Managers.ShapeManager != null)
                Managers.ShapeManager.SaveShapeLibraries();
            if (Managers.RenderEngine != null)
                Managers.RenderEngine.ShapeCollectionChanged();
            if (Managers.CompactRenderEngine != null)
                Managers.CompactRenderEngine.ShapeCollectionChanged();
        }
         #endregion

        // this only used for debug and harness type testing
        private List<TaskBaseData> BulidFakeTaskList()
        {
            // Reads a tab-separated file from a fixed local path. Any error pauses the debugger
            // and returns the tasks read so far, and the reader is closed in finally.
            List<TaskBaseData> TD = new List<TaskBaseData>();
            System.IO.StreamReader S = null;
            try
            {
                string fpn = @"C:\Dev\net 2d graphics\GraphSorter\tasksIds.csv";
                S = new System.IO.StreamReader(fpn);
                // The first line is a header and is discarded.
                S.ReadLine();
                while (!S.EndOfStream)
                {
                    string line = S.ReadLine();
                    string[] fields = line.Split(new char[] { '\t' });
                    TD.Add(BuildTaskbaseData(fields));
                }
            }
            catch (Exception)
            {
                Debugger.Break();
            }
            finally
            {
                if (S != null) S.Close();
            }
            return TD;
        }

        // this only used for debug and harness type testing
        public List<LinkData> BuildFakeLinkList()
        {
            // Same pattern as the task list, except each line becomes a link through
            // BuildLinkDataItem.
            List<LinkData> LD = new List<LinkData>();
            System.IO.StreamReader S = null;
            try
            {
                string fpn = @"C:\Dev\net 2d graphics\GraphSorter\LinkIds.csv";
                S = new System.IO.StreamReader(fpn);
                S.ReadLine();
                while (!S.EndOfStream)
                {
                    string line = S.ReadLine();
                    string[] fields = line.Split(new char[] { '\t' });
                    LD.Add(BuildLinkDataItem(fields));
                }
            }
            catch (Exception)
            {
                System.Diagnostics.Debugger.Break();
            }
            finally
            {
                if (S != null) S.Close();
            }
            return LD;
        }

        // this only used for debug and harness type testing
        private TaskBaseData BuildTaskbaseData(string[] data)
        {
            // Field 0 is the numeric id and field 1 the name, so "12", a tab, then "Foundations"
            // gives id 12 and name "Foundations". A non-numeric id throws, which the caller's
            // catch handles.
            TaskBaseData t = new TaskBaseData();
            t.MirilioId = Convert.ToInt32(data[0]);
            t.BarAndTaskName = data[1];
            return t;
        }

        // this only used for debug and harness type testing
        internal LinkData BuildLinkDataItem(string[] data)
        {
            // Expects at least six fields: link id, from task, to task, driving flag, critical
            // flag and link kind number. For example, 7, 3, 4, True, False, 1 gives link 7 from
            // task 3 to task 4, driving, not critical, with kind value 1. Flags must parse as True
            // or False.
            LinkData l = new LinkData();
            l.MirilioLinkId = Convert.ToInt32(data[0]);
            l.FromTaskID = Convert.ToInt32(data[1]);
            l.ToTaskID = Convert.ToInt32(data[2]);
            l.isDriving = Convert.ToBoolean(data[3]);
            l.isCritical = Convert.ToBoolean(data[4]);
            l.LinkType = (Teamplan.ppLinkKind)Convert.ToInt32(data[5]);
            return l;
        }



    }
}
