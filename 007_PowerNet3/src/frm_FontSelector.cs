/*
 * A font-picking dialog: the user chooses an installed family, a style the family supports, a
 * size, a colour and a character set, and a sample label is redrawn with each choice. The list and
 * text-box handlers update the shared m_family, m_Style, m_FontSize, m_fontColour and
 * m_fontScriptVal fields, then call UpdateSample, which resizes the sample box and calls the
 * Resize handler to lay out the three columns again. On load the dialog fills its lists, restores
 * the saved position, and fits its size to the view definition's application font size, shrinking
 * that size until the form fits on screen. Closing saves position, size and the load-time font
 * size to the application settings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace PowerNet3
{
    public partial class frm_FontSelector : Form
    {
        /// <summary>
        /// Application font size read at load; AssertVisibleScale compares it with the requested
        /// size, and SaveFormDimensions stores it on close.
        /// </summary>
        private float m_preChangeSystemFontSize;
        private FontStyle m_Style = FontStyle.Regular;
        private FontFamily m_family = FontFamily.GenericSansSerif;

        /// <summary>
        /// Maps a script name to the byte that ends up in m_fontScriptVal and is passed as the
        /// gdiCharSet argument when the sample font is built.
        /// </summary>
        private Dictionary<string, byte> m_CharacterScriptSets;

        private float m_FontSize = 12;
        /// <summary>
        /// Default character-set byte given to the sample Font until a script is picked in
        /// cbo_script.
        /// </summary>
        private byte m_fontScriptVal = 1;
        private string m_fontScriptName = "DEFAULT";
        private Color m_fontColour = Color.Black;

        public string FontFamilyName
        {
            get { return m_family.Name; }
            set
            {
                // Exact, case-sensitive name match; an unknown name returns null, so the previous
                // family is kept.
                FontFamily ff = GetFontByName(value);
                if (ff != null )
                {
                    m_family = ff;
                }
            }
        }
        public float FontSize
        {
            get { return m_FontSize; }
            set { m_FontSize = value; }
        }
        public FontStyle FontStyleVal
        {
            get { return m_Style; }
            set { m_Style = value; }
        }

        public Color FontColour
        {
            get { return m_fontColour; }
            set { m_fontColour = value; }
        }

        /// <summary>
        /// When true, the list SelectedIndexChanged handlers return at once; PopulateAll clears it
        /// in its finally block.
        /// </summary>
        private bool m_SupressEvents = false;

        private string m_LongestString_Font = string.Empty; 
        private string m_LongestString_Style = string.Empty;
        private string m_LongestStringSize = string.Empty;
        
        private PowerNetViewDefinition CurViewDef = null;

        public frm_FontSelector()
        {
            InitializeComponent();
        }
        private void PopulateCharacterSets()
        {
            m_CharacterScriptSets = new Dictionary<string, byte>();
            m_CharacterScriptSets.Add("ANSI", 0);
            m_CharacterScriptSets.Add("DEFAULT", 1);
            m_CharacterScriptSets.Add("SYMBOL", 2);
            m_CharacterScriptSets.Add("SHIFTJIS", 128);
            m_CharacterScriptSets.Add("HANGEUL", 129);
            m_CharacterScriptSets.Add("GB2312", 134);
            m_CharacterScriptSets.Add("CHINESEBIG5", 136);
            m_CharacterScriptSets.Add("OEM", 255);
            m_CharacterScriptSets.Add("JOHAB", 130);
            m_CharacterScriptSets.Add("HEBREW", 177);
            m_CharacterScriptSets.Add("ARABIC", 178);
            m_CharacterScriptSets.Add("GREEK", 161);
            m_CharacterScriptSets.Add("TURKISH", 162);
            m_CharacterScriptSets.Add("VIETNAMESE", 163);
            m_CharacterScriptSets.Add("THAI", 222);
            m_CharacterScriptSets.Add("EASTEUROPE", 238);
            m_CharacterScriptSets.Add("RUSSIAN", 204);
            m_CharacterScriptSets.Add("MAC", 77);
            m_CharacterScriptSets.Add("BALTIC", 186);

        }
        /// <summary>
        /// The order matters: the view definition must be fetched before scaling and measuring, the
        /// lists must be filled before the longest strings are measured, and the sample text must
        /// be set before AssertVisibleScale, because CompactSizeMeasured measures lbl_example.Text.
        /// </summary>
        private void frm_FontSelector_Load(object sender, EventArgs e)
        {
            CurViewDef = Managers.ViewManager.GetCurrentViewDefinition();

            Managers.ViewManager.ScaleFontAndImages(this,null);
            // A zero here falls back to the view definition's ApplicationFontSize.
            m_preChangeSystemFontSize = Managers.ViewManager.GetCurrentViewDefinition().ApplicationFontSize;
            if (m_preChangeSystemFontSize == 0)
                m_preChangeSystemFontSize = CurViewDef.ApplicationFontSize;
            
            PopulateAll();
            GetFormTextDimensions();

            lbl_example.Text = "AaBbYyZz";

            // Restores the last saved position before AssertVisibleScale decides the size and
            // keeps the form inside the screen.
            this.Location = global::PowerNet3.Properties.Settings.Default.frm_fontPosition;
            AssertVisibleScale();
            Managers.ViewManager.ScaleFontAndImages(this, CurViewDef);
            frm_FontSelector_Resize(null, null);

        }
        private void GetFormTextDimensions()
        {
            m_LongestString_Font = FindLongestString(lsb_font);
            m_LongestString_Style = FindLongestString(lsb_Style);
            m_LongestStringSize = FindLongestString(lsb_size);
        }

        /// <summary>
        /// A zero argument means the current view definition's application font size. The saved
        /// size is used unless the measured compact size is larger (then MinimumSize), passes the
        /// two-percent check, or the font size differs from the one read at load; in those cases
        /// the measured size wins.
        /// </summary>
        private void AssertVisibleScale(float NewFontSize = 0f)
        {
            if (NewFontSize == 0)
                NewFontSize = CurViewDef.ApplicationFontSize;

            float lastFontSize = NewFontSize;
            Size NewDimes = global::PowerNet3.Properties.Settings.Default.frm_fontSize;
            Size Compact_sMeasured = this.CompactSizeMeasured(NewFontSize);

            if (Managers.ViewManager.CompareSizeGreater(Compact_sMeasured, NewDimes))
                NewDimes = this.MinimumSize;

            if (Managers.ViewManager.ExceedsPercentofMinimumSize(Compact_sMeasured, NewDimes, 2))
                NewDimes = Compact_sMeasured;

            if (m_preChangeSystemFontSize != NewFontSize)
                NewDimes = Compact_sMeasured;


            // Each pass shrinks the font and measures again, writing the smaller size into the
            // shared view definition, until the form fits the screen.
            while (Managers.ViewManager.ExceedsScreenSize(this, NewDimes))
            {
                NewFontSize  = Managers.ViewManager.ReduceFontSize(NewFontSize);
                CurViewDef.ApplicationFontSize = NewFontSize;
                NewDimes = this.CompactSizeMeasured(NewFontSize);
            }

            this.Size = NewDimes;
            // Only when the loop shrank the font is the stored size rounded down, e.g. 11.6
            // becomes 11.
            if (lastFontSize > NewFontSize)
            {
                CurViewDef.ApplicationFontSize = (float) Math.Floor(NewFontSize);
            }

            Managers.ViewManager.KeepWithinScreenBoundry(this, NewDimes);
        }
        private void PopulateAll()
        {
            try
            {

                lsb_font.Items.Clear();
                System.Drawing.Text.InstalledFontCollection fontCollection = new InstalledFontCollection();

                // Stays -1 when the current family is not installed, which leaves the list with no
                // selection.
                int LastIndex = -1;
                foreach (FontFamily ff in fontCollection.Families)
                {
                    lsb_font.Items.Add(new FontListRef(ff));
                    if (m_family.Name == ff.Name) LastIndex = lsb_font.Items.Count - 1;
                }
                // Setting the index raises lsb_font_SelectedIndexChanged, which fills the style
                // list and draws the sample.
                lsb_font.SelectedIndex = LastIndex;

                // Selects by string, so this matches only when an item's text equals the size's
                // ToString(), e.g. "12".
                lsb_size.SelectedItem = m_FontSize.ToString();
                // Assigning the text raises txt_FontSize_TextChanged, which parses it and redraws
                // the sample.
                txt_FontSize.Text = m_FontSize.ToString();

                lbl_fontColour.BackColor = m_fontColour;

            }
            catch (Exception ex)
            {
                Logging.Msg(Logging.MessageType.EXCEPTION, ex.Message, "Procedure FontSelector_Populate", 951);
            }
            finally
            {
                m_SupressEvents = false;
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
           
            fontDialog1.ShowDialog(); 
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void lsb_font_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_SupressEvents) return;
            ListBox lsb = sender as ListBox;
            FontListRef flr = lsb.SelectedItem as FontListRef;
            txt_FontFamily.Text = flr.FF.Name;
            // The styles are rebuilt before m_family changes, so any style-change event during the
            // rebuild draws with the old family; UpdateSample below then draws with the new one.
            PopulateStyles(flr.FF);
            this.m_family = flr.FF;
            
            UpdateSample();
        }
        private void PopulateStyles(FontFamily ff)
        {
            lsb_Style.Items.Clear();

            // FontStyle holds Regular, Bold, Italic, Underline and Strikeout; only those the
            // family can render are listed.
            foreach (FontStyle fs in Enum.GetValues(typeof(FontStyle)))
            {
                if (ff.IsStyleAvailable(fs))
                {
                    lsb_Style.Items.Add(fs);
                }
            }
            // Reselects the previous style when the new family offers it.
            lsb_Style.SelectedItem = m_Style;

        }
        /// <summary>
        /// Unlike the FontFamily overload, this one does not restore the selected style.
        /// </summary>
        private void PopulateStyles(string Name)
        {
            FontFamily ff = GetFontByName(Name);
            lsb_Style.Items.Clear();

            foreach (FontStyle fs in Enum.GetValues(typeof(FontStyle)))
            {
                if (ff.IsStyleAvailable(fs))
                {
                    lsb_Style.Items.Add(fs);
                }
            }
        }
        private FontFamily GetFontByName(string Name)
        {
            foreach (FontFamily ff in FontFamily.Families)
                if (ff.Name == Name) return ff;
            return null;
        }

        private void lsb_Style_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_SupressEvents) return;
            ListBox lsb = sender as ListBox;
            if (lsb.SelectedItem == null) return;
            FontStyle fs = (FontStyle)lsb.SelectedItem;
            txt_FontStyle.Text = fs.ToString();
            m_Style = fs;
            UpdateSample();
        }
        private void UpdateSample()
        {
            try
            {
                // GraphicsUnit.Pixel makes the size a pixel height, and the last argument is the
                // chosen character-set byte.
                lbl_example.Font = new Font(m_family, m_FontSize, m_Style, GraphicsUnit.Pixel, m_fontScriptVal);
                lbl_example.ForeColor = m_fontColour;
                if (lbl_example.InvokeRequired) return;
                Graphics g = lbl_example.CreateGraphics();
                SizeF szSample = g.MeasureString(lbl_example.Text, lbl_example.Font);
                SizeF legendFontSize = g.MeasureString(gbSample.Text, gbSample.Font);
                // work out the example box size
                float iBoxHeight = 40 + (int)szSample.Height + legendFontSize.Height / 2f;
                // The box is capped at a quarter of the client height, e.g. 100 for a 400-high
                // client, then raised to the group box's minimum height if smaller.
                int maxbox = this.ClientRectangle.Height / 4;
                if (iBoxHeight > maxbox) iBoxHeight = maxbox;
                if (iBoxHeight < gbSample.MinimumSize.Height) iBoxHeight = gbSample.MinimumSize.Height;

                int changed = Math.Abs(gbSample.Height - (int)iBoxHeight);
                gbSample.Height = (int)iBoxHeight;
                // change pos to keep bottom the same
                gbSample.Top = lbl_fontColour.Top - (int)((float)iBoxHeight * 1.3);

                // position the label
                int compensation = (int)(iBoxHeight / 2 - (float)szSample.Height / 2);
                lbl_example.Top = (int)(legendFontSize.Height / 2) + compensation;

                // Runs last because the Resize handler sizes the lists from gbSample.Top, which
                // was just moved.
                frm_FontSelector_Resize(null, null);

            }
            catch (Exception) { }
        }

        private void lsb_size_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_SupressEvents) return;
            // Acts only when the user is on the list; together with the focus check in
            // txt_FontSize_TextChanged this stops the list and the text box from updating each
            // other in a loop.
            if (!lsb_size.Focused) return;
            ListBox lsb = sender as ListBox;
            string size = lsb.SelectedItem.ToString();
            this.txt_FontSize.Text = size;
        }

        private void txt_FontSize_TextChanged(object sender, EventArgs e)
        {
            TextBox txt = sender as TextBox;
            float size;
            // Text that is not a number, or lies outside 1 to 500, is ignored and the last valid
            // size stays.
            if (!float.TryParse(txt.Text, out size)) return;
            if (size < 1) return;
            if (size > 500) return;
            m_FontSize = size;
            UpdateSample();
            if (this.txt_FontSize.Focused) 
                SyncSizeCombo(size);
        }
        /// <summary>
        /// Expects the size items in ascending order and selects the last one not above the value;
        /// with items 8, 9, 10, 11, 12 and a value of 10.5 it picks "10". A value below every item
        /// selects index 0.
        /// </summary>
        private void SyncSizeCombo(float value)
        {
            int size = 0;
            int match = 0;
            foreach (string sz in lsb_size.Items) 
            {
                if (Convert.ToSingle(sz) <= value)
                    match = size;
                else
                    break;
                size++;
            }

            this.lsb_size.SelectedIndex = match;
        }

        private void frm_FontSelector_Resize(object sender, EventArgs e)
        {
            // Example: client width 600 and margin 10 leave 560; the font and style columns get
            // 235 each (42%) and the size column 84 (15%), the style column starts at 255 and the
            // size column at 500.
            int formClientWidth = ClientRectangle.Width;
            int formEdgeMargin  = lsb_font.Left; // Edge Margin
            double spaceAfterEdgeMargins = formClientWidth - (formEdgeMargin * 4);
            int itemWidthGapMargin = (int)(spaceAfterEdgeMargins * 0.42);
            int sizeWidthGapMargin = (int)(spaceAfterEdgeMargins * 0.15);
            // The lists fill the space between their top and the sample box, less one margin.
            int itemHeight = gbSample.Top - formEdgeMargin - lsb_font.Top;

            gbSample.Width = formClientWidth - (2 * formEdgeMargin);

            int posItemLeftEdge = formEdgeMargin + itemWidthGapMargin + formEdgeMargin;
            lsb_Style.Left = posItemLeftEdge;
            txt_FontStyle.Left = posItemLeftEdge;
            lbl_styleCap.Left = posItemLeftEdge;
            posItemLeftEdge += itemWidthGapMargin + formEdgeMargin;

            lsb_size.Left = posItemLeftEdge;
            txt_FontSize.Left = posItemLeftEdge;
            lbl_sizeCap.Left = posItemLeftEdge;

            txt_FontSize.Width = sizeWidthGapMargin;
            lsb_size.Width = sizeWidthGapMargin;
            txt_FontFamily.Width = itemWidthGapMargin;
            lsb_font.Width = itemWidthGapMargin;
            txt_FontStyle.Width = itemWidthGapMargin;
            lsb_Style.Width = itemWidthGapMargin;
            lsb_font.Height = itemHeight;
            lsb_Style.Height = itemHeight;
            lsb_size.Height = itemHeight;

        }
        /// <summary>
        /// All three widths measure the sample text in the test font. Example: margin 10, text 80
        /// wide and 15 high give 10 + 80 + 10 + 80 + 10 + 160 + 10 = 360 by 300.
        /// </summary>
        private Size CompactSizeMeasured(float NewFontSize)
        {
            string longestString = string.Empty;
            Graphics g = lbl_example.CreateGraphics();
            Font testFont = new Font(lbl_example.Font.FontFamily, NewFontSize);
            SizeF szFont = g.MeasureString(lbl_example.Text, testFont);
            SizeF szStyle = g.MeasureString(lbl_example.Text, testFont);
            SizeF szSize = g.MeasureString(lbl_example.Text, testFont);

            int EdgeDistance = lsb_font.Left;

            float wdth = EdgeDistance + szFont.Width + EdgeDistance + szStyle.Width + EdgeDistance + (szSize.Width * 2) + EdgeDistance;

            float ht = (szFont.Height * 20);

            Size sz = new Size((int)wdth, (int)ht);
            return sz;
        }

        /// <summary>
        /// The first of equally long strings is kept; an empty list gives an empty string.
        /// </summary>
        private String FindLongestString(ListBox LSB)
        {
            string longestString = string.Empty;
            string tstr = string.Empty;
            for (int f = 0; f < LSB.Items.Count; f++)
            {
                tstr = LSB.Items[f].ToString();
                if (tstr.Length > longestString.Length) longestString = tstr;
            }
            return longestString;
        }

        /// <summary>
        /// Builds one combo item for each entry of m_CharacterScriptSets, so PopulateCharacterSets
        /// must run first.
        /// </summary>
        private void PopulateScriptSets()
        {
            cbo_script.Items.Clear();
            foreach (KeyValuePair<String, byte> kp in m_CharacterScriptSets)
                cbo_script.Items.Add(new ScriptRef(kp.Key, kp.Value));

            cbo_script.SelectedItem = new ScriptRef(m_fontScriptName,m_fontScriptVal);
        }

        private void cbo_script_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cbo = sender as ComboBox;
            ScriptRef sr = cbo.SelectedItem as ScriptRef;

            m_fontScriptName = sr.Name;
            m_fontScriptVal = sr.Val;
            UpdateSample();
        }

        /// <summary>
        /// Scrolls the first family whose name starts with the typed text, ignoring case, to the
        /// top of the list without changing the selection; empty text matches the first item.
        /// </summary>
        private void txt_FontFamily_KeyUp(object sender, KeyEventArgs e)
        {
            int c = 0;
            foreach (FontListRef flr in lsb_font.Items)
            {
                if (flr.FF.Name.StartsWith(this.txt_FontFamily.Text, StringComparison.OrdinalIgnoreCase))
                {
                    lsb_font.TopIndex = c;
                    return;
                }
                c++;
            }
        }

        /// <summary>
        /// Same prefix scrolling as the family box, over the listed style names.
        /// </summary>
        private void txt_FontStyle_KeyUp(object sender, KeyEventArgs e)
        {
            int c = 0;
            foreach (FontStyle fs in lsb_Style.Items)
            {
                if (fs.ToString().StartsWith(this.txt_FontStyle.Text, StringComparison.OrdinalIgnoreCase))
                {
                    lsb_Style.TopIndex = c;
                    return;
                }
                c++;
            }
        }

        private void txt_FontSize_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Uses the first character of the current culture's decimal separator, so a comma is
            // accepted where the culture uses one.
            char pointer = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];
            // Control keys such as Backspace still pass, so editing works.
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && (e.KeyChar != pointer))
            {
                e.Handled = true;
            }

            // only allow one Point.
            if ((e.KeyChar == pointer) && ((sender as TextBox).Text.IndexOf(pointer) > -1))
            {
                e.Handled = true;
            }
        }
        private void SaveFormDimensions()
        {
            global::PowerNet3.Properties.Settings.Default.frm_fontPosition = this.Location;
            global::PowerNet3.Properties.Settings.Default.frm_fontSize = this.Size;
            global::PowerNet3.Properties.Settings.Default.frm_fontLastRenderedFontSize = m_preChangeSystemFontSize;
            global::PowerNet3.Properties.Settings.Default.Save();
        }
        /// <summary>
        /// MinPercentOnScreen is a fraction of the control's area. The overlap with each screen's
        /// working area is summed; a screen becomes ScreenNumber when its overlap exceeds the total
        /// summed before it. Example: a 100x100 control with 6000 on screen 0 and 4000 on screen 1
        /// returns screen 0, and true for 0.5 since 10000 is at least 5000.
        /// </summary>
        public bool IsOnScreen(Control cntrl, double MinPercentOnScreen, out int ScreenNumber)
        {
            double PercentOnScreen = 0;
            ScreenNumber = Screen.AllScreens.GetLowerBound(0);
            Rectangle controlRect = new Rectangle(cntrl.Location, cntrl.Size);
            for (int f = Screen.AllScreens.GetLowerBound(0); f <= Screen.AllScreens.GetUpperBound(0); f++)
            {
                Screen scrn = Screen.AllScreens[f];
                Rectangle intersection = Rectangle.Intersect(controlRect, scrn.WorkingArea);
                if (intersection.Width != 0 & intersection.Height != 0)
                {
                    if (PercentOnScreen < (intersection.Width * intersection.Height))
                        ScreenNumber = f;

                    PercentOnScreen += (intersection.Width * intersection.Height);


                }

            }
            return PercentOnScreen >= controlRect.Width * controlRect.Height * MinPercentOnScreen;
        }

        private void frm_FontSelector_FormClosing(object sender, FormClosingEventArgs e)
        {
            SaveFormDimensions();
        }

        private void lbl_fontColour_Click(object sender, EventArgs e)
        {
            // Preloading the current colour means a cancelled dialog hands the same colour back.
            colorDialog1.Color = m_fontColour;
            colorDialog1.ShowDialog();
            this.lbl_fontColour.BackColor = colorDialog1.Color;
            m_fontColour = colorDialog1.Color;
            UpdateSample();
            Managers.InterfaceManager.ForceRedaw();
        }

        
    }

    /// <summary>
    /// Displays and compares by family name, so the sorted list orders families alphabetically; a
    /// non-FontListRef argument compares as -1.
    /// </summary>
    public class FontListRef : IComparable
    {
        public FontFamily FF;
        public override string ToString()
        {
            return FF.Name;
        }
        public int CompareTo(object obj)
        {
            FontListRef flr = obj as FontListRef;
            if (flr == null) return -1;
            return FF.Name.CompareTo(flr.FF.Name);
        }

        public FontListRef(FontFamily FntFam)
        {
            this.FF = FntFam;
        }
    }

    /// <summary>
    /// A combo item pairing a script name, which it displays, with its character-set byte.
    /// </summary>
    public class ScriptRef 
    {
        public string Name;
        public byte Val;
        public override string ToString()
        {
            return Name;
        }
        public ScriptRef(string name, byte val)
        {
            Name = name;
            Val = val;
        }
    }

    
}
