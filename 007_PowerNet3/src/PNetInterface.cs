using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;


namespace PowerNet3
{
    /// <summary>
    /// The principle method for in progreamming external control over PowerNet
    /// Supplies handles to all the important screen components in PN
    /// </summary>
    public class PNetInterface
    {
        #region Internals

        private PNRenderEngine _renderEngine = null;
        /// <summary>
        /// The form is created during field initialisation, before the constructor's engine wiring,
        /// and is shown at the end of the constructor.
        /// </summary>
        private frm_Main _frm_Main = new frm_Main();
        private int ProgressBar_TotalValue = 1;

        private int ProgressBar_LastPercentage = 0;
        private int ProgressBar_CurrentValue = 0;

        private LinkData _SelectedLink = null;
        private TaskBaseData _SelectedTask = null;
        private TaskBaseData _LockedTask = null;
        private SelectionType _ActiveSelection = SelectionType.None;

        private PowerNetViewDefinition CurViewDef = Managers.ViewManager.GetCurrentViewDefinition();

        private MessageFactory MsgFactory = null;
        private bool _form_closed = false;

        #endregion


        #region Construction Routines

        /// <summary>
        /// Initialie the interface object
        /// </summary>
        /// <param name="RendEng">The powernet rendering engine</param>
        public PNetInterface(PNRenderEngine RendEng)
        {
            _renderEngine = RendEng;
            _form_closed = false;

            //Subscribe to events of the primary objcts
            _renderEngine.ScaleChanged += new PNRenderEngine.ScaleChangeDelegate(DispalyScaleChanged);
            Managers.CompactRenderEngine.ScaleChanged += new PNRenderEngine.ScaleChangeDelegate(DispalyScaleChanged);
            _frm_Main.CommandRecieved += new frm_Main.PostFormCommand(frm_Main_CommandRaised);
            _frm_Main.FormClosed += new FormClosedEventHandler((o, e) =>
            {  
                // Setting _form_closed lets Clear skip closing a form that is already closed. The
                // flag is set only when the host is subscribed, so without a subscriber Clear
                // still calls Close.
                if (CommandRecieved != null) { _form_closed = true; CommandRecieved(this, "Terminate", null); }
            });
            _frm_Main.SetEngine(_renderEngine);


            if (MsgFactory == null)
            {
                MsgFactory = new MessageFactory(_frm_Main);
                MsgFactory.RequestShowMessageLog += new EventHandler(MsgFactory_RequestShowMessageLog);
            }

            _frm_Main.Show();
        }

        public void BringToFront()
        {
            _frm_Main.Show();
            _frm_Main.BringToFront();
        }

        /// <summary>
        /// After Clear, members that use _frm_Main or _renderEngine without a null check will
        /// throw; only the ForceRedaw-style methods check first.
        /// </summary>
        public void Clear()
        {
            Managers.CompactRenderEngine.ScaleChanged -= new PNRenderEngine.ScaleChangeDelegate(DispalyScaleChanged);
            if (_frm_Main != null)
            {
                if (_form_closed == false)
                    _frm_Main.Close();
                _frm_Main = null;
            }
            CurViewDef = null;
            MsgFactory = null;
            _renderEngine = null;
            _SelectedTask = null;
            _SelectedLink = null;
            _LockedTask = null;
        }



        /// <summary>
        /// Delegate for handling interface event requests
        /// </summary>
        /// <param name="Caller">The PNetInterface caller</param>
        /// <param name="Cmnd">The command being raised</param>
        /// <param name="Args">Any arguemnents relating to the command</param>
        public delegate void PostInterfaceCommand(PNetInterface Caller, string Cmnd, string[] Args);

        /// <summary>
        /// Event informing of some form of command performed by the user which the host program
        /// must now action
        /// </summary>
        public event PostInterfaceCommand CommandRecieved;

        private void MsgFactory_RequestShowMessageLog(object sender, EventArgs e)
        {
            if (CommandRecieved == null) return;
            CommandRecieved(this, "ShowMessageLog", null);
        }


        #endregion

        #region Public Properties

        /// <summary>
        /// the interface must be used to select a link
        /// </summary>
        public LinkData SelectedLink
        {
            get { return _SelectedLink; }
            set
            {
                // Clearing the link hands the active selection back to the task, if one is
                // selected.
                if (value == null)
                {
                    if (_SelectedTask != null)
                    {
                        _ActiveSelection = SelectionType.Shape;
                    }
                    else _ActiveSelection = SelectionType.None;
                }
                else _ActiveSelection = SelectionType.Link;

                _SelectedLink = value;
                _frm_Main.ShowSelectedLinkProperties(value);
                _renderEngine.Redraw();
            }
        }

        /// <summary>
        /// Re-acquires the current link selection and refeshes the display
        /// when the current link selection
        /// is out of data with the database state.  Use this method to re-sync
        /// the current selection
        /// </summary>
        public void RefreshSelectedLinkDisplay()
        {
            if (_SelectedLink == null) return;
            _SelectedLink = Managers.ViewManager.GetLinkDataByMirilioID(_SelectedLink.MirilioLinkId);
            _frm_Main.ShowSelectedLinkProperties(_SelectedLink);
        }


        /// <summary>
        /// Indicates and sets the locked status of this interface.
        /// A locked task has umreestricted visibility of links
        /// and is rendered in its entirity despite the viw level being used
        /// </summary>
        public TaskBaseData LockedTask
        {
            get { return _LockedTask; }
            set
            {
                // Setting null when nothing is locked skips the redraw. Any other value, even the
                // same task, forces one.
                if (value == null && _LockedTask == null) return;
                _LockedTask = value;
                _renderEngine.Redraw();
            }
        }

        /// <summary>
        /// Makes the print and print preview buttons enabes or disaled
        /// Underlying functionality is not veryb responsive in all cases
        /// and in some cases causes application crashes - use this method
        /// to simpley disable priting
        /// </summary>
        public Boolean PrintButtonsEnabled
        {
            get { return _frm_Main.PrintButtonsEnabled; }
            set
            {
                _frm_Main.PrintButtonsEnabled = value;
            }
        }

        /// <summary>
        /// Returns the task which has focus
        /// </summary>
        public TaskBaseData SelectedTask
        {
            get { return _SelectedTask; }
            set
            {
                //privileged selction reciever - you should most particularly not use this
                //method. Use setting of the selected properties where possible
                if (value == null)
                {
                    if (_SelectedLink != null)
                    {
                        _ActiveSelection = SelectionType.Link;
                    }
                    else _ActiveSelection = SelectionType.None;
                }
                else _ActiveSelection = SelectionType.Shape;


                // The property panel is rebuilt only when the task reference changes, but
                // selection highlighting, search-set syncing and the redraw always run.
                if (value != _SelectedTask)
                {
                    _frm_Main.ShowTaskProperties(value);
                }
                _SelectedTask = value;
                // The single & evaluates both sides; with bools the result is the same as &&.
                // Predecessor/successor highlighting follows the selection only while no task is
                // locked.
                if (CurViewDef.LinkAppearance == PowerNetViewDefinition.LinkDisplayStyle.PrceccessorSuccessorHighlight & _LockedTask == null)
                {
                    CurViewDef.SelectionChange();
                }

                //need to sync the selection and search set indexes here
                Managers.ViewManager.SynchroniseSelctionWithSearchSet(_SelectedTask);
                _frm_Main.SetSearchSetNavButtons(Managers.ViewManager.SearchResultSetSize, Managers.ViewManager.SearchResultSelectedIndex);


                _renderEngine.Redraw();
            }
        }

        /// <summary>
        /// Re-acquires the current task selection and refeshes the display
        /// Use this when the current task selection
        /// is out of data with the database state.  
        /// </summary>
        public void RefreshSelectedTaskDispaly()
        {
            if (_SelectedTask == null) return;
            Int32 SelID = _SelectedTask.MirilioId;
            // Clearing the field first makes the reference differ, so the property panel is always
            // refreshed even if the lookup returns the same object.
            _SelectedTask = null;//before we refresh it is important that we clear this for refresh/
            RefreshSelectedTaskDispaly(SelID);
        }


        /// <summary>
        /// Re-acquires the current task selection and refeshes the display
        /// Use this when the current task selection
        /// is out of data with the database state.  Supply the MirilioID of the task
        /// which is being refreshed
        /// </summary>
        /// <param name="MirilioId">The task mirilio ID in quesiton</param>
        public void RefreshSelectedTaskDispaly(Int32 MirilioId)
        {
            
            // A MirilioId of 0 clears the selection instead of being looked up.
            if (MirilioId == 0)
            {
                SelectedTask = null;
            }
            else SelectedTask = Managers.ViewManager.GetTaskDataByMirilioID(MirilioId);
        }

        /// <summary>
        /// Indicates of deletes all links or all tasks, or neither
        /// </summary>
        internal SelectionType ActiveSelectionType
        {
            get { return _ActiveSelection; }
            set { _ActiveSelection = value; }
        }


        /// <summary>
        /// When guides are changed away from PowerNet the interface must be informed
        /// in order to the the display refreshed.  Call this method to refresh the layout
        /// timeings
        /// </summary>
        /// 
        public void RefreshGuides()
        {
            _frm_Main.pNetPrintLayout1_RedrawRequired("refreshing guides");
        }

        /// <summary>
        /// Should be called whenever the local or remote screen grid rows are modified
        /// for the current view definition
        /// </summary>
        /// <param name="ForceReset">If the view type has chnaged this should be set to true to force the search type to be reset</param>
        /// 
        public void ResetViewControls(Boolean ForceReset)
        {
            _frm_Main.ResetViewControls(ForceReset);
            _frm_Main.SetSearchSetNavButtons(Managers.ViewManager.SearchResultSetSize, Managers.ViewManager.SearchResultSelectedIndex);
        }
        #endregion

        internal void DisplayFadeMessage(string Title, string message, Logging.MessageType msgStyle)
        {
            if (MsgFactory == null) return;
            // A message logged from a background task (the printer's paper sizes) is shown by the
            // UI thread, which owns the pop-up's window and its fade timer.
            if (_frm_Main.InvokeRequired)
            {
                _frm_Main.BeginInvoke((Action)(() => DisplayFadeMessage(Title, message, msgStyle)));
                return;
            }
            if (_frm_Main.Visible == false) return;
            MsgFactory.RequestFadeMessage(Title, message, msgStyle);
        }
        

        private void DispalyScaleChanged(object caller, ViewParamaters e)
        {
            _frm_Main.DisplayScaleChanged(e, caller);
        }

        private void frm_Main_CommandRaised(frm_Main caller, string command, string[] Args)
        {
            switch (command)
            {
                case "Open":
                    //do nothing yet
                    break;
                case "OpenTestData":
                    if (CommandRecieved != null) CommandRecieved(this, command, Args);
                    break;
                case "SaveTestData":
                    if (CommandRecieved != null) CommandRecieved(this, command, Args);
                    break;
                case "ReadOpenProject":
                    if (CommandRecieved != null) CommandRecieved(this, command, Args);
                    break;
                case "RefreshOpenProject":
                    if (CommandRecieved != null) CommandRecieved(this, command, Args);
                    break;
                case "ShowTaskProperties":
                    if (CommandRecieved != null) CommandRecieved(this, command, Args);
                    break;
                case "ManageImages":
                    if (CommandRecieved != null) CommandRecieved(this, command, Args);
                    break;
                case "ManageViews":
                    if (CommandRecieved != null) CommandRecieved(this, command, Args);
                    break;
                case "ManageShapes":
                    if (CommandRecieved != null) CommandRecieved(this, command, Args);
                    break;
                case "ShowMessageLog":
                    if (CommandRecieved != null) CommandRecieved(this, command, Args);
                    break;
                case "ApplicationReset":
                    if (CommandRecieved != null) CommandRecieved(this, command, Args);
                    break;
                case "Terminate":
                    if (CommandRecieved != null) CommandRecieved(this, command, Args);
                    break;
                default:
                    //should be unreachable
                    System.Diagnostics.Debugger.Break();
                    break;
            }
        }



        internal void PopulateDynamicLinkCategories()
        {
            DynamicLinkCategoryControlBuilder DLCCB = new DynamicLinkCategoryControlBuilder();
            //ApplicationStartLinkcategories HACK Bypass system defaults of day buffers and relationshiip types
            List<LinkCategory> SystemLinkCategories = Managers.ViewManager.GetLinkCategories();
            if (SystemLinkCategories == null) return;

            foreach (LinkCategory lc in SystemLinkCategories)
            {
                if (lc.ControlRef != null) continue; //don't re-add any control we might have added for ourselves
                if (lc.MirilioID == 32) continue; //i.e. normal        //ApplicationStartLinkcategories HACK Bypass system defaults of day buffers and relationshiip types
                if (lc.MirilioID == 33) continue; //i.e. Assgn Normal   //ApplicationStartLinkcategories HACK Bypass system defaults of day buffers and relationshiip types
                if (lc.MirilioID == 83) continue; //i.e. criticality    //ApplicationStartLinkcategories HACK Bypass system defaults of day buffers and relationshiip types
                Control LCC = DLCCB.CreateLinkCategoryControl(lc, _frm_Main);
                lc.ControlRef = LCC;
                _frm_Main.AddLinkCategoryControl(LCC);
                _frm_Main.SeatCategoryControls();//must scale the height n this case
            }
        }

        #region Redraw Functions for force draws
        /// <summary>
        /// Usually only called when something else external to the UI control (call that instructed PN to
        /// open the modelFile most often) explicitly Tells the UI that it requires redrawing.  
        /// The UI draws asynchanously and may only redraw once
        /// when recieving many different instigating requests.
        /// 
        /// This method forces a complete redrawing of the form beyond the 
        /// normally limited redrawing PN performs.
        /// 
        /// Essentially does 'Reset System'
        /// </summary>
        internal void ForceRedaw()
        {
            if (_frm_Main == null) return;
            _frm_Main.ForceRedaw();
        }

        /// <summary>
        /// In theory it is plausible that something external to the UI control might want to redraw it
        /// such as if PN icons and shapes behave in such a way that this woudl make sense
        /// 
        /// Causes redraw of the whole UI object
        /// </summary>
        internal void ForceFullUIRedaw()
        {
            if (_frm_Main == null) return;
            _frm_Main.ForceFullUIRedaw();
        }

        /// <summary>
        /// Passes the supplied image to the MiniMap panel
        /// </summary>
        /// <param name="Img"></param>
        internal void setMiniMapBackground(Image Img)
        {
            if (_frm_Main == null) return;
            _frm_Main.setMiniMapBackground(Img); 
        }


        #endregion

        #region Aids for status bar updates
        internal void StatusMessage(string Text)
        {
            // Int32.MaxValue as the total makes any later increment round to 0 percent, so
            // progress stays empty while a plain status text is shown.
            ProgressBar_TotalValue = System.Int32.MaxValue; //special mode
            ProgressBar_CurrentValue = 0;

            _frm_Main.UpdateStatus(Text);
            _frm_Main.SetStatusLabelProgress(0);
        }

        internal void ProgressBarSetup(Int32 MaxVal, string Text)
        {
            _frm_Main.UpdateStatus(Text);
            // A MaxVal below 1 is raised to 1 to avoid dividing by zero.
            if (MaxVal < 1) MaxVal = 1;
            ProgressBar_TotalValue = MaxVal;
            // A last value of -1 makes the first calculation differ by more than 1 from the
            // previous, so 0% is always drawn at setup.
            ProgressBar_LastPercentage = -1;
            ProgressBar_CurrentValue = 0;
            calculatePercentComplete();
        }

        internal void ProgressBarSetAmountDone(Int32 Val)
        {
            ProgressBar_CurrentValue = Val;
            calculatePercentComplete();
        }

        internal void ProgressBar_Increment()
        {
            ProgressBar_CurrentValue++;
            calculatePercentComplete();
        }

        internal void ProgressBar_SetComplete()
        {
            ProgressBar_CurrentValue = ProgressBar_TotalValue;
            calculatePercentComplete();
        }

        /// <summary>
        /// Performs necessary parent thread invocations to make all currently  disaplyed 
        /// task properties now display the values stored in the detached ram TaskBaseData
        /// </summary>
        internal void UpdateRemotelyEditedDisplayValues()
        {
            _frm_Main.RefreshRemotelyEditedDisplayValues();
        }

        #endregion

        private void calculatePercentComplete()
        {
            // Example: 37 of 200 gives 18.5, which is truncated to 18.
            Int32 ProgressBar_PercentageValue = (int)((float)ProgressBar_CurrentValue / (float)ProgressBar_TotalValue * 100.0F);
            // The label is updated only when the percentage moves by more than 1 point, which
            // limits UI calls. Because of this, small final steps can leave the label a point or
            // two short, for example at 99% instead of 100%.
            if (Math.Abs(ProgressBar_PercentageValue - ProgressBar_LastPercentage) > 1)
            {
                ProgressBar_LastPercentage = ProgressBar_PercentageValue;
                _frm_Main.SetStatusLabelProgress(ProgressBar_PercentageValue);
                Thread.Sleep(1); //purely to stop the app from going permanently white :-)
            }
        }


       


   
        #region Selectio Type Enumeration
        internal enum SelectionType
        {
            Shape,
            Link,
            None
        }
        #endregion
    }
}
