/*
 * Loads shape library files from disk, keeps them in a list, and tracks one selected library whose
 * shapes draw the network nodes. The constructor captures the current view definition. Loading
 * scans a folder tree, builds each library, then reselects the library named in that view
 * definition. Selecting a library writes the choice and the first shape's size back to the view.
 * AnalyseProjectValueDefinitions_For_ShapeDriver records which data slot carries shape numbers,
 * and GetShapeForType turns a task's number in that slot into a shape of the selected library.
 * Name lookups fall back to the first loaded library when no name matches, and load errors are
 * logged rather than thrown.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing;

namespace PowerNet3
{
    public class PNShapeManager
    {
        /// <summary>
        /// Every member carries an explicit int value, starting with 0 for drawing nothing, so
        /// reordering the members does not change their numbers.
        /// </summary>
        internal enum DrawCommandIDs : int
        {
            DrawNothing = 0,
            DRAWRECTANGLE = 1,
            DRAWARC = 2,
            DRAWTERMINATOR = 3,
            DRAWBEZIER = 4,
            DRAWBEZIERS = 5,
            DRAWCLOSEDCURVE = 6,
            DRAWCURVE = 7,
            DRAWELIPPSE = 8,
            DRAWICON = 9,
            DRAWICONUNSTREACHED = 10,
            DRAWIMAGE = 11,
            DRAWIMAGEUNSCALED = 12,
            DRAWIMAGEUNSCALEDANDCLIPPED = 13,
            DRAWLINE = 14,
            DRAWLINES = 15,
            DRAWPATH = 16,
            DRAWPIE = 17,
            DRAWPLOYGON = 18,
            DRAWRECTANGLES = 19,
            DRAWSTRING = 20,
            FILLRECTANGLE = 21,
        };

        /// <summary>
        /// Holds libraries in load order, so the first file found is the fallback for every name
        /// lookup.
        /// </summary>
        List<DisplayNodeLibrary> AllLibraries = new List<DisplayNodeLibrary>();
        DisplayNodeLibrary _SelectedSet = null;

        PowerNetViewDefinition _CurrentViewDefinition = null;

        /// <summary>
        /// Index into the project's data slots that carries shape numbers; -1 means no slot drives
        /// the shape, and then every task gets the first shape.
        /// </summary>
        int ActiveShapeDataSlot = -1;
        /// <summary>
        /// Highest zero-based shape index in the selected library, kept at 0 or above even when the
        /// library is empty or none is selected.
        /// </summary>
        internal int MaxShapeNo = 0;

        System.Drawing.Color CurTextColour = Color.SlateGray;
        System.Drawing.SolidBrush CurTextBrush = new SolidBrush(Color.SlateGray);

        internal int BlockHeight { get; set; }
        internal int BlockWidth { get; set; }

        /// <summary>
        /// The view definition is read before loading because loading reads the stored library name
        /// from it and selecting writes back into it; with Autoload false, loadShapeLibraries must
        /// be called before any lookup returns a shape.
        /// </summary>
        public PNShapeManager(ViewHandler CurrentView, bool Autoload = true)
        {
            _CurrentViewDefinition = CurrentView.GetCurrentViewDefinition();
            if (Autoload)
                loadShapeLibraries(Langs.DocPaths.Shapes);
        }

        ~PNShapeManager()
        {
            AllLibraries.Clear();
            AllLibraries = null;
        }

        /// <summary>
        /// Returns early when the colour is unchanged, so no new brush is built; otherwise one
        /// brush instance is shared by every shape in every library loaded at the time of the call.
        /// </summary>
        internal void UpdateTextColourForAllShapes(Color TxtCol)
        {
            if (CurTextColour == TxtCol)
                return;

            CurTextColour = TxtCol;
            CurTextBrush = null;
            CurTextBrush = new SolidBrush(TxtCol);

            foreach (DisplayNodeLibrary WorkingLibrary in AllLibraries)
                foreach (NetShape WorkingShape in WorkingLibrary.ShapeDefinitions)
                    WorkingShape.TextColour = CurTextBrush;
        }

        /// <summary>
        /// Collects shapes from every library with this exact name, so two same-named libraries
        /// give one joined list; an unknown name gives an empty list, with no fallback to the first
        /// library.
        /// </summary>
        internal List<string> GetListMemberNames(string LibraryName)
        {
            List<string> ret = new List<string>();

            foreach (DisplayNodeLibrary WorkingLibrary in AllLibraries)
                if (WorkingLibrary.CollectionName == LibraryName)
                    foreach (NetShape WorkingShape in WorkingLibrary.ShapeDefinitions)
                        ret.Add(WorkingShape.Name);
            return ret;
        }

        internal List<string> GetListNames()
        {
            List<string> ret = new List<string>(10);
            foreach (DisplayNodeLibrary tc in AllLibraries)
                ret.Add(tc.CollectionName);
            return ret;
        }

        /// <summary>
        /// Returns null only when no library is loaded, because GetLibraryByName falls back to the
        /// first library for an unknown name.
        /// </summary>
        internal List<NetShape> GetShapesByLibraryName(string ShapeLibraryName)
        {
            DisplayNodeLibrary DSNL = GetLibraryByName(ShapeLibraryName);
            if (DSNL == null)
                return null;
            return DSNL.ShapeDefinitions;
        }

        /// <summary>
        /// The slot index found here is later used to index each task's own DataSlots, so task
        /// slots must follow the same order as PVDC.DataSlots.
        /// </summary>
        internal void AnalyseProjectValueDefinitions_For_ShapeDriver(ProjectValueDefinitionCollection PVDC)
        {
            // Find the value slot that contains shape info - -1 indicates no data slot has been specified for this Node Column
            ActiveShapeDataSlot = -1;
            MaxShapeNo = 0;

            for (int i = 0; i < PVDC.DataSlots.Count; i++)
            {
                ProjectValueDefinition WorkingPVD = PVDC.DataSlots[i];
                if (WorkingPVD.Drives == ProjectValueDefinition.TaskValueDrives.SHAPE)
                {
                    ActiveShapeDataSlot = i;
                    break;
                }
            }

            if (ActiveShapeDataSlot == -1)
                return;

            // With 4 shapes the count minus one gives 3; an empty selected library gives -1, which
            // the next check raises to 0.
            if (_SelectedSet != null)
                MaxShapeNo = _SelectedSet.ShapeDefinitions.Count - 1;

            if (MaxShapeNo < 0)
                MaxShapeNo = 0;
        }

        /// <summary>
        /// Shape numbers are 1-based: number 3 maps to ShapeDefinitions[2]. A number below 1 gives
        /// the first shape. A number above MaxShapeNo + 1 is rewritten to 1 on the task's own slot
        /// data, so the change persists. With no library loaded or selected there is no shape, and
        /// null is returned.
        /// </summary>
        internal NetShape GetShapeForType(TaskBaseData TD)
        {
            try
            {
                if (_SelectedSet == null)
                    return null;

                if (ActiveShapeDataSlot < 0)
                    return _SelectedSet.ShapeDefinitions[0];

                TaskPropertyQueryResult_Shape shp = TD.DataSlots[ActiveShapeDataSlot] as TaskPropertyQueryResult_Shape;


                if (shp.ShapeNumber < 1)
                    return _SelectedSet.ShapeDefinitions[0];
                // MaxShapeNo is the highest index, so the highest 1-based number is one more. With 5
                // shapes, number 5 maps to index 4 and number 6 is reset to 1, so every shape
                // can be reached by number.
                if (shp.ShapeNumber > MaxShapeNo + 1)
                    shp.ShapeNumber = 1;
                return _SelectedSet.ShapeDefinitions[shp.ShapeNumber - 1];
            }

            catch (Exception e)
            {
                Logging.Msg(Logging.MessageType.EXCEPTION, "Error interpreting shape type", e.Message, "PNShapeMananer.GetShapeForType");
                return _SelectedSet.ShapeDefinitions[0];
            }
        }

        /// <summary>
        /// An unknown library name searches the first loaded library instead, so a shape may be
        /// returned from a library other than the one named.
        /// </summary>
        internal NetShape GetShapeByName(string LibraryName, string ShapeName)
        {
            DisplayNodeLibrary Set = GetLibraryByName(LibraryName);
            return GetShapeFromLibraryByName(Set, ShapeName);
        }

        internal DisplayNodeLibrary GetLibraryByName(string LibraryName)
        {
            foreach (DisplayNodeLibrary WorkingLibrary in AllLibraries)
                if (WorkingLibrary.CollectionName == LibraryName)
                    return WorkingLibrary;
            if (AllLibraries.Count > 0)
                return AllLibraries[0];
            else
                return null;
        }

        private NetShape GetShapeFromLibraryByName(DisplayNodeLibrary DSNL, string ShapeName)
        {
            if (DSNL == null)
                return null;

            foreach (NetShape s in DSNL.ShapeDefinitions)
                if (s.Name == ShapeName)
                    return s;
            return null;
        }

        internal void SaveShapeLibraries()
        {
            foreach (DisplayNodeLibrary WorkingLibrary in AllLibraries)
                WorkingLibrary.Save();
        }

        /// <summary>
        /// Clears the list first, so a reload replaces the libraries rather than adding to them; a
        /// missing folder makes GetFiles throw, which is logged and leaves the list empty.
        /// </summary>
        internal void loadShapeLibraries(string path)
        {
            try
            {
                AllLibraries.Clear();
                // AllDirectories makes the search include every subfolder below the path.
                string[] files = System.IO.Directory.GetFiles(path, "*.slc", System.IO.SearchOption.AllDirectories);

                foreach (string file in files)
                {
                    DisplayNodeLibrary WorkingLibrary = LoadShapeLibrary(file);

                    // A file that fails to load returns null and is skipped, so one bad file does
                    // not stop the others.
                    if (WorkingLibrary != null)
                        AllLibraries.Add(WorkingLibrary);
                }
                // Restores the selection saved in the view; if that name is no longer present, the
                // first library found is selected.
                SetSelectedShapeLibraryByName(_CurrentViewDefinition.NodeShapeLibraryName);
            }
            catch (Exception e)
            { Logging.Msg(Logging.MessageType.EXCEPTION, Langs.GT("UnexpectedError"), e.Message.ToString(), "ShapeManager-Constructor"); }
        }

        internal void SetSelectedShapeLibraryByName(string LibraryName)
        {
            SelectedSet = GetLibraryByName(LibraryName);
        }

        internal DisplayNodeLibrary SelectedSet
        {
            get
            {
                return _SelectedSet;
            }
            // Setting a library copies its file name, path, GUID and name into the view
            // definition, so the view keeps the choice; setting null leaves the view definition
            // untouched and falls back to a 140 by 50 block.
            set
            {
                _SelectedSet = value;

                NetShape firstDefinition = null;

                if (_SelectedSet != null)
                {
                    firstDefinition = _SelectedSet.ShapeDefinitions[0];
                }

                if (firstDefinition != null)
                {
                    // The first shape's size becomes the block size used for every node in the
                    // view.
                    BlockHeight = firstDefinition.ShapeHeight;
                    BlockWidth = firstDefinition.ShapeWidth;

                    _CurrentViewDefinition.NodeShapeLibraryFileName = _SelectedSet.FileName;
                    _CurrentViewDefinition.NodeShapeLibraryPath = _SelectedSet.FilePath;
                    _CurrentViewDefinition.NodeShapeLibraryGUID = _SelectedSet.GUID;
                    _CurrentViewDefinition.NodeShapeLibraryName = _SelectedSet.CollectionName;

                    MaxShapeNo = _SelectedSet.ShapeDefinitions.Count - 1;
                }
                else
                {
                    BlockHeight = 50; // Default
                    BlockWidth = 140;
                    MaxShapeNo = 0;
                }
            }
        }

        internal DisplayNodeLibrary LoadShapeLibrary(string Pathname)
        {
            try
            {
                if (!File.Exists(Pathname))
                {
                    Ilog(Logging.MessageType.ERROR, "File does not exist" + Pathname, "PNShapeManager-LoadShapeLibrary");
                    return null;
                }

                DisplayNodeLibrary ret = new DisplayNodeLibrary();

                // Load runs before loadNetShapes, so the shapes are built from the data that Load
                // has read.
                ret.Load(Pathname);
                ret.loadNetShapes();

                return ret;
            }
            catch (Exception e)
            {
                Ilog(Logging.MessageType.EXCEPTION, "Unexpected exception " + e.Message, "PNShapeManager-LoadShapeLibrary");
                return null;
            }
        }

        /// <summary>
        /// Logs under the localized unexpected-error title, with the given text as detail.
        /// </summary>
        void Ilog(Logging.MessageType MT, string Message, string ProcName)
        {
            Logging.Msg(MT, Langs.GT("UnexpectedError"), Message, ProcName);
        }
    }
}
