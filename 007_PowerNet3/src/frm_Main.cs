using PowerNet3.Properties;
using PowerNet3.User_Controls;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;

namespace PowerNet3
{
    public partial class frm_Main : Form
    {
        #region Variables
        /// <summary>
        /// Screen regions that FindMouseZone sorts a point into. Wheel zooming and Ctrl-key panning
        /// use the result to decide which render engine gets the input. Other means the point lies
        /// outside all three picture boxes.
        /// </summary>
        private enum FormAreas
        {
            MainDisplay = 0,
            CompactDispaly = 1,
            Minimap = 2,
            Other = 3
        }

        /// <summary>
        /// Set by a left-button press in the drawing area and cleared in the finally block of
        /// MouseUp. While it is true, MouseMove draws the rubber-band zoom rectangle.
        /// </summary>
        private bool bHaveMouse;
        /// <summary>
        /// While true, the form-level KeyDown and KeyUp handlers return at once, so typing in the
        /// search box or in the print layout inputs is not taken as scrolling or navigation. The
        /// search box's Enter and Leave events and the print layout's KeyboardInputRequest event
        /// set it.
        /// </summary>
        public bool LocalControlHasFocus { get; set; }

        #region "Declarations/Modules/Globals"
        #region Custom events
        /// <summary>
        /// Raised by OnCommandRecieved with a command word such as "RefreshOpenProject" or
        /// "ManageShapes". A subscriber elsewhere carries out the command, and nothing happens when
        /// no one is subscribed.
        /// </summary>
        public event PostFormCommand CommandRecieved;

        #region Delegates
        /// <summary>
        /// Every call made from this form passes null for Args, so a handler must accept a null
        /// argument array.
        /// </summary>
        public delegate void PostFormCommand(frm_Main Caller, string Cmnd, string[] Args);

        /// <summary>
        /// Used by UpdateStatus and pNetPrintLayout1_RedrawRequired to re-invoke themselves on the
        /// UI thread.
        /// </summary>
        public delegate void TextParamDel(string Text);

        public delegate void IntParamDel(int Value);

        /// <summary>
        /// Lets DisplayScaleChanged marshal itself onto the UI thread when a render engine reports
        /// a scale change from another thread.
        /// </summary>
        public delegate void ScaleChangedDeligate(ViewParamaters e, Object Caller);

        /// <summary>
        /// Used to run the parameterless redraw on the UI thread when the caller is on another
        /// thread.
        /// </summary>
        public delegate void NoArguments();

        /// <summary>
        /// Marshals ShowTaskProperties onto the UI thread.
        /// </summary>
        public delegate void TaskDataDeligate(TaskBaseData Data);

        /// <summary>
        /// Marshals ShowSelectedLinkProperties onto the UI thread.
        /// </summary>
        public delegate void LinkDataDeligate(LinkData LD);

        private delegate void ComboBatchUpdate(List<String> Names, int indx);

        /// <summary>
        /// Marshals ResetViewControls onto the UI thread.
        /// </summary>
        public delegate void BoolArgument(bool Val);

        /// <summary>
        /// Marshals SetSearchSetNavButtons onto the UI thread.
        /// </summary>
        public delegate void SetSearchSetNavButtonsDel(int SetCount, int Setindx);

        /// <summary>
        /// Shared by DestroyOldCategoryControls and AddLinkCategoryControl, which both take a
        /// control and may be called from another thread.
        /// </summary>
        public delegate void ControlParamDeligate(Control Cntrl);
        #endregion
        #endregion
        #endregion


        /// <summary>
        /// Engine for the main drawing area, assigned once by SetEngine. Many handlers below use it
        /// without a null check, so SetEngine has to run before the form takes input.
        /// </summary>
        private PNRenderEngine _renderEngine = null;
        /// <summary>
        /// The engine's ViewData: the screen scale (HVScreenScale), the world page size, the
        /// minimap area size and the scroll offsets. Scroll bars, minimap and engine all read and
        /// write it, which keeps them in step.
        /// </summary>
        private ViewParamaters _REV = null;
        /// <summary>
        /// Shared print layout settings from Managers.PrntLayoutMan. Its InPreviewMode flag is
        /// switched on by the print tab button and off by the other tab buttons.
        /// </summary>
        private PrinterLayoutSettings _PrntLayout = null;

        /// <summary>
        /// Current view definition. PopulateLinkOptionValues fetches it again, and the link panel
        /// handlers write the user's choices into whichever instance it then holds.
        /// </summary>
        private PowerNetViewDefinition CurViewDef = null;

        /// <summary>
        /// True while the view is being dragged. A held Ctrl key, a middle-click toggle or a grab
        /// on the minimap rectangle starts it, and all three picture boxes share this one flag.
        /// </summary>
        private bool MousePanning = false;
        /// <summary>
        /// A value of -1 means the first move of a pan has not arrived yet, and the next MouseMove
        /// records its position as the anchor.
        /// </summary>
        private int MousePanFirstX = 0;
        private int MousePanFirstY = 0;
        /// <summary>
        /// Scroll offsets captured when a pan starts. Each MouseMove computes the new offset from
        /// these and the total mouse travel since the anchor, so rounding does not build up across
        /// moves.
        /// </summary>
        private int MousePanScrollFirstH = 0;
        private int MousePanScrollFirstV = 0;

        /// <summary>
        /// Background image supplied through setMiniMapBackground. While it is null, the minimap
        /// paints a plain white page outline instead.
        /// </summary>
        private Image MinimapThumbnail = null;

        /// <summary>
        /// Last status text, kept so that a progress update can repaint the bar with the same
        /// caption.
        /// </summary>
        private String StatusLableText = "";
        /// <summary>
        /// Percentage from 0 to 100. It sets the width of the green part of the status bar.
        /// </summary>
        private int StatusLabelPercentComplete = 0;

        /// <summary>
        /// Rubber-band start corner in drawing-area client coordinates. ptLast is the corner last
        /// drawn, and X == -1 marks that no frame is on screen yet.
        /// </summary>
        private Point ptOriginal = new Point();
        private Point ptLast = new Point();

        /// <summary>
        /// Collapsible option groups built in PopulateDynamicGroups. Each group's header checkbox
        /// toggles it and copies the new expanded state into Settings, which are saved on closing.
        /// </summary>
        private DynamicTabController linksPanel_Styles = null;
        private DynamicTabController LinksPanel_Format = null;
        /// <summary>
        /// Internal because link category panels are added to it later through
        /// AddLinkCategoryControl. Its expanded state also decides whether newly added panels start
        /// visible.
        /// </summary>
        internal DynamicTabController LinksPanel_Categories = null;
        private DynamicTabController LinksPanel_PredSucc = null;
        private DynamicTabController PropertiesPanel_LinkProperties = null;
        private DynamicTabController PropertiesPanel_DTC = null;
        private DynamicTabController PropertiesPanel_Find = null;
        /// <summary>
        /// Built by ViewManager around tableLayoutTaskProperties in PopulateTextFields.
        /// ShowTaskProperties draws into it, so it is null until that method has run.
        /// </summary>
        private DynamicTaskPropertiesPanelController PropertiesPanel_TaskProperties = null;

        private PrinterLayoutSettings_manager LocalPrinterSettings = new PrinterLayoutSettings_manager();
        private PrinterSettings PhysicalPrinterSettings = new PrinterSettings();
        private PageSettings PhysicalPageSettings = new PageSettings();

        /// <summary>
        /// While true, the link option handlers return without touching CurViewDef or redrawing, so
        /// filling the controls from a view definition is not echoed back as edits. The pred/succ
        /// depth spinners and the compact-view checkbox do not check it and still react.
        /// </summary>
        private bool f_suppressEvents = false;
        #endregion

        /// <summary>
        /// The render engine is not known here; it arrives later through SetEngine.
        /// </summary>
        public frm_Main()
        {
            InitializeComponent();
            _PrntLayout = Managers.PrntLayoutMan.Settings;
        }

        #region Property updates

        /// <summary>
        /// Called by a render engine after its scale changes. Caller has to be a PNRenderEngine: a
        /// null caller returns, and the direct cast throws for any other type. The main engine's
        /// change moves the zoom bar and refreshes all three views, while the compact engine's
        /// change refreshes only the compact view.
        /// </summary>
        internal void DisplayScaleChanged(ViewParamaters e, Object Caller)
        {
            PNRenderEngine REg = (PNRenderEngine)Caller;
            if (REg == null) return;

            if (this.InvokeRequired)
            {
                ScaleChangedDeligate B = new ScaleChangedDeligate(DisplayScaleChanged);
                this.Invoke(B, new object[] { e, Caller });
            }
            else
            {
                // The two engines are told apart by their InstanceName string; any other name is
                // ignored.
                if (REg.InstanceName == "MainDisplayArea")
                {
                    // Assigning a value outside the zoom bar's range throws. SetEngine set that
                    // range from the engine's MinScaleIndx and MaxScaleIndx, so ScaleIndex has to
                    // stay within those limits.
                    hScrollBarZoom.Value = e.ScaleIndex;
                    // When e.Aux1 is set, the scroll ranges are also recalculated for the new
                    // scale before the views repaint.
                    if (e.Aux1) ResizeScrollBars();
                    PB_DrawingArea.Refresh();
                    PB_Minimap.Refresh();
                    pb_CompactView.Refresh();
                }
                if (REg.InstanceName == "CompactDisplayArea")
                {
                    {
                        pb_CompactView.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Sets each scroll bar's Maximum to the world size less half the visible world extent.
        /// Example: client height 800 and HVScreenScale 2 give ViewHeight 800/2/2 = 200, so a world
        /// height of 3000 gives vScrollBar1.Maximum 2800. When the world is smaller than that,
        /// Maximum becomes 1. Any exception is swallowed, so a bad size leaves the previous ranges
        /// in place.
        /// </summary>
        private void ResizeScrollBars()
        {
            try
            {
                if (_REV == null) return;

                int ViewHeight = (int)(PB_DrawingArea.ClientSize.Height / 2 / _REV.HVScreenScale);
                int ViewWidth = (int)(PB_DrawingArea.ClientSize.Width / 2 / _REV.HVScreenScale);

                if ((_REV.WorldPageSize.Height - ViewHeight) > 0)
                    vScrollBar1.Maximum = _REV.WorldPageSize.Height - ViewHeight;
                else
                    vScrollBar1.Maximum = 1;

                if ((_REV.WorldPageSize.Width - ViewWidth) > 0)
                    hScrollBar1.Maximum = _REV.WorldPageSize.Width - ViewWidth;
                else
                    hScrollBar1.Maximum = 1;

                // When the current offset is beyond the new range, for instance after the range
                // shrank, the view goes back to the origin rather than to the nearest edge.
                if (_REV.HorScroll > hScrollBar1.Maximum)
                {
                    _REV.HorScroll = 0;
                    hScrollBar1.Value = 0;
                }

                if (_REV.VertScroll > vScrollBar1.Maximum)
                {
                    _REV.VertScroll = 0;
                    vScrollBar1.Value = 0;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// A null command is dropped. With no subscribers the command is not acted on at all.
        /// </summary>
        protected virtual void OnCommandRecieved(string cmndText, string[] Args)
        {
            if (cmndText == null) return;

            if (CommandRecieved != null)
            {
                CommandRecieved(this, cmndText, Args);
            }
        }

        /// <summary>
        /// May be called only once; a second call throws, whatever engine it passes. It then binds
        /// _REV to the engine's view data and gives the zoom bar the engine's scale limits,
        /// starting at the 1:1 index.
        /// </summary>
        public void SetEngine(PNRenderEngine RendEng)
        {
            if (_renderEngine == null)
                _renderEngine = RendEng;
            else
                throw new Exception("Bad Argument - No render engine provided to form");

            _REV = _renderEngine.ViewData;
            // Both limits are set before Value, because a scroll bar rejects a Value outside its
            // current range.
            hScrollBarZoom.Minimum = PNRenderEngine.MinScaleIndx;
            hScrollBarZoom.Maximum = PNRenderEngine.MaxScaleIndx;
            hScrollBarZoom.Value = PNRenderEngine.EqualityScaleIndx;
        }

        #endregion

        #region "Text updates
        /// <summary>
        /// Besides the localized texts, it creates the task properties panel controller and fills
        /// the search property combo. Those parts are rebuilt each time it runs, on load and on a
        /// language change.
        /// </summary>
        private void PopulateTextFields()
        {
            this.Text = Langs.GT("MainFormTitle");

            PopulateLinkOptions_Text();
            // Each call creates a new controller over the same table and replaces the field's
            // previous one.
            PropertiesPanel_TaskProperties = Managers.ViewManager.TaskPropertiesLayoutTable_Create(tableLayoutTaskProperties);
            Managers.ViewManager.Search_SetCombo(cbo_searchableProperties);
            Managers.ViewManager.Search_PopulateSearchablePropertiesList();

            toolTipMainDialog.SetToolTip(btn_DualScroll, Langs.GT("DualScroll_tooltip"));
            toolTipMainDialog.SetToolTip(LockSelectionQ, Langs.GT("LinkPredSucc_Lock_tooltip"));
            toolTipMainDialog.SetToolTip(ResetCompactQ, Langs.GT("ResetCompactView_tooltip"));
            toolTipMainDialog.SetToolTip(show_compactQ, Langs.GT("ShowHide_CompactViewShortCut"));

            PopulateToolbarToolTips();
        }


        /// <summary>
        /// Toolbar tooltips are fetched through Langs.GT, so they follow the current language.
        /// </summary>
        private void PopulateToolbarToolTips()
        {
            //set the tool tips - top toolstrip
            tsb_Data.ToolTipText = Langs.GT("DownloadMirilio");
            tsb_ChooseTaskProperties.ToolTipText = Langs.GT("ManageTaskProperties");
            tsb_Properties.ToolTipText = Langs.GT("DispalySelectedTaskProperties");
            tsb_Links.ToolTipText = Langs.GT("LinkProperties");
            tsb_print.ToolTipText = Langs.GT("PrinterOptions");
            tsbtn_shapeManager.ToolTipText = Langs.GT("ManageShapes");
            tsBtnImages.ToolTipText = Langs.GT("ManageImages");
            tsb_Font.ToolTipText = Langs.GT("GlobalDisplayFormatingOptions");
            tsb_Log.ToolTipText = Langs.GT("MessageLog");
            tsb_TaskOrder.ToolTipText = Langs.GT("tooltip_TaskOrder");
            tsb_Help.ToolTipText = Langs.GT("Help");
        }

        /// <summary>
        /// The six combo entries have to stay in the order of
        /// PowerNetViewDefinition.LinkDisplayStyle. The selected index is cast straight to that
        /// enum in cbo_LinkcolourStyle_SelectedIndexChanged and back in PopulateLinkOptionValues.
        /// </summary>
        private void PopulateLinkOptions_Text()
        {
            // Clear removes the three resource entries the designer added, leaving only the
            // localized list.
            cbo_LinkStyleMode.Items.Clear();
            cbo_LinkStyleMode.Items.Add(Langs.GT("LinkOptions_Apperance_RandomColours"));
            cbo_LinkStyleMode.Items.Add(Langs.GT("LinkOptions_Apperance_Criticality"));
            cbo_LinkStyleMode.Items.Add(Langs.GT("LinkOptions_Apperance_Criticality_NearCritical"));
            cbo_LinkStyleMode.Items.Add(Langs.GT("LinkOptions_Apperance_LongestPath"));
            cbo_LinkStyleMode.Items.Add(Langs.GT("LinkOptions_Apperance_PowerpojectStyles"));
            cbo_LinkStyleMode.Items.Add(Langs.GT("LinkOptions_Apperance_Predecessor_Successor_View"));

            // The lock button text starts in the unlocked wording; btn_PRS_lock_CentralTask_Click
            // swaps it when locking.
            btn_PRS_lock_CentralTask.Text = Langs.GT("LinkPredSucc_LockOn");

            pNetPrintLayout1.PopulatePrintViewCaptionText();
        }

        #endregion

        #region On screen Control Values
        
        /// <summary>
        /// Copies the current view definition into the link option controls with events suppressed.
        /// The numeric controls throw if a stored value falls outside their designer ranges: 1 to
        /// 15 for line width and 1 to 99 for the depths.
        /// </summary>
        private void PopulateLinkOptionValues()
        {
            // Other handlers write into whatever CurViewDef holds, so after this point edits go to
            // the freshly fetched definition.
            CurViewDef = null;
            CurViewDef = Managers.ViewManager.GetCurrentViewDefinition();
            f_suppressEvents = true;
            chk_hideCompleted.Checked = CurViewDef.HideCompletedLinks;
            chk_Show_Links.Checked = CurViewDef.ShowLinks;
            chk_Show_Link_Type.Checked = CurViewDef.ShowLinkType;
            chk_Show_Implied_Links.Checked = CurViewDef.ShowImpliedLinks;
            chk_Show_Arrows.Checked = CurViewDef.ShowArrows;

            chk_ShowOffChartLinks.Checked = CurViewDef.ShowOffChartLinks;
            chk_ShowReflectedLinks.Checked = CurViewDef.ShowReflectedLinks;
            chk_ShowNonDrivingLinks.Checked = CurViewDef.ShowNonDrivingLinks;

            chk_Show_LinkStyle.Checked = CurViewDef.ShowLinkStyle;
            chk_DrawLinesDirect.Checked = CurViewDef.DrawLinksDirect;
            // The stored LinkAppearance has to map to an index from 0 to 5, or the combo throws.
            cbo_LinkStyleMode.SelectedIndex = (int)CurViewDef.LinkAppearance;

            NumLineWidth.Value = (decimal)CurViewDef.LinkLineWidth;

            // Predecessor and successor depths have to lie between 1 and 99, the spinner limits.
            PRS_numUD_Pred.Value = CurViewDef.PredecessorDepth;
            PRS_numUD_Succ.Value = CurViewDef.SuccessorDepth;

            // The compact-view handler ignores f_suppressEvents. If this value changes, that
            // handler runs now: it opens or collapses the compact panel and recalculates the print
            // guides.
            chk_showCompactView.Checked = CurViewDef.ShowPredCompactView;

            f_suppressEvents = false;
        }

        /// <summary>
        /// Loads the link options and then shows dashes in the link properties table, since no link
        /// is selected at this point.
        /// </summary>
        private void PopulateControlOptionValues()
        {
            PopulateLinkOptionValues();
            ShowSelectedLinkProperties(null);
        }

        /// <summary>
        /// The Link and task properties panes all inherit from SmartFlow. this class will adjust them to the fram width.
        /// The issue is that there is an event generated when the SmartFlow control around the panels is resized (that is the trigger)
        /// The flow control can adjust the panel up to his width, but not beyond it.
        /// The 4 collapsible groups have problems when re-adjusting the panel width, (if the size delta is >=2 then they break apart)
        /// They need to know the size of teh flow panel WHEN its NOT IN TRANSIT
        /// So instead of hooing the size change, the panels hoik that the frm_Main splitter has moved
        /// 
        /// Dec 2017 - Added a new paramater to the Dynamic Tab Controller constructor ExpandedState. this is used to 'initaliase' the control to a
        /// default setting on contruction
        /// </summary>
        private void PopulateDynamicGroups()
        {
            // Each group is created with a default expanded state and then toggled once if the
            // saved setting differs, so the grouped controls end up matching the stored state. The
            // same pattern repeats for every group below.
            linksPanel_Styles = new DynamicTabController("Link Styles");
            linksPanel_Styles.AddControl(chk_Show_Links);
            linksPanel_Styles.AddControl(chk_ShowNonDrivingLinks);
            linksPanel_Styles.AddControl(chk_ShowReflectedLinks);
            linksPanel_Styles.AddControl(chk_Show_Implied_Links);
            linksPanel_Styles.AddControl(chk_ShowOffChartLinks);
            linksPanel_Styles.ExpandedState = false;
            if (Properties.Settings.Default.linksPanel_Styles_ExpandedState != linksPanel_Styles.ExpandedState)
                linksPanel_Styles.ToggleState();

            LinksPanel_Format = new DynamicTabController("Link Format");
            LinksPanel_Format.AddControl(chk_hideCompleted);
            LinksPanel_Format.AddControl(chk_Show_LinkStyle);
            LinksPanel_Format.AddControl(chk_Show_Link_Type);
            LinksPanel_Format.AddControl(chk_DrawLinesDirect);
            LinksPanel_Format.AddControl(chk_Show_Arrows);
            LinksPanel_Format.AddControl(pnl_Links_lineWidth);
            LinksPanel_Format.ExpandedState = false;
            if (Properties.Settings.Default.LinksPanel_Format_ExpandedState != LinksPanel_Format.ExpandedState)
                LinksPanel_Format.ToggleState();

            // Starts with no controls; category panels are registered later through
            // AddLinkCategoryControl.
            LinksPanel_Categories = new DynamicTabController("Link categories");
            LinksPanel_Categories.ExpandedState = false;
            if (Properties.Settings.Default.LinksPanel_Categories_ExpandedState != LinksPanel_Categories.ExpandedState)
                LinksPanel_Categories.ToggleState();

            PropertiesPanel_LinkProperties = new DynamicTabController("Properties linkProperties");
            PropertiesPanel_LinkProperties.ExpandedState = true; // Update ot make teh panel Espanded on start up
            PropertiesPanel_LinkProperties.AddControl(tableLayoutLinkProperties);
            // Because this group's default is expanded, the toggle runs only when the user last
            // left it collapsed.
            if (Properties.Settings.Default.PropertiesPanel_LinkProperties_ExpandedState != PropertiesPanel_LinkProperties.ExpandedState) PropertiesPanel_LinkProperties.ToggleState();

            PropertiesPanel_DTC = new DynamicTabController("Properties Task Properties");
            PropertiesPanel_DTC.ExpandedState = false;
            PropertiesPanel_DTC.AddControl(tableLayoutTaskProperties);
            if (Properties.Settings.Default.PropertiesPanel_DTC_ExpandedState != PropertiesPanel_DTC.ExpandedState) PropertiesPanel_DTC.ToggleState();

            PropertiesPanel_Find = new DynamicTabController("Properties Search Property values");
            PropertiesPanel_Find.ExpandedState = false;
            PropertiesPanel_Find.AddControl(Panel_Find);
            if (Properties.Settings.Default.PropertiesPanel_Find_ExpandedState != PropertiesPanel_Find.ExpandedState) PropertiesPanel_Find.ToggleState();


            // Groups the pred/succ lock button, both depth panels and the compact-view checkbox so
            // that they collapse together.
            LinksPanel_PredSucc = new DynamicTabController("Link properties Pred/Succ");
            LinksPanel_PredSucc.ExpandedState = false;
            LinksPanel_PredSucc.AddControl(btn_PRS_lock_CentralTask);
            LinksPanel_PredSucc.AddControl(pnl_PRS_predCount);
            LinksPanel_PredSucc.AddControl(pnl_PRS_SuccCount);
            LinksPanel_PredSucc.AddControl(chk_showCompactView);
            if (Properties.Settings.Default.LinksPanel_PredSucc_ExpandedState != LinksPanel_PredSucc.ExpandedState)
                LinksPanel_PredSucc.ToggleState();
        }

        /// <summary>
        /// This will clip the tabcontrol panel, only exposing sections above the keyboard focus and below
        /// some of teh control paramaters
        /// </summary>
        private void ResizePanelClipping()
        {
            // The clip region is the tab control's DisplayRectangle, so the tab headers and border
            // outside the page area are neither drawn nor clickable. A new Region is built on
            // every call, and every ForceRedaw calls it.
            var TC = TC_propertyDialogs;
            TC_propertyDialogs.Region = new Region(new RectangleF(TC.DisplayRectangle.Left, TC.DisplayRectangle.Top, TC.DisplayRectangle.Width, TC.DisplayRectangle.Height));
        }
        #endregion

        #region Keyboard Handling
        /// <summary>
        /// Handel keydowns and disables some action keys.
        /// </summary>
        private void frm_Main_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys typed into a focused input control are left alone.
            if (LocalControlHasFocus) return;
            // Holding Ctrl starts a pan in whichever view is under the cursor, taking the scroll
            // origin from that view's engine. Key repeat reruns this while Ctrl stays down, which
            // anchors the pan again at the current position each time.
            if (e.KeyCode == Keys.ControlKey)
            {
                FormAreas Zone = FindMouseZone(Cursor.Position);
                MousePanning = true;
                MousePanFirstX = -1;
                MousePanFirstY = -1;
                if (Zone == FormAreas.MainDisplay)
                {
                    MousePanScrollFirstH = hScrollBar1.Value;
                    MousePanScrollFirstV = vScrollBar1.Value;
                }
                if (Zone == FormAreas.CompactDispaly)
                {
                    MousePanScrollFirstH = Managers.CompactRenderEngine.HorizontalScroll;
                    MousePanScrollFirstV = Managers.CompactRenderEngine.VerticalScroll;
                }
                // The four-way move cursor shows for as long as the pan lasts.
                this.Cursor = Cursors.NoMove2D;
            }

            // Arrow keys and F1 are marked handled on KeyDown, and the actions themselves run in
            // KeyUp. KeyPreview is on, so the form sees these keys before any child control does.
            switch (e.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                case Keys.F1:
                    e.Handled = true;
                    break;
            }
        }

        /// <summary>
        /// Handles keyUps and Key actions
        /// </summary>
        /// 
        private void frm_Main_KeyUp(object sender, KeyEventArgs e)
        {
            if (LocalControlHasFocus) return;
            // Releasing any key ends a Ctrl pan. DoEvents processes pending messages, so the
            // cursor change is handled before the work below.
            if (MousePanning)
            {
                MousePanning = false;
                this.Cursor = Cursors.Default;
                Application.DoEvents();
            }

            // Ctrl alone or Shift alone always scrolls the view, even with a selection. A combined
            // Ctrl+Shift matches neither test and falls through.
            if (e.Modifiers == Keys.Control || e.Modifiers == Keys.Shift)
            {
                CurosrKeyScrollView(e);
                e.Handled = true;
                return;
            }

            // With a task or link selected, the arrow keys walk the network instead of scrolling.
            if (Managers.InterfaceManager.SelectedLink != null || Managers.InterfaceManager.SelectedTask != null)
            {
                // Do Navigation
                CursorKeyNavigateLinks(e);
                e.Handled = true;
                return;
            }
            // If no link or shape is selected, use cursors keys for screen scrolling
            CurosrKeyScrollView(e);
            e.Handled = true;
        }

        /// <summary>
        /// Dispatches on the kind of selection; with no selection nothing happens.
        /// </summary>
        private void CursorKeyNavigateLinks(KeyEventArgs e)
        {
            switch (Managers.InterfaceManager.ActiveSelectionType)
            {
                case PNetInterface.SelectionType.None:
                    break;

                case PNetInterface.SelectionType.Link:
                    NavigateFromLink(e);
                    break;

                case PNetInterface.SelectionType.Shape:
                    NavigateFromTask(e);
                    break;
            }
        }

        /// <summary>
        /// Left selects the link's source task and Right its target task. In both cases the link is
        /// recorded as that task's priority link, so pressing the opposite arrow later returns to
        /// the same link through FindPriorityLink. Up and Down cycle through the sibling links in
        /// screen order. Errors are logged rather than thrown.
        /// </summary>
        private void NavigateFromLink(KeyEventArgs e)
        {
            LinkData SelectedLink = Managers.InterfaceManager.SelectedLink;
            LinkData Cnxn = null;
            TaskBaseData TD = null;
            List<LinkData> relatedLinks = null;

            try
            {
                switch (e.KeyCode)
                {
                    #region Key Left
                    case Keys.Left:
                        // The lookup is by the link's Mirilio task id, and a null result leaves
                        // the selection unchanged.
                        TD = Managers.ViewManager.GetTaskDataByMirilioID(SelectedLink.FromTaskID);
                        if (TD == null) return;
                        //  Check if that the preferred link Is either an inlink or outlink
                        // Then simply promote it
                        TD.PriorityOutLinkID = SelectedLink.MirilioLinkId;
                        Managers.InterfaceManager.SelectedTask = TD;
                        // Scrolls if needed so the newly selected task stays away from the view
                        // edges.
                        KeepInInnerZone(TD);
                        break;
                    #endregion

                    #region Key Right
                    case Keys.Right:
                        TD = Managers.ViewManager.GetTaskDataByMirilioID(SelectedLink.ToTaskID);
                        if (TD == null) return;
                        TaskBaseData FromTD = Managers.ViewManager.GetTaskDataByMirilioID(SelectedLink.FromTaskID);
                        // Recording the link on the source task as well means Right from the
                        // source later picks this same link again.
                        if (FromTD != null) FromTD.PriorityOutLinkID = SelectedLink.MirilioLinkId;
                        TD.PriorityInLinkID = SelectedLink.MirilioLinkId;
                        Managers.InterfaceManager.SelectedTask = TD;
                        KeepInInnerZone(TD);
                        break;
                    #endregion

                    #region Key Up/Down
                    case Keys.Up:
                    case Keys.Down:
                        // Null when there is no selected task or the selected link is not among
                        // its in-links or out-links.
                        relatedLinks = GetSortedLinksList();
                        if (relatedLinks == null) return;
                        int I = -1; // index 
                        for (int n = 0; n <= relatedLinks.Count; n++)
                        {
                            Cnxn = relatedLinks[n];
                            if (Cnxn.MirilioLinkId == SelectedLink.MirilioLinkId)
                            {
                                I = n;
                                break;
                            }
                        }
                        if (I == -1)
                        {
                            break;
                        }

                        // The index wraps at both ends. With 4 links, Up from 0 selects 3 and Down
                        // from 3 selects 0.
                        if (e.KeyCode == Keys.Up)
                            if (I > 0)
                                I = I - 1;
                            else
                                I = relatedLinks.Count - 1;
                        if (e.KeyCode == Keys.Down)
                            if (I < relatedLinks.Count - 1)
                                I = I + 1;
                            else
                                I = 0;


                        Managers.InterfaceManager.SelectedLink = relatedLinks[I];
                        break;
                        #endregion

                }
            }
            catch (Exception ex)
            {
                // Navigation failures are logged and the selection is left as it was.
                Logging.Msg(Logging.MessageType.ERROR, Langs.GT("UnexpectedError"), ex.Message, "Navigate From Link");
            }
        }

        /// <summary>
        /// Left selects one of the task's in-links and Right one of its out-links. FindPriorityLink
        /// prefers the link last travelled through. No matching links, or any other key, leaves the
        /// selection unchanged.
        /// </summary>
        private void NavigateFromTask(KeyEventArgs e)
        {
            try
            {
                List<LinkData> RelatedLinks = null;
                TaskBaseData TD = Managers.InterfaceManager.SelectedTask;
                if (TD == null) return;
                switch (e.KeyCode)
                {
                    #region key Left
                    case Keys.Left:
                        // Link ids come from the precedence network, keyed by the task's
                        // PrecedenceNetworkID, and are then resolved to LinkData by Mirilio id.
                        List<int> inlinks = Managers.ViewManager.PrecedenceNetwork.GetTaskInlinkIDs(TD.PrecedenceNetworkID);
                        RelatedLinks = GetLinkDataFromIDList(inlinks);
                        if (RelatedLinks.Count == 0) break;
                        Managers.InterfaceManager.SelectedLink = FindPriorityLink(TD.PriorityInLinkID, RelatedLinks);
                        break;
                    #endregion

                    #region Key right
                    case Keys.Right:
                        List<int> outlinks = Managers.ViewManager.PrecedenceNetwork.GetTaskOutlinkIDs(TD.PrecedenceNetworkID);
                        RelatedLinks = GetLinkDataFromIDList(outlinks);
                        if (RelatedLinks.Count == 0) break;
                        Managers.InterfaceManager.SelectedLink = FindPriorityLink(TD.PriorityOutLinkID, RelatedLinks);
                        break;
                        #endregion
                }

            }
            catch (Exception ex)
            {
                Logging.Msg(Logging.MessageType.ERROR, Langs.GT("UnexpectedError"), ex.Message, "Keyboard link Navigation");
            }
        }


        /// <summary>
        /// Needs both a selected task and a selected link. It returns whichever of the task's
        /// in-link or out-link sets contains the link, ordered by the position of the task at the
        /// other end.
        /// </summary>
        private List<LinkData> GetSortedLinksList()
        {
            LinkData SelectedLink = Managers.InterfaceManager.SelectedLink;
            TaskBaseData SelectedTask = Managers.InterfaceManager.SelectedTask;
            List<LinkData> RelatedLinks = null;

            if (SelectedTask == null) return null;
            RelatedLinks = FindRelatedPaths(SelectedTask, SelectedLink);
            if (RelatedLinks.Count == 0) return null;
            return SortLinksByTaskPosition(RelatedLinks, SelectedTask.MirilioId);
        }

        /// <summary>
        /// In-links are checked before out-links. If the link is in neither set, an empty list
        /// comes back and the caller treats that as nothing to cycle through.
        /// </summary>
        private List<LinkData> FindRelatedPaths(TaskBaseData TD, LinkData LD)
        {
            List<int> inlinks = Managers.ViewManager.PrecedenceNetwork.GetTaskInlinkIDs(TD.PrecedenceNetworkID);
            foreach (int inLinkId in inlinks)
            {
                if (inLinkId == LD.MirilioLinkId)
                    return GetLinkDataFromIDList(inlinks);
            }

            List<int> outlinks = Managers.ViewManager.PrecedenceNetwork.GetTaskOutlinkIDs(TD.PrecedenceNetworkID);
            foreach (int outLinkId in outlinks)
            {
                if (outLinkId == LD.MirilioLinkId)
                    return GetLinkDataFromIDList(outlinks);
            }
            return new List<LinkData>();
        }

        /// <summary>
        /// Keeps the order of the id list, with one result per id.
        /// </summary>
        private List<LinkData> GetLinkDataFromIDList(List<int> LinkIds)
        {
            List<LinkData> LinkDataResults = new List<LinkData>();
            foreach (int LinkId in LinkIds)
            {
                LinkDataResults.Add(Managers.ViewManager.GetLinkDataByMirilioID(LinkId));
            }
            return LinkDataResults;
        }

        /// <summary>
        /// For each link it takes the task at the other end and sorts those tasks by grid position.
        /// It stores each link's rank in its SortOverload field and then sorts the links by that
        /// field. Example: if L1 leads to task B (rank 1) and L2 to task A (rank 0), the order
        /// becomes L2, L1. GetRange copies only the list, so SortOverload is written on the shared
        /// LinkData objects.
        /// </summary>
        private List<LinkData> SortLinksByTaskPosition(List<LinkData> LDL, int SelectedTaskid)
        {
            List<LinkData> results = LDL.GetRange(0, LDL.Count);
            List<TaskBaseData> fromTasks = new List<TaskBaseData>(20);

            //make a list of tasks
            foreach (LinkData tmpLD in results)
            {
                // Either the taska is teh source or destination node for this link, teh need one of these to check its position in the Matrix array
                // then add the valid task to the list for the 
                if (SelectedTaskid == tmpLD.FromTaskID)
                {
                    // When the selected task is a link's source, the target is the task used for
                    // ranking.
                    fromTasks.Add(Managers.ViewManager.GetTaskDataByMirilioID(tmpLD.ToTaskID));
                }

                if (SelectedTaskid == tmpLD.ToTaskID)
                {
                    fromTasks.Add(Managers.ViewManager.GetTaskDataByMirilioID(tmpLD.FromTaskID));
                }
            }


            // Then sort the task list by their grid or physical position values from 
            List<TaskBaseData> sortedTasKLinks = fromTasks.GetRange(0, fromTasks.Count);
            // Sort delegate
            TaskBaseData_CompareRelativeGridPoistion TBaseCompare = new TaskBaseData_CompareRelativeGridPoistion();
            // The comparer decides screen order; the link order below simply follows it.
            sortedTasKLinks.Sort(TBaseCompare);
            // to find the closest link from children tasks.
            TaskBaseData tmpTTD = null;
            // Each link takes the rank of the first sorted task that is either of its ends, and
            // null tasks are skipped.
            foreach (LinkData LD in results)
            {
                for (int indx = 0; indx <= sortedTasKLinks.Count - 1; indx++)
                {
                    tmpTTD = sortedTasKLinks[indx];
                    if (tmpTTD == null)
                        continue;
                    else if (tmpTTD.MirilioId == LD.ToTaskID | tmpTTD.MirilioId == LD.FromTaskID)
                    {
                        LD.SortOverload = indx;
                        break;
                    }
                }
            }
            // The sort is by the SortOverload values just assigned.
            LinkDataSort_ByOverloadValue LinkCompare = new LinkDataSort_ByOverloadValue();
            // then sort the link datas for THIS task by there relative values to the task list
            results.Sort(LinkCompare);
            return results;
        }

        /// <summary>
        /// Scrolls so the task's WorldHotSpot stays at least 20% of the drawing area size away from
        /// each edge. Example: width 1000 gives a buffer of 200, so with the view starting at 500 a
        /// hot spot at 600 gives 600 - 200 = 400, which is less than 500, and the new horizontal
        /// scroll is 400. Failures are logged as a warning.
        /// </summary>
        private void KeepInInnerZone(TaskBaseData TD)
        {
            try
            {
                if (TD == null) return;
                Size size = PB_DrawingArea.Size;
                double XBufferZone = size.Width * 0.2;
                double YBufferZone = size.Height * 0.2;
                Point ViewUpperLeft = new Point(hScrollBar1.Value, vScrollBar1.Value);
                // The lower-right corner is the scroll offset plus the client size divided by the
                // screen scale. Example: scroll 500, width 1000 and scale 2 give 1000.
                Point ViewLowerRight = new Point(hScrollBar1.Value + (int)(size.Width / _REV.HVScreenScale), vScrollBar1.Value + (int)(size.Height / _REV.HVScreenScale));
                int NewHorScroll = _renderEngine.HorizontalScroll;
                int NewVertScroll = _renderEngine.VerticalScroll;

                if (TD.WorldHotSpot.X - XBufferZone < ViewUpperLeft.X) NewHorScroll = TD.WorldHotSpot.X - (int)XBufferZone;
                if (TD.WorldHotSpot.Y - YBufferZone < ViewUpperLeft.Y) NewVertScroll = TD.WorldHotSpot.Y - (int)YBufferZone;
                // Continuing the example, a hot spot at 900 gives 900 + 200 >= 1000, so the new
                // scroll is 900 - 500 + 200 = 600.
                if (TD.WorldHotSpot.X + XBufferZone >= ViewLowerRight.X) NewHorScroll = TD.WorldHotSpot.X - (int)(size.Width / _REV.HVScreenScale) + (int)XBufferZone;
                if (TD.WorldHotSpot.Y + YBufferZone >= ViewLowerRight.Y) NewVertScroll = TD.WorldHotSpot.Y - (int)(size.Height / _REV.HVScreenScale) + (int)YBufferZone;
                // The results are clamped to the scroll bar ranges before they are applied.
                if (NewHorScroll < 0) NewHorScroll = 0;
                if (NewHorScroll > hScrollBar1.Maximum) NewHorScroll = hScrollBar1.Maximum;
                if (NewVertScroll < 0) NewVertScroll = 0;
                if (NewVertScroll > vScrollBar1.Maximum) NewVertScroll = vScrollBar1.Maximum;
                // Records whether either axis moved, so an unchanged view is not redrawn.
                bool ns = false;
                if (NewHorScroll != _renderEngine.HorizontalScroll)
                {
                    _renderEngine.HorizontalScroll = NewHorScroll;
                    hScrollBar1.Value = NewHorScroll;
                    ns = true;
                }
                if (NewVertScroll != _renderEngine.VerticalScroll)
                {
                    _renderEngine.VerticalScroll = NewVertScroll;
                    vScrollBar1.Value = NewVertScroll;
                    ns = true;
                }

                if (ns) ForceRedaw();
            }
            catch
            {
                Logging.Msg(Logging.MessageType.WARNING, Langs.GT("UnexpectedError"), "Minor issue auto scrolling", "Frm_Main.PBDrawingArea.KeepInInnerZone");
            }

        }

        /// <summary>
        /// Returns the preferred link if it is in the list and visible. Otherwise it returns the
        /// first non-hidden link, and null when the list is empty or every link is hidden. A hidden
        /// preferred link is passed over.
        /// </summary>
        private LinkData FindPriorityLink(int PreferredLinkID, List<LinkData> LocalLinks)
        {
            if (LocalLinks.Count == 0) return null;
            LinkData FirstReturn = null;
            foreach (LinkData LD in LocalLinks)
            {
                if (LD.isHidden) continue;
                if (FirstReturn == null) FirstReturn = LD;
                if (LD.MirilioLinkId == PreferredLinkID)
                    return LD;
            }
            return FirstReturn;
        }

        /// <summary>
        /// Use cursor keys to shift the views, overidden here is some actuon key handling in the Key down (form)
        /// </summary>
        /// <param name="e"></param>
        private void CurosrKeyScrollView(KeyEventArgs e)
        {
            // Ctrl+arrow moves a page, Shift+arrow five grid units and a plain arrow one grid
            // unit. PageUp, PageDown, Home and End ignore modifiers.
            switch (e.KeyCode)
            {
                case Keys.Left:
                    if (e.Modifiers == Keys.Control)
                        ActionPageLeft();
                    else
                        ActionLeft(e);
                    break;

                case Keys.Right:
                    if (e.Modifiers == Keys.Control)
                        ActionPageRight();
                    else
                        ActionRight(e);
                    break;

                case Keys.Up:
                    if (e.Modifiers == Keys.Control)
                        ActionPageUp();
                    else
                        ActionUp(e);
                    break;

                case Keys.Down:
                    if (e.Modifiers == Keys.Control)
                        ActionPageDown();
                    else
                        ActionDown(e);
                    break;

                case Keys.PageUp:
                    ActionPageUp();
                    break;

                case Keys.PageDown:
                    ActionPageDown();
                    break;

                case Keys.Home:
                    ActionHome();
                    break;

                case Keys.End:
                    ActionEnd();
                    break;
            }
        }

        /// <summary>
        /// Moves both bars and the engine to their minimum, which shows the top-left of the
        /// network.
        /// </summary>
        private void ActionHome()
        {
            {
                vScrollBar1.Value = vScrollBar1.Minimum;
                hScrollBar1.Value = hScrollBar1.Minimum;
                _renderEngine.HorizontalScroll = hScrollBar1.Minimum;
                _renderEngine.VerticalScroll = vScrollBar1.Minimum;
                return;

            }
        }

        /// <summary>
        /// Centres the view on the engine's last node. Going home first means the screen position
        /// below is measured at zero scroll, and dividing by the scale turns it into a world
        /// offset. Example: scale 2, screen X 4000 and drawing width 1000 give 4000/2 - (1000/2)/2
        /// = 1750, which is then clamped to the scroll range.
        /// </summary>
        private void ActionEnd()
        {
            ActionHome();
            Point GridPos = _renderEngine.GetLastNode();
            Point ScreenPos = _renderEngine.GetScreenCoordsforGridPoint(GridPos.X, GridPos.Y);
            ScreenPos.X = (int)(ScreenPos.X / _REV.HVScreenScale);
            ScreenPos.Y = (int)(ScreenPos.Y / _REV.HVScreenScale);

            ScreenPos.X = ScreenPos.X - (int)((_renderEngine.DrawingArea.Width / 2) / _REV.HVScreenScale);
            ScreenPos.Y = ScreenPos.Y - (int)((_renderEngine.DrawingArea.Height / 2) / _REV.HVScreenScale);
            if (ScreenPos.X > hScrollBar1.Maximum) ScreenPos.X = hScrollBar1.Maximum;
            if (ScreenPos.X < hScrollBar1.Minimum) ScreenPos.X = hScrollBar1.Minimum;
            if (ScreenPos.Y > vScrollBar1.Maximum) ScreenPos.Y = vScrollBar1.Maximum;
            if (ScreenPos.Y < vScrollBar1.Minimum) ScreenPos.Y = vScrollBar1.Minimum;
            vScrollBar1.Value = ScreenPos.Y;
            hScrollBar1.Value = ScreenPos.X;
            _renderEngine.HorizontalScroll = ScreenPos.X;
            _renderEngine.VerticalScroll = ScreenPos.Y;
            return;
        }

        /// <summary>
        /// Moves up by the engine's page height, stopping at the minimum. Setting Value in code
        /// does not raise the Scroll event, so the handler is called directly to pass the offset to
        /// the engine.
        /// </summary>
        private void ActionPageUp()
        {
            int newValue = vScrollBar1.Value - this._renderEngine.PageStepsize().Y;
            if (newValue < vScrollBar1.Minimum)
                newValue = vScrollBar1.Minimum;
            vScrollBar1.Value = newValue;
            ScrollEventArgs Sargs = new ScrollEventArgs(ScrollEventType.LargeDecrement, newValue);
            vScrollBar1_Scroll(vScrollBar1, Sargs);
            return;
        }

        /// <summary>
        /// Stops at the maximum. The scroll handler reads only NewValue, so the event type passed
        /// makes no difference.
        /// </summary>
        private void ActionPageDown()
        {
            int newValue = vScrollBar1.Value + this._renderEngine.PageStepsize().Y;
            if (newValue > vScrollBar1.Maximum)
                newValue = vScrollBar1.Maximum;
            vScrollBar1.Value = newValue;
            ScrollEventArgs Sargs = new ScrollEventArgs(ScrollEventType.LargeDecrement, newValue);
            vScrollBar1_Scroll(vScrollBar1, Sargs);
            return;
        }

        /// <summary>
        /// Horizontal counterpart of the page moves, using the page step's X.
        /// </summary>
        private void ActionPageLeft()
        {
            int newValue = hScrollBar1.Value - this._renderEngine.PageStepsize().X;
            if (newValue < hScrollBar1.Minimum)
                newValue = hScrollBar1.Minimum;
            hScrollBar1.Value = newValue;
            ScrollEventArgs Sargs = new ScrollEventArgs(ScrollEventType.LargeDecrement, newValue);
            hScrollBar1_Scroll(vScrollBar1, Sargs);
            return;
        }

        private void ActionPageRight()
        {
            int newValue = hScrollBar1.Value + this._renderEngine.PageStepsize().X;
            if (newValue > hScrollBar1.Maximum)
                newValue = hScrollBar1.Maximum;
            hScrollBar1.Value = newValue;
            ScrollEventArgs Sargs = new ScrollEventArgs(ScrollEventType.LargeDecrement, newValue);
            hScrollBar1_Scroll(vScrollBar1, Sargs);
            return;
        }

        /// <summary>
        /// Moves left by one grid unit, or five with Shift, clamped at both ends. Here the engine's
        /// offset is set directly instead of going through the Scroll handler.
        /// </summary>
        private void ActionLeft(KeyEventArgs e)
        {
            int mpl = 1;
            if (e.Modifiers == Keys.Shift)
                mpl = 5;

            int newValue = hScrollBar1.Value - _renderEngine.GridUnitSize().X * mpl;
            if (newValue > hScrollBar1.Maximum)
                newValue = hScrollBar1.Maximum;
            if (newValue < hScrollBar1.Minimum)
                newValue = hScrollBar1.Minimum;
            hScrollBar1.Value = newValue;

            _renderEngine.HorizontalScroll = newValue;
            return;
        }

        /// <summary>
        /// Same as ActionLeft in the opposite direction.
        /// </summary>
        private void ActionRight(KeyEventArgs e)
        {
            int mpl = 1;
            if (e.Modifiers == Keys.Shift)
                mpl = 5;

            int newValue = hScrollBar1.Value + _renderEngine.GridUnitSize().X * mpl;
            if (newValue > hScrollBar1.Maximum)
                newValue = hScrollBar1.Maximum;
            if (newValue < hScrollBar1.Minimum)
                newValue = hScrollBar1.Minimum;
            hScrollBar1.Value = newValue;
            _renderEngine.HorizontalScroll = newValue;
            return;
        }

        /// <summary>
        /// Vertical step using the grid unit's Y size.
        /// </summary>
        private void ActionUp(KeyEventArgs e)
        {
            int mpl = 1;
            if (e.Modifiers == Keys.Shift)
                mpl = 5;
            int newValue = vScrollBar1.Value - _renderEngine.GridUnitSize().Y * mpl;
            if (newValue > vScrollBar1.Maximum)
                newValue = vScrollBar1.Maximum;
            if (newValue < vScrollBar1.Minimum)
                newValue = vScrollBar1.Minimum;
            vScrollBar1.Value = newValue;
            _renderEngine.VerticalScroll = newValue;
            return;
        }

        /// <summary>
        /// Downward counterpart of ActionUp.
        /// </summary>
        private void ActionDown(KeyEventArgs e)
        {
            int mpl = 1;
            if (e.Modifiers == Keys.Shift)
                mpl = 5;
            int newValue = vScrollBar1.Value + _renderEngine.GridUnitSize().Y * mpl;
            if (newValue > vScrollBar1.Maximum)
                newValue = vScrollBar1.Maximum;
            if (newValue < vScrollBar1.Minimum)
                newValue = vScrollBar1.Minimum;
            vScrollBar1.Value = newValue;
            _renderEngine.VerticalScroll = newValue;
            return;
        }
        #endregion

        #region Mouse Handling
        #region Mouse movement
        /// <summary>
        /// Leaving the drawing area ends any pan, so the view does not jump when the pointer
        /// returns.
        /// </summary>
        private void PB_DrawingArea_MouseLeave(object sender, EventArgs e)
        {
            if (MousePanning)
            {
                MousePanning = false;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// While panning, the new offset is the start offset plus the travel from the anchor
        /// divided by the scale, so dragging left moves the view right. Example: anchor X 300,
        /// pointer at 200 and scale 2 add 50 world units. AutoRedraw is off while both axes are
        /// set, and one Refresh follows.
        /// </summary>
        private void PB_DrawingArea_MouseMove(object sender, MouseEventArgs e)
        {
            // Mouse panning drag the drawing area
            if (MousePanning)
            {
                if (MousePanFirstX == -1) MousePanFirstX = e.X;
                if (MousePanFirstY == -1) MousePanFirstY = e.Y;
                _renderEngine.AutoRedraw = false;

                int HdifPx = MousePanFirstX - e.X;
                HdifPx = (int)(HdifPx / _renderEngine.ViewData.HVScreenScale);
                int NewH = HdifPx + MousePanScrollFirstH;
                if (NewH > hScrollBar1.Maximum) NewH = hScrollBar1.Maximum;
                if (NewH < hScrollBar1.Minimum) NewH = hScrollBar1.Minimum;
                hScrollBar1.Value = NewH;
                _renderEngine.HorizontalScroll = NewH;

                int VdifPx = MousePanFirstY - e.Y;
                VdifPx = (int)(VdifPx / _renderEngine.ViewData.HVScreenScale);
                int NewV = VdifPx + MousePanScrollFirstV;
                if (NewV < vScrollBar1.Minimum) NewV = vScrollBar1.Minimum;
                if (NewV > vScrollBar1.Maximum) NewV = vScrollBar1.Maximum;
                vScrollBar1.Value = NewV;
                _renderEngine.VerticalScroll = NewV;

                _renderEngine.AutoRedraw = true;
                PB_DrawingArea.Refresh();
                PB_Minimap.Refresh();
            }
            // A left-button drag also draws the rubber-band rectangle at the same time.
            if (bHaveMouse) PB_DrawingArea_MouseMoveRubberBanding(sender, e);
        }
        #endregion

        #region Clicks and MouseWheel
        /// <summary>
        /// The order matters. Drawing is suspended and the form hidden while the saved placement is
        /// restored, texts and the task properties controller are created, the engines are sized,
        /// and the option groups and control values are filled. Only after that is f_initlaised
        /// set, so that earlier size and splitter events do nothing. A full redraw follows before
        /// the form is shown.
        /// </summary>
        private void frm_Main_Load(object sender, EventArgs e)
        {
            DrawingControl.SuspendDrawing(this);
            this.Visible = false;
            SetFormSizeAndPosition();
            this.LocalControlHasFocus = false;


            // The compact view starts hidden; filling the control values below may open it again
            // from the view definition.
            splitContainerNetworkDisplayArea.Panel2Collapsed = true;

            // In the Normal state the height is capped at the primary screen's working area.
            if (WindowState == FormWindowState.Normal)
                if (Height > Screen.PrimaryScreen.WorkingArea.Height)
                    Height = Screen.PrimaryScreen.WorkingArea.Height;

            PopulateTextFields();

            if (_renderEngine != null)
                _renderEngine.SetDrawingArea(PB_DrawingArea.ClientSize.Height, PB_DrawingArea.ClientSize.Width);
            if (Managers.CompactRenderEngine != null)
                Managers.CompactRenderEngine.SetDrawingArea(pb_CompactView.ClientSize.Height, pb_CompactView.ClientSize.Width);
            TC_propertyDialogs.Top = TC_propertyDialogs.Top - 10; // message date box at the head of display area - no longer needed 

            // The grouping controls are set up before the first full layout pass.
            groupControls1.Initalise();
            ResizeScrollBars();
            PopulateDynamicGroups();
            PopulateControlOptionValues();

            // Restores the right panel width from Settings. Example: container width 1200, saved
            // width 300 and splitter width 4 give a distance of 1200 - (300 - 2) = 902. Panel2 is
            // the fixed panel, so it keeps this width when the form is resized.
            splitContainer_LR.SplitterDistance = splitContainer_LR.Width - (Settings.Default.RightPanelSize - (splitContainer_LR.SplitterWidth / 2));
            //  These will run unebelieveable fast when the props changed listeners are in place. suppress listeners until updte complete
            f_suppressEvents = true;

            // The saved index of the tab last open.
            int selected = CurViewDef.SelectedToolPanel;
            // Passing through index 2 first means the final assignment always differs from the
            // designer's starting index 0. SelectedIndexChanged therefore fires for every saved
            // value, 0 included.
            if (selected != 2) TC_propertyDialogs.SelectedIndex = 2;
            TC_propertyDialogs.SelectedIndex = selected;
            // Page guides show only on the print tab, as the toolbar buttons set it.
            _PrntLayout.InPreviewMode = selected == 2;


            // From here on, SizeChanged and SplitterMoved carry out layout.
            f_initlaised = true;
            // Rescales fonts and images and lays out every panel once with the restored sizes.
            ForceFullUIRedaw();
            f_suppressEvents = false;

            // Run again with events no longer suppressed. It reloads the tab button icons, marks
            // the active one and stores the selected panel.
            TC_properties_SelectedIndexChanged(null, null);

            // Drawing resumes only now, so the intermediate layouts are never shown.
            DrawingControl.ResumeDrawing(this);
            this.Visible = true;

        }

        /// <summary>
        /// Normal and any other saved state restore the size, with a floor of 200 x 150, and a
        /// location clamped to non-negative values. If less than 30% of the window lands on any
        /// screen, it moves 50 px inside a screen's working area. The Maximized state sets the
        /// location before maximizing, so the window maximizes where it was. Finally the size is
        /// capped at the working area of the screen holding the location.
        /// </summary>
        private void SetFormSizeAndPosition()
        {
            this.SuspendLayout();
            if (Settings.Default.frm_mainWindowState == FormWindowState.Normal)
            {
                WindowState = FormWindowState.Normal;
                Size WindowSize = Settings.Default.frm_mainSize;
                // Example: a saved width of 120 becomes 200.
                if (WindowSize.Width > 200)
                    this.Width = WindowSize.Width;
                else
                    this.Width = 200;
                if (WindowSize.Height > 150)
                    this.Height = WindowSize.Height;
                else
                    this.Height = 150;

                Point TopLeft = Settings.Default.frm_location;
                if (TopLeft.X < 0) TopLeft.X = 0;
                if (TopLeft.Y < 0) TopLeft.Y = 0;
                this.Location = TopLeft;

                // increased robustness August 2016 - where file read is wrong, form could get lost outside the screens
                int screen = 0;
                if (!IsOnScreen(this, 0.3, out screen))
                {
                    Screen tscrn = Screen.AllScreens[screen];
                    this.Location = new Point(tscrn.WorkingArea.Left + 50, tscrn.WorkingArea.Top + 50);
                }
            }

            else if (Settings.Default.frm_mainWindowState == FormWindowState.Maximized)
            {
                Point TopLeft = Settings.Default.frm_location;
                if (TopLeft.X < 0) TopLeft.X = 0;
                if (TopLeft.Y < 0) TopLeft.Y = 0;
                this.Location = TopLeft;
                this.WindowState = FormWindowState.Maximized;
            }
            else
            {
                this.WindowState = FormWindowState.Normal;
                Size WindowSize = Settings.Default.frm_mainSize;
                if (WindowSize.Width > 200)
                    this.Width = WindowSize.Width;
                else
                    this.Width = 200;
                if (WindowSize.Height > 150)
                    this.Height = WindowSize.Height;
                else
                    this.Height = 150;

                Point TopLeft = Settings.Default.frm_location;
                if (TopLeft.X < 0) TopLeft.X = 0;
                if (TopLeft.Y < 0) TopLeft.Y = 0;
                this.Location = TopLeft;

                // increased robustness August 2016 - where file read is wrong, form could get lost outside the screens
                int screen = 0;
                if (!IsOnScreen(this, 0.3, out screen))
                {
                    Screen tscrn = Screen.AllScreens[screen];
                    this.Location = new Point(tscrn.WorkingArea.Left + 50, tscrn.WorkingArea.Top + 50);
                }
            }
            // The final cap applies in all three cases.
            Size ScreenBounds = Screen.GetWorkingArea(Location).Size;
            if (this.Height > ScreenBounds.Height) this.Height = ScreenBounds.Height;
            if (this.Width > ScreenBounds.Width) this.Width = ScreenBounds.Width;
            this.ResumeLayout();
        }

        /// <summary>
        /// Tests if a control is on screen
        /// </summary>
        /// <param name="cntrl">Control to check</param>
        /// <param name="MinPercentOnScreen">Between 0 (any over lap) and 1 - Total contained</param>
        /// <param name="ScreenNumber">Out - which screen is it on</param>
        /// <returns>true if Control IS on screen</returns>
        public bool IsOnScreen(Control cntrl, double MinPercentOnScreen, out int ScreenNumber)
        {
            // Adds up the areas where the control's rectangle meets each screen's working area and
            // compares the total with the control's area times the fraction. Example: a 1000 x 500
            // form with 0.3 needs 150000 overlapping pixels. ScreenNumber becomes the screen whose
            // overlap beats the running total, and it stays the first screen when nothing
            // overlaps.
            double biggestIntersection = 0;
            ScreenNumber = Screen.AllScreens.GetLowerBound(0);
            Rectangle FormRect = new Rectangle(cntrl.Location, cntrl.Size);
            for (int SNo = Screen.AllScreens.GetLowerBound(0); SNo <= Screen.AllScreens.GetUpperBound(0); SNo++)
            {
                Screen Screen = Screen.AllScreens[SNo];
                Rectangle OverlapRect = Rectangle.Intersect(FormRect, Screen.WorkingArea);
                if (OverlapRect.Width != 0 & OverlapRect.Height != 0)
                {
                    if (biggestIntersection < OverlapRect.Width * OverlapRect.Height)
                        ScreenNumber = SNo;
                    biggestIntersection += OverlapRect.Width * OverlapRect.Height;
                }
            }
            return (biggestIntersection >= FormRect.Width * FormRect.Height * MinPercentOnScreen);
        }

        /// <summary>
        /// Ignored until Load finishes. After that, it rescales icons and view controls, stacks the
        /// toolbars again and redraws.
        /// </summary>
        private void frm_Main_SizeChanged(object sender, EventArgs e)
        {
            if (!f_initlaised) return;
            ScaleChildControls(this.Controls);
            ResizeToolBars();
            ForceRedaw();
        }

        /// <summary>
        /// Stacks the upper toolbar, minimap panel, lower toolbar and tab control from top to
        /// bottom. The lower toolbar's icons are resized to the current icon size, and its height
        /// is matched to the upper one.
        /// </summary>
        private void ResizeToolBars()
        {
            int panTopToolstripHeight = toolStripUpper.Bottom - pnl_minimap.Top;

            pnl_minimap.Top = toolStripUpper.Bottom;
            toolStripLower.Top = pnl_minimap.Bottom;

            int icnWidth = Managers.ViewManager.IconsizeValue;
            // The lower toolbar's image size changes only when the icon size does.
            if (toolStripLower.ImageScalingSize.Height != icnWidth)
            {
                toolStripLower.ImageScalingSize = new Size(icnWidth, icnWidth);
                toolStripLower.Height = toolStripUpper.Height;
            }
            toolStripLower.Width = toolStripLower.Parent.Width;
            TC_propertyDialogs.Top = toolStripLower.Bottom;
        }

        /// <summary>
        /// Reloads the images at the current icon size and then lays out the drawing area. The
        /// picture box fills the panel less a strip of icon width on the right and bottom, and the
        /// small buttons sit right to left on the bottom row. Example: panel 1000 x 700 and icon 24
        /// give a 976 x 676 picture box, a vertical bar at 976 and buttons at 976, 952, 928 and
        /// 904, leaving a horizontal bar 904 wide.
        /// </summary>
        private void ScaleChildControls(Control.ControlCollection ParentControls)
        {
            RescaleToolStrip(toolStripUpper);
            RescaleToolStrip(toolStripLower);
            // search group of controls
            SetimageByControlType(pnl_find_search.Controls);

            // Print layout group of controls
            SetimageByControlType(pNetPrintLayout1.Controls);
            // The icon is looked up as "Information" plus the current icon size suffix.
            Icon Inf = GetIconForScale("Information", Managers.ViewManager.Iconsize);
            pNetPrintLayout1.ResizeIcons(Inf);

            // Display area 
            // sizing handled by SplitContainer - not here.
            Size size = splitContainerNetworkDisplayArea.Panel1.ClientSize;
            int cntrlWidth = Managers.ViewManager.IconsizeValue;

            // The progress strip sits under the right panel and is one icon tall. The right panel
            // shrinks by the same amount.
            if (ProgressStatus.Height != cntrlWidth)
            {
                panel_right.Height = splitContainer_LR.Panel2.ClientSize.Height - cntrlWidth;
                ProgressStatus.Height = cntrlWidth;
                ProgressStatus.Top = splitContainer_LR.Panel2.ClientSize.Height - cntrlWidth;
            }

            // Each block below runs only when its size differs from the current icon size, so
            // unchanged controls are left where they are.
            int drawWidth = size.Width - cntrlWidth;
            if (PB_DrawingArea.Width != drawWidth)
            {
                PB_DrawingArea.Top = 1;
                PB_DrawingArea.Left = 1;
                PB_DrawingArea.Width = drawWidth;
                PB_DrawingArea.Height = size.Height - cntrlWidth;
            }

            if (vScrollBar1.Width != cntrlWidth)
            {
                vScrollBar1.Width = cntrlWidth;
                vScrollBar1.Left = drawWidth;
                vScrollBar1.Height = size.Height - cntrlWidth;
                SetimageForControlType(btn_DualScroll);
                btn_DualScroll.Left = drawWidth;
                drawWidth = drawWidth - cntrlWidth;


                SetimageForControlType(show_compactQ);
                show_compactQ.Left = drawWidth;
                drawWidth = drawWidth - cntrlWidth;

                SetimageForControlType(ResetCompactQ);
                ResetCompactQ.Left = drawWidth;
                drawWidth = drawWidth - cntrlWidth;

                SetimageForControlType(LockSelectionQ);
                LockSelectionQ.Left = drawWidth;
            }

            if (hScrollBar1.Height != cntrlWidth)
            {
                hScrollBar1.Height = cntrlWidth;
                hScrollBar1.Top = size.Height - cntrlWidth;
                hScrollBar1.Width = drawWidth;
            }

            // Marks the active tab's toolbar button again, because the images were just replaced
            // with unmarked ones.
            ApplyTabSelectionHighlight();
        }

        /// <summary>
        /// Walks the whole control tree, handling children before their parent.
        /// </summary>
        private void SetimageByControlType(Control.ControlCollection cntrlCol)
        {
            foreach (Control cntrl in cntrlCol)
            {
                if (cntrl.HasChildren) SetimageByControlType(cntrl.Controls); // recursive
                SetimageForControlType(cntrl);
            }
        }

        /// <summary>
        /// Applys the correct images depending on control style
        /// </summary>
        /// <param name="cntrl">control to edit</param>
        private void SetimageForControlType(Control cntrl)
        {
            // Matches on the exact runtime type name, so subclasses of Button or ToolStrip are not
            // matched. A Button's string Tag names its image, and the current icon size suffix is
            // appended. Buttons without a Tag keep their image.
            string s = cntrl.GetType().Name;
            switch (cntrl.GetType().Name)
            {
                case "Button":
                    Button tBTn = cntrl as Button;
                    if (String.IsNullOrWhiteSpace(tBTn.Tag as string)) return;
                    tBTn.Image = GetImageForScale((string)tBTn.Tag);
                    break;
                case "ToolStrip":
                    RescaleToolStrip(cntrl);
                    break;
            }
        }

        /// <summary>
        /// The control has to be a ToolStrip. Items with a string Tag get the matching image at the
        /// current size, and the rest are left alone.
        /// </summary>
        private void RescaleToolStrip(Control Cntrl)
        {
            ToolStrip ts = Cntrl as ToolStrip;
            foreach (ToolStripItem TSI in ts.Items)
            {
                if (String.IsNullOrWhiteSpace(TSI.Tag as string)) continue;
                TSI.Image = GetImageForScale((string)TSI.Tag);
            }
        }

        /// <summary>
        /// Moves both bars forward by a twentieth of their range, stopping at the maximum. Example:
        /// Maximum 2000 gives a step of 100. The Scroll handlers are called by hand because setting
        /// Value does not raise Scroll.
        /// </summary>
        private void btn_DualScroll_Click(object sender, EventArgs e)
        {
            int VScrollStep = vScrollBar1.Maximum / 20;
            if (vScrollBar1.Value + VScrollStep < vScrollBar1.Maximum)
                vScrollBar1.Value = vScrollBar1.Value + VScrollStep;
            else
                vScrollBar1.Value = vScrollBar1.Maximum;
            ScrollEventArgs SEA = new ScrollEventArgs(ScrollEventType.SmallIncrement, vScrollBar1.Value);
            vScrollBar1_Scroll(null, SEA);

            int HScrollStep = hScrollBar1.Maximum / 20;
            if (hScrollBar1.Value + HScrollStep < hScrollBar1.Maximum)
                hScrollBar1.Value = hScrollBar1.Value + HScrollStep;
            else
                hScrollBar1.Value = hScrollBar1.Maximum;
            ScrollEventArgs SEA2 = new ScrollEventArgs(ScrollEventType.SmallIncrement, hScrollBar1.Value);
            hScrollBar1_Scroll(null, SEA2);
        }

        /// <summary>
        /// Passes the new offset to the engine. Code that sets the bar's Value also calls this
        /// handler directly.
        /// </summary>
        private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            _renderEngine.VerticalScroll = e.NewValue;
        }

        private void hScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            _renderEngine.HorizontalScroll = e.NewValue;
        }

        /// <summary>
        /// A middle click starts or stops panning in the main view, recording the current scroll
        /// offsets as the pan origin.
        /// </summary>
        private void PB_DrawingArea_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Middle)
            {
                if (!MousePanning)
                {
                    MousePanning = true;
                    MousePanFirstX = -1;
                    MousePanFirstY = -1;
                    MousePanScrollFirstH = hScrollBar1.Value;
                    MousePanScrollFirstV = vScrollBar1.Value;
                    this.Cursor = Cursors.NoMove2D;
                }
                else
                {
                    MousePanning = false;
                    this.Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Leaving the compact view also ends a pan.
        /// </summary>
        private void pb_CompactView_MouseLeave(object sender, EventArgs e)
        {
            if (MousePanning)
            {
                MousePanning = false;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// The main view and the minimap both zoom the main engine, and the compact view zooms its
        /// own engine. Elsewhere the wheel does nothing.
        /// </summary>
        private void Form_MouseWheel(object sender, MouseEventArgs e)
        {
            var zone = FindMouseZone(e);
            switch (zone)
            {
                case FormAreas.MainDisplay:
                case FormAreas.Minimap:
                    PBDrawingArea_MouseWheel(e);
                    break;
                case FormAreas.CompactDispaly:
                    pb_CompactView_MouseWheel(e);
                    break;
                case FormAreas.Other:
                    break;
            }
        }

        /// <summary>
        /// One step of the scale index per wheel event, whatever the size of Delta.
        /// </summary>
        private void PBDrawingArea_MouseWheel(MouseEventArgs e)
        {
            if (e.Delta > 0)
                this._renderEngine.ScaleIndex += 1;
            else
                this._renderEngine.ScaleIndex -= 1;
        }

        /// <summary>
        /// Wheel coordinates are relative to the form, so they are converted to screen coordinates
        /// before the zone tests.
        /// </summary>
        private FormAreas FindMouseZone(MouseEventArgs e)
        {
            Point MS = PointToScreen(e.Location);
            return FindMouseZone(MS);
        }

        /// <summary>
        /// Tests the main view, the compact view and then the minimap, all as screen rectangles of
        /// their client areas. The first match wins.
        /// </summary>
        private FormAreas FindMouseZone(Point MS)
        {
            Rectangle MainScreen = PB_DrawingArea.RectangleToScreen(PB_DrawingArea.ClientRectangle);
            if ((MS.X >= MainScreen.Left && MS.Y > MainScreen.Top && MS.X <= MainScreen.Left + MainScreen.Width && MS.Y <= MainScreen.Top + MainScreen.Height))
            {
                return FormAreas.MainDisplay;
            }
            Rectangle CompactScreen = pb_CompactView.RectangleToScreen(pb_CompactView.ClientRectangle);
            if ((MS.X >= CompactScreen.Left && MS.Y >= CompactScreen.Top && MS.X <= CompactScreen.Left + CompactScreen.Width && MS.Y <= CompactScreen.Height + CompactScreen.Top))
            {
                return FormAreas.CompactDispaly;
            }
            Rectangle MiniMapArea = PB_Minimap.RectangleToScreen(PB_Minimap.ClientRectangle);
            if ((MS.X >= MiniMapArea.Left && MS.Y >= MiniMapArea.Top && MS.X <= MiniMapArea.Left + MiniMapArea.Width && MS.Y <= MiniMapArea.Height + MiniMapArea.Top))
            {
                return FormAreas.Minimap;
            }
            return FormAreas.Other;
        }

        /// <summary>
        /// Keeps the compact engine's drawing size equal to the picture box whenever the panel
        /// opens, closes or is resized.
        /// </summary>
        private void pb_CompactView_SizeChanged(object sender, EventArgs e)
        {
            if (Managers.CompactRenderEngine != null)
                Managers.CompactRenderEngine.SetDrawingArea(pb_CompactView.ClientSize.Height, pb_CompactView.ClientSize.Width);
        }

        /// <summary>
        /// Same one-step zoom as the main view, applied to the compact engine.
        /// </summary>
        private void pb_CompactView_MouseWheel(MouseEventArgs e)
        {
            if (e.Delta > 0)
                Managers.CompactRenderEngine.ScaleIndex += 1;
            else
                Managers.CompactRenderEngine.ScaleIndex -= 1;
        }

        /// <summary>
        /// Middle-click pan toggle for the compact view, taking its start offsets from the compact
        /// engine.
        /// </summary>
        private void pb_CompactView_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Middle)
            {
                if (!MousePanning)
                {
                    MousePanning = true;
                    MousePanFirstX = -1;
                    MousePanFirstY = -1;
                    MousePanScrollFirstH = Managers.CompactRenderEngine.HorizontalScroll;
                    MousePanScrollFirstV = Managers.CompactRenderEngine.VerticalScroll;
                    this.Cursor = Cursors.NoMove2D;
                }
                else
                {
                    MousePanning = false;
                    this.Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Same pan arithmetic as the main view. The compact view has no scroll bars, so the
        /// offsets are passed to the engine without clamping.
        /// </summary>
        private void pb_CompactView_MouseMove(object sender, MouseEventArgs e)
        {
            PNRenderEngine pnrend = Managers.CompactRenderEngine;
            if (pnrend == null) return;
            // Mouse panning drag the drawing area
            if (MousePanning)
            {
                if (MousePanFirstX == -1) MousePanFirstX = e.X;
                if (MousePanFirstY == -1) MousePanFirstY = e.Y;
                pnrend.AutoRedraw = false;

                int HdifPx = MousePanFirstX - e.X;
                HdifPx = (int)(HdifPx / pnrend.ViewData.HVScreenScale);
                int NewH = HdifPx + MousePanScrollFirstH;
                pnrend.HorizontalScroll = NewH;

                int VdifPx = MousePanFirstY - e.Y;
                VdifPx = (int)(VdifPx / pnrend.ViewData.HVScreenScale);
                int NewV = VdifPx + MousePanScrollFirstV;
                pnrend.VerticalScroll = NewV;

                pnrend.AutoRedraw = true;
                pb_CompactView.Refresh();
            }
        }

        /// <summary>
        /// All drawing of the main view is done by the engine onto the paint Graphics.
        /// </summary>
        private void PB_DrawingArea_Paint(object sender, PaintEventArgs e)
        {
            _renderEngine.DrawGridToScreen(e.Graphics);
        }

        /// <summary>
        /// Marshals on ProgressStatus, stores the text and repaints the bar at once.
        /// </summary>
        internal void UpdateStatus(string Text)
        {
            if (ProgressStatus.InvokeRequired)
            {
                TextParamDel D = new TextParamDel(UpdateStatus);
                Invoke(D, new object[] { Text });
            }
            else
            {
                StatusLableText = Text;
                UpdateStatusBar();
            }
        }

        /// <summary>
        /// Paints with CreateGraphics outside the Paint event, so any repaint of the box wipes it.
        /// ResizeEnd and ForceRedaw therefore call this again. Example: width 300 at 40% fills 120
        /// px green and the rest in the control colour, with the text centred over both.
        /// </summary>
        private void UpdateStatusBar()
        {
            Graphics gr = ProgressStatus.CreateGraphics();

            int pb = (int)(ProgressStatus.Width * ((float)StatusLabelPercentComplete / 100));
            gr.FillRectangle(Brushes.PaleGreen, 0, 0, pb, ProgressStatus.Height);
            gr.FillRectangle(SystemBrushes.Control, pb, 0, ProgressStatus.Width - pb, ProgressStatus.Height);
            Point Pos = new Point(
                (int)(ProgressStatus.Width / 2 - gr.MeasureString(StatusLableText, SystemFonts.DefaultFont).Width / 2),
                (int)(ProgressStatus.Height / 2 - gr.MeasureString(StatusLableText, SystemFonts.DefaultFont).Height / 2));
            gr.DrawString(StatusLableText, SystemFonts.DefaultFont, Brushes.Black, Pos);
        }

        /// <summary>
        /// Keeps the current text and redraws the bar at the new percentage through UpdateStatus,
        /// which handles thread marshalling.
        /// </summary>
        internal void SetStatusLabelProgress(int Percent)
        {
            StatusLabelPercentComplete = Percent;
            UpdateStatus(StatusLableText);
        }

        /// <summary>
        /// The image is drawn at the minimap's origin on the next paint; this method does not
        /// repaint.
        /// </summary>
        public void setMiniMapBackground(Image Img)
        {
            MinimapThumbnail = Img;
        }

        private void PB_Minimap_Paint(object sender, PaintEventArgs e)
        {
            UpdateMinimap(e.Graphics);
        }

        /// <summary>
        /// The scale factor is the larger of the two world-to-minimap ratios, so the whole page
        /// fits. Example: world 4000 x 2000 and minimap 200 x 200 give ratios 20 and 10, so rat is
        /// 20 and the page outline is 200 x 100. The red rectangle marks the visible part of the
        /// world.
        /// </summary>
        private void UpdateMinimap(Graphics g)
        {
            float rat1 = (float)_REV.WorldPageSize.Width / (float)_REV.MinimapImageAreaSize.Width;
            float rat2 = (float)_REV.WorldPageSize.Height / (float)_REV.MinimapImageAreaSize.Height;
            float rat = 0;
            if (rat1 > rat2)
            {
                rat = rat1;
            }
            else
            {
                rat = rat2;
            }
            // An empty world gives zero ratios, and 1 is then used instead.
            if (rat == 0) rat = 1;

            if (MinimapThumbnail == null)
            {
                g.FillRectangle(Brushes.White,
                    0f, 0f, (float)(_REV.WorldPageSize.Width / rat),
                    (float)(_REV.WorldPageSize.Height / rat));
            }
            else
            {
                g.DrawImage(MinimapThumbnail, 0, 0);
            }
            Pen Tpen = new Pen(Color.Red);
            float wth = PB_DrawingArea.ClientSize.Width / (float)rat;
            float hht = PB_DrawingArea.ClientSize.Height / (float)rat;
            // Example: HorScroll 1000 and client width 800 give wth 40 and VwX (1000 - 20) / 20 =
            // 49, with a drawn width of 40 / HVScreenScale.
            float VwX = (_REV.HorScroll - wth / 2f) / rat1;
            float VwY = (_REV.VertScroll - hht / 2f) / rat2;

            g.DrawRectangle(Tpen, VwX, VwY, wth / _REV.HVScreenScale, hht / _REV.HVScreenScale);
            Tpen.Dispose();
        }

        /// <summary>
        /// Only the engine's scale is set here; the engine reports the change back through
        /// DisplayScaleChanged.
        /// </summary>
        private void hScrollBarZoom_Scroll(object sender, ScrollEventArgs e)
        {
            _renderEngine.ScaleIndex = hScrollBarZoom.Value;
        }

        /// <summary>
        /// A double-click on the minimap returns to the origin at 1:1 zoom.
        /// </summary>
        private void PB_Minimap_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ResetViewControls(true);
        }

        /// <summary>
        /// With HardReset false nothing changes. A hard reset sets the bars, the zoom bar, the
        /// shared view data and the engine scale back to the origin at the 1:1 index.
        /// </summary>
        internal void ResetViewControls(bool HardReset)
        {
            if (hScrollBar1.InvokeRequired)
            {
                BoolArgument B = new BoolArgument(ResetViewControls);
                Invoke(B, new object[] { HardReset });
                return;
            }
            if (HardReset)
            {
                hScrollBar1.Value = hScrollBar1.Minimum;
                vScrollBar1.Value = vScrollBar1.Minimum;
                hScrollBarZoom.Value = PNRenderEngine.EqualityScaleIndx;
                _REV.HorScroll = hScrollBar1.Minimum;
                _REV.VertScroll = vScrollBar1.Minimum;
                _renderEngine.ScaleIndex = PNRenderEngine.EqualityScaleIndx;
            }
        }

        /// <summary>
        /// A press inside the red view rectangle starts dragging it. A press elsewhere leaves
        /// panning off, so MouseUp treats it as a jump to that point.
        /// </summary>
        private void PB_Minimap_MouseDown(object sender, MouseEventArgs e)
        {
            if (ScreenRectangleHitTest(e.X, e.Y))
            {
                MousePanning = true;
                MousePanFirstX = -1;
                MousePanFirstY = -1;
            }
            else
            {
                MousePanning = false;
                MousePanFirstX = -1;
                MousePanFirstY = -1;
            }
        }

        /// <summary>
        /// The tested rectangle starts at HorScroll / rat1, VertScroll / rat2 and extends by the
        /// client size divided by each ratio and by HVScreenScale. Example: HorScroll 1000 and rat1
        /// 20 put the left edge at 50.
        /// </summary>
        private bool ScreenRectangleHitTest(int x, int y)
        {
            float rat1 = (float)_REV.WorldPageSize.Width / (float)_REV.MinimapImageAreaSize.Width;
            float rat2 = (float)_REV.WorldPageSize.Height / (float)_REV.MinimapImageAreaSize.Height;
            float rat = 0;

            if (rat1 > rat2)
            {
                rat = rat1;
            }
            else
            {
                rat = rat2;
            }
            float wth = PB_DrawingArea.ClientSize.Width / (float)rat1;
            float hht = PB_DrawingArea.ClientSize.Height / (float)rat2;
            float VwX = _REV.HorScroll / (float)rat1;
            float VwY = _REV.VertScroll / (float)rat2;
            if (VwX > x) return false;
            if (VwY > y) return false;
            if (wth / _REV.HVScreenScale + VwX < x) return false;
            if (hht / _REV.HVScreenScale + VwY < y) return false;

            return true;
        }

        /// <summary>
        /// Drag of the view rectangle. Each move adds the minimap pixel travel times the world
        /// units per pixel to the current scroll, then moves the anchor to the pointer, so each
        /// event adds only its own step. Example: 3 px right with rat1 20 adds 60.
        /// </summary>
        private void PB_Minimap_MouseMove(object sender, MouseEventArgs e)
        {
            if (!MousePanning) return;
            float rat = 0;
            float rat1 = (float)_REV.WorldPageSize.Width / (float)_REV.MinimapImageAreaSize.Width;
            float rat2 = (float)_REV.WorldPageSize.Height / (float)_REV.MinimapImageAreaSize.Height;

            if (rat1 > rat2)
            {
                rat = rat1;
            }
            else
            {
                rat = rat2;
            }

            if (MousePanFirstX == -1) MousePanFirstX = e.X;
            if (MousePanFirstY == -1) MousePanFirstY = e.Y;
            float HdifPx = e.X - MousePanFirstX;
            HdifPx *= rat1;
            int NewH = (int)HdifPx + hScrollBar1.Value;
            if (NewH > hScrollBar1.Maximum) NewH = hScrollBar1.Maximum;
            else if (NewH < 0) NewH = 0;
            else hScrollBar1.Value = NewH;
            _REV.HorScroll = NewH;

            float VdifPx = e.Y - MousePanFirstY;
            VdifPx *= rat2;
            int NewV = (int)VdifPx + vScrollBar1.Value;
            if (NewV < 0) NewV = 0;
            else if (NewV > vScrollBar1.Maximum) NewV = vScrollBar1.Maximum;
            else vScrollBar1.Value = NewV;
            _REV.VertScroll = NewV;

            MousePanFirstX = e.X;
            MousePanFirstY = e.Y;

            // _REV is written directly rather than through the engine, so both views are refreshed
            // here.
            PB_Minimap.Refresh();
            PB_DrawingArea.Refresh();
        }

        /// <summary>
        /// Ends a rectangle drag, or else jumps the view. The click point times the ratio becomes
        /// the new scroll offset, clamped to the bar ranges. Example: a click at (50, 30) with rat
        /// 20 scrolls to (1000, 600).
        /// </summary>
        private void PB_Minimap_MouseUp(object sender, MouseEventArgs e)
        {
            if (MousePanning)
            {
                MousePanning = false;
                MousePanFirstX = -1;
                MousePanFirstY = -1;
            }
            else
            {
                float rat = 0f;
                float rat1 = (float)_REV.WorldPageSize.Width / (float)_REV.MinimapImageAreaSize.Width;
                float rat2 = (float)_REV.WorldPageSize.Height / (float)_REV.MinimapImageAreaSize.Height;


                if (rat1 > rat2)
                {
                    rat = rat1;
                }
                else
                {
                    rat = rat2;
                }

                float x = e.X;
                x *= rat;
                float y = e.Y;
                y *= rat;

                if (x > hScrollBar1.Maximum) x = hScrollBar1.Maximum;
                if (x < hScrollBar1.Minimum) x = hScrollBar1.Minimum;
                hScrollBar1.Value = (int)x;
                _REV.HorScroll = (int)x;
                if (y > vScrollBar1.Maximum) y = vScrollBar1.Maximum;
                if (y < vScrollBar1.Minimum) y = vScrollBar1.Minimum;
                vScrollBar1.Value = (int)y;
                _REV.VertScroll = (int)y;
                PB_Minimap.Refresh();
                PB_DrawingArea.Refresh();
            }
        }
        #endregion

        #endregion

        #region Form malarky

        private void frm_Main_Shown(object sender, EventArgs e)
        {
            // Under Mono the split container of a form hidden during Load gets its final size only
            // once shown, so the right-hand panels are sized again here.
            splitContainer_LR_SplitterMoved(null, null);
            // Focus goes to the form so the first keystrokes reach the form-level key handlers.
            this.Focus();
            // Marks the active tab's button once the final image sizes are in place.
            ApplyTabSelectionHighlight();
        }

        internal void ForceRedaw()
        {
            // Nested calls made while a redraw is running return at once, so anything that reaches
            // ForceRedaw from inside these refreshes does not recurse.
            if (m_forceRedrawInAction) return;

            if (this.InvokeRequired)
            {
                NoArguments NA = new NoArguments(ForceRedaw);
                this.Invoke(NA);
                return;
            }

            m_forceRedrawInAction = true;

            // The engine's drawing size is updated before the refresh, so the paint uses the
            // current client size.
            if (_renderEngine != null)
                _renderEngine.SetDrawingArea(PB_DrawingArea.ClientSize.Height, PB_DrawingArea.ClientSize.Width);

            PB_DrawingArea.Refresh();
            pb_CompactView.Refresh();
            PB_Minimap.Refresh();
            ResizeScrollBars();
            UpdateStatusBar();
            ResizePanelClipping();

            m_forceRedrawInAction = false;
        }

        /// <summary>
        /// Rescales fonts and images through ViewManager, lays out the view controls, toolbars and
        /// right panel again, and then redraws.
        /// </summary>
        internal void ForceFullUIRedaw()
        {
            if (this.InvokeRequired)
            {
                NoArguments NA = new NoArguments(ForceRedaw);
                this.Invoke(NA);
                return;
            }
            Managers.ViewManager.ScaleFontAndImages(this, null);
            ScaleChildControls(this.Controls);
            ResizeToolBars();
            splitContainer_LR_SplitterMoved(null, null);
            ForceRedaw();
        }
        #endregion

        #region Command Buttons

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            OnCommandRecieved("OpenTestData", null);
        }

        private void toolStripButton6_Click(object sender, EventArgs e)
        {
            OnCommandRecieved("SaveTestData", null);
        }

        /// <summary>
        /// Public so it can also be triggered from outside the toolbar. It asks the command
        /// subscriber to reload the open project.
        /// </summary>
        public void tsb_refreshData_click(object sender, EventArgs e)
        {
            OnCommandRecieved("RefreshOpenProject", null);
        }

        /// <summary>
        /// Re-applies every localized text after a language change. Because PopulateTextFields runs
        /// again, this also rebuilds the task properties controller and the search list.
        /// </summary>
        internal void DispalyTextForLangauge()
        {
            PopulateTextFields();
        }

        /// <summary>
        /// After the task-property chooser command returns, the Panel2 size handler is called to
        /// redraw with any changed property rows.
        /// </summary>
        private void tsb_ChooseTaskProperties_Click(object sender, EventArgs e)
        {
            OnCommandRecieved("ShowTaskProperties", null);
            splitContainer_LR_Panel2_SizeChanged(null, null);
        }

        private void tsbtn_ViewProperties_Click(object sender, EventArgs e)
        {
            OnCommandRecieved("ManageViews", null);
        }

        private void tsBtnImages_Click(object sender, EventArgs e)
        {
            OnCommandRecieved("ManageImages", null);
        }

        private void tsbtn_shapeManager_Click(object sender, EventArgs e)
        {
            OnCommandRecieved("ManageShapes", null);
        }

        private void cbo_log_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Leaving the print tab switches preview off and recalculates guides, which clears them
        /// from the views. Then the properties tab is shown.
        /// </summary>
        private void tsb_properties_Click(object sender, EventArgs e)
        {
            if (_PrntLayout.InPreviewMode)
            {
                _PrntLayout.InPreviewMode = false;
                pNetPrintLayout1_RedrawRequired("Leaving preview");
            }
            TC_propertyDialogs.SelectedIndex = 0;
        }

        /// <summary>
        /// The grouping controls' events are suppressed while the tab changes, so showing the tab
        /// does not count as an edit.
        /// </summary>
        private void tsb_TaskOrder_Click(object sender, EventArgs e)
        {
            if (_PrntLayout.InPreviewMode)
            {
                _PrntLayout.InPreviewMode = false;
                pNetPrintLayout1_RedrawRequired("Leaving preview");
            }
            groupControls1.SuppressEvents = true;
            TC_propertyDialogs.SelectedIndex = 3;
            groupControls1.SuppressEvents = false;
        }

        /// <summary>
        /// Same preview exit as the other tab buttons, then the links tab is shown.
        /// </summary>
        private void tsb_link_Click(object sender, EventArgs e)
        {
            if (_PrntLayout.InPreviewMode)
            {
                _PrntLayout.InPreviewMode = false;
                pNetPrintLayout1_RedrawRequired("Goto Links mode");
            }
            TC_propertyDialogs.SelectedIndex = 1;
        }

        #endregion

        #region Link panel
        /// <summary>
        /// Each link visibility option follows the same steps: store the checkbox in CurViewDef,
        /// rebuild the engine's link hit-detection map because the set of visible links changed,
        /// and redraw.
        /// </summary>
        private void chk_Show_Links_CheckedChanged(object sender, EventArgs e)
        {
            if (f_suppressEvents) return;
            CurViewDef.ShowLinks = chk_Show_Links.Checked;
            RedrawLinkDetectionGrid();
            ForceRedaw();
        }

        private void chk_Show_NonDrivingLinks_CheckedChanged(object sender, EventArgs e)
        {
            if (f_suppressEvents) return;
            CurViewDef.ShowNonDrivingLinks = chk_ShowNonDrivingLinks.Checked;
            RedrawLinkDetectionGrid();
            ForceRedaw();
        }

        private void chk_Show_Reflected_Links_CheckedChanged(object sender, EventArgs e)
        {
            if (f_suppressEvents) return;
            CurViewDef.ShowReflectedLinks = chk_ShowReflectedLinks.Checked;
            RedrawLinkDetectionGrid();
            ForceRedaw();
        }

        private void chk_Show_Implied_Links_CheckedChanged(object sender, EventArgs e)
        {
            if (f_suppressEvents) return;
            CurViewDef.ShowImpliedLinks = chk_Show_Implied_Links.Checked;
            RedrawLinkDetectionGrid();
            ForceRedaw();
        }

        private void chk_Show_Link_Type_CheckedChanged(object sender, EventArgs e)
        {
            if (f_suppressEvents) return;
            CurViewDef.ShowLinkType = chk_Show_Link_Type.Checked;
            RedrawLinkDetectionGrid();
            ForceRedaw();
        }

        private void chk_ShowOffChartLinks_CheckedChanged(object sender, EventArgs e)
        {
            if (f_suppressEvents) return;
            CurViewDef.ShowOffChartLinks = chk_ShowOffChartLinks.Checked;
            RedrawLinkDetectionGrid();
            ForceRedaw();
        }

        private void chk_Show_Arrows_CheckedChanged(object sender, EventArgs e)
        {
            if (f_suppressEvents) return;
            CurViewDef.ShowArrows = chk_Show_Arrows.Checked;
            RedrawLinkDetectionGrid();
            ForceRedaw();
        }

        /// <summary>
        /// Direct lines change the link geometry, so both engines recalculate their link layout
        /// before redrawing. The compact engine may be absent.
        /// </summary>
        private void chk_DrawLinesDirect_CheckedChanged(object sender, EventArgs e)
        {
            if (f_suppressEvents) return;
            CurViewDef.DrawLinksDirect = chk_DrawLinesDirect.Checked;
            _renderEngine.ReclalculateLinkLayout();
            if (Managers.CompactRenderEngine != null) Managers.CompactRenderEngine.ReclalculateLinkLayout();
            ForceRedaw();
        }

        /// <summary>
        /// The index is cast to the appearance enum, so it relies on the item order set in
        /// PopulateLinkOptions_Text. Focus then moves off the combo box. Other handlers call this
        /// with null arguments to re-apply the appearance and redraw, and such calls do nothing
        /// while f_suppressEvents is set.
        /// </summary>
        private void cbo_LinkcolourStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (f_suppressEvents) return;
            CurViewDef.LinkAppearance = (PowerNetViewDefinition.LinkDisplayStyle)cbo_LinkStyleMode.SelectedIndex;
            ForceRedaw();
            Chk_LinkStyles.Focus();
        }

        /// <summary>
        /// The decimal spinner value is stored as a float width, and focus leaves the spinner
        /// afterwards.
        /// </summary>
        private void NumLineWidth_ValueChanged(object sender, EventArgs e)
        {
            if (f_suppressEvents) return;
            CurViewDef.LinkLineWidth = (float)NumLineWidth.Value;
            ForceRedaw();
            chk_Show_Links.Focus();
        }

        private void chk_hideCompleted_CheckedChanged(object sender, EventArgs e)
        {
            if (f_suppressEvents) return;
            CurViewDef.HideCompletedLinks = chk_hideCompleted.Checked;
            RedrawLinkDetectionGrid();
            ForceRedaw();
        }

        /// <summary>
        /// Link style display changes only how links are drawn, so the hit-detection map is not
        /// rebuilt.
        /// </summary>
        private void chk_Show_LinkStyle_CheckedChanged(object sender, EventArgs e)
        {
            if (f_suppressEvents) return;
            CurViewDef.ShowLinkStyle = chk_Show_LinkStyle.Checked;
            ForceRedaw();
        }

        /// <summary>
        /// Handler for the category checkboxes built elsewhere. The category id has to be a boxed
        /// int in the Tag, or the unboxing cast throws. DestroyOldCategoryControls detaches it
        /// again.
        /// </summary>
        public void LinkCategoryControl_CheckChanged(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if (cb == null) return;
            Managers.ViewManager.SetLinkCategoryDisplayState(cb.Checked, (int)cb.Tag);
            RedrawLinkDetectionGrid();
            ForceRedaw();
        }

        /// <summary>
        /// Only the main engine keeps a link hit-detection map.
        /// </summary>
        private void RedrawLinkDetectionGrid()
        {
            _renderEngine.BuildLinkDetectionMap();
        }

        /// <summary>
        /// Stores the depth and then re-applies the link appearance, which redraws with the new
        /// range.
        /// </summary>
        private void PRS_numUD_Pred_ValueChanged(object sender, EventArgs e)
        {
            CurViewDef.PredecessorDepth = (int)PRS_numUD_Pred.Value;
            cbo_LinkcolourStyle_SelectedIndexChanged(null, null);
        }

        private void PRS_numUD_Succ_ValueChanged(object sender, EventArgs e)
        {
            CurViewDef.SuccessorDepth = (int)PRS_numUD_Succ.Value;
            cbo_LinkcolourStyle_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Does not check f_suppressEvents, so loading a view definition applies it too. It opens
        /// or collapses the compact panel and flips the shortcut icon. It re-assigns the current
        /// selection and moves the print guides to whichever view is now printed.
        /// </summary>
        private void chk_showCompactView_CheckedChanged(object sender, EventArgs e)
        {
            CurViewDef.ShowPredCompactView = chk_showCompactView.Checked;
            splitContainerNetworkDisplayArea.Panel2Collapsed = !CurViewDef.ShowPredCompactView;
            if (CurViewDef.ShowPredCompactView)
                show_compactQ.Tag = "CompactView_Closed";
            else
                show_compactQ.Tag = "CompactViewopen";
            SetimageForControlType(show_compactQ);

            PNetInterface PI = Managers.InterfaceManager;
            if (PI != null) PI.SelectedTask = PI.SelectedTask; // Ensure the centre tak is picked if needed
            pNetPrintLayout1_RedrawRequired("Print setting changed");
        }
        #endregion

        #region Programmatic handling
        /// <summary>
        /// The compact engine has to exist whenever the compact view is painted.
        /// </summary>
        private void pb_CompactView_Paint(object sender, PaintEventArgs e)
        {
            Managers.CompactRenderEngine.DrawGridToScreen(e.Graphics);
        }

        /// <summary>
        /// Clamps the pointer to the drawing area. The previous frame is erased by drawing it
        /// again, since reversible frames cancel when drawn twice, and then the new frame is drawn.
        /// </summary>
        private void PB_DrawingArea_MouseMoveRubberBanding(object sender, MouseEventArgs e)
        {
            Point newPos = new Point(e.X, e.Y);
            if (e.X > PB_DrawingArea.Width) newPos.X = PB_DrawingArea.Width;
            if (e.X < 1) newPos.X = 1;
            if (e.Y > PB_DrawingArea.Height) newPos.Y = PB_DrawingArea.Height;
            if (e.Y < 1) newPos.Y = 1;
            if (ptLast.X != -1)
            {
                MyDrawReversibleRectangle(ptOriginal, ptLast);
            }

            ptLast = newPos;
            MyDrawReversibleRectangle(ptOriginal, newPos);
        }

        /// <summary>
        /// Only the left button starts a rubber band. ptLast at -1 marks that no frame has been
        /// drawn yet.
        /// </summary>
        private void PB_DrawingArea_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;

            bHaveMouse = true;
            ptOriginal.X = e.X;
            ptOriginal.Y = e.Y;
            ptLast.X = -1;
            ptLast.Y = -1;
        }

        /// <summary>
        /// With no frame drawn, a left release is a click and runs the hit test. Otherwise the
        /// frame is erased, the corners are normalised, and a small box is treated as a click. A
        /// large box zooms to fit it: the world position of its top-left corner is taken before the
        /// scale changes, and the view then scrolls there.
        /// </summary>
        private void PB_DrawingArea_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                if (ptLast.X == -1 & ptLast.Y == -1 & e.Button == MouseButtons.Left)
                {
                    ShapeOrLinkHitTest();
                    return;
                }
                else if (ptLast.X == -1 & ptLast.Y == -1)
                {
                    return;
                }

                if (ptLast.X != -1)
                {
                    Point newPos = new Point(e.X, e.Y);
                    MyDrawReversibleRectangle(ptOriginal, ptLast);
                }

                if (bHaveMouse)
                {
                    // Check if the values need swapping
                    if (ptLast.X < ptOriginal.X | ptLast.Y < ptOriginal.Y)
                    {
                        Point tmpp = ptLast;
                        ptLast = new Point(Math.Max(tmpp.X, ptOriginal.X), Math.Max(tmpp.Y, ptOriginal.Y));
                        ptOriginal = new Point(Math.Min(tmpp.X, ptOriginal.X), Math.Min(tmpp.Y, ptOriginal.Y));
                    }

                    // A box narrower or shorter than 30 px, or under 500 px², counts as a click
                    // rather than a zoom.
                    if (Math.Abs(ptOriginal.X - ptLast.X) < 30 |
                        Math.Abs(ptOriginal.Y - ptLast.Y) < 30 |
                        (Math.Abs(ptOriginal.X - ptLast.X) * Math.Abs(ptOriginal.Y - ptLast.Y)) < 500)
                    {
                        if (e.Button == MouseButtons.Left) ShapeOrLinkHitTest();
                        return;
                    }

                    // Get the orifinal scroll point
                    int osH = hScrollBar1.Value + (int)(((float)ptOriginal.X) / _REV.HVScreenScale);
                    // Worked out before SetScaleForScreenSize, which changes HVScreenScale.
                    // Example: corner (200, 100), scroll (400, 300) and scale 2 give (500, 350).
                    int osV = vScrollBar1.Value + (int)(((float)ptOriginal.Y) / _REV.HVScreenScale);


                    Size size = new Size(ptLast.X - ptOriginal.X, ptLast.Y - ptOriginal.Y);
                    _renderEngine.SetScaleForScreenSize(size);

                    if (osH > hScrollBar1.Maximum) osH = hScrollBar1.Maximum;
                    if (osH < hScrollBar1.Minimum) osH = hScrollBar1.Minimum;
                    hScrollBar1.Value = osH;
                    _renderEngine.HorizontalScroll = osH;
                    if (osV > vScrollBar1.Maximum) osV = vScrollBar1.Maximum;
                    if (osV < vScrollBar1.Minimum) osV = vScrollBar1.Minimum;
                    vScrollBar1.Value = osV;
                    _renderEngine.VerticalScroll = osV;
                }
            }
            catch (Exception ex)
            {
                Logging.Msg(Logging.MessageType.EXCEPTION, Langs.GT("UnexpectedError"), ex.Message, "PB_DrawingArea_MouseUp");
            }
            finally
            {
                // Runs even after an exception, so the next press always starts from a clean
                // state.
                ptLast.X = -1;
                ptLast.Y = -1;
                ptOriginal.X = -1;
                ptOriginal.Y = -1;
                bHaveMouse = false;
            }
        }

        /// <summary>
        /// Uses the current cursor position rather than the event coordinates. A link hit takes
        /// precedence over a task hit, and a miss clears both selections.
        /// </summary>
        private void ShapeOrLinkHitTest()
        {
            Point Mousepos = PB_DrawingArea.PointToClient(Control.MousePosition);
            TaskBaseData TD = null;
            LinkData LD = null;
            LD = _renderEngine.LinkHit(Mousepos);
            if (LD == null) TD = _renderEngine.TaskHit(Mousepos);

            if (LD == null & TD == null)
            {
                Managers.InterfaceManager.SelectedTask = null;
                Managers.InterfaceManager.SelectedLink = null;
            }
            else
            {
                if (TD != null)
                {
                    Managers.InterfaceManager.SelectedTask = TD;
                }

                if (LD != null) Managers.InterfaceManager.SelectedLink = LD;
            }
        }

        /// <summary>
        /// Marshals onto the UI thread and hands the task to the properties panel controller
        /// created in PopulateTextFields.
        /// </summary>
        public void ShowTaskProperties(TaskBaseData TD)
        {
            if (this.InvokeRequired)
            {
                TaskDataDeligate TDD = new TaskDataDeligate(ShowTaskProperties);
                Invoke(TDD, new object[] { TD });
            }
            else
            {
                PropertiesPanel_TaskProperties.DisplayTaskbaseData(TD);
            }
        }

        /// <summary>
        /// Builds a rectangle with positive width and height from two corners in either order. The
        /// dashed reversible frame is drawn in screen coordinates, and drawing it twice erases it.
        /// </summary>
        private void MyDrawReversibleRectangle(Point p1, Point p2)
        {
            Rectangle rc = new Rectangle();
            p1 = this.PointToScreen(p1);
            p2 = this.PointToScreen(p2);

            // Normalize the rectangle
            if (p1.X < p2.X)
            {
                rc.X = p1.X;
                rc.Width = p2.X - p1.X;
            }
            else
            {
                rc.X = p2.X;
                rc.Width = p1.X - p2.X;
            }
            if (p1.Y < p2.Y)
            {
                rc.Y = p1.Y;
                rc.Height = p2.Y - p1.Y;
            }
            else
            {
                rc.Y = p2.Y;
                rc.Height = p1.Y - p2.Y;
            }
            // Draw the reversible frame
            ControlPaint.DrawReversibleFrame(rc, Color.Black, FrameStyle.Dashed);
        }
        #endregion

        /// <summary>
        /// The status bar is painted outside the Paint event, so it is painted again once resizing
        /// ends.
        /// </summary>
        private void frm_Main_ResizeEnd(object sender, EventArgs e)
        {
            UpdateStatusBar();
        }

        /// <summary>
        /// Each group header checkbox follows the same pattern: toggle the group, then store the
        /// new state in Settings for the next start.
        /// </summary>
        private void Chk_LinkStyles_CheckedChanged(object sender, EventArgs e)
        {
            linksPanel_Styles.ToggleState();
            Settings.Default.linksPanel_Styles_ExpandedState = linksPanel_Styles.ExpandedState;
        }

        private void Chk_LinkFormat_CheckedChanged(object sender, EventArgs e)
        {
            LinksPanel_Format.ToggleState();
            Settings.Default.LinksPanel_Format_ExpandedState = LinksPanel_Format.ExpandedState;
        }

        private void Chk_LinkCategories_CheckedChanged(object sender, EventArgs e)
        {
            LinksPanel_Categories.ToggleState();
            Settings.Default.LinksPanel_Categories_ExpandedState = LinksPanel_Categories.ExpandedState;
        }

        private void chk_linkProperties_CheckedChanged(object sender, EventArgs e)
        {
            PropertiesPanel_LinkProperties.ToggleState();
            Settings.Default.PropertiesPanel_LinkProperties_ExpandedState = PropertiesPanel_LinkProperties.ExpandedState;
        }

        private void Chk_LinkPredSuck_CheckedChanged(object sender, EventArgs e)
        {
            LinksPanel_PredSucc.ToggleState();
            Settings.Default.LinksPanel_PredSucc_ExpandedState = LinksPanel_PredSucc.ExpandedState;
        }

        /// <summary>
        /// Passes a refresh request for values edited elsewhere on to the grouping controls.
        /// </summary>
        internal void RefreshRemotelyEditedDisplayValues()
        {
            groupControls1.RefreshRemotelyEditedDisplayValues();
        }

        private void chk_TaskProperties_CheckedChanged(object sender, EventArgs e)
        {
            PropertiesPanel_DTC.ToggleState();
            Settings.Default.PropertiesPanel_DTC_ExpandedState = PropertiesPanel_DTC.ExpandedState;
        }

        private void chk_Search_CheckedChanged(object sender, EventArgs e)
        {
            PropertiesPanel_Find.ToggleState();
            Settings.Default.PropertiesPanel_Find_ExpandedState = PropertiesPanel_Find.ExpandedState;
        }

        /// <summary>
        /// Null shows dashes and clears the tags. Each Tag keeps the full untrimmed text, so
        /// ResizePropertiesViewPanelControls can trim it again at a new width. An unknown category
        /// shows " ? ".
        /// </summary>
        internal void ShowSelectedLinkProperties(LinkData LD)
        {
            if (this.InvokeRequired)
            {
                LinkDataDeligate LDD = new LinkDataDeligate(ShowSelectedLinkProperties);
                Invoke(LDD, new object[] { LD });
            }
            else if (LD == null)
            {
                lbl_linkPropType_Value.Text = " - ";
                lbl_linkPropCategory_Value.Text = " - ";
                lbl_linkPropSlope_Value.Text = " - ";
                lbl_linkPropLag_Value.Text = " - ";
                lbl_linkPropDriving_Value.Text = " - ";
                lbl_linkPropCritical_Value.Text = " - ";
                lbl_linkPropImplied_Value.Text = " - ";
                lbl_linkPropReflected_Value.Text = " - ";
                lbl_linkPropStartTask_Name_Value.Text = " - ";
                lbl_linkPropEndTaskName_Value.Text = " - ";
                lbl_linkPropCategory_Value.Tag = null;
                lbl_linkPropStartTask_Name_Value.Tag = null;
                lbl_linkPropEndTaskName_Value.Tag = null;
            }
            else
            {
                lbl_linkPropType_Value.Text = Langs.GT(LD.LinkTypeShortName);

                // The category is looked up by its Mirilio id; a null result means it is not in
                // the view manager's list.
                LinkCategory LC = Managers.ViewManager.GetLinkCategoryByID(LD.MirilioLinkCategoryID);
                if (LC == null)
                {
                    lbl_linkPropCategory_Value.Text = " ? ";
                    lbl_linkPropCategory_Value.Tag = lbl_linkPropCategory_Value.Text;
                }
                else
                {
                    lbl_linkPropCategory_Value.Text = TrimAndEllipseText(LC.Name, lbl_linkPropCategory_Value);
                    lbl_linkPropCategory_Value.Tag = LC.Name;
                }


                lbl_linkPropSlope_Value.Text = LD.Slope;
                lbl_linkPropLag_Value.Text = LD.LagDays;
                lbl_linkPropDriving_Value.Text = (LD.isDriving).ToString();
                // The reflected value is shown as the inverse of isLocalLink.
                lbl_linkPropReflected_Value.Text = (!LD.isLocalLink).ToString();
                lbl_linkPropImplied_Value.Text = (LD.isImplied).ToString();
                lbl_linkPropCritical_Value.Text = LD.isCritical.ToString();
                lbl_linkPropStartTask_Name_Value.Text = TrimAndEllipseText(LD.FromTaskIdentifier + " ", lbl_linkPropStartTask_Name_Value);
                lbl_linkPropStartTask_Name_Value.Tag = (LD.FromTaskIdentifier + " ");
                lbl_linkPropEndTaskName_Value.Text = TrimAndEllipseText(LD.ToTaskIdentifier + "  ", lbl_linkPropEndTaskName_Value);
                lbl_linkPropEndTaskName_Value.Tag = (LD.ToTaskIdentifier + "  ");

            }
        }

        private string GetDefaultSlotText(TaskBaseData TD)
        {
            if (TD == null) return string.Empty;
            TaskPropertyQueryResult_Text TextPropVal = TD.DataSlots[0] as TaskPropertyQueryResult_Text;
            if (TextPropVal == null) return string.Empty;
            return TextPropVal.Value;
        }


        /// <summary>
        /// NB incompatable with HTML font stuff. i dont care, this is for the displaying of task and links when 
        /// the text widths exede teh avaliable screen space
        /// 
        /// Takes a control and longstring, it then measures it as it would be drawn and ellipisises ont eh display as needed
        /// Public for use anywhere, if not teh ellipising will have to be cloned to the dynamic task property displayer
        /// </summary>
        /// <param name="longStr">Length of teh string (incl ellipises if needed)</param>
        /// <param name="TextCntrl">Image of the control as itwill be drawn</param>
        /// <returns></returns>
        private string TrimAndEllipseText(string longStr, Control TextCntrl)
        {
            try
            {
                Font cntrlFont = null;
                Rectangle rectSource;
                int charsFitted, linesFilled;
                // Only the exact types CheckBox, Label and TextBox are measured. Anything else,
                // including subclasses such as ScalableCheckBox, comes back unchanged.
                switch (TextCntrl.GetType().Name)
                {
                    case "CheckBox":
                        CheckBox tCB = (CheckBox)TextCntrl;
                        cntrlFont = tCB.Font;

                        break;
                    case "Label":
                        Label tLbl = (Label)TextCntrl;
                        cntrlFont = tLbl.Font;

                        break;
                    case "TextBox":
                        TextBox ttb = (TextBox)TextCntrl;
                        cntrlFont = ttb.Font;
                        break;
                    default:
                        return longStr;
                }
                rectSource = TextCntrl.ClientRectangle;
                using (Graphics g = TextCntrl.CreateGraphics())
                {
                    StringFormat stfrm = new StringFormat(StringFormatFlags.NoWrap);
                    stfrm.LineAlignment = StringAlignment.Center;
                    stfrm.Alignment = StringAlignment.Near;
                    stfrm.Trimming = StringTrimming.EllipsisCharacter;

                    // Measures against the control's client area on one line, and charsFitted says
                    // how many characters fit.
                    g.MeasureString(longStr, cntrlFont, (SizeF)rectSource.Size, stfrm, out charsFitted, out linesFilled);
                }
                // Three fitted characters are given up to make room for the dots. Example: 40
                // characters of which 25 fit gives the first 22 plus "...". With 3 or fewer
                // fitted, all of them are kept and the dots are added.
                if (charsFitted < longStr.Length)
                {
                    if (charsFitted > 3) charsFitted -= 3;
                    return (longStr.Substring(0, charsFitted) + "...");
                }
                return longStr;
            }
            catch (Exception ex)
            {
                // A measuring failure is logged and the untrimmed text is shown.
                Logging.Msg(Logging.MessageType.ERROR, "Minor error trimming string. ", ex.Message, "frm_Main.TrimAndEllipseText");
                return longStr;
            }

        }

        private void TRap_SettingChange(object sender, SettingChangingEventArgs e)
        {
            if (e.SettingName != "RightPanelSize") return;
            if (Settings.Default.RightPanelSize > 200)
            {
                Console.WriteLine("WHY");
            }
        }

        /// <summary>
        /// Stores the right panel width, window state, size and location in Settings and saves
        /// them. It then saves the print layout and the view settings, so the next Load can restore
        /// them.
        /// </summary>
        private void frm_Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            Settings.Default.RightPanelSize = splitContainer_LR.Panel2.Width;
            if (Settings.Default.RightPanelSize > 200)
            {
                Console.WriteLine("WHY");
            }
            Settings.Default.frm_mainWindowState = this.WindowState;
            Settings.Default.frm_mainSize = this.Size;
            Settings.Default.frm_location = this.Location;

            Settings.Default.Save();
            Managers.PrntLayoutMan.Save();
            Managers.ViewManager.SaveViewSettings();
        }

        internal void DestroyOldCategoryControls(Control Panelandchildren)
        {
            // It should be possible for this to show a mixture of categories from different srce files.. The 
            // colour assignemts can differ if the orders are diff so the new files update list needs to be 
            // Distributed across the exsisting panels.
            if (Panelandchildren == null) return;
            if (Panelandchildren.InvokeRequired)
            {
                ControlParamDeligate CPD = new ControlParamDeligate(DestroyOldCategoryControls);
                Invoke(CPD, new object[] { Panelandchildren });
            }
            else
            {
                // Children are removed back to front, so the remaining indexes stay valid while
                // the collection shrinks. Plain CheckBoxes are detached from the category handler
                // before they are disposed.
                for (int ctrlindx = Panelandchildren.Controls.Count - 1; ctrlindx >= 0; ctrlindx--)
                {
                    Control tControl = Panelandchildren.Controls[ctrlindx];
                    if (tControl.GetType() == typeof(CheckBox))
                    {
                        CheckBox tcheckbox = tControl as CheckBox;
                        tcheckbox.CheckedChanged -= LinkCategoryControl_CheckChanged;
                    }

                    Panelandchildren.Controls.Remove(tControl);
                    tControl.Dispose();
                }

                // This will remove the container from the flowlayout panel collection as well
                Control parentParnl = Panelandchildren.Parent;
                // The panel has to have a parent here, and it is removed from that parent and
                // disposed after its children.
                parentParnl.Controls.Remove(Panelandchildren);
                Panelandchildren.Dispose();
            }
        }

        /// <summary>
        /// A new category panel starts visible only if the categories group is expanded. It is
        /// registered with the group before being added to the links flow panel, so later toggles
        /// include it.
        /// </summary>
        internal void AddLinkCategoryControl(Control NewPnl)
        {
            if (this.InvokeRequired)
            {
                ControlParamDeligate CPD = new ControlParamDeligate(AddLinkCategoryControl);
                Invoke(CPD, new object[] { NewPnl });
            }
            else
            {
                NewPnl.Visible = LinksPanel_Categories.ExpandedState;
                LinksPanel_Categories.AddControl(NewPnl);
                flowLayoutPanelLinks.Controls.Add(NewPnl);
            }
        }

        #region Link to Pred Succ code
        /// <summary>
        /// With nothing locked, it locks the selected task as the centre, and does nothing when no
        /// task is selected. With a task locked, it unlocks and re-applies the link appearance. The
        /// LockSelectionQ icon follows the state, and both buttons share this method.
        /// </summary>
        private void btn_PRS_lock_CentralTask_Click(object sender, EventArgs e)
        {
            if (Managers.InterfaceManager.LockedTask == null)
            {
                if (Managers.InterfaceManager.SelectedTask != null)
                {
                    btn_PRS_lock_CentralTask.Text = Langs.GT("LinkPredSucc_LockOff");
                    Managers.InterfaceManager.LockedTask = Managers.InterfaceManager.SelectedTask;
                    LockSelectionQ.Tag = "UnlockBrass";
                    SetimageForControlType(LockSelectionQ);
                }
            }
            else
            {
                btn_PRS_lock_CentralTask.Text = Langs.GT("LinkPredSucc_LockOn");
                Managers.InterfaceManager.LockedTask = null;
                cbo_LinkcolourStyle_SelectedIndexChanged(null, null);
                LockSelectionQ.Tag = "LockBrass";
                SetimageForControlType(LockSelectionQ);
            }
            pb_CompactView.Refresh();
        }

        /// <summary>
        /// Flipping the checkbox runs its handler, which opens or closes the compact panel. On
        /// opening, the selected task is re-assigned so the compact view centres on it.
        /// </summary>
        private void show_compactQ_Click(object sender, EventArgs e)
        {
            chk_showCompactView.Checked = !chk_showCompactView.Checked;
            CurViewDef.SelectionChange();

            if (chk_showCompactView.Checked)
            {
                Managers.InterfaceManager.SelectedTask = Managers.InterfaceManager.SelectedTask;
            }
        }

        /// <summary>
        /// The compact engine's scroll and zoom go back to its defaults.
        /// </summary>
        private void ResetCompactQ_Click(object sender, EventArgs e)
        {
            Managers.CompactRenderEngine.ResetScrollandZoom();
            pb_CompactView.Refresh();
        }

        private void LockSelectionQ_Click(object sender, EventArgs e)
        {
            btn_PRS_lock_CentralTask_Click(null, null);
        }
        #endregion

        #region Search stuff
        /// <summary>
        /// Stores the option and repeats the search at once with it.
        /// </summary>
        private void chk_MatchCase_CheckedChanged(object sender, EventArgs e)
        {
            Managers.ViewManager.Search_MatchCase = chk_MatchCase.Checked;
            btnSearch_Click(null, null);
        }

        /// <summary>
        /// Needs a searchable property to be chosen. Empty text is searched only with whole-word
        /// matching on. On any hit, the first result is selected and kept in view. The selected
        /// item has to be a SearchableProjectValueDefinition.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            if (cbo_searchableProperties.SelectedIndex == -1) return;
            if (txt_search.Text == string.Empty && !Managers.ViewManager.Search_FindWholeWord) return;

            SearchableProjectValueDefinition SPV = cbo_searchableProperties.SelectedItem as SearchableProjectValueDefinition;
            int srchRes = Managers.ViewManager.Search_Find(txt_search.Text, SPV.SlotIndex);
            if (srchRes > 0)
            {
                Managers.ViewManager.SearchResultSelectedIndex = 0;
                KeepInInnerZone(Managers.InterfaceManager.SelectedTask);
            }

            SetSearchSetNavButtons(srchRes, -1);
            ForceRedaw();
        }

        /// <summary>
        /// SetCount is the number of results and Setindx the zero-based current one. Example: with
        /// 5 results, index 0 enables only Next, index 4 only Previous, and -1 (a new search) only
        /// Next. With one or zero results both are disabled.
        /// </summary>
        internal void SetSearchSetNavButtons(int SetCount, int Setindx)
        {
            if (this.InvokeRequired)
            {
                SetSearchSetNavButtonsDel D = new SetSearchSetNavButtonsDel(SetSearchSetNavButtons);
                Invoke(D, new object[] { SetCount, Setindx });
            }
            else
            {
                SetCount--;
                if (SetCount <= 0)
                {
                    btn_searchResultsNext.Enabled = false;
                    btn_searchResultsPrevious.Enabled = false;
                }
                else
                {
                    btn_searchResultsPrevious.Enabled = Setindx >= 1;
                    btn_searchResultsNext.Enabled = Setindx < SetCount;
                }
            }
        }

        /// <summary>
        /// Stores the option and repeats the search with it.
        /// </summary>
        private void chk_WholeWord_CheckedChanged(object sender, EventArgs e)
        {
            Managers.ViewManager.Search_FindWholeWord = chk_WholeWord.Checked;
            btnSearch_Click(null, null);
        }

        /// <summary>
        /// Clearing the text here raises TextChanged, which calls this method again with a null
        /// sender. The null check keeps that second call from touching the text.
        /// </summary>
        private void btn_ClearSearchResults_Click(object sender, EventArgs e)
        {
            Managers.ViewManager.Search_ClearResults();
            SetSearchSetNavButtons(0, -1);
            if (sender != null)
                txt_search.Text = string.Empty;
            ForceRedaw();
        }

        /// <summary>
        /// Enter runs the search. SuppressKeyPress keeps the key from reaching the text box.
        /// </summary>
        private void txt_search_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return)
            {
                if (txt_search.Text == string.Empty && !Managers.ViewManager.Search_FindWholeWord) return;
                e.Handled = true;
                e.SuppressKeyPress = true;
                btnSearch_Click(null, null);
            }
        }

        /// <summary>
        /// First aligns the result index with the task selected now, in case the user picked
        /// another one. It then steps back, keeps the selected task in view and updates the
        /// buttons.
        /// </summary>
        private void btn_searchResultsPrevious_Click(object sender, EventArgs e)
        {
            Managers.ViewManager.SynchroniseSelctionWithSearchSet(Managers.InterfaceManager.SelectedTask);
            Managers.ViewManager.SearchResultSelectedIndex -= 1;
            KeepInInnerZone(Managers.InterfaceManager.SelectedTask);
            SetSearchSetNavButtons(Managers.ViewManager.SearchResultSetSize,
                   Managers.ViewManager.SearchResultSelectedIndex);
        }

        /// <summary>
        /// Forward counterpart of the previous-result button.
        /// </summary>
        private void btn_searchResultsNext_Click(object sender, EventArgs e)
        {
            Managers.ViewManager.SynchroniseSelctionWithSearchSet(Managers.InterfaceManager.SelectedTask);
            Managers.ViewManager.SearchResultSelectedIndex += 1;
            KeepInInnerZone(Managers.InterfaceManager.SelectedTask);
            SetSearchSetNavButtons(Managers.ViewManager.SearchResultSetSize,
               Managers.ViewManager.SearchResultSelectedIndex);
        }
        #endregion

        /// <summary>
        /// Used by the print preview control to make the 'Requested' print feedback components visible
        /// </summary>
        public bool PrintButtonsEnabled
        {
            get
            {
                return pNetPrintLayout1.PrintButtonsEnabled;
            }

            set
            {
                pNetPrintLayout1.PrintButtonsEnabled = value;
            }
        }

        #region Main Toolbar functions

        /// <summary>
        /// The log window is opened by the command subscriber.
        /// </summary>
        private void tsb_Log_Click(object sender, EventArgs e)
        {
            OnCommandRecieved("ShowMessageLog", null);
        }

        /// <summary>
        /// Shows the print tab, turns preview mode on, and recalculates the page guides on the view
        /// that will be printed.
        /// </summary>
        private void tsb_print_Click(object sender, EventArgs e)
        {
            TC_propertyDialogs.SelectedIndex = 2;
            _PrntLayout.InPreviewMode = true;
            CurViewDef.SelectionChange();
            pNetPrintLayout1_RedrawRequired("Mode buttons changed");
        }

        /// <summary>
        /// Opens the format dialog modally and redraws if it returns OK. A change to the date
        /// format string reloads the project data. A Retry result asks the subscriber for an
        /// application reset.
        /// </summary>
        private void tsb_Font_Click(object sender, EventArgs e)
        {
            string currentDateFormatingString = CurViewDef.OverrideDateFormat;
            frm_Formats ffm = new frm_Formats();
            DialogResult DR = ffm.ShowDialog();
            if (DR == DialogResult.OK)
            {
                ForceRedaw();
            }
            ffm.Dispose();
            ffm = null;
            if (CurViewDef.OverrideDateFormat != currentDateFormatingString) Managers.ViewManager.RefreshProjectData();
            if (DR == DialogResult.Retry) CommandRecieved(this, "ApplicationReset", null);
        }

        /// <summary>
        /// Page guides go on the view being printed: the main view while the compact view is
        /// hidden, otherwise the compact view. The other view's guides are cleared. The guide
        /// results are passed to the print layout control for display. DebugText only labels the
        /// request.
        /// </summary>
        internal void pNetPrintLayout1_RedrawRequired(string DebugText)
        {
            if (this.InvokeRequired)
            {
                TextParamDel TPD = new TextParamDel(pNetPrintLayout1_RedrawRequired);
                Invoke(TPD, new object[] { DebugText });
                return;
            }

            float au;
            int np;
            if (!CurViewDef.ShowPredCompactView)
            {
                Managers.CompactRenderEngine.ClearGuides();
                _renderEngine.CalculatePageGuides(out au, out np);
                pNetPrintLayout1.DisplayExternallyCalculatedValues(au, np);
                _renderEngine.Redraw();
            }
            else
            {
                _renderEngine.ClearGuides();
                _renderEngine.Redraw();
                Managers.CompactRenderEngine.CalculatePageGuides(out au, out np);
                pNetPrintLayout1.DisplayExternallyCalculatedValues(au, np);
                Managers.CompactRenderEngine.Redraw();
            }
        }

        /// <summary>
        /// The resource key is the image name followed by the size text; a missing key or a
        /// non-Icon resource gives null.
        /// </summary>
        private Icon GetIconForScale(string ImageName, string Size)
        {
            return UI_Images.ResourceManager.GetObject(ImageName + Size) as Icon;
        }

        /// <summary>
        /// Same lookup at the current icon size, returning null for a missing key or a non-Image
        /// resource.
        /// </summary>
        private Image GetImageForScale(string ImageName)
        {
            return UI_Images.ResourceManager.GetObject(ImageName + Managers.ViewManager.Iconsize) as Image;
        }

        /// <summary>
        /// Reloads the four tab buttons' plain images, which removes the previous border. It then
        /// marks the active one and stores the tab index in the view definition.
        /// </summary>
        private void TC_properties_SelectedIndexChanged(object sender, EventArgs e)
        {
            String iconSizetext = Managers.ViewManager.Iconsize;

            tsb_Properties.Image = GetImageForScale((string)tsb_Properties.Tag);
            tsb_print.Image = GetImageForScale((string)tsb_print.Tag);
            tsb_TaskOrder.Image = GetImageForScale((string)tsb_TaskOrder.Tag);
            tsb_Links.Image = GetImageForScale((string)tsb_Links.Tag);


            ApplyTabSelectionHighlight();
            CurViewDef.SelectedToolPanel = TC_propertyDialogs.SelectedIndex;
        }

        /// <summary>
        /// Indexes 0 to 3 map to the four tab buttons; any other index marks none.
        /// </summary>
        private void ApplyTabSelectionHighlight()
        {
            switch (TC_propertyDialogs.SelectedIndex)
            {
                case 0:
                    tsb_Properties.Image = ApplySelectedImageBorder(tsb_Properties.Image);
                    break;
                case 1:
                    tsb_Links.Image = ApplySelectedImageBorder(tsb_Links.Image);
                    break;
                case 2:
                    tsb_print.Image = ApplySelectedImageBorder(tsb_print.Image);
                    break;
                case 3:
                    tsb_TaskOrder.Image = ApplySelectedImageBorder(tsb_TaskOrder.Image);
                    break;
            }
        }

        /// <summary>
        /// Draws a one-pixel OrangeRed border on a clone, so the shared resource image is left
        /// unchanged.
        /// </summary>
        private Image ApplySelectedImageBorder(Image Source)
        {
            Image img = Source.Clone() as Image;

            using (Graphics g = Graphics.FromImage(img))
            {
                Rectangle borderR = new Rectangle(0, 0, img.Size.Height - 1, img.Size.Width - 1);
                g.DrawRectangle(Pens.OrangeRed, borderR);
            }
            return img;
        }

        #endregion

        #region Mouse and key actions

        /// <summary>
        /// Clicking the drawing area moves focus to the current tab's focus panel. A focused search
        /// box then loses focus and its Leave handler clears LocalControlHasFocus.
        /// </summary>
        private void PB_DrawingArea_Click(object sender, EventArgs e)
        {
            HidePanelFocus();
        }

        private void cbo_searchableProperties_SelectedIndexChanged(object sender, EventArgs e)
        {
            btn_ClearSearchResults_Click(null, null);
            btnSearch.Focus();
        }

        /// <summary>
        /// Emptying the search text clears the results and disables the navigation buttons.
        /// </summary>
        private void txt_search_TextChanged(object sender, EventArgs e)
        {
            if (txt_search.Text == string.Empty)
                btn_ClearSearchResults_Click(null, null);
        }

        private void txt_search_Enter(object sender, EventArgs e)
        {
            LocalControlHasFocus = true;
        }

        private void txt_search_Leave(object sender, EventArgs e)
        {
            LocalControlHasFocus = false;
        }

        /// <summary>
        /// The print layout reports through a BooleanEventArgs whether one of its own inputs has
        /// focus.
        /// </summary>
        private void pNetPrintLayout1_KeyboardInputRequest(object sender, EventArgs e)
        {
            BooleanEventArgs BEA = e as BooleanEventArgs;
            LocalControlHasFocus = BEA.ChildControlHasFocus;
        }

        /// <summary>
        /// Each tab has its own place to park focus: a panel on the first two tabs and the child
        /// control's HideFocus on the others.
        /// </summary>
        private void HidePanelFocus()
        {
            switch (TC_propertyDialogs.SelectedIndex)
            {
                case 0:
                    pnl_propertiesHideFocus.Focus();
                    break;
                case 1:
                    pnl_LnkhideFocus.Focus();
                    break;
                case 2:
                    pNetPrintLayout1.HideFocus();
                    break;
                case 3:
                    groupControls1.HideFocus();
                    break;
            }
        }

        private void flowLayoutPanel_properties_Click(object sender, EventArgs e)
        {
            HidePanelFocus();
        }
        #endregion

        /// <summary>
        /// Ignored until Load finishes, then a plain redraw.
        /// </summary>
        private void splitContainer_LR_Panel2_SizeChanged(object sender, EventArgs e)
        {
            if (!f_initlaised) return;
            ForceRedaw();
        }

        /// <summary>
        /// Pins both the minimum and maximum width, where a height of 0 means no height limit, so
        /// the flow layout cannot stretch or squeeze these controls. It then lays out the search
        /// panel again and trims the link labels again from their Tags. A label whose Tag is null
        /// keeps the placeholder.
        /// </summary>
        private void ResizePropertiesViewPanelControls(int controlwidth)
        {
            panel_right.SuspendLayout();
            Size newWidth = new Size(controlwidth - 3, 0);
            chk_linkProperties.MaximumSize = newWidth;
            chk_linkProperties.MinimumSize = newWidth;

            lbl_linkPropStartTask_Name_Value.MaximumSize = newWidth;
            lbl_linkPropStartTask_Name_Value.MinimumSize = newWidth;
            lbl_linkPropEndTaskName_Value.MaximumSize = newWidth;
            lbl_linkPropEndTaskName_Value.MinimumSize = newWidth;
            tableLayoutLinkProperties.MaximumSize = new Size(controlwidth - 3, 0);
            tableLayoutLinkProperties.MinimumSize = new Size(controlwidth - 3, 0);
            chk_TaskProperties.MaximumSize = newWidth;
            chk_TaskProperties.MinimumSize = newWidth;

            if (PropertiesPanel_TaskProperties != null) PropertiesPanel_TaskProperties.ResizeControls(newWidth);
            tableLayoutTaskProperties.MaximumSize = newWidth;
            tableLayoutTaskProperties.MinimumSize = newWidth;
            chk_Search.MinimumSize = newWidth;
            chk_Search.MaximumSize = newWidth;
            Panel_Find.MinimumSize = newWidth;
            Panel_Find.MaximumSize = newWidth;
            ResizePanel_Find();

            lbl_linkPropCategory_Value.Text = "-";
            lbl_linkPropStartTask_Name_Value.Text = "-";
            lbl_linkPropEndTaskName_Value.Text = " - ";
            if (lbl_linkPropCategory_Value.Tag != null) lbl_linkPropCategory_Value.Text = TrimAndEllipseText(lbl_linkPropCategory_Value.Tag.ToString(), lbl_linkPropCategory_Value);
            if (lbl_linkPropStartTask_Name_Value.Tag != null) lbl_linkPropStartTask_Name_Value.Text = TrimAndEllipseText(lbl_linkPropStartTask_Name_Value.Tag.ToString(), lbl_linkPropStartTask_Name_Value);
            if (lbl_linkPropEndTaskName_Value.Tag != null) lbl_linkPropEndTaskName_Value.Text = TrimAndEllipseText(lbl_linkPropEndTaskName_Value.Tag.ToString(), lbl_linkPropEndTaskName_Value);

            panel_right.ResumeLayout();
        }

        /// <summary>
        /// Stacks the search controls vertically, each taking its height plus its vertical margin.
        /// The panel height is their total plus three rows of lbl_forceScroll. That label sits two
        /// rows below the buttons and has its text colour set to the background, so it takes space
        /// without showing.
        /// </summary>
        private void ResizePanel_Find()
        {
            pnl_find_search.SuspendLayout();
            int childHeight = AddHeight(lbl_Srch_prop);
            childHeight += AddHeight(cbo_searchableProperties);
            childHeight += AddHeight(lbl_find);
            childHeight += AddHeight(txt_search);
            childHeight += AddHeight(chk_MatchCase);
            childHeight += AddHeight(chk_WholeWord);
            // The button strip is exactly one button tall.
            if (pnl_find_search.Height != btnSearch.Height) pnl_find_search.Height = btnSearch.Height;
            childHeight += AddHeight(pnl_find_search);
            childHeight += AddHeight(lbl_forceScroll) * 3;
            Panel_Find.Height = childHeight;
            lbl_Srch_prop.Top = 0;
            int newTop = AddHeight(lbl_Srch_prop);
            cbo_searchableProperties.Top = newTop;
            newTop += AddHeight(cbo_searchableProperties);
            lbl_find.Top = newTop;
            newTop += AddHeight(lbl_find);
            txt_search.Top = newTop;
            newTop += AddHeight(txt_search);
            chk_MatchCase.Top = newTop;
            newTop += AddHeight(chk_MatchCase);
            chk_WholeWord.Top = newTop;
            newTop += AddHeight(chk_WholeWord);
            pnl_find_search.Top = newTop;
            pnl_find_search.Width = Panel_Find.Width - (2 * pnl_find_search.Left);
            // Keeps the clear button against the search button's left edge and the next button
            // against the previous button's right edge.
            if (btn_ClearSearchResults.Right != btnSearch.Left) btn_ClearSearchResults.Left = (btnSearch.Left - btn_ClearSearchResults.Width);
            if (btn_searchResultsNext.Left != btn_searchResultsPrevious.Right) btn_searchResultsNext.Left = btn_searchResultsPrevious.Right;
            newTop += AddHeight(pnl_find_search);
            newTop += AddHeight(lbl_forceScroll) * 2;
            lbl_forceScroll.Top = newTop;
            lbl_forceScroll.ForeColor = pnl_find_search.BackColor;
            pnl_find_search.ResumeLayout();
        }

        /// <summary>
        /// Height plus top and bottom margin, the space a control takes in the vertical stack.
        /// </summary>
        private int AddHeight(Control cntrl)
        {
            return (cntrl.Height + cntrl.Margin.Vertical);
        }

        /// <summary>
        /// Group header widths are capped at the given width less 25 and less the system scroll bar
        /// width. Example: 300 with a 17 px scroll bar gives 258. Setting Width to the full 300 is
        /// clamped down to that cap. The small spinner panels are sized to hold their spinner and
        /// label side by side.
        /// </summary>
        private void ResizeLinkOptionsControls(int controlwidth)
        {
            Size newWidth = new Size(controlwidth - 25, 0);
            Size fullWidth = new Size(controlwidth, 0);
            newWidth.Width -= SystemInformation.VerticalScrollBarWidth;

            flowLayoutPanelLinks.MaximumSize = fullWidth;
            Chk_LinkStyles.MaximumSize = newWidth;
            Chk_LinkStyles.Width = controlwidth;

            Chk_LinkFormat.MaximumSize = newWidth;
            Chk_LinkFormat.Width = controlwidth;

            Chk_LinkPredSuck.MaximumSize = newWidth;
            Chk_LinkPredSuck.Width = controlwidth;

            Chk_linkCategories.MaximumSize = newWidth;
            Chk_linkCategories.Width = controlwidth;

            cbo_LinkStyleMode.MaximumSize = newWidth;
            cbo_LinkStyleMode.Width = controlwidth - 5;

            flowLayoutPanelLinks.MinimumSize = fullWidth;
            Chk_LinkStyles.MinimumSize = newWidth;
            Chk_LinkFormat.MinimumSize = newWidth;
            Chk_LinkPredSuck.MinimumSize = newWidth;
            Chk_linkCategories.MinimumSize = newWidth;

            pnl_Links_lineWidth.Width = NumLineWidth.Width + lbl_LineWidth.Width;
            lbl_LineWidth.Left = 1 + NumLineWidth.Right;
            pnl_Links_lineWidth.Height = NumLineWidth.Height;

            pnl_PRS_predCount.Width = PRS_numUD_Pred.Width + lbl_predCount.Width;
            lbl_predCount.Left = 1 + PRS_numUD_Pred.Right;
            pnl_PRS_predCount.Height = PRS_numUD_Pred.Height;

            pnl_PRS_SuccCount.Width = PRS_numUD_Succ.Width + lbl_SuccCount.Width;
            pnl_PRS_SuccCount.Height = PRS_numUD_Succ.Height;
            lbl_SuccCount.Left = 1 + PRS_numUD_Succ.Right;
        }

        private bool IsScrollBarVisible(Control Grid)
        {
            Type VScrollBarType = typeof(VScrollBar);
            foreach (object ctrl in Grid.Controls)
            {
                if (ctrl.GetType() == VScrollBarType)
                {
                    return ((VScrollBar)ctrl).Visible;
                }
            }
            return true; // This will cause the <Default group> to be slightly shifted under some circumstamnces
        }

        /// <summary>
        /// Re-entrancy guard for ForceRedaw.
        /// </summary>
        private bool m_forceRedrawInAction;
        /// <summary>
        /// Set at the end of Load. Size and splitter handlers do nothing until then.
        /// </summary>
        private bool f_initlaised = false;

        /// <summary>
        /// Fits each category panel to the right panel width less 36. The pass runs twice, so label
        /// positions use checkbox heights already adjusted to the new width. The two spacer labels
        /// are then moved after the last control, with their text coloured like their background.
        /// </summary>
        internal void SeatCategoryControls()
        {
            FlowLayoutPanel FLP = flowLayoutPanelLinks;

            // Controlwidth is the width of te containers WITHOUT the scroll bars
            int Controlwidth = splitContainer_LR.Panel2.Width - 36;
            SeatCategoryControl(FLP, Controlwidth);
            SeatCategoryControl(FLP, Controlwidth);
            int indx = FindLastControlIndex(FLP);
            FLP.Controls.SetChildIndex(lbl_hiddenSpacer, indx);
            // Setting ForeColor also fires lbl_hiddenSpacer_ForeColorChanged, which keeps the two
            // colours equal.
            lbl_hiddenSpacer.ForeColor = lbl_hiddenSpacer.BackColor;
            FLP.Controls.SetChildIndex(lbl_hiddenSpacer2, indx + 1);
            lbl_hiddenSpacer2.ForeColor = lbl_hiddenSpacer2.BackColor;

        }

        /// <summary>
        /// Returns one past the highest child index. When that index is 0 or there are no children,
        /// it returns 100.
        /// </summary>
        private int FindLastControlIndex(FlowLayoutPanel FLP)
        {
            int highIndx = -1;
            int curIndx = -1;
            foreach (Control Cntrl in FLP.Controls)
            {
                curIndx = FLP.Controls.GetChildIndex(Cntrl);
                if (curIndx > highIndx) highIndx = curIndx;
            }
            if (highIndx > 0)
                return (highIndx + 1);
            return 100;
        }

        /// <summary>
        /// For each plain Panel holding a CheckBox and a Label, it puts the label 3 px below the
        /// checkbox and sets label, checkbox and panel to Controlwidth. The panel height becomes
        /// the label top plus 5. Example: a checkbox bottom of 20 puts the label at 23 and makes
        /// the panel 28 tall. If a panel holds several checkboxes, the last one sets the position.
        /// </summary>
        private void SeatCategoryControl(FlowLayoutPanel FLP, int Controlwidth)
        {
            foreach (Control cntrl in FLP.Controls)
            {
                if (cntrl.GetType().Name == "Panel")
                {
                    int LabelTop = 0;
                    Label Lbl = null;
                    CheckBox chk = null;
                    foreach (Control iCntrl in cntrl.Controls)
                    {
                        if (iCntrl.GetType().Name == "CheckBox")
                        {
                            LabelTop = iCntrl.Bottom + 3;
                            chk = iCntrl as CheckBox;
                        }
                        if (iCntrl.GetType().Name == "Label") Lbl = iCntrl as Label;
                    }
                    if (Lbl != null && LabelTop > 0)
                    {
                        Lbl.Top = LabelTop;
                        Lbl.MaximumSize = new Size(Controlwidth, 5);
                        Lbl.Width = Controlwidth;
                        chk.MaximumSize = new Size(Controlwidth, 0);
                        chk.Width = Controlwidth;
                        cntrl.MaximumSize = new Size(Controlwidth, LabelTop + 5);
                        cntrl.Width = Controlwidth;
                        cntrl.Height = LabelTop + 5;
                    }
                }
            }
        }

        public static void SetResizeRedraw(Control control)
        {
            // Sets the protected ResizeRedraw property through reflection, so the control repaints
            // fully whenever it is resized.
            typeof(Control).InvokeMember("ResizeRedraw", BindingFlags.SetProperty | BindingFlags.Instance | BindingFlags.NonPublic, null, control, new object[] { true });
        }

        #region Help

        /// <summary>
        /// Opens the localized help address through the shell and marks the request handled, so
        /// default help does not also run.
        /// </summary>
        private void frm_Main_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            Process.Start(Langs.GT("helpURL_Default"));
            hlpevent.Handled = true;
        }

        private void tsb_help_Click(object sender, EventArgs e)
        {
            // The toolbar help button opens the same localized address.
            Process.Start(Langs.GT("helpURL_Default"));
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            TC_propertyDialogs.SelectedIndex = 4;
        }
        #endregion

        /// <summary>
        /// Ignored until Load finishes. All right-panel widths come from Panel2's width less 3.
        /// Example: 300 gives 297, so the property controls get 254, the link options 289, the
        /// groups 277 and the print controls 287. The tab clipping is then recalculated.
        /// </summary>
        private void splitContainer_LR_SplitterMoved(object sender, SplitterEventArgs e)
        {
            if (!f_initlaised) return;

            int Controlwidth = splitContainer_LR.Panel2.Width - 3;
            int targetWidth1 = Controlwidth - 33;
            Size newWidth = new Size(targetWidth1, 0);
            this.SuspendLayout();
            TC_propertyDialogs.Width = Controlwidth;
            tabTaskProperties.Width = Controlwidth;
            flowLayoutPanel_properties.Width = Controlwidth - 10;
            ResizePropertiesViewPanelControls(Controlwidth - 43);
            ResizeLinkOptionsControls(Controlwidth - 8);
            smartFlowGroup.Width = Controlwidth;
            groupControls1.GroupControls_Resize(Controlwidth - (20));
            pNetPrintLayout1.PrintControls_Resize(Controlwidth - 10);
            ResizePanelClipping();
            this.ResumeLayout();
        }

        /// <summary>
        /// To pull the controls apart when resizeing the parent. For the sake of interest
        /// </summary>
        private void lbl_hiddenSpacer_ForeColorChanged(object sender, EventArgs e)
        {
            var tLabel = sender as Label;
            if (tLabel == null) return;
            // Any other colour assigned is set back to the background colour. The comparison stops
            // the recursion, because the corrective assignment raises this event once more with
            // equal colours.
            if (tLabel.ForeColor != tLabel.BackColor) tLabel.ForeColor = tLabel.BackColor;

        }
    }
}
