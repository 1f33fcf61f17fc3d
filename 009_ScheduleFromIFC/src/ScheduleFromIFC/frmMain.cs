/*
 * Hosts the add-in's wizard window and its log. The constructor routes the shared logger into the
 * log list, progress bar and status label, and publishes the four icon lists through
 * GlobalImageLists. On load the form restores its saved size, position and splitter, checks the
 * host application and its active project, applies localized text and font scaling, and shows the
 * first page in the left split panel. Back and Next hand control to UserFormLogic, and OK runs
 * TPF.BuildProject while the Close button doubles as an abort switch through Shared.Abort. The
 * zoom track bar writes Shared.ST.ScaleNumber, which drives size limits, fonts and layout.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PowerNet3;
using System.Reflection;
using System.Security.Policy;
using ScheduleFromIFC.Properties;
namespace ScheduleFromIFC
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Window state seen by the previous Resize event, so frmMain_Resize can tell a restore
        /// from maximized apart from other resizes.
        /// </summary>
        private FormWindowState f_LastState;
        public frmMain()
        {
            // Must come first, because SetupLogging and ShareImageLists hand the designer-created
            // controls and image lists to shared code.
            InitializeComponent();
            SetupLogging();
            ShareImageLists();
            // The log is cleared only after SetupLogging has attached it to lsv_log.
            Shared.LG.ClearLog();
            this.m_bi_controller_help_provider.SetHelpKeyword(this, "100034");
        }

        private void SetupLogging()
        {
            //Setup the logging of diagnostic messages
            Logging.LogSettings Settings1 = new Logging.LogSettings();
            // The logger writes messages to lsv_log, progress to PB1 and status text to
            // lbl_Status, so all three must exist before any LogInternal call.
            Settings1.AppVisible = true;
            Settings1.DebugMode = false;
            Settings1.ListViewOutputControl = this.lsv_log;
            Settings1.PBar = this.PB1;
            Settings1.StatusLabelControl = this.lbl_Status;
            Shared.LG.SetupLogging(Settings1);
            // Lets the form handle pending window messages before the constructor continues.
            Application.DoEvents();
        }
        private void ShareImageLists()
        {
            // The four lists share key names but not index order (index 3 is LogWarning in Small16
            // and LogChange in Large48), so lookups by key give matching icons across sizes while
            // lookups by index do not.
            GlobalImageLists.Small16 = imlSmall16;
            GlobalImageLists.Medium24 = imlMedium24;
            GlobalImageLists.Medium32 = imlMedium32;
            GlobalImageLists.Large48 = imlLarge48;
        }
        /// <summary>
        /// With no type given, a message is logged as eSeriousError, as the ERR_NoApp call below
        /// does.
        /// </summary>
        private void LogInternal(string Message, string Details ="", MessageType mType= MessageType.eSeriousError)
        {
            Shared.LG.AddMsg(Message, Details, mType);
        }
        private bool MinimumVersionMet(Teamplan.Application tpApp)
        {
            string[] VersionChunks = tpApp.Version.Split('.');
            //We need 16.02.114
            if (Convert.ToInt32(VersionChunks[0]) < 16) return false;
            //but no need to go further here, if we are in version 17, that's OK
            if (Convert.ToInt32(VersionChunks[0]) > 16) return true;
            // Only reached for major version 16; the third part must be at least 2, and when it is
            // exactly 2 the fourth must be at least 114.
            if (Convert.ToInt32(VersionChunks[2]) < 2) return false;
            if (Convert.ToInt32(VersionChunks[2]) > 2) return true;
            if (Convert.ToInt32(VersionChunks[3]) < 114) return false;
            return true;
        }
        /// <summary>
        /// Returns true only when Shared.tpPrj is set for the first time or replaced by a different
        /// active project. It returns false on any failed check or when the project is unchanged,
        /// so the log shows why nothing new was picked up.
        /// </summary>
        private bool ProjectReferenceHasChanged(Teamplan.Application tpApp)
        {
            if (tpApp == null)
            {
                LogInternal(Langs.GT("ERR_NoApp", "Application not initialized"));
                return false;
            }
            if (!MinimumVersionMet(tpApp))
            {
                LogInternal(Langs.GT("MSG_BadVersion", "This addon requires a minimum version of Powerproject"), Langs.GT("MSG_RequiredVersion", "16.02.114"), MessageType.eError);
                return false;
            }
            if (tpApp.ActiveProject == null)
            {
                LogInternal(Langs.GT("ERR_NoProject", "Please Open a project before running this addon"), "", MessageType.eError);
                return false;
            }
            // The first successful call caches the active project. Later calls only log when the
            // host reports a different project object.
            if (Shared.tpPrj == null)
            {
                Shared.tpPrj = tpApp.ActiveProject;
                LogInternal(Langs.GT("MSG_ReportOnProject", "Report on project"), Shared.tpPrj.Name, MessageType.eInformation);
                return true;
            }
            else
            {
                // Project has changed
                if (tpApp.ActiveProject != Shared.tpPrj)
                {
                    Shared.tpPrj = tpApp.ActiveProject;
                    LogInternal(Langs.GT("MSG_ProjectChanged", "Project changed to "), Shared.tpPrj.Name, MessageType.eInformation);
                    return true;
                }
            }
            return false;
        }
        private void btn_Close_Click(object sender, EventArgs e)
        {
            // The Close button shows the localized "Abort" text only while btn_OK_Click is
            // building, so the text decides whether a click requests an abort or closes the form.
            if (btn_Close.Text==Langs.GT("Abort"))
            {
                // button acts as abort
                Shared.Abort = true;
            }
            else
            {
                // Setting DialogResult before Close lets a caller using ShowDialog see Cancel.
                DialogResult = DialogResult.Cancel;
                this.Close();
            }

        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            // Position is restored before the project check, so messages logged by that check
            // appear in the restored window.
            RestoreLastPosition();
            //Assign Programme name and version number
            this.Text = GetAddonName();
            ProjectReferenceHasChanged(Shared.tpAPP);
            CustomUserControlEventArgs ev = new CustomUserControlEventArgs();
            ev.EditAllMode = true;
            ev.RequestNextPage = true;
            ev.RequestingPage = UserFormLogic.ProfilePage.NoRequest0;
            
            //Apply form text
            SetFormText();           
            // Runs after SetFormText, so fonts and layout are computed for the localized captions.
            RescaleFormText(this);
            // FormPanel must be set before DisplaySelectedUserControl, which places the page
            // inside it.
            UserFormLogic.FormPanel = splitContainer1.Panel1;
            UserFormLogic.DisplaySelectedUserControl(this, UserFormLogic.ProfilePage.ProjectSelector1);
            // The track bar accepts only 5 to 20. Assigning a value other than the current 10
            // raises trackBarZoom_ValueChanged, which applies size limits and rescales again.
            trackBarZoom.Value = Shared.ST.ScaleNumber;
        }
        /// <summary>
        /// Returns the major, minor and build number components of the exe version number as seen by windows
        /// Normally set by assembly file
        /// </summary>
        /// <returns></returns>
        private string GetPartialVersionNumber()
        {
            try
            {
                Version v = Assembly.GetExecutingAssembly().GetName().Version;
                // build string
                return v.Major.ToString() + "-" + v.Minor.ToString() + "-" + v.Build.ToString();
            }
            catch (Exception)
            {
                return string.Empty;
            }            
        }

        private string GetAddonName()
        {            
            return Langs.GT("ADDON_NAME", "Schedule from IFC");
        }

        /// <summary>
        /// These values are what RestoreLastPosition reads back the next time the form loads.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            //Save Last Position
            Shared.ST.FrmMainSize = Size;
            Shared.ST.FrmMainLocation = Location;
            Shared.ST.FrmMain_SplitterDistance = splitContainer1.SplitterDistance;
        }

        private void RestoreLastPosition()
        {
            Size = Shared.ST.FrmMainSize;
            Location = Shared.ST.FrmMainLocation;
            //Ensure that the form fits on one screen
            int ScreenNumber = 0;
            // If under 30% of the restored rectangle lies on any working area, the form moves 50
            // pixels inside the top-left corner of the screen chosen by IsOnScreen.
            if (!IsOnScreen(this, 0.3, out ScreenNumber))
            {
                Screen s = Screen.AllScreens[ScreenNumber];
                Location = new Point(s.WorkingArea.Left + 50, s.WorkingArea.Top + 50);
            }
            // The splitter is restored after the size, so the distance is applied to the final
            // container height.
            splitContainer1.SplitterDistance = Shared.ST.FrmMain_SplitterDistance;
        }

        /// <summary>
        /// Sums the overlap area between the control's rectangle and each screen's working area,
        /// and returns true when that sum is at least MinPercentOnScreen of the control's area.
        /// ScreenNumber moves to a screen only when its overlap exceeds the running total of
        /// earlier overlaps. For example, a 1000x500 form with overlaps of 300000 and 200000 keeps
        /// screen 0 and returns true, since 500000 &gt;= 150000. With no overlap anywhere,
        /// ScreenNumber stays at the first screen and the result is false.
        /// </summary>
        public bool IsOnScreen(Control cntrl, double MinPercentOnScreen, out int ScreenNumber)
        {
            double totalAllocated = 0;
            ScreenNumber = Screen.AllScreens.GetLowerBound(0);
            Rectangle rec = new Rectangle(cntrl.Location, cntrl.Size);

            for (int i = Screen.AllScreens.GetLowerBound(0); i <= Screen.AllScreens.GetUpperBound(0); i++)
            {
                Screen rec2 = Screen.AllScreens[i];
                Rectangle intersectRectangle = Rectangle.Intersect(rec, rec2.WorkingArea);
                if (intersectRectangle.Width != 0 & intersectRectangle.Height != 0)
                {
                    //Determine which screen is showing the most of the rec
                    if (totalAllocated < (intersectRectangle.Width * intersectRectangle.Height))
                    {
                        ScreenNumber = i;
                    }
                    totalAllocated += intersectRectangle.Width * intersectRectangle.Height;
                }
            }
            return totalAllocated >= rec.Width * rec.Height * MinPercentOnScreen;
        }

        private void lsv_log_Resize(object sender, EventArgs e)
        {
            // Column 0 gets the icon width plus 10, and the rest is split 60/40 with truncation.
            // For example, a client width of 500 with 16-pixel icons gives 26, 284 and 189.
            double colwidth = lsv_log.ClientSize.Width;
            // Icon:
            lsv_log.Columns[0].Width = lsv_log.SmallImageList.ImageSize.Width + 10;
            colwidth -= lsv_log.Columns[0].Width;
            // Title:
            lsv_log.Columns[1].Width = (int)(colwidth * 0.6);
            // Description: all that's left
            lsv_log.Columns[2].Width = (int)(colwidth * 0.4);
        }
        /// <summary>
        /// Copies the contents of a listview control to the clipboard for pasting to excel or nodepad
        /// </summary>
        /// <param name="LSV"></param>
        private void CopyListViewToClipBoard(ListView LSV)
        {
            // Rows are written without a header. Each row is a status word, then the remaining
            // subitems, every field followed by a tab.
            if (LSV == null) return;
            StringBuilder sb = new StringBuilder();
            // Do nothing to header
            foreach (ListViewItem lvi in LSV.Items)
            {
                sb.Append(StatusTextFromLogImageIndex(lvi.ImageIndex) + "\t");
                for (int i=1;i<lvi.SubItems.Count;i++)
                {

                    sb.Append(lvi.SubItems[i].Text+ "\t");
                }

                sb.Append(Environment.NewLine);

            }
            // An empty list leaves the clipboard untouched.
            if (sb.Length == 0) return;
            Clipboard.SetText(sb.ToString());
        }

        /// <summary>
        /// Maps a log row's image index to a word for copied text. Any index outside 0 to 4,
        /// including -1 for a row with no image, gives "unknown".
        /// </summary>
        private string StatusTextFromLogImageIndex(int indx)
        {
            switch (indx)
            {
                case 0:
                    return "Error";
                case 1:
                    return "Warning";
                case 2:
                    return "Information";
                case 3:
                    return "Change";
                case 4:
                    return "Debug";
                default:
                    return "unknown";
            }
        }

        private void lsv_log_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+C copies the whole log, not just the selected row.
            if (e.KeyCode == Keys.C && e.Control)
            {
                this.CopyListViewToClipBoard(this.lsv_log);
            }
        }


        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.CopyListViewToClipBoard(lsv_log);
        }

        private void btn_Back_Click(object sender, EventArgs e)
        {
            // Page navigation and its history are kept by UserFormLogic.
            UserFormLogic.PageBack();
        }

        private void btn_Next_Click(object sender, EventArgs e)
        {
            CustomUserControlEventArgs ev = new CustomUserControlEventArgs();
            ev.EditAllMode = true;
            ev.RequestNextPage = true;
            ev.RequestingPage = UserFormLogic.ProfilePage.NoRequest0;
            // Which page comes next is decided by UserFormLogic.PageNext.
            UserFormLogic.PageNext();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Steps the scale by one and rescales like the track bar does, but skips
            // EnforceMaxAndMinimumSize and leaves trackBarZoom unchanged.
            Shared.ST.ScaleNumber++;
            RescaleFormText(this);
            UserFormLogic.RescaleCurrentForm();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Same as button1_Click, one step down.
            Shared.ST.ScaleNumber--;
            RescaleFormText(this);
            UserFormLogic.RescaleCurrentForm();
        }

        private void trackBarZoom_ValueChanged(object sender, EventArgs e)
        {
            //Calc font scaleFactor
            Shared.ST.ScaleNumber = trackBarZoom.Value;

            // ScaleNumber is stored first because the size limits and font rescaling both read it
            // from Shared.ST.
            EnforceMaxAndMinimumSize();
            RescaleFormText(this);
            UserFormLogic.RescaleCurrentForm();
        }
        private void SetFormText()
        {
            // Log
            lsv_log.Columns[1].Text = Langs.GT("FRMAIN_LOG_MESSAGE", "Message");
            // Column 0 holds only the status icon, so it gets no caption.
            lsv_log.Columns[2].Text = Langs.GT("FRMAIN_LOG_DETAILS", "Details");

            btn_Back.Text = Langs.GT("FRMAIN_BTN_BACK");
            btn_Next.Text = Langs.GT("FRMAIN_BTN_NEXT");
            btn_OK.Text = Langs.GT("FRMAIN_BTN_CREATE");
            // btn_Close_Click compares this caption with the "Abort" text to choose its action, so
            // the two must differ.
            btn_Close.Text = Langs.GT("FRMAIN_BTN_CLOSE");
            // Menu items are addressed by position, so this relies on Copy coming before Clear in
            // the designer.
            ctm_log.Items[0].Text = Langs.GT("CntxtMenu_Copy", "Copy to clipboard");
            ctm_log.Items[1].Text = Langs.GT("CntxtMenu_Clear", "Clear Log");
        }

        private void RescaleFormText(Form UC)
        {
            if (UC == null) { return; }
            // Drawing is suspended so the many font and image changes repaint once at
            // ResumeDrawing.
            DrawingControl.SuspendDrawing(UC);

            // Sizes are BaseFontSize divided by WindowsZoomFactor, with +2 for headline and
            // NotSoSmall and -2 for FormSmall2. With BaseFontSize 10 and factor 1 this gives 10,
            // 12 and 8 points.
            Font font10pt_Listbook = new Font(UC.Font.FontFamily, Shared.ST.BaseFontSize / Shared.ST.WindowsZoomFactor * 1f);
            Font font10pt_Headline = new Font(UC.Font.FontFamily, (Shared.ST.BaseFontSize + 2) / Shared.ST.WindowsZoomFactor);
            Font font10pt_FormSmall = new Font(UC.Font.FontFamily, Shared.ST.BaseFontSize / Shared.ST.WindowsZoomFactor * 1f);
            Font font10pt_NotSoSmall = new Font(UC.Font.FontFamily, (Shared.ST.BaseFontSize + 2) / Shared.ST.WindowsZoomFactor * 1f);
            Font font10pt_FormSmall2 = new Font(UC.Font.FontFamily, (Shared.ST.BaseFontSize - 2) / Shared.ST.WindowsZoomFactor * 1f);

            
            // Icon size follows the FormSmall font, so icons scale together with the body text.
            ImageList imgList = uc_Base.GetImageListForFontSize(font10pt_FormSmall.SizeInPoints);
            uc_Base.SetImageByControlType(UC.Controls, imgList);
            
            uc_Base.SetFontByControlType(UC.Controls, font10pt_Listbook, font10pt_FormSmall, font10pt_Headline, font10pt_NotSoSmall, font10pt_FormSmall2);
            //Ensure the resize event gets done 
            frmMain_ResizeEnd(null, null);
            DrawingControl.ResumeDrawing(UC);
        }

        private void EnforceMaxAndMinimumSize()
        {
            // Each band of ScaleNumber sets a minimum and a maximum form size. For example, 12
            // gives 1200x800 to 1900x1000.
            float Sf = Shared.ST.ScaleNumber;
            Size maxSize = new Size();
            Size minSize = new Size();
            if (Sf > 0 && Sf <= 4)
            {
                minSize = new Size(300, 200);
                maxSize = new Size(800, 600);
            }
            else if (Sf > 4 && Sf <= 10)
            {
                minSize = new Size(800, 600);
                maxSize = new Size(1200, 800);
            }
            else if (Sf > 10 && Sf <= 15)
            {
                minSize = new Size(1200, 800);
                maxSize = new Size(1900, 1000);
            }
            else if (Sf > 15 && Sf <= 20)
            {
                minSize = new Size(1900, 1000);
                maxSize = new Size(0, 0);
            }
            float availAbleHeight = splitContainer1.Height;
            // availAbleHeight is a float so the ratio is not integer-divided. A splitter above the
            // middle is moved to 80% of the height, so 200 of 500 becomes 400.
            if (splitContainer1.SplitterDistance / availAbleHeight < 0.5)
            {
                splitContainer1.SplitterDistance = (int)(availAbleHeight * 0.8);
            }
            // The form shrinks only when both height and width exceed the maximum, and grows only
            // when both are below the minimum. Size changes made in code do not raise ResizeEnd,
            // so it is called directly.
            if (this.Size.Height > maxSize.Height)
            {
                if (this.Size.Width > maxSize.Width)
                {
                    this.Size = maxSize;
                    frmMain_ResizeEnd(null, null);
                }
            }
            if (this.Size.Height < minSize.Height)
            {
                if (this.Size.Width < minSize.Width)
                {
                    this.Size = minSize;
                    frmMain_ResizeEnd(null, null);
                }
            }
        }

        /// <summary>
        /// Called both as the ResizeEnd event and directly with nulls, so it must not use sender or
        /// e. The status label fills the gap between the track bar and the nav buttons, PB1 sits
        /// just above the buttons, and the split container ends 10 pixels above PB1.
        /// </summary>
        private void frmMain_ResizeEnd(object sender, EventArgs e)
        {
            int gap = 10;
            lbl_Status.Left = trackBarZoom.Right + gap;
            lbl_Status.Top = flowLayoutPanel_MainNavbuttons.Top;
            lbl_Status.Height = flowLayoutPanel_MainNavbuttons.Height;
            lbl_Status.Width = flowLayoutPanel_MainNavbuttons.Left- lbl_Status.Left;
            PB1.Top = flowLayoutPanel_MainNavbuttons.Top - PB1.Height;
            splitContainer1.Height = PB1.Top - (splitContainer1.Top + gap);
            // Lets the page currently shown by UserFormLogic redo its own layout.
            UserFormLogic.SendResizeEnd();
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            //Disable controls that shouldn't be used during build.
            btn_OK.Enabled = false;
            // Navigation is disabled so the page cannot change while TPF.BuildProject runs.
            btn_Back.Enabled = false;
            btn_Next.Enabled = false;

            // The build runs on the UI thread, so pending messages are handled first to repaint
            // the disabled buttons and new caption.
            Application.DoEvents();
            // From here until the build returns, a Close click sets Shared.Abort instead of
            // closing the form.
            btn_Close.Text = Langs.GT("Abort");

            TPF.BuildProject();
            if (Shared.Abort)
            {
                LogInternal(Langs.GT("MSG_Aborted"));
                // The flag is reset so the next build starts without an abort pending.
                Shared.Abort = false;
            }
            else
            {
                LogInternal(Langs.GT("MAIN_ProjectCreated", "Project creation complete"),"",MessageType.eInformation);
            }
            btn_Close.Text = Langs.GT("FRMAIN_BTN_CLOSE");
            Shared.LG.SetProgressBarComplete();
            // The buttons disabled above are not re-enabled here. Their state afterwards comes
            // from RefreshControlLocks.
            UserFormLogic.RefreshControlLocks();

        }

        private void clearLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Shared.LG.ClearLog();
        }

        private void frmMain_Resize(object sender, EventArgs e)
        {
            // Maximize and restore do not raise ResizeEnd, so layout is redone here on entering
            // the maximized state and on returning from it to normal.
            if (this.WindowState == FormWindowState.Maximized)
            {
                frmMain_ResizeEnd(null, null);
            }
            if (this.WindowState == FormWindowState.Normal && f_LastState == FormWindowState.Maximized)
            {
                frmMain_ResizeEnd(null, null);
            }
            f_LastState = this.WindowState;
        }

        private void frmMain_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
        }

        private void trackBarZoom_Scroll(object sender, EventArgs e)
        {

        }

       
    }
}
