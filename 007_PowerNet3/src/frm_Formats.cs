/*
 * Edits the current view definition live: colours, three fonts, the view date format and two
 * currency flags. Load fetches CurViewDef, restores the saved position, fills the controls and
 * snapshots every editable value into the restore_ fields, then sizes the dialog from measured
 * text. Each edit is written straight into CurViewDef or ViewManager and followed by a redraw, so
 * the main UI changes while the dialog is still open. OK saves through ViewManager, Cancel writes
 * the snapshot back, and Reset All closes with DialogResult.Retry. Every close path goes through
 * FormClosing, which stores size, position and font size in Properties.Settings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using static PowerNet3.Managers;
using System.Globalization;
using System.Threading;



namespace PowerNet3
{
    public partial class frm_Formats : Form
    {
        #region local variables
        /// <summary>
        /// Snapshot of every value this dialog can change. SaveInitalValuesForRestoreOnCancel fills
        /// them once at load, after PopulateFormText has run, and btn_Cancel_Click copies them back
        /// into CurViewDef and ViewManager.
        /// </summary>
        string restore_AppFontFamily;
        float restore_AppFontSize;
        FontStyle restore_AppFontStyle;
        Color restore_AppColour;
        string restore_GroupFontFamily;
        float restore_GroupFontSize;
        FontStyle restore_GroupFontStyle;
        Color restore_GroupFontColor;
        Color restore_GroundBannerColour;
        string restore_FontFamily;
        float restore_FontSize;
        FontStyle restore_FontStyle;
        Color restore_FontColor;
        Color restore_CriticalLinkColour;
        Color restore_DefaultLinkColour;
        Color restore_BackGroundColour;
        Color restore_NearCritcalLinkColourIndicator;
        string restore_DateFormat;
        bool restore_chk_ShowCurrencySymbol;
        bool restore_chk_CovertCurrency;
        /// <summary>
        /// Font size the stored dialog width and height were measured at. It is read from settings
        /// at load, falling back to the view's application font size when the setting is 0, and
        /// written back in SaveSizeAndLocation. AssertVisibleScale compares it with the requested
        /// size to decide whether the stored dimensions can still be used.
        /// </summary>
        float m_preChangeSystemFontSize = 0;
        /// <summary>
        /// The live view definition. Every handler changes it in place, so edits appear in the main
        /// UI at once and are only undone by the Cancel handler.
        /// </summary>
        PowerNetViewDefinition CurViewDef = null;
        /// <summary>
        /// Shared buffer for FormatLocal. It is cleared at the start of each call and its text is
        /// copied out by ToString before returning.
        /// </summary>
        StringBuilder f_sb = new StringBuilder();
        /// <summary>
        /// The string builder is used to dynamically generate a collection of formatting strings for localised representation of dates
        /// It detects when and prepopulates a 'special' pre-selected drop down list item when and if the current language matches a preset item. Otherwise it presents the default date-time right aligned format string
        /// </summary>
        List<string> PresetDataFormats = new List<string>();

        #endregion

        #region startup shutdown ==================================================================
        public frm_Formats()
        {

            InitializeComponent();
        }
        private void frm_Formats_Load(object sender, EventArgs e)
        {
            // Order matters: CurViewDef must be set before anything reads it, and
            // GetFormTextDimensions must run before AssertVisibleScale, because
            // CompactSizeMeasured measures the strings it collects.
            CurViewDef = ViewManager.GetCurrentViewDefinition();

            m_preChangeSystemFontSize = Properties.Settings.Default.frm_FormatLastRenderedFontSize;
            // A stored size of 0 means no size has been saved yet, so the current application font
            // size counts as the one the dialog was last drawn at.
            if (m_preChangeSystemFontSize == 0) m_preChangeSystemFontSize = CurViewDef.ApplicationFontSize;
            SetLocation();

            // PopulateFormText sets the date text box first. Filling the list then selects an
            // entry, and its SelectedIndexChanged handler overwrites the text box and sets whether
            // it can be edited.
            PopulateFormText();
            PopulateFormatSelectorWithRegionalDateVariations(lst_DateFormats);

            GetFormTextDimensions();
            AssertVisibleScale(0);
            // Scaling runs after the size has been settled. The warning colour is set after it, so
            // the label always ends up red.
            ViewManager.ScaleFontAndImages(this, CurViewDef);
            lbl_warning.ForeColor = Color.Red;

        }
        /// <summary>
        /// Picks a dialog size for the given font size, shrinking the application font until the
        /// dialog fits on screen. Passing 0 uses the view's current application font size. The
        /// starting size is the stored width and height, replaced by the size measured from text
        /// when the stored size is smaller than the measured one, is out by more than the
        /// percentage ViewManager.ExceedsPercentofMinimumSize checks with 2, or was stored at a
        /// different font size.
        /// </summary>
        private void AssertVisibleScale(float NewFontSize = 0)
        {
            // Cleared first so a warning appears only when this pass shrinks the font.
            lbl_warning.Text = string.Empty;
            if (NewFontSize == 0) NewFontSize = CurViewDef.ApplicationFontSize;
            float original = NewFontSize;
            Size measuredSize = new Size(PowerNet3.Properties.Settings.Default.FormatsDialogWidth, PowerNet3.Properties.Settings.Default.FormatsDialogHeight);
            Size compactedSize = CompactSizeMeasured(NewFontSize);
            // When the measured size is greater than the stored size, the form's MinimumSize
            // becomes the base. The two checks after this can still replace it with the measured
            // size.
            if (ViewManager.CompareSizeGreater(compactedSize, measuredSize)) measuredSize = this.MinimumSize;
            if (ViewManager.ExceedsPercentofMinimumSize(compactedSize, measuredSize, 2)) measuredSize = compactedSize;
            // A stored size measured at another font size cannot be reused, much as after a
            // resize, so the size measured at the new font size is taken instead.
            if (m_preChangeSystemFontSize != NewFontSize) measuredSize = compactedSize;
            // a change to the display font is like a resize, it may provide now space for increase and may require a reduction

             while (ViewManager.ExceedsScreenSize(this, measuredSize))
            {
                // Each pass lowers the font by whatever ViewManager.ReduceFontSize returns, stores
                // it in the view definition and measures again. The loop stops only once
                // ViewManager.ExceedsScreenSize stops reporting the size as too large.
                NewFontSize = ViewManager.ReduceFontSize(NewFontSize);
                CurViewDef.ApplicationFontSize = NewFontSize;
                measuredSize = CompactSizeMeasured(NewFontSize);
            }
             this.Size = measuredSize;
            // Shown only when the loop above lowered the font. For example, a request of 14
            // reduced to 12.5 shows the warning and stores Math.Floor(12.5) = 12 as the
            // application font size.
            if (original > NewFontSize)
            {
                lbl_warning.Text = string.Format("Application Font reduced to maximum displayable size for this monitor {0}", NewFontSize);
                CurViewDef.ApplicationFontSize = (float)Math.Floor(NewFontSize);
            }
            // Runs after the size is applied, so the final width and height are kept inside the
            // screen bounds, including the position restored by SetLocation.
            ViewManager.KeepWithinScreenBoundry(this, measuredSize);
        }
        /// <summary>
        /// populate the controls with the current view settings
        /// </summary>
        private void PopulateFormText()
        {
         
            // The date format is held by ViewManager rather than by the view definition. Setting
            // the text here raises TextChanged, which writes the same value back and refreshes the
            // example and warning.
            txt_dateFormat.Text = ViewManager.ViewDateFormat;
            lbl_exampleDateFormat.Text = DateTime.Now.ToString(ViewManager.ViewDateFormat);
            lbl_BGColourIndicator.BackColor = CurViewDef.BackGroundColour;
            lbl_LinkcolourIndicator.BackColor = CurViewDef.DefaultLinkColour;
            lbl_CriticalLinkColourIndicator.BackColor = CurViewDef.CriticalLinkColour;
            lbl_NearCritcalLinkColourIndicator.BackColor = CurViewDef.CriticalNearLinkColour;
            lbl_HeadingColourIndicator.BackColor = CurViewDef.GroupBannerColour;
            lbl_warning.Text = string.Empty;
            // Showing amounts unconverted forces the currency symbol on and locks its check box.
            // The same rule is enforced live in chk_CovertCurrency_CheckedChanged.
            chk_CovertCurrency.Checked = CurViewDef.ConvertCostsToDefaultCurrency;
            if (!CurViewDef.ConvertCostsToDefaultCurrency)
            {
                CurViewDef.DisplaycurrencySymbol = true;
                chk_ShowCurrencySymbol.Enabled = false;
            }
            chk_ShowCurrencySymbol.Checked = CurViewDef.DisplaycurrencySymbol;

            // Taken last, so the snapshot matches what the controls now show, including a symbol
            // flag forced on just above.
            SaveInitalValuesForRestoreOnCancel();
        }
        /// <summary>
        /// restore from the last application use
        /// </summary>
        private void SetLocation()
        {
            // Only the position is restored here. The size is decided later in AssertVisibleScale.
            this.Left = Properties.Settings.Default.FormatsDialogLeft;
            this.Top = Properties.Settings.Default.FormatsDialogTop;
        }
        /// <summary>
        /// this method is used to document inital values on form load and doc
        /// </summary>
        private void SaveInitalValuesForRestoreOnCancel()
        {
            #region 'local' current form values
            // Same groups as btn_Cancel_Click restores: data font, link and background colours,
            // date format, currency flags, heading font and banner colour, and application font.
            restore_FontFamily = CurViewDef.FontFamily;
            restore_FontSize = CurViewDef.FontSize;
            restore_FontStyle = CurViewDef.FontStyle;
            restore_FontColor = CurViewDef.FontColour;

            restore_CriticalLinkColour = CurViewDef.CriticalLinkColour;
            restore_DefaultLinkColour = CurViewDef.DefaultLinkColour;
            restore_BackGroundColour = CurViewDef.BackGroundColour;
            restore_NearCritcalLinkColourIndicator = CurViewDef.CriticalNearLinkColour;

            // Taken from ViewManager because the date format is not stored on CurViewDef.
            restore_DateFormat = ViewManager.ViewDateFormat;

            restore_chk_ShowCurrencySymbol = CurViewDef.DisplaycurrencySymbol;
            restore_chk_CovertCurrency = CurViewDef.ConvertCostsToDefaultCurrency;

            restore_GroupFontFamily = CurViewDef.GroupFontFamily;
            restore_GroupFontSize = CurViewDef.GroupFontSize;
            restore_GroupFontStyle = CurViewDef.GroupFontStyle;
            restore_GroupFontColor = CurViewDef.GroupFontColour;
            restore_GroundBannerColour = CurViewDef.GroupBannerColour;

            restore_AppFontFamily = CurViewDef.Application_Font_Family;
            restore_AppFontSize = CurViewDef.ApplicationFontSize ;
            restore_AppFontStyle = CurViewDef.Application_Font_Style;
            restore_AppColour = CurViewDef.Application_Font_Color;
            #endregion
        }

        #endregion

        #region event handlers - buttons ==============================================================
        /// <summary>
        /// Update the  currently rendering App font
        /// </summary>
        private void btn_applicationFont_Click(object sender, EventArgs e)
        {
            // Opens the font picker seeded with the current application font. On OK the four
            // values go into CurViewDef, and the dialog is resized at once, because a larger
            // application font may no longer fit the screen.
            frm_FontSelector fontSelector = new frm_FontSelector();
            fontSelector.FontFamilyName = CurViewDef.Application_Font_Family;
            fontSelector.FontSize = CurViewDef.ApplicationFontSize;
            fontSelector.FontStyleVal = CurViewDef.Application_Font_Style;
            fontSelector.FontColour = CurViewDef.Application_Font_Color;

            if (fontSelector.ShowDialog() == DialogResult.OK)
            {

                // return values are form frm_FontSelector
                CurViewDef.Application_Font_Family = fontSelector.FontFamilyName;
                CurViewDef.ApplicationFontSize = (float)fontSelector.FontSize;
                CurViewDef.Application_Font_Style = fontSelector.FontStyleVal;
                CurViewDef.Application_Font_Color = fontSelector.FontColour;
                // AssertVisibleScale may lower the chosen size and store the lowered value back in
                // CurViewDef, so the scaling call after it uses the size that fits.
                AssertVisibleScale(CurViewDef.ApplicationFontSize);
                ViewManager.ScaleFontAndImages(this, CurViewDef);
                lbl_warning.ForeColor = Color.Red;

                InterfaceManager.ForceFullUIRedaw();
            }
 
            // Disposed on both OK and Cancel paths. A new selector is built on each click.
            fontSelector.Dispose();
            fontSelector = null;
        }
        /// <summary>
        /// Update the currently rendering Data font in the visible ui
        /// </summary>
        private void btn_font_Click(object sender, EventArgs e)
        {
            // Same flow as the application font, but for the data font. Only the scaling call runs
            // here, because AssertVisibleScale measures with the application font size.
            frm_FontSelector fontSelector = new frm_FontSelector();
            fontSelector.FontFamilyName = CurViewDef.FontFamily;
            fontSelector.FontSize = CurViewDef.FontSize;
            fontSelector.FontStyleVal = CurViewDef.FontStyle;

            fontSelector.FontColour = CurViewDef.FontColour;

            if (fontSelector.ShowDialog() == DialogResult.OK)
            {
                // return values are form frm_FontSelector
                CurViewDef.FontFamily = fontSelector.FontFamilyName;
                CurViewDef.FontSize = (float)fontSelector.FontSize;
                CurViewDef.FontStyle = fontSelector.FontStyleVal;
                CurViewDef.FontColour = fontSelector.FontColour;

                ViewManager.ScaleFontAndImages(this, CurViewDef);

                InterfaceManager.ForceFullUIRedaw();
            }
            fontSelector.Dispose();
            fontSelector = null;
        }
        /// <summary>
        /// Update the currently rendering Heading font in the visible ui
        /// </summary>
        private void btn_HeadingsFont_Click(object sender, EventArgs e)
        {
            // Heading font flow, using the view's Group font properties. As with the data font,
            // the dialog size is not measured again.
            frm_FontSelector fontSelector = new frm_FontSelector();
            fontSelector.FontFamilyName = CurViewDef.GroupFontFamily;
            fontSelector.FontSize = CurViewDef.GroupFontSize;
            fontSelector.FontStyleVal = CurViewDef.GroupFontStyle;
            fontSelector.FontColour = CurViewDef.GroupFontColour;

            if (fontSelector.ShowDialog() == DialogResult.OK)
            {
                // return values are form frm_FontSelector
                CurViewDef.GroupFontFamily = fontSelector.FontFamilyName;
                CurViewDef.GroupFontSize = (float)fontSelector.FontSize;
                CurViewDef.GroupFontStyle = fontSelector.FontStyleVal;
                CurViewDef.GroupFontColour = fontSelector.FontColour;

                ViewManager.ScaleFontAndImages(this, CurViewDef);

                InterfaceManager.ForceFullUIRedaw();
            }
            fontSelector.Dispose();
            fontSelector = null;

           
        }
        /// <summary>
        /// accept all the changes made and dispose
        /// </summary>
        private void btn_Ok_Click(object sender, EventArgs e)
        {
            // Settings are saved before the currency check. The main data is reloaded only when
            // either currency flag differs from the load-time snapshot, because those flags change
            // how amounts are produced.
            ViewManager.SaveViewSettings();
            DialogResult = DialogResult.OK;
            if (CurViewDef.DisplaycurrencySymbol != restore_chk_ShowCurrencySymbol
                || CurViewDef.ConvertCostsToDefaultCurrency != restore_chk_CovertCurrency)
            {
                ViewManager.RefreshProjectData();
            }
            Close();

        }
        /// <summary>
        /// don't save  banner colour and back to previous value
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            #region restore original values
            // Writes every snapshot value back into the live view definition and ViewManager, then
            // redraws so the main UI shows the original look again. This handler also runs for the
            // Escape key, since btn_Cancel is the form's CancelButton.
            CurViewDef.FontFamily = restore_FontFamily;
            CurViewDef.FontSize = restore_FontSize;
            CurViewDef.FontStyle = restore_FontStyle;
            CurViewDef.FontColour = restore_FontColor;
            CurViewDef.GroupFontFamily = restore_GroupFontFamily;
            CurViewDef.GroupFontSize = restore_GroupFontSize;
            CurViewDef.GroupFontStyle = restore_GroupFontStyle;
            CurViewDef.GroupFontColour = restore_GroupFontColor;
            CurViewDef.CriticalLinkColour = restore_CriticalLinkColour;
            CurViewDef.CriticalNearLinkColour = restore_NearCritcalLinkColourIndicator;
            CurViewDef.GroupBannerColour = restore_GroundBannerColour;
            CurViewDef.DefaultLinkColour = restore_DefaultLinkColour;
            CurViewDef.BackGroundColour = restore_BackGroundColour;
            ViewManager.ViewDateFormat = restore_DateFormat;
            CurViewDef.DisplaycurrencySymbol = restore_chk_ShowCurrencySymbol;
            CurViewDef.ConvertCostsToDefaultCurrency = restore_chk_CovertCurrency;
            CurViewDef.Application_Font_Family = restore_AppFontFamily;
            CurViewDef.ApplicationFontSize = restore_AppFontSize;
            CurViewDef.Application_Font_Style = restore_AppFontStyle;
            CurViewDef.Application_Font_Color = restore_AppColour;
            #endregion
            InterfaceManager.ForceRedaw();
            DialogResult = DialogResult.Cancel;
            Close();

        }
        #endregion

        #region event handlers - color picks ==========================================================
        /// <summary>
        ///  choose colour for critical links
        /// </summary>
        private void lbl_CriticalLinkColourIndicator_Click(object sender, EventArgs e)
        {
            // The picker opens at a fixed starting colour rather than the current one. Closing it
            // without OK leaves the indicator and the view unchanged.
            colorDialog1.Color = Color.Black;
            if (colorDialog1.ShowDialog() != DialogResult.OK) return;
            lbl_CriticalLinkColourIndicator.BackColor = colorDialog1.Color;
            CurViewDef.CriticalLinkColour = colorDialog1.Color;

            InterfaceManager.ForceRedaw();
        }
        /// <summary>
        ///  choose colour for default links
        /// </summary>
        private void lbl_LinkcolourIndicator_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = Color.Black;
            if (colorDialog1.ShowDialog() != DialogResult.OK) return;
            lbl_LinkcolourIndicator.BackColor = colorDialog1.Color;
            CurViewDef.DefaultLinkColour = colorDialog1.Color;
            InterfaceManager.ForceRedaw();
        }
        /// <summary>
        ///  choose colour for the background
        /// </summary>
        private void lbl_BGColourIndicator_Click(object sender, EventArgs e)
        {

            // Same pattern as the link colours, but the picker starts at WhiteSmoke.
            colorDialog1.Color = Color.WhiteSmoke;
            if (colorDialog1.ShowDialog() != DialogResult.OK) return;
            lbl_BGColourIndicator.BackColor = colorDialog1.Color;
            CurViewDef.BackGroundColour = colorDialog1.Color;
            InterfaceManager.ForceRedaw();
        }
        /// <summary>
        ///  choose colour for near critical links
        /// </summary>
        private void lbl_NearCritcalLinkColourIndicator_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = Color.Black;
            if (colorDialog1.ShowDialog() != DialogResult.OK) return;
            lbl_NearCritcalLinkColourIndicator.BackColor = colorDialog1.Color;
            CurViewDef.CriticalNearLinkColour = colorDialog1.Color;
            InterfaceManager.ForceRedaw();
        }
        /// <summary>
        /// choose colour for banner 
        /// </summary>
        private void lbl_HeadingColourIndicator_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = Color.Black;
            if (colorDialog1.ShowDialog() != DialogResult.OK) return;
            lbl_HeadingColourIndicator.BackColor = colorDialog1.Color;
            CurViewDef.GroupBannerColour = colorDialog1.Color;
            InterfaceManager.ForceRedaw();
        }
        #endregion

        #region event handlers - date and currency ===================================================
        /// <summary>
        /// accept the date format as the user see fit, warn on errors in the string but don't let the user leave the form with an invlaid format
        /// </summary>
        private void txt_dateFormat_TextChanged(object sender, EventArgs e)
        {
            // Runs on every keystroke, and also when list selection or load code sets the text.
            // The format is stored before it is checked, so the live view follows what is typed.
            try
            {
                ViewManager.ViewDateFormat = txt_dateFormat.Text;
                // An empty format shows the short date example and allows OK.
                if (txt_dateFormat.Text == string.Empty)
                {
                    lbl_exampleDateFormat.Text = DateTime.Today.ToShortDateString();
                    lbl_warning.Text = string.Empty;
                    btn_Ok.Enabled = true;
                }
                else
                {
                    // Formatting with a pattern .NET cannot read throws, which lands in the catch
                    // below and disables OK. A single-character pattern such as "d" is taken as a
                    // standard specifier, the short date.
                    lbl_exampleDateFormat.Text = DateTime.Now.ToString(ViewManager.ViewDateFormat);
                    DateTime asText = DateTime.MinValue;
                    // Round trip: the formatted example is parsed back with the current culture's
                    // rules. If that fails, only the warning is shown and the OK button keeps its
                    // current state.
                    if (!DateTime.TryParse(lbl_exampleDateFormat.Text, out asText))
                    {
                        lbl_warning.Text = Langs.GT("BadDateFormat");
                    }
                    else
                    {
                        lbl_warning.Text = string.Empty;
                        btn_Ok.Enabled = true;
                    }
                }
            }
            catch (Exception)
            {
                // The only path that disables OK. A later valid edit enables it again.
                lbl_warning.Text = "Invalid date format";
                btn_Ok.Enabled = false;
            }
        }
        /// <summary>
        /// toggle the display of money values bewteen the local currency value and default currency value (set in network properties)
        /// </summary>
        private void chk_CovertCurrency_CheckedChanged(object sender, EventArgs e)
        {
            // Turning conversion off forces the currency symbol on and locks its check box.
            // Setting Checked raises that box's handler, which also writes DisplaycurrencySymbol
            // into the view.
            CurViewDef.ConvertCostsToDefaultCurrency = chk_CovertCurrency.Checked;
            if (!chk_CovertCurrency.Checked)
            {
                chk_ShowCurrencySymbol.Checked = true;
                chk_ShowCurrencySymbol.Enabled = false;
            }
            else
            {
                chk_ShowCurrencySymbol.Enabled = true;
            }
        }
        /// <summary>
        /// toggle the display of a currency symbol
        /// </summary>
        private void chk_ShowCurrencySymbol_CheckedChanged(object sender, EventArgs e)
        {
            // Written straight into the live view. btn_Ok_Click compares it with the snapshot to
            // decide whether data must be reloaded.
            CurViewDef.DisplaycurrencySymbol = chk_ShowCurrencySymbol.Checked;
        }
        #endregion

        #region event handlers - static ==========================================================
        /// <summary>
        /// display the help link for this form
        /// </summary>
        private void frm_Formats_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // The help target is a localised string looked up by key and handed to Process.Start.
            // Handled stops the help event from being passed further.
            System.Diagnostics.Process.Start(Langs.GT("helpURL_Formats"));
            hlpevent.Handled = true;
        }
        /// <summary>
        /// store the screen placement when the form closes
        /// </summary>
        private void SaveSizeAndLocation()
        {
            // The font size stored here is the one read at load, and AssertVisibleScale compares
            // it with the next load's requested size.
            Properties.Settings.Default.FormatsDialogHeight = this.Height;
            Properties.Settings.Default.FormatsDialogLeft = this.Left;
            Properties.Settings.Default.FormatsDialogTop = this.Top;
            Properties.Settings.Default.FormatsDialogWidth = this.Width;
            Properties.Settings.Default.frm_FormatLastRenderedFontSize = this.m_preChangeSystemFontSize;
        }
        #endregion
        /// <summary>
        /// after confirmation, reset the files and view settings to their defaults
        /// </summary>
        private void btn_reset_All_Click(object sender, EventArgs e)
        {
            // Anything but Yes leaves every setting as it is.
            DialogResult finalcheck = MessageBox.Show(Langs.GT("ResetAllCheck"), Langs.GT("ResetAll"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (finalcheck != DialogResult.Yes) return; // cancel was clicked
            Langs.DocPaths.ResetToDefaultFiles();
            ViewManager.ResetViewHandler();
            // Retry, not OK or Cancel, tells the code that opened this dialog that a full reset
            // took place.
            DialogResult = DialogResult.Retry;
            Close();
        }
        /// <summary>
        /// this method  populates a drop down list. It detects when and prepopulates a 'special' pre-selected drop down list item when and if the current language matches a preset item. Otherwise it presents the default date-time right aligned format string
        /// </summary>
        private void PopulateFormatSelectorWithRegionalDateVariations(ListBox ListDates)
        {
            // this method enumerates the formats available on the system
            System.Globalization.DateTimeFormatInfo dtfi =  System.Threading.Thread.CurrentThread.CurrentCulture.DateTimeFormat;
            // Captured before the list is cleared and an entry is selected, because selection
            // overwrites the text box and, through TextChanged, ViewManager.ViewDateFormat.
            String   existingViewDateFormat = ViewManager.ViewDateFormat;
            ListDates.Items.Clear();
            // First entry: the localised no-format label with an empty format string, so an empty
            // view format selects index 0.
            DateTimeFormatAndDisplayCodes nulloption = new DateTimeFormatAndDisplayCodes(Langs.GT("No_DateFormat"), string.Empty);
            nulloption.isCustomOption = false;
            ListDates.Items.Add(nulloption);

            #region pick up what is in the current system
            // Each system pattern is recorded in PresetDataFormats so the fixed patterns below can
            // be skipped when the culture already supplies them.
            PresetDataFormats.Add(dtfi.ShortDatePattern);
            ListDates.Items.Add(new DateTimeFormatAndDisplayCodes(dtfi.ShortDatePattern));
            PresetDataFormats.Add(dtfi.LongDatePattern);
            ListDates.Items.Add(new DateTimeFormatAndDisplayCodes(dtfi.LongDatePattern));
            PresetDataFormats.Add(dtfi.FullDateTimePattern);
            ListDates.Items.Add(new DateTimeFormatAndDisplayCodes(dtfi.FullDateTimePattern));
            PresetDataFormats.Add(dtfi.MonthDayPattern);
            ListDates.Items.Add(new DateTimeFormatAndDisplayCodes(dtfi.MonthDayPattern));
            PresetDataFormats.Add(dtfi.RFC1123Pattern);
            ListDates.Items.Add(new DateTimeFormatAndDisplayCodes(dtfi.RFC1123Pattern));
            PresetDataFormats.Add(dtfi.SortableDateTimePattern);
            ListDates.Items.Add(new DateTimeFormatAndDisplayCodes(dtfi.SortableDateTimePattern));
            PresetDataFormats.Add(dtfi.ShortTimePattern);
            ListDates.Items.Add(new DateTimeFormatAndDisplayCodes(dtfi.ShortTimePattern));
            PresetDataFormats.Add(dtfi.LongTimePattern);
            ListDates.Items.Add(new DateTimeFormatAndDisplayCodes(dtfi.LongTimePattern));
            PresetDataFormats.Add(dtfi.UniversalSortableDateTimePattern);
            ListDates.Items.Add(new DateTimeFormatAndDisplayCodes(dtfi.UniversalSortableDateTimePattern));
            PresetDataFormats.Add(dtfi.YearMonthPattern);
            ListDates.Items.Add(new DateTimeFormatAndDisplayCodes(dtfi.YearMonthPattern));
            #endregion
            // the regional version formatting requires complex date / date time strings relating to the system; these statically-created strings need to be assessed for localisation compatibility before presenting
            // this code checks them against the list of formats deteced from the operationg system and only renders if not present currently
            if (!PresetDataFormats.Contains(FormatLocal(dtfi, "dd MMM")))
                ListDates.Items.Add(new DateTimeFormatAndDisplayCodes(FormatLocal(dtfi, "dd MMM")));
            // Each fixed pattern passes through FormatLocal before the duplicate check. These six
            // contain neither "/" nor ":", so FormatLocal returns them unchanged: "dd MMM" is
            // checked and added as "dd MMM".
            if (!PresetDataFormats.Contains(FormatLocal(dtfi, "MMM dd")))
                ListDates.Items.Add(new DateTimeFormatAndDisplayCodes(FormatLocal(dtfi, "MMM dd")));
            if (!PresetDataFormats.Contains(FormatLocal(dtfi, "MMM dd yy")))
                ListDates.Items.Add(new DateTimeFormatAndDisplayCodes(FormatLocal(dtfi, "MMM dd yy")));
            if (!PresetDataFormats.Contains(FormatLocal(dtfi, "MMM dd yyyy")))
                ListDates.Items.Add(new DateTimeFormatAndDisplayCodes(FormatLocal(dtfi, "MMM dd yyyy")));
            if (!PresetDataFormats.Contains(FormatLocal(dtfi, "dd MMM yy")))
                ListDates.Items.Add(new DateTimeFormatAndDisplayCodes(FormatLocal(dtfi, "dd MMM yy")));
            if (!PresetDataFormats.Contains(FormatLocal(dtfi, "dd MMM yyyy")))
                ListDates.Items.Add(new DateTimeFormatAndDisplayCodes(FormatLocal(dtfi, "dd MMM yyyy")));

            // The custom entry carries the current view format, so the search below finds a match
            // in the list.
            ListDates.Items.Add(new DateTimeFormatAndDisplayCodes(Langs.GT("Custom_DateFormat") ,existingViewDateFormat));

            #region highlight current values ==============
            // The first entry whose format string equals the current format is selected. A system
            // or fixed pattern listed earlier wins over the custom entry even when it is equal to
            // it.
            DateTimeFormatAndDisplayCodes loopItem = null;
            for (int i = 0; i < ListDates.Items.Count;i++)
            {
                loopItem = (DateTimeFormatAndDisplayCodes)ListDates.Items[i];
                if(loopItem.FormatString == existingViewDateFormat)
                {
                    ListDates.SelectedIndex = i;
                    return;
                }
            }
            #endregion
        }

        /// <summary>
        /// this method takes a UK text based format and replaces the date and time separators
        /// with the locally consistent symbols from the calling dateformat info
        /// </summary>
        private string FormatLocal(System.Globalization.DateTimeFormatInfo dtfi, string UKformatText)
        {
            // Copies the pattern one character at a time, replacing "/" with the culture's date
            // separator and ":" with its time separator. Example: with "." and ":" as separators,
            // "dd/MM HH:mm" becomes "dd.MM HH:mm".
            f_sb.Clear();
            string PassedChar = string.Empty; ;
            for (int i = 0; i < UKformatText.Length; i++)
            {
                // Matching by single-character string means literal text in quotes is also
                // rewritten when it holds "/" or ":".
                PassedChar = UKformatText.Substring(i, 1);
                switch (PassedChar)
                {
                    case "/":
                        f_sb.Append(dtfi.DateSeparator);
                        break;
                    case ":":
                        f_sb.Append(dtfi.TimeSeparator);
                        break;
                    default:
                        f_sb.Append(PassedChar);
                        break;
                }
            }

            return f_sb.ToString();
        }
        /// <summary>
        /// populate the date display with a good setting
        /// </summary>
        private void lst_DateFormats_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selecting an entry copies its format into the text box, which raises TextChanged and
            // applies the format to the view. The text box and example are usable only for entries
            // flagged as custom.
            DateTimeFormatAndDisplayCodes loopItem = lst_DateFormats.SelectedItem as DateTimeFormatAndDisplayCodes;
            txt_dateFormat.Enabled = loopItem.isCustomOption;
            txt_dateFormat.Text = loopItem.FormatString;
            lbl_exampleDateFormat.Visible = loopItem.isCustomOption;
        }
               /// <summary>
               /// dynamically find the longest text in each of the three panels so that when the form is resized  we can be aesured of consistently measuring the width the panels should be
               /// </summary>
        private void GetFormTextDimensions()
        {

            // Each call gets one string per panel from ViewManager.FindLongestString, and
            // CompactSizeMeasured measures these three at each candidate font size.
            m_PanelBGColoursSizeLongestString = ViewManager.FindLongestString(tableLayoutPanelBGColours);

            m_PanelFontsSizeLongestString = ViewManager.FindLongestString(flowLayoutPanelFonts);

            m_PanelDateSizeLongestString = ViewManager.FindLongestString(FLPDateFormat);

        }
        /// <summary>
        /// Empty until GetFormTextDimensions runs at load.
        /// </summary>
        private string m_PanelBGColoursSizeLongestString = string.Empty;
        private string m_PanelFontsSizeLongestString = string.Empty;
        private string m_PanelDateSizeLongestString = string.Empty;
        private Size CompactSizeMeasured(float FontSize)
        {
            // Measures the three longest strings in the background label's font family at the
            // given size. Each panel gets its width times 1.4 plus 40, and the height is 30 times
            // the text height of the colour panel's string.
            Graphics g = lbl_Background_Colour.CreateGraphics();

            Font currentfont = new Font(lbl_Background_Colour.Font.FontFamily, FontSize);

            SizeF PanelBGSize = g.MeasureString(m_PanelBGColoursSizeLongestString, currentfont);
            SizeF PanelFontsSize = g.MeasureString(m_PanelFontsSizeLongestString, currentfont);
            SizeF PanelDateSize = g.MeasureString(m_PanelDateSizeLongestString, currentfont);

            float width = 0;
            // Example: if all three strings measure 100 wide and 15 high, width = 3 × (40 + 140) =
            // 540 and height = 15 × 30 = 450.
            width += 40 + (PanelBGSize.Width * 1.4f);
            width += 40 + (PanelFontsSize.Width* 1.4f);
            width += 40 + (PanelDateSize.Width * 1.4f);
            // then we need to calcualte the height
            int Height = (int)(PanelBGSize.Height * 30);

            Size newsize = new Size((int)width, Height);
            return newsize;
        }

        /// <summary>
        /// Runs for OK, Cancel, Reset All and the window's own close button alike, so the position
        /// and size are kept however the dialog is dismissed.
        /// </summary>
        private void frm_Formats_FormClosing(object sender, FormClosingEventArgs e)
        {
            SaveSizeAndLocation();
        }
    }
}
