/*
 * Holds the printing options panel: printer choice, paper size, orientation, layout method, page
 * guides and the border, logo and title fields. Every edit is written straight into the shared
 * PrinterLayoutSettings object from Managers.PrntLayoutMan, and edits that change the view also
 * raise RedrawRequired so the host can re-render. Load builds three collapsible panel groups,
 * copies stored values into the controls, and then attaches the printer and page settings to a
 * single PrintDocument. Paper sizes are read on a background Task and handed to the UI thread
 * through Invoke, and Preview and Print refuse to start while that task is still running. Both
 * print paths attach PrntDoc_PrintPage only for their own duration and pass pages to the normal or
 * the compact render engine, with PrintPageNum counting them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PowerNet3.User_Controls
{
    /// <summary>
    /// This control manages the printer option interface for the preview and printing layouts.
    /// Whenever a view property is changed, it fires the RedrawRequired event.
    /// </summary>
    public partial class PNetPrintLayout : UserControl
    {
        #region Memebers...........................
        /// <summary>
        /// This is taken from the layout manager when the control is made, so the page size that the
        /// background task selects before the print tab is first shown reaches it too.
        /// </summary>
        private PrinterLayoutSettings Settings = Managers.PrntLayoutMan?.Settings;
        //Print class objects
        private PrinterSettings PhysicalPrinterSettings = new PrinterSettings();
        /// <summary>
        /// Page settings for the document. The page size combo sets its PaperSize and the
        /// orientation radio buttons set its Landscape flag; Load hands it to PrntDoc as the
        /// default page settings.
        /// </summary>
        private PageSettings PhysicalPageSettings = new PageSettings();
        /// <summary>
        /// Backing field for PrintButtonsEnabled. It starts false, so the buttons stay in their
        /// designer state until the host sets the property.
        /// </summary>
        private bool _PrintButtonsEnabled = false;
        /// <summary>
        /// The one document used by both preview and print. PrntDoc_PrintPage is attached just
        /// before each operation and removed just after it.
        /// </summary>
        private PrintDocument PrntDoc = new PrintDocument();
        /// <summary>
        /// Page counter passed by ref to the render engine. It is zeroed before each preview or
        /// print, incremented before each page is drawn, and reset to 0 once the engine reports no
        /// more pages.
        /// </summary>
        private int PrintPageNum = 0;
        /// <summary>
        /// Collapsible groups built in SetupLayoutPanels. The header checkbox handlers toggle them,
        /// so they must exist before any of those handlers run.
        /// </summary>
        private DynamicTabController PrinterPanel_Main = null;
        private DynamicTabController PrinterPanel_Layout = null;
        private DynamicTabController PrinterPanel_BorderItems = null;
        /// <summary>
        /// Background read of paper sizes started by PopulatePrintViewCaptionText.
        /// CheckPrinterReady(true) blocks preview and print until its status is RanToCompletion,
        /// and while it is null that check is skipped.
        /// </summary>
        private Task m_PageList = null;
        #endregion
        #region Events.............................
        public delegate void TextParamDel(string ChangeDescription);
        /// <summary>
        /// Raised with a short text describing what changed, so the host knows the preview must be
        /// redrawn.
        /// </summary>
        public event TextParamDel RedrawRequired;
        /// <summary>
        /// Raised with the text box as sender, with BooleanEventArgs true when it gains focus and
        /// false when it loses focus.
        /// </summary>
        public event EventHandler KeyboardInputRequest;
        #endregion
        #region Constructor, Load etc
        /// <summary>
        /// Builds only the designer controls. Settings, panel groups and document wiring are done
        /// later, in Load.
        /// </summary>
        public PNetPrintLayout()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Passes the message straight to Logging.Msg; the source argument names the UI action that
        /// failed.
        /// </summary>
        void LogInternal(Logging.MessageType msgType, string msg, string detail, string source)
        {
            Logging.Msg(msgType, msg, detail, source);
        }
        /// <summary>
        /// The order matters here. Panels come first, then the settings link and printer name, then
        /// the control values, and finally the document settings. Setting control values fires
        /// their change handlers, which write back into Settings and raise redraws.
        /// </summary>
        private void PNetPrintLayout_Load(object sender, EventArgs e)
        {
            try //Fix occassional bad file read/write crash
            {
                // Must run before anything that can fire the panel checkbox handlers, since those
                // dereference the panel controllers.
                SetupLayoutPanels();
                //Retrieve connection the the Settings manager objects associated with this view..................
                if (Settings == null && Managers.PrntLayoutMan != null)
                    Settings = Managers.PrntLayoutMan.Settings;
                // The printer name is applied before PopulatePrintViewValues so that
                // lbl_printerName shows the stored printer rather than the system default.
                if (Settings.SelectedPrinterName != null)
                    PhysicalPrinterSettings.PrinterName = Settings.SelectedPrinterName;
                //Get current settings to display to screen
                PopulatePrintViewValues();
                //Update the print Document objects with the printer settings read
                PrntDoc.PrinterSettings = PhysicalPrinterSettings;
                // Any failure in the steps above is logged instead of stopping the control from
                // loading. Controls keep whatever values had been set before the failure.
                PrntDoc.DefaultPageSettings = PhysicalPageSettings;
            }
            catch (Exception ex)
            {
                // The log entry carries the exception message as its detail and "Print dialog
                // load" as its source.
                LogInternal(Logging.MessageType.EXCEPTION, Langs.GT("UnexpectedError"), ex.Message, "Print dialog load");
            }
        }
        /// <summary>
        /// Each controller is first set to a fixed default and then toggled only if the saved state
        /// differs, so it ends in the saved state after at most one toggle. For example, Main
        /// defaults to expanded; if the saved value is false, one ToggleState collapses it.
        /// </summary>
        private void SetupLayoutPanels()
        {
            PrinterPanel_Main = new DynamicTabController("PrinterMain");
            PrinterPanel_Main.ExpandedState = true;
            PrinterPanel_Main.AddControl(btn_SetPrinter);
            PrinterPanel_Main.AddControl(lbl_selectedPrinterCap);
            PrinterPanel_Main.AddControl(lbl_printerName);
            PrinterPanel_Main.AddControl(lbl_cap_pageSize);
            PrinterPanel_Main.AddControl(cboPageSize);
            PrinterPanel_Main.AddControl(grp_orientation);
            // Compares against the saved user setting so the panel reopens the way the user last
            // left it.
            if (PrinterPanel_Main.ExpandedState != Properties.Settings.Default.PrinterPanel_MainExpandedState)
                PrinterPanel_Main.ToggleState();
            //......................................................
            PrinterPanel_Layout = new DynamicTabController("Print layout");
            PrinterPanel_Layout.ExpandedState = true;
            PrinterPanel_Layout.AddControl(grp_Layout);
            if (PrinterPanel_Layout.ExpandedState != Properties.Settings.Default.PrinterPanel_LayoutExpandedState)
                PrinterPanel_Layout.ToggleState();
            //......................................................
            PrinterPanel_BorderItems = new DynamicTabController("Print borders");
            // Border items default to collapsed, unlike the other two groups.
            PrinterPanel_BorderItems.ExpandedState = false;
            PrinterPanel_BorderItems.AddControl(gb_Layout);
            if (PrinterPanel_BorderItems.ExpandedState != Properties.Settings.Default.PrinterPanel_BorderItemsExpandedState)
                PrinterPanel_BorderItems.ToggleState();
        }
        #endregion
        #region Event Relays...........................

        /// <summary>
        /// Does nothing when no handler is subscribed.
        /// </summary>
        void OnRedrawRequired(string cmdText)
        {
            if (RedrawRequired != null)
                RedrawRequired(cmdText);
        }

        #endregion
        #region Preview captions and form items..........
        /// <summary>
        /// Sets the caption and starts the paper size read that the readiness check waits on.
        /// Preview and Print stay blocked until this task completes.
        /// </summary>
        internal void PopulatePrintViewCaptionText()
        {
            this.Text = Langs.GT("PrintPreview");
            // The lambda reads the printer and paper fields when the task runs, not when it is
            // created, so the current paper name at run time is the one reselected.
            m_PageList = new Task(() => PopulatePageSizesCombo(cboPageSize, PhysicalPrinterSettings, PhysicalPageSettings.PaperSize.PaperName));
            m_PageList.Start();
        }
      
        /// <summary>
        /// Copies stored settings into the controls and does nothing when no settings object is
        /// linked. Because each assignment raises the control's change handler, the values also
        /// flow back into Settings and trigger redraws.
        /// </summary>
        private void PopulatePrintViewValues()
        {
            if (Settings == null) return;
            PrinterLayoutSettings SetObj = Settings;
            lbl_printerName.Text = ShortName(PhysicalPrinterSettings.PrinterName);
            // Orientation is taken from PhysicalPageSettings rather than Settings.Landscape.
            // Checking the radio button then writes the matching value into Settings through its
            // handler.
            if (PhysicalPageSettings.Landscape)
                rdo_landscape.Checked = true;
            else
                rdo_Portrait.Checked = true;
            // The method is applied before the enabled states so the node count box matches the
            // selected radio button.
            SetPrintLayoutMethod(SetObj.LayoutMethod);
            SetPrintLayoutEnabledStates(SetObj.LayoutMethod);
            // NumericUpDown rejects values outside its 1 to 99 range with an exception; that
            // exception is caught by Load.
            Nud_Node_X.Value = SetObj.NumberofNodes;
            chk_showPageGuides.Checked = SetObj.ShowGuides;
            chk_border.Checked = SetObj.ShowBorder;
            chk_logo.Checked = SetObj.ShowLogo;
            chk_SkipBlank.Checked = SetObj.SkipBlankPages;
            txt_logoPath.Text = SetObj.LogoPath;
            txt_ProjectTitle.Text = SetObj.ProjectTitle;
            txt_ProgrammeTitle.Text = SetObj.ProgrammeTitle;
            txt_ProgrammeNo.Text = SetObj.ProgrammeNo;
            textBoxDropDownPrinterNotes.Text = Settings.SessionNotes;
        }

        /// <summary>
        /// Chooses the localized text key shown against the print button when printing is disabled,
        /// depending on whether the compact view is active.
        /// </summary>
        private string SelectPrintButtonToolTip (bool isCompactWindow)
        {
            if (!isCompactWindow)
                return Langs.GT("Empty_mainView");
            else
                return Langs.GT("EmptyCompactView");
        }

        /// <summary>
        /// Same choice as above, but for the preview button.
        /// </summary>
        private string SelectPreviewButtonToolTip(bool isCompactWindow)
        {
            if (!isCompactWindow)
                return Langs.GT("Empty_mainPreView");
            else
                return Langs.GT("Empty_CompactPreView");
        }

        /// <summary>
        /// These are values entered into the panel by the main form
        /// </summary>
        /// <param name="FontSize"></param>
        /// <param name="PageCount"></param>
        internal void DisplayExternallyCalculatedValues(float FontSize, int PageCount)
        {
            // The format keeps at most two decimals and drops trailing zeros, so 10.5 gives
            // "10.5pt", 12 gives "12pt" and 0.333 gives "0.33pt". A page count of zero is shown as
            // "-".
            lbl_calculatedFontSizeValue.Text = FontSize.ToString("#0.##") + "pt";
            if (PageCount == 0)
                lbl_pageCount.Text = "-";
            else
                lbl_pageCount.Text = PageCount.ToString();
        }
        #endregion

        #region Page Layout options control .........................
        /// <summary>
        /// Lets PopulatePageSizeCombo_AddSizes marshal itself back onto the UI thread with the same
        /// arguments.
        /// </summary>
        delegate void ComboBatchUpdate(List<PaperDimensions> Names,int indx);
        /// <summary>
        /// Runs on a background task. It wraps each printer paper size and finds the index of the
        /// one named CurrentSelectionPaper, then hands both to the UI thread. If the printer
        /// reports no sizes, it logs an error and leaves the combo unchanged.
        /// </summary>
        private void PopulatePageSizesCombo(ComboBox Cbo, PrinterSettings PhysPrinter, string CurrentSelectionPaper)
        {
            try
            {
                List<PaperDimensions> PageNames = new List<PaperDimensions>(50);
                bool PaperNameFound = false;
                int selindex = -1;
                if (PhysPrinter.PaperSizes.Count > 0)
                    for (int i = 0; i < PhysPrinter.PaperSizes.Count; i++)
                    {
                        PaperDimensions Page = new PaperDimensions (PhysPrinter.PaperSizes[i]);
                        PageNames.Add(Page);
                        // Matching is by name alone and the loop keeps going, so if two sizes
                        // share a name the later index is the one chosen.
                        if (Page.Name == CurrentSelectionPaper)
                        {
                            PaperNameFound = true;
                            selindex = i;
                        }
                    }
                else
                {
                    LogInternal (Logging.MessageType.ERROR, Langs.GT("BadPrinterDriver"), Langs.GT("NoPaperTypes"), "Populate Page Sizes Combo");
                    return;
                }
                // Falls back to the first entry only when the combo already held items. Otherwise
                // selindex stays -1, which leaves nothing selected.
                if ((!PaperNameFound) && (Cbo.Items.Count > 0))
                    selindex = 0;
                //Load the stored values into the UI combo first then take the appropriate member
                PopulatePageSizeCombo_AddSizes(PageNames, selindex);
            }
            catch (Exception Exc)
            {
                LogInternal(Logging.MessageType.ERROR, Langs.GT("UnexpectedError"), Exc.Message, "Populate Page Sizes Combo" );
            }
        }

        /// <summary>
        /// Off the UI thread it calls itself through Invoke, which waits until the UI thread has
        /// run it. On the UI thread it replaces the items and sets the selection, and that raises
        /// SelectedIndexChanged, which pushes the chosen size into the page settings and Settings.
        /// </summary>
        private void PopulatePageSizeCombo_AddSizes(List<PaperDimensions> Pagenames, int Selindex)
        {
            if (cboPageSize.InvokeRequired)
            {
                try
                {
                    ComboBatchUpdate d = new ComboBatchUpdate(PopulatePageSizeCombo_AddSizes);
                    // Exceptions from Invoke are swallowed here, as the existing comment explains.
                    Invoke(d, new object[] { Pagenames, Selindex });
                    //Do not comment as an error means the control has been deatached already.
                }
                catch (Exception){}
            }
            else
            {
                cboPageSize.Items.Clear();
                foreach (PaperDimensions str in Pagenames) cboPageSize.Items.Add(str);
                // An index of -1 clears the selection, and the change handler then returns at its
                // null check.
                cboPageSize.SelectedIndex = Selindex;
            }
        }

        /// <summary>
        /// Keeps only the last 30 characters of a long printer name. A 40-character name shows
        /// characters 10 to 39; names of 30 characters or fewer are returned unchanged.
        /// </summary>
        private string ShortName(string Name)
        {
            if (Name.Length > 30) return Name.Substring(Name.Length - 30);
            else return Name;
        }

        /// <summary>
        /// Snapshot of a system PaperSize's name, height and width, kept together with the original
        /// object so it can be put back into page settings. ToString supplies the text shown in the
        /// combo.
        /// </summary>
        private class PaperDimensions
        {
            public string Name { get; set; }
            public int Height { get; set; }
            public int Width { get; set; }
            public PaperSize SystemSize { get; set; }
            public PaperDimensions (PaperSize Page)
            {
                Name = Page.PaperName;
                Height = Page.Height;
                Width = Page.Width;
                SystemSize = Page;
            }
            public override string ToString()
            {return Name;}
        }
        #endregion

        #region Additional Print Layout Option Controls...............................
        /// <summary>
        /// Maps the radio buttons to a layout option; when neither fit option is checked, the
        /// result is ByPages.
        /// </summary>
        PrinterLayoutSettings.PrintLayoutOptions GetPrintLayoutMethod()
        {
            if (rdo_fitOnePage.Checked) return PrinterLayoutSettings.PrintLayoutOptions.OnePage;
            else if (rdo_fitXnodes.Checked) return PrinterLayoutSettings.PrintLayoutOptions.ByNodes;
            else return PrinterLayoutSettings.PrintLayoutOptions.ByPages;
        }

        /// <summary>
        /// Only ByNodes enables the node count box; the other two options disable it.
        /// </summary>
        void SetPrintLayoutEnabledStates(PrinterLayoutSettings.PrintLayoutOptions Method)
        {
            switch (Method)
            {
                case PrinterLayoutSettings.PrintLayoutOptions.OnePage:
                    Nud_Node_X.Enabled = false;
                    break;
                case PrinterLayoutSettings.PrintLayoutOptions.ByNodes:
                    Nud_Node_X.Enabled = true;
                    break;
                case PrinterLayoutSettings.PrintLayoutOptions.ByPages:
                    Nud_Node_X.Enabled = false;
                    break;
            }
        }

        /// <summary>
        /// ByPages throws NotImplementedException, and any value outside the listed cases falls
        /// back to OnePage.
        /// </summary>
        void SetPrintLayoutMethod(PrinterLayoutSettings.PrintLayoutOptions Method)
        {
            switch (Method)
            {
                case PrinterLayoutSettings.PrintLayoutOptions.OnePage:
                    rdo_fitOnePage.Checked = true;
                    break;
                case PrinterLayoutSettings.PrintLayoutOptions.ByNodes:
                    rdo_fitXnodes.Checked = true;
                    break;
                case PrinterLayoutSettings.PrintLayoutOptions.ByPages:
                    throw new NotImplementedException ("No by page print LayoutOption implimented");
                default:
                    rdo_fitOnePage.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// CheckedChanged fires for the button being cleared as well as the one being set. The
        /// guard lets only the newly checked button update Settings and raise a redraw, so a switch
        /// causes one redraw, not two.
        /// </summary>
        private void rdo_fitOnePage_CheckedChanged(object sender, EventArgs e)
        {
            if (!rdo_fitOnePage.Checked) return;
            if (Settings == null) return;
            Settings.LayoutMethod = GetPrintLayoutMethod();
            SetPrintLayoutEnabledStates(Settings.LayoutMethod);
            OnRedrawRequired("Mode changed to fit one page");
        }

        /// <summary>
        /// Same guard pattern as the fit-one-page handler, for the fit-by-nodes button.
        /// </summary>
        private void rdo_fitXnodes_CheckedChanged(object sender, EventArgs e)
        {
            if (!rdo_fitXnodes.Checked) return;
            if (Settings == null) return;
            Settings.LayoutMethod = GetPrintLayoutMethod();
            SetPrintLayoutEnabledStates(Settings.LayoutMethod);
            OnRedrawRequired("Mode changed to fit by nodes");
        }


        /// <summary>
        /// The control already limits the value to 1 to 99 whole numbers, so the cast to int loses
        /// nothing. Focus then moves to the preview button.
        /// </summary>
        private void Nud_Node_X_ValueChanged(object sender, EventArgs e)
        {
            Settings.NumberofNodes = ((int)Nud_Node_X.Value);
            OnRedrawRequired("Nud_Node_X_ValueChanged");
            btn_Preview.Focus();
        }
        #endregion
        #region Page content options controls ...............................................
        /// <summary>
        /// Border and logo choices are stored without raising RedrawRequired.
        /// </summary>
        private void chk_border_CheckedChanged(object sender, EventArgs e)
        {
            Settings.ShowBorder = chk_border.Checked;
        }

        private void chk_logo_CheckedChanged(object sender, EventArgs e)
        {
            Settings.ShowLogo = chk_logo.Checked;
        }

        /// <summary>
        /// Sets up the shared open dialog for a single existing image file, using a filter list
        /// built by DialogFilterHelper. Any stored logo path of two or more characters becomes the
        /// starting folder. Settings and the read-only path box change only when the dialog returns
        /// OK.
        /// </summary>
        private void btn_chooseLogo_Click(object sender, EventArgs e)
        {
            DialogFilterHelper Helper = new DialogFilterHelper();
            FD1.CheckPathExists = true;
            FD1.CheckFileExists = true;
            FD1.DefaultExt = ".png";
            FD1.Filter = Helper.GetAllKnownImageFormatsAsFilterText();
            FD1.FilterIndex = 1;
            FD1.Multiselect = false;
            FD1.RestoreDirectory = true;
            FD1.Title = Langs.GT("ChooseImage");
            if (Settings.LogoPath.Length >= 2)
                FD1.InitialDirectory = Settings.LogoPath;
            if (FD1.ShowDialog(this) == DialogResult.OK)
            {
                Settings.LogoPath = FD1.FileName;
                txt_logoPath.Text = Settings.LogoPath;
            }
        }
        #endregion
        #region Printer Options controls..............................
        /// <summary>
        /// With WithCheck set, it refuses while a paper size read is still running and logs a
        /// warning. It then points the print dialog at the current printer settings and sets its
        /// options. It returns true whenever it gets that far; without WithCheck it always returns
        /// true.
        /// </summary>
        private bool CheckPrinterReady(bool WithCheck = false)
        {
            if (WithCheck)
                if (m_PageList!=null)
                    if (m_PageList.Status != TaskStatus.RanToCompletion)
                    {
                        LogInternal(Logging.MessageType.WARNING, "Still reading printer capabilities", "try again in a few seconds", "Print preview");
                        return false;
                    }
            printDialog1.PrinterSettings = PhysicalPrinterSettings;
            printDialog1.AllowPrintToFile = false;
            printDialog1.ShowHelp = false;
            printDialog1.ShowNetwork = false;
            printDialog1.AllowSelection = false;
            printDialog1.AllowSomePages = true;
            printDialog1.UseEXDialog = false;
            return true;
        }

        /// <summary>
        /// Handles choosing a new printer through the print dialog.
        /// </summary>
        private void btn_SetPrinter_Click(object sender, EventArgs e)
        {
            //Population of page sizes uses a lot of processing time so it runs on a separate task
            try
            {
                // The old name is kept so the paper list is reread only when the printer actually
                // changes.
                string TestName = PhysicalPrinterSettings.PrinterName; //We need to know if the user has applied a new printer, or name has chsnged.
                                                                       //Basically prevent the page size dropdown lag
                if (!CheckPrinterReady()) return;
                //Open the dialog
                if (printDialog1.ShowDialog() == DialogResult.Cancel) return;
                //Update the actual object
                PhysicalPrinterSettings = printDialog1.PrinterSettings;
                //Update the paper list if the printer has changed OR there is no saved printer name (IE first time run)
                if  (TestName != PhysicalPrinterSettings.PrinterName || string.IsNullOrWhiteSpace(Settings.SelectedPrinterName))
                {
                    // This refresh task is not stored in m_PageList, so CheckPrinterReady does not
                    // wait for it.
                    Task refreshList = new Task(() => PopulatePageSizesCombo(cboPageSize, PhysicalPrinterSettings, PhysicalPageSettings.PaperSize.PaperName));
                    refreshList.Start();
                    lbl_printerName.Text = ShortName(PhysicalPrinterSettings.PrinterName);
                    Settings.SelectedPrinterName = PhysicalPrinterSettings.PrinterName;
                }
                // Reached on every path that does not end in a cancel, whether or not the printer
                // changed.
                Managers.PrntLayoutMan.Save();
            }
            catch (Exception Exc)
            {
                LogInternal(Logging.MessageType.ERROR, Langs.GT("UnexpectedError"), Exc.Message, "Set printer button");
            }
        }

        /// <summary>
        /// Guides change the preview, so a redraw is requested after storing the flag.
        /// </summary>
        private void chk_showPageGuides_CheckedChanged(object sender, EventArgs e)
        {
            Settings.ShowGuides = chk_showPageGuides.Checked;
            OnRedrawRequired("Show guides value changed");
        }

        /// <summary>
        /// Reacts when the user or PopulatePageSizeCombo_AddSizes selects a paper size. Any
        /// exception is swallowed.
        /// </summary>
        private void cboPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                PaperDimensions PgName = cboPageSize.SelectedItem as PaperDimensions;
                if (PgName == null) return;
                //Update Physical Page settings
                PhysicalPageSettings.PaperSize = PgName.SystemSize;
                //Trap if the form is null for some reason.
                if (Settings == null) return;
                //Various methods need to know what the size is this is stored as a convenience
                Settings.PaperHeight = PgName.Height;
                // Size values come from the PaperDimensions snapshot taken when the list was
                // built.
                Settings.PaperWidth = PgName.Width;
                OnRedrawRequired("Page size value changed");
                btn_Preview.Focus();
            }catch (Exception){}
        }

        /// <summary>
        /// Acts only for the button being checked, so switching orientation stores one value and
        /// raises one redraw.
        /// </summary>
        private void rdo_landscape_CheckedChanged(object sender, EventArgs e)
        {
            if (rdo_landscape.Checked)
            {
                Settings.Landscape = true;
                PhysicalPageSettings.Landscape = true;
                OnRedrawRequired("OrientationChanged");
            }
        }

        /// <summary>
        /// Mirror of the landscape handler for portrait.
        /// </summary>
        private void rdo_Portrait_CheckedChanged(object sender, EventArgs e)
        {
            if (rdo_Portrait.Checked)
            {
                Settings.Landscape = false;
                PhysicalPageSettings.Landscape = false;
                OnRedrawRequired("OrientationChanged");
            }
        }
        #endregion
        #region Print actions and events ...............................................
 
        //https://msdn.microsoft.com/en-us/library/aa983870(v=vs.71).aspx
        private void btn_Preview_Click(object sender, EventArgs e)
        {
            // Shows the print preview dialog for the current view.
            try
            {
                // Preview waits until the background paper size read has finished.
                if (!CheckPrinterReady(WithCheck:true))
                     return;
                // Settings are saved here before the printer name check, whereas Print saves only
                // after that check passes.
                Managers.PrntLayoutMan.Save();
                if (PhysicalPrinterSettings.PrinterName == string.Empty)
                {
                    LogInternal(Logging.MessageType.ERROR, Langs.GT("PrinterNotSet"), Langs.GT("SetPrinterFirst"), "Print preview");
                    return;
                }
                // A new dialog is made on every click and its handlers are detached after it
                // closes.
                PrintPreviewDialog printPreviewDialog1 = new PrintPreviewDialog();
                printPreviewDialog1.AutoScaleMode = AutoScaleMode.Font;
                printPreviewDialog1.HelpRequested += PrintPreview_HelpRequested;
                PrintPageNum = 0;
                printPreviewDialog1.Document = PrntDoc;
                // Attached only while the dialog is open and removed afterwards, so repeated
                // previews never stack handlers that would draw each page more than once.
                PrntDoc.PrintPage += new PrintPageEventHandler(PrntDoc_PrintPage);
                printPreviewDialog1.Text = Langs.GT("PrintPreview");
                printPreviewDialog1.AutoSizeMode = AutoSizeMode.GrowOnly;
                //Get the height and width of the dialog...
                int Op_height = Properties.Settings.Default.PreviewDialogHeight;
                int Op_width = Properties.Settings.Default.PreviewDialogWidth;
                int Op_top = Properties.Settings.Default.PreviewDialogTop;
                int Op_left = Properties.Settings.Default.PreviewDialogLeft;
                // Saved negative coordinates are clamped to 0, and width and height are capped to
                // the primary screen's working area. For example, a saved height of 1200 on a
                // 1040-pixel working area opens at 1040.
                if (Op_left < 0) Op_left = 0;
                if (Op_top < 0) Op_top = 0;
                printPreviewDialog1.DesktopLocation = new Point(Op_left, Op_top);
                if (Op_height < Screen.PrimaryScreen.WorkingArea.Height)
                {
                    printPreviewDialog1.Height = Op_height;
                }
                else
                {
                    printPreviewDialog1.Height = Screen.PrimaryScreen.WorkingArea.Height;
                }
                if (Op_width < Screen.PrimaryScreen.WorkingArea.Width)
                {
                    printPreviewDialog1.Width = Op_width;
                }
                else
                {
                    printPreviewDialog1.Width = Screen.PrimaryScreen.WorkingArea.Width;
                }
                printPreviewDialog1.Icon = Properties.Resources.Printer_16_h_i32;
                printPreviewDialog1.Load += PrintPreviewDlg_Load;
                // ShowDialog blocks until the preview closes; its final size and position are then
                // stored and saved.
                printPreviewDialog1.ShowDialog();
                printPreviewDialog1.Load -= PrintPreviewDlg_Load;
                printPreviewDialog1.HelpRequested -= PrintPreview_HelpRequested;
                //Save the new values..
                Properties.Settings.Default.PreviewDialogHeight = printPreviewDialog1.Height;
                Properties.Settings.Default.PreviewDialogWidth = printPreviewDialog1.Width;
                Properties.Settings.Default.PreviewDialogTop = printPreviewDialog1.DesktopLocation.Y;
                Properties.Settings.Default.PreviewDialogLeft = printPreviewDialog1.DesktopLocation.X;
                // This Save also writes the panel expanded states recorded by the header checkbox
                // handlers.
                Properties.Settings.Default.Save();
                // A newly created delegate for the same method and target compares equal, so this
                // removes the handler added earlier.
                PrntDoc.PrintPage -= new PrintPageEventHandler(PrntDoc_PrintPage);
                // Mono's preview leaves its own preview controller on the document, which would
                // send a later Print to the preview instead of the printer.
                if (PrntDoc.PrintController.IsPreview) PrntDoc.PrintController = new StandardPrintController();
                // Detaches the shared document from the dialog before dropping the dialog.
                printPreviewDialog1.Document = null;
                printPreviewDialog1 = null;
            }
            catch (Exception Exc)
            {
                LogInternal(Logging.MessageType.ERROR, Langs.GT("UnexpectedError"), Exc.Message, "Print preview button");
            }
        }
        //http://stackoverflow.com/questions/19778443/print-preview-dialog-in-winform-not-rendering-properly
        //The actual default preview disalog from MSDN does this but fails first 1px...
        void PrintPreviewDlg_Load(object Sender, EventArgs e)
        {
            // Shifts the dialog one pixel to the right when it loads.
            PrintPreviewDialog Val = Sender as PrintPreviewDialog;
            Val.Left += 1;
        }

        /// <summary>
        /// Draws one page on the PrintDocument. The current view's compact flag decides which
        /// render engine draws it. The counter is incremented first, so the first page passed is 1,
        /// and it is passed by ref so the engine can change it.
        /// </summary>
        private void PrntDoc_PrintPage(object sender, PrintPageEventArgs e)
        {
            PowerNetViewDefinition ViewDef = Managers.ViewManager.GetCurrentViewDefinition();
            if (!ViewDef.ShowPredCompactView)
            {
                PrintPageNum++;
                e.HasMorePages = Managers.RenderEngine.PrintPagestoObject(e, ref PrintPageNum);
                // Resetting to 0 makes the next preview or print start from page 1.
                if (!e.HasMorePages) //Anytime this returns false (IE finished) we need to reset the counter
                    PrintPageNum = 0;
            }
            else
            {
                PrintPageNum++;
                e.HasMorePages = Managers.CompactRenderEngine.PrintPagestoObject(e, ref PrintPageNum);
                if (!e.HasMorePages) //Anytime this returns false (IE finished) we need to reset the counter
                    PrintPageNum = 0;
            }
        }

        /// <summary>
        /// Sends the document to the printer.
        /// </summary>
        private void btn_Print_Click(object sender, EventArgs e)
        {
            try
            {
                // Printing waits until the background paper size read has finished, as preview
                // does.
                if (!CheckPrinterReady(WithCheck: true))
                    return;
                if (PhysicalPrinterSettings.PrinterName == string.Empty)
                {
                    LogInternal(Logging.MessageType.ERROR, Langs.GT("PrinterNotSet"), Langs.GT("SetPrinterFirst"), "Print preview");
                    return;
                }
                Managers.PrntLayoutMan.Save();
                PrintPageNum = 0;
                PrntDoc.PrintPage += new PrintPageEventHandler(PrntDoc_PrintPage);
                // Print raises PrintPage for each page before returning, so the handler can be
                // removed right after.
                PrntDoc.Print();
                PrntDoc.PrintPage -= new PrintPageEventHandler(PrntDoc_PrintPage);
            }
            catch (Exception Exc)
            {
                LogInternal(Logging.MessageType.ERROR, Langs.GT("UnexpectedError"), Exc.Message, "Print button");
            }
        }

        /// <summary>
        /// Wired to Click rather than CheckedChanged, so only user clicks write back. The value set
        /// programmatically at load does not fire this handler.
        /// </summary>
        private void chk_SkipBlank_Click(object sender, EventArgs e)
        {
            Settings.SkipBlankPages = chk_SkipBlank.Checked;
        }

        /// <summary>
        /// Runs on every keystroke, so Settings always holds the text currently in the box.
        /// </summary>
        private void txt_ProjectTitle_TextChanged(object sender, EventArgs e)
        {
            Settings.ProjectTitle = txt_ProjectTitle.Text;
        }

        private void txt_ProgrammeTitle_TextChanged(object sender, EventArgs e)
        {
            Settings.ProgrammeTitle = txt_ProgrammeTitle.Text;
        }

        private void txt_ProgrammeNo_TextChanged(object sender, EventArgs e)
        {
            Settings.ProgrammeNo = txt_ProgrammeNo.Text;
        }
        #endregion
        #region Keyboard Management members................
        /// <summary>
        /// The text box gaining focus raises KeyboardInputRequest with true.
        /// </summary>
        private void txt_ProjectTitle_Enter(object sender, EventArgs e)
        {
            KeyboardInputRequest(txt_ProjectTitle, new BooleanEventArgs(true));
        }

        /// <summary>
        /// Leaving the box raises the same request with false.
        /// </summary>
        private void txt_ProjectTitle_Leave(object sender, EventArgs e)
        {
            KeyboardInputRequest(txt_ProjectTitle, new BooleanEventArgs(false));
        }

        private void txt_ProgrammeTitle_Enter(object sender, EventArgs e)
        {
            KeyboardInputRequest(txt_ProgrammeTitle, new BooleanEventArgs(true));
        }

        private void txt_ProgrammeTitle_Leave(object sender, EventArgs e)
        {
            KeyboardInputRequest(txt_ProgrammeTitle, new BooleanEventArgs(false));
        }

        private void txt_ProgrammeNo_Enter(object sender, EventArgs e)
        {
            KeyboardInputRequest(txt_ProgrammeNo, new BooleanEventArgs(true));
        }

        private void txt_ProgrammeNo_Leave(object sender, EventArgs e)
        {
            KeyboardInputRequest(txt_ProgrammeNo, new BooleanEventArgs(false));
        }
        /// <summary>
        /// Clicking the control's empty area calls HideFocus, which takes focus off any text box
        /// and so raises its Leave request.
        /// </summary>
        private void PNetPrintLayout_Click(object sender, EventArgs e)
        {
            HideFocus();
        }

        internal void HideFocus()
        {
            // The group box receives focus as a neutral target.
            grp_Layout.Focus();
        }
        #endregion
        #region General handlers............................

        public delegate void BoolArgument(bool Val);
        /// <summary>
        /// Setting this updates both buttons and their error markers, from any thread.
        /// </summary>
        internal bool PrintButtonsEnabled {
            get {
                return _PrintButtonsEnabled;
            }
            set {
                _PrintButtonsEnabled = value;
                SetPrintButtonState(_PrintButtonsEnabled);
            }
        }
        /// <summary>
        /// Marshals to the UI thread when needed. The new state itself is read from
        /// _PrintButtonsEnabled, not from the parameter.
        /// </summary>
        void SetPrintButtonState(bool Enabled)
        {
            if (btn_Preview.InvokeRequired)
            {
                BoolArgument Del = new BoolArgument(SetPrintButtonState);
                Invoke(Del, new object[] { Enabled });
            }
            else
            {
                btn_Preview.Enabled = _PrintButtonsEnabled;
                btn_Print.Enabled = _PrintButtonsEnabled;
                if (!_PrintButtonsEnabled)
                {
                    // When disabled, each button shows a localized reason through the error
                    // provider, with text chosen by the current view type.
                    PowerNetViewDefinition ViewDef = Managers.ViewManager.GetCurrentViewDefinition();
                    errorProviderPrintButton.SetError(btn_Print, SelectPrintButtonToolTip(ViewDef.ShowPredCompactView));
                    errorProviderPrintButton.SetError(btn_Preview, SelectPreviewButtonToolTip(ViewDef.ShowPredCompactView));
                }
                else
                {
                    // An empty string clears the error icon.
                    errorProviderPrintButton.SetError(btn_Print, string.Empty);
                    errorProviderPrintButton.SetError(btn_Preview, string.Empty);
                }
            }
        }
        #region Layout Controls
        /// <summary>
        /// Toggles the group and records the new state in user settings. It is written to disk on
        /// the next Properties.Settings.Default.Save, such as after a preview.
        /// </summary>
        private void chk_PrinterOptions_CheckedChanged(object sender, EventArgs e)
        {
            PrinterPanel_Main.ToggleState();
            Properties.Settings.Default.PrinterPanel_MainExpandedState = PrinterPanel_Main.ExpandedState;
        }

        private void chk_layout_CheckedChanged(object sender, EventArgs e)
        {
            PrinterPanel_Layout.ToggleState();
            Properties.Settings.Default.PrinterPanel_LayoutExpandedState = PrinterPanel_Layout.ExpandedState;
        }

        private void Chk_BorderProperties_CheckedChanged(object sender, EventArgs e)
        {
            PrinterPanel_BorderItems.ToggleState();
            Properties.Settings.Default.PrinterPanel_BorderItemsExpandedState = PrinterPanel_BorderItems.ExpandedState;
        }


        /// <summary>
        /// Replaces the error icon only when the supplied icon's size differs from the current one.
        /// </summary>
        internal void ResizeIcons(Icon Warnings)
        {
            if (Warnings == null) return;
            if (Warnings.Size != errorProviderPrintButton.Icon.Size)
                errorProviderPrintButton.Icon = Warnings;
        }

        /// <summary>
        /// Sizes the control and flow panel to the given width and the three header checkboxes to
        /// 30 pixels less. For example, 300 gives headers 270 wide with a 270 minimum.
        /// </summary>
        internal void PrintControls_Resize(int controlwidth)
        {
            Size WinSize = new Size(controlwidth - 30, 0);
            this.Width = controlwidth;
            flowLayoutPanel1.Width = controlwidth;
            flowLayoutPanel1.MinimumSize = new Size(WinSize.Width, 0);
            chk_layout.Width = WinSize.Width;
            chk_layout.MinimumSize = WinSize;
            chk_PrinterOptions.Width = WinSize.Width;
            chk_PrinterOptions.MinimumSize = WinSize;
            chk_BorderProperties.Width = WinSize.Width;
            chk_BorderProperties.MinimumSize = WinSize;
            // Making the text colour match the background hides the label's text while the label
            // keeps its place in the flow panel.
            lbl_forcescroll.ForeColor = lbl_forcescroll.BackColor;
        }

        #endregion

        #endregion

        private void textBoxDropDownPrinterNotes_TextChanged(object sender, EventArgs e)
        {
            // Stored on every keystroke, like the title fields.
            Settings.SessionNotes = textBoxDropDownPrinterNotes.Text;
        }

        private void btn_Preview_MouseHover(object sender, EventArgs e)
        {

        }

        private void PrintPreview_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Opens the localized help address through the shell and marks the request handled, so
            // the default help is not shown.
            System.Diagnostics.Process.Start(Langs.GT("HelpURL_Printing"));
            hlpevent.Handled = true;
        }

        private void textBoxDropDownPrinterNotes_Enter_1(object sender, EventArgs e)
        {
            // The notes box raises the same keyboard request as the title boxes.
            KeyboardInputRequest(textBoxDropDownPrinterNotes, new BooleanEventArgs(true));
        }

        private void textBoxDropDownPrinterNotes_Leave_1(object sender, EventArgs e)
        {
            KeyboardInputRequest(textBoxDropDownPrinterNotes, new BooleanEventArgs(false));
        }

        private void flowLayoutPanel1_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// A font change can reset the label's colours, so its text is hidden again here.
        /// </summary>
        private void PNetPrintLayout_FontChanged(object sender, EventArgs e)
        {
            lbl_forcescroll.ForeColor = lbl_forcescroll.BackColor;
        }
    }
}
