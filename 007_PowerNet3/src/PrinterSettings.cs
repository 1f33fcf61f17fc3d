/*
 * Keeps one PrinterLayoutSettings instance for printing and moves it to and from an XML file
 * through PowerNetFileSerialiser. Load falls back to a freshly defaulted instance when the file is
 * missing or unreadable, so Settings is non-null after any Load. PrinterLayoutSettings holds the
 * page layout choices, and PrintPageLayoutGuide describes a rectangle by two corner points plus a
 * grid count for the render engine.
 */
using System;
using System.IO;



namespace PowerNet3
{
    /// <summary>
    /// This class controls how the printer layout settings are loaded and saved.
    /// </summary>
    public class PrinterLayoutSettings_manager
    {
       
        /// <summary>
        /// Returns true in every case. A missing file leaves sucess false, so even an existing
        /// Settings is replaced with defaults; a failed read is logged by the serialiser and also
        /// ends in defaults.
        /// </summary>
        internal bool Load(string Path)
        {
            PowerNetFileSerialiser fileSerialiser = new PowerNetFileSerialiser();


            bool sucess = false;
            if (File.Exists(Path))  Settings = fileSerialiser.Load(Path, ref sucess, typeof(PrinterLayoutSettings)) as PrinterLayoutSettings;

            if (Settings == null || !sucess)
            {
                Logging.Msg(Logging.MessageType.DEBUG, "No printer settings found. Default created",Path, "PrinterSettings_manager.Load");
                Settings = new PrinterLayoutSettings();
            }
            return true;
        }

        internal bool Save()
        {
            // The default profile file is "CurrentProfile.xml" in the print settings folder.
            return Save(Langs.DocPaths.PrintSettings + "CurrentProfile.xml");
        }

        internal bool Save(string path)
        {
            // Save requires a prior Load or assignment of Settings; otherwise it throws.
            if (Settings == null) throw new Exception("Cannot save null PrinterSettings");
            PowerNetFileSerialiser fileSerialiser = new PowerNetFileSerialiser();
            // The serialiser's own bool result is not passed on; a write failure is only logged by
            // it, and this method still returns true.
            fileSerialiser.Save(path, Settings);
            return true;
        }

        internal PrinterLayoutSettings Settings = null;
    }


    /// <summary>
    /// Contains the actual 'Settings'
    /// </summary>
    public class PrinterLayoutSettings
    {

        /// <summary>
        /// XmlSerializer also calls this constructor, so values missing from a stored file keep
        /// these defaults.
        /// </summary>
        public PrinterLayoutSettings()
        {
            SetDefaultValues();
        }
        /// <summary>
        /// Values start at 1, so the enum's zero value matches no named option.
        /// </summary>
        public enum PrintLayoutOptions {OnePage=1,ByNodes=2,ByPages=3}

        public PrintLayoutOptions LayoutMethod { get; set; }
        public int NumberofNodes { get; set; }
        public bool ShowBorder { get; set; }
        public bool ShowLogo { get; set; }
        public string LogoPath { get; set; }
        public string ProjectTitle { get; set; }
        public string ProgrammeTitle{ get; set;}
        public string ProgrammeNo{ get; set; }

        public bool ShowGuides { get; set; }
        public bool InPreviewMode { get; set; }

     


        /// <summary>
        /// Internal, so XmlSerializer does not store these; paper size, orientation and session
        /// notes last only as long as the instance does.
        /// </summary>
        internal int PaperHeight { get; set; }
        internal int PaperWidth { get; set; }
        internal bool Landscape { get; set; }
        internal string SessionNotes { get; set; }
        public bool SkipBlankPages { get; set; }
        public string SelectedPrinterName { get; set; }

        /// <summary>
        /// Compares only the layout method, node count, border, logo flag and path, and the three
        /// titles; guides, preview mode, blank-page skipping, printer name and the paper fields do
        /// not count. Strings compare ordinally, and two nulls are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            PrinterLayoutSettings other = obj as PrinterLayoutSettings;
            if (other == null) return false;
            if (this.LayoutMethod != other.LayoutMethod) return false;
            if (this.NumberofNodes != other.NumberofNodes) return false;
            if (this.ShowBorder != other.ShowBorder) return false;
            if (this.ShowLogo != other.ShowLogo) return false;
            if (this.LogoPath != other.LogoPath) return false;
            if (this.ProjectTitle != other.ProjectTitle) return false;
            if (this.ProgrammeTitle != other.ProgrammeTitle) return false;
            if (this.ProgrammeNo != other.ProgrammeNo) return false;
            return true;
        }
        private void SetDefaultValues()
        {

            LayoutMethod = PrintLayoutOptions.OnePage; ;
            LogoPath = "";
            NumberofNodes = 12;
            ProgrammeNo = "";
            ProgrammeTitle = "";
            ProjectTitle = "";
            ShowBorder = true;
            ShowLogo = false;
            InPreviewMode = true;
            ShowGuides = true;
        }
    }
    /// <summary>
    /// This class this setup a grid on preview/print page for render engine.
    /// </summary>
    internal class PrintPageLayoutGuide
    {

        /// <summary>
        /// These bounds are correct only when LineStart is the top-left corner and LineEnd the
        /// bottom-right; nothing reorders the points.
        /// </summary>
        internal int LeftBound { get { return LineStart.X; } }
        internal int RightBound { get { return LineEnd.X; } }
        internal int TopBound { get { return LineStart.Y; } }
        internal int BottomBound { get { return LineEnd.Y; } }
        internal System.Drawing.Point LineStart;
        internal System.Drawing.Point LineEnd;
        internal int Grids;

        /// <summary>
        /// Leaves both points at (0,0) and Grids at 0.
        /// </summary>
        public PrintPageLayoutGuide() { }
        public PrintPageLayoutGuide(int SX, int SY, int EX, int EY, int GridsPerPage)
        {
            LineStart.X = SX; LineStart.Y = SY; LineEnd.X = EX; LineEnd.Y = EY; Grids = GridsPerPage;
        }
        public PrintPageLayoutGuide(System.Drawing.Point Start, System.Drawing.Point End, int GridsPerPage)
        {
            LineStart = Start; LineEnd = End; Grids = GridsPerPage;
        }
    }
}
