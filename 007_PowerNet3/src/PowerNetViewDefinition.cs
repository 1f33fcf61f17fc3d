/*
 * Holds the settings of one network view (its name and location, references to the image list and
 * node shape library, link drawing options, grouping and font choices) as a plain object that
 * XmlSerializer can write and read. Colours live in Color fields, but the Color properties are
 * marked XmlIgnore or are internal; public string companions carry them through the XML as HTML
 * colour strings by way of ColorTranslator. The bool constructor overwrites the field initialisers
 * with a fixed default set that includes fresh GUIDs, while the parameterless one keeps the
 * initialisers. Assigning LinkAppearance pushes the change to the render engines through
 * SelectionChange, which also builds the compact predecessor/successor layout when that mode
 * applies.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;

namespace PowerNet3
{

    
    /// <summary>
    /// XmlSerializer stores only public read/write members. So ImageListName (get-only) and the
    /// internal colour properties are not written; their values travel through ImageListPath and
    /// the string colour properties.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(Color))]
    public class PowerNetViewDefinition
    {
        /// <summary>
        /// Prefix for the log source name, e.g.
        /// "PowerNetViewDefinition.CreateDefaultViewDefinition".
        /// </summary>
        const string PN = "PowerNetViewDefinition";
        // The view
        string _PNV_ViewName = string.Empty;
        string _PNV_ViewPathname = string.Empty;

        /// <summary>
        /// XmlSerializer creates instances through this constructor, so anything missing from a
        /// stored file keeps its field initialiser. Some initialisers differ from the bool
        /// constructor's defaults: RoundLinks is true here but false there, and SuccessorDepth is 1
        /// here but 3 there.
        /// </summary>
        public PowerNetViewDefinition() { }
        /// <summary>
        /// The argument's value is not read; passing either true or false applies the default set.
        /// The bool result of UseDefaultViewDefinitionValues is discarded, so a failure there is
        /// only logged.
        /// </summary>
        public PowerNetViewDefinition(bool UseDefaultValues)
        {
            UseDefaultViewDefinitionValues();
        }

        #region Export File Properties -----
        

        private string _OverrideDateFormat = "";
        public string OverrideDateFormat
        {
            get
            {
                return _OverrideDateFormat;
            }
            set
            {
                _OverrideDateFormat = value;
            }
        }

        private int _SelectedToolPanel = 1;
        public int SelectedToolPanel
        {
           get
            {
                return _SelectedToolPanel;
            }
            set
            {
                _SelectedToolPanel = value;
            }
        }
        //The project.
        string _PNV_ProjectDataPath = string.Empty;
        bool _PNV_ProjectDataEmbeded = false;
        string _PNV_GUID = string.Empty;

        // The resources
        string _ImageListName = Langs.DocPaths.DefaultImageList;
        /// <summary>
        /// Paired with _ImageListName: the ImageListPath setter derives the name from the file-name
        /// part of this path.
        /// </summary>
        string _ImageListPath = string.Empty;
        string _imageListGUID = string.Empty;
        string _NodeShapeLibraryFileName = String.Empty;
        string _NodeShapeLibraryPath = String.Empty;
        string _NodeShapeLibraryGUID = String.Empty;
        string _NodeShapeLibraryName = String.Empty;
        string _NodeShapeCellAllocationsFile = String.Empty;

        //Export flags
        bool _ExportedView = false;
        bool _ImageListEmbeded = false;
        bool _NodeShapeLibraryEmbeded = false;

        public string PNV_ViewName
        {
            get
            {
                return _PNV_ViewName;
            }
            set
            {
                _PNV_ViewName = value;
            }
        }

        public string PNV_ViewPathname
        {
            get
            {
                return _PNV_ViewPathname;
            }
            set
            {
                _PNV_ViewPathname = value;
            }
        }

        /***************************************/
        // image Wall:
        //Images....
        public string ImageListName
        {
            // A read-only property, so it is not written to the XML; after a load its value is
            // either the initialiser or whatever the ImageListPath setter derived.
            get
            {
                return _ImageListName;
            }
        }

        /// <summary>
        /// Setting the path also sets ImageListName to its file name part; a path ending in a
        /// separator keeps the current name.
        /// </summary>
        public string ImageListPath
        {
            get
            {
                return _ImageListPath;
            }
            set
            {
                _ImageListPath = value;
                // For example "Images\Walls.dic" gives "Walls.dic", which becomes the name.
                // "Images\Default\" gives an empty string and a null path gives null, so in both
                // cases the current name stays.
                string fileName = Path.GetFileName(value);
                if (!string.IsNullOrEmpty(fileName)) _ImageListName = fileName;
            }
        }

        /***************************************/

        /***************************************/
        // Node library information

        public string NodeShapeLibraryFileName
        {
            get
            {
                return _NodeShapeLibraryFileName;
            }
            set
            {
                _NodeShapeLibraryFileName = value;
            }
        }

        public string NodeShapeLibraryName
        {
            get
            {
                return _NodeShapeLibraryName;
            }
            set
            {
                _NodeShapeLibraryName = value;
            }
        }

        public string NodeShapeLibraryPath
        {
            get
            {
                return _NodeShapeLibraryPath;
            }
            set
            {
                _NodeShapeLibraryPath = value;
            }
        }

        public string NodeShapeCellAllocationsFile
        {
            get
            {
                return _NodeShapeCellAllocationsFile;
            }
            set
            {
                _NodeShapeCellAllocationsFile = value;
            }
        }
        /****************************************/


        public bool ExportedView
        {
            get
            {
                return _ExportedView;
            }
            set
            {
                _ExportedView = value;
            }
        }

        public bool ImageListEmbeded
        {
            get
            {
                return _ImageListEmbeded;
            }
            set
            {
                _ImageListEmbeded = value;
            }
        }

        public bool NodeShapeLibraryEmbeded
        {
            get
            {
                return _NodeShapeLibraryEmbeded;
            }
            set
            {
                _NodeShapeLibraryEmbeded = value;
            }
        }


        public string PNV_ProjectDataPath
        {
            get
            {
                return _PNV_ProjectDataPath;
            }
            set
            {
                _PNV_ProjectDataPath = value;
            }
        }

        public bool PNV_ProjectDataEmbeded
        {
            get
            {
                return _PNV_ProjectDataEmbeded;
            }
            set
            {
                _PNV_ProjectDataEmbeded = value;
            }
        }

        public string PNV_GUID
        {
            get
            {
                return _PNV_GUID;
            }
            set
            {
                _PNV_GUID = value;
            }
        }

        public string NodeShapeLibraryGUID
        {
            get
            {
                return _NodeShapeLibraryGUID;
            }
            set
            {
                _NodeShapeLibraryGUID = value;
            }
        }

        public string imageListGUID
        {
            get
            {
                return _imageListGUID;
            }
            set
            {
                _imageListGUID = value;
            }
        }


        #endregion
        #region Panel 1 properties --------------
        bool _ShowLinks = true;
        Color _BackGroundColour = Color.WhiteSmoke;
        Color _DefaultLinkColour = Color.Black;
        Color _CriticalLinkColour = Color.Red;
        Color _CriticalNearLinkColour = Color.Pink;
        bool _RoundLinks = true;
        bool _ShowArrows = false;
        bool _ShowImpliedLinks = false;
        bool _ShowLinkType = false;
        bool _ShowOffChartLinks = false;
        bool _HideCompletedLinks = false;
        float _LinkLineWidth = 3F;

        public bool ShowLinks
        {
            get
            {
                return _ShowLinks;
            }
            set
            {
                _ShowLinks = value;
            }
        }

        /// <summary>
        /// Not written to the XML; BackGroundColourName below carries this value.
        /// </summary>
        [XmlIgnore]
        public Color BackGroundColour
        {
            get
            {
                return _BackGroundColour;
            }
            set
            {
                _BackGroundColour = value;
            }
        }
        public string BackGroundColourName
        {
            get
            {
                // ToHtml returns a known colour's name, such as "WhiteSmoke", or a "#RRGGBB"
                // string for other colours; the alpha channel is not kept.
                return ColorTranslator.ToHtml(_BackGroundColour);
            }
            set
            {
                // FromHtml accepts colour names and "#RRGGBB". A string it cannot parse throws,
                // and during deserialisation that fails the whole load, so
                // PowerNetFileSerialiser.Load returns null.
                _BackGroundColour = ColorTranslator.FromHtml(value);
            }
        }

        [XmlIgnore]
        public Color DefaultLinkColour
        {
            get
            {
                return _DefaultLinkColour;
            }
            set
            {
                _DefaultLinkColour = value;
            }
        }
        public string DefaultLinkColourName
        {
            get
            {
                return ColorTranslator.ToHtml(_DefaultLinkColour);


            }
            set
            {
                _DefaultLinkColour = ColorTranslator.FromHtml(value);
            }
        }

        [XmlIgnore]
        public Color CriticalLinkColour
        {
            get
            {
                return _CriticalLinkColour;
            }
            set
            {
                _CriticalLinkColour = value;
            }
        }
        public string CriticalLinkColourName
        {
            get
            {
                return ColorTranslator.ToHtml(_CriticalLinkColour);
            }
            set
            {
                _CriticalLinkColour = ColorTranslator.FromHtml(value);
            }
        }

        [XmlIgnore]
        public Color CriticalNearLinkColour
        {
            get
            {
                return _CriticalNearLinkColour;
            }
            set
            {
                _CriticalNearLinkColour = value;
            }
        }
        public string CriticalNearLinkColourName
        {
            get
            {
                return ColorTranslator.ToHtml(_CriticalNearLinkColour);
            }
            set
            {
                _CriticalNearLinkColour = ColorTranslator.FromHtml(value);
            }
        }

        /// <summary>
        /// Stored in the XML under the property name RoundLinkCorners, not under the field name.
        /// </summary>
        public bool RoundLinkCorners
        {
            get
            {
                return _RoundLinks;
            }
            set
            {
                _RoundLinks = value;
            }
        }


        public bool HideCompletedLinks
        {
            get
            {
                return _HideCompletedLinks;
            }
            set
            {
                _HideCompletedLinks = value;
            }
        }


        /// <summary>
        /// This auto-property and the next two have no initialiser and are not set by the defaults,
        /// so they start false.
        /// </summary>
        public bool ShowReflectedLinks
        {
            get; set;
        }

        public bool ShowNonDrivingLinks
        {
            get; set;
        }

        public bool ShowLinkStyle
        {
            get; set;
        }

        public bool ShowOffChartLinks
        {
            get
            {
                return _ShowOffChartLinks;
            }
            set
            {
                _ShowOffChartLinks = value;
            }
        }
        public bool ShowArrows
        {
            get
            {
                return _ShowArrows;
            }
            set
            {
                _ShowArrows = value;
            }
        }
        public bool ShowImpliedLinks
        {
            get
            {
                return _ShowImpliedLinks;
            }
            set
            {
                _ShowImpliedLinks = value;
            }
        }
        public bool ShowLinkType
        {
            get
            {
                return _ShowLinkType;
            }
            set
            {
                _ShowLinkType = value;
            }
        }

        public float LinkLineWidth
        {
            get
            {
                return _LinkLineWidth;
            }
            set
            {
                _LinkLineWidth = value;
            }
        }

        bool _DrawLinksDirect = false;
        public bool DrawLinksDirect
        {
            get
            {
                return _DrawLinksDirect;
            }
            set
            {
                _DrawLinksDirect = value;
            }
        }

        #endregion ---------------------------------------
        #region   Panel 2 properties --------
        /// <summary>
        /// XmlSerializer writes enum values by member name, so renaming a member stops files that
        /// hold the old name from loading. Only PrceccessorSuccessorHighlight turns on the compact
        /// view in IsaCompactViewMode.
        /// </summary>
        public enum LinkDisplayStyle { UseRandomColours = 0, Criticality = 1, NearCritical = 2,
            LongestCriticalPath = 3, UsePowerprojectLinkCategoryColours = 4,PrceccessorSuccessorHighlight=5
        };

        LinkDisplayStyle _LinkAppearance = LinkDisplayStyle.UseRandomColours;

        public LinkDisplayStyle LinkAppearance
        {
            get
            {
                return _LinkAppearance;
            }
            // The setter runs on every assignment, including while XmlSerializer fills a new
            // instance, so loading a definition can already reach the render engines.
            set
            {
                _LinkAppearance = value;
                // Reads the other fields as they stand at that moment, including
                // _showPredCompactView.
                SelectionChange();
            }
        }

        int _PredecessorDepth = 1;
        public int PredecessorDepth
        {
            get
            {
                return _PredecessorDepth;
            }
            set
            {
                _PredecessorDepth = value;
            }
        }
        int _SuccessorDepth = 1;
        public int SuccessorDepth
        {
            get
            {
                return _SuccessorDepth;
            }
            set
            {
                _SuccessorDepth = value;
            }
        }
        /// <summary>
        /// Chooses the branch in SelectionChange: when false, only the main render engine is
        /// updated; when true, the compact render engine is either cleared or rebuilt.
        /// </summary>
        bool _showPredCompactView = false;
        public bool ShowPredCompactView
        {
            get
            {
                return _showPredCompactView;
            }
            set
            {
                _showPredCompactView = value;
            }
        }

        #endregion----------------------
        #region Panel 3 proerties -------
        /// <summary>
        /// Empty by initialiser; the default set assigns "En-GB".
        /// </summary>
        string _UserLanguage = string.Empty;

        string _FontFamily = "Arial";
        FontStyle _FontStyle = FontStyle.Regular;
        float _FontSize = 8F;
        Color _FontColour = Color.Black;
        bool _ConvertCostsToDefaultCurrency = true;
        bool _DisplaycurrencySymbol = true;

        public string UserLanguage
        {
            get
            {
                return _UserLanguage;
            }
            set
            {
                _UserLanguage = value;
            }
        }
        /// <summary>
        /// FontStyle is a flags enum, so a combined value is written as space-separated names, e.g.
        /// "Bold Italic".
        /// </summary>
        public FontStyle FontStyle
        {
            get
            {
                return _FontStyle;
            }
            set
            {
                _FontStyle = value;
            }
        }
        public string FontFamily
        {
            get
            {
                return _FontFamily;
            }
            set
            {
                _FontFamily = value;
            }
        }
        public float FontSize
        {
            get
            {
                return _FontSize;
            }
            set
            {
                _FontSize = value;
            }
        }

        /// <summary>
        /// Internal, so not serialised; FontColourName carries the value through the XML.
        /// </summary>
        internal Color FontColour
        {
            get
            {
                return _FontColour;
            }
            set
            {
                _FontColour = value;
            }
        }
        public string FontColourName
        {
            get
            {
                return ColorTranslator.ToHtml(_FontColour);
            }
            set
            {
                _FontColour = ColorTranslator.FromHtml(value);
            }
        }


        public bool ConvertCostsToDefaultCurrency
        {
            get
            {
                return _ConvertCostsToDefaultCurrency;
            }
            set
            {
                _ConvertCostsToDefaultCurrency = value;
            }
        }
        public bool DisplaycurrencySymbol
        {
            get
            {
                return _DisplaycurrencySymbol;
            }
            set
            {
                _DisplaycurrencySymbol = value;
            }
        }

        #endregion -----------------------
        #region Panel 4 Properties -------
        bool _DispalyGroupHeadings = true;
        public bool GroupHeadings_Display
        {
            get
            {
                return _DispalyGroupHeadings;
            }
            set
            {
                _DispalyGroupHeadings = value;
            }
        }

        /// <summary>
        /// Stored by member name like LinkDisplayStyle; None is the value both by initialiser and
        /// in a fresh instance.
        /// </summary>
        public enum TaskGroupMode { None = 0, BySummaries = 1, ByCode = 2 };
        TaskGroupMode _GroupMode = TaskGroupMode.None;
        public TaskGroupMode GroupMode
        {
            get
            {
                return _GroupMode;
            }
            set
            {
                _GroupMode = value;
            }
        }

        string _GroupingCode = string.Empty;
        public string GroupingCode
        {
            get
            {
                return _GroupingCode;
            }
            set
            {
                _GroupingCode = value;
            }
        }

        FontStyle _GroupFontStyle = FontStyle.Regular;
        public FontStyle GroupFontStyle
        {
            get
            {
                return _GroupFontStyle;
            }
            set
            {
                _GroupFontStyle = value;
            }
        }

        string _GroupFontFamily = "Arial";
        public string GroupFontFamily
        {
            get
            {
                return _GroupFontFamily;
            }
            set
            {
                _GroupFontFamily = value;
            }
        }

        float _GroupFontSize = 20F;
        public float GroupFontSize
        {
            get
            {
                return _GroupFontSize;
            }
            set
            {
                _GroupFontSize = value;
            }
        }
        Color _GroupFontColour = Color.Black;
        /// <summary>
        /// Internal, so not serialised; GroupFontColourName carries it.
        /// </summary>
        internal Color GroupFontColour
        {
            get
            {
                return _GroupFontColour;
            }
            set
            {
                _GroupFontColour = value;
            }
        }
        public string GroupFontColourName
        {
            get
            {
                return ColorTranslator.ToHtml(_GroupFontColour);
            }
            set
            {
                _GroupFontColour = ColorTranslator.FromHtml(value);
            }
        }

        Color _GroupBannerColour = Color.DarkSeaGreen;
        /// <summary>
        /// Internal, so not serialised; GroupBannerColourName carries it, starting at DarkSeaGreen.
        /// </summary>
        internal Color GroupBannerColour
        {
            get
            {
                return _GroupBannerColour;
            }
            set
            {
                _GroupBannerColour = value;
            }
        }
        public string GroupBannerColourName
        {
            get
            {
                return ColorTranslator.ToHtml(_GroupBannerColour);
            }
            set
            {
                _GroupBannerColour = ColorTranslator.FromHtml(value);
            }
        }

        bool _Grouping_Show_FullSummaryPath = true;
        public bool Grouping_Show_FullSummaryPath
        {
            get
            {
                return _Grouping_Show_FullSummaryPath;
            }
            set
            {
                _Grouping_Show_FullSummaryPath = value;


            }
        }

        #endregion --

        /// <summary>
        /// Applies the current link appearance to the views. With no main render engine it does
        /// nothing. Otherwise the main engine first sets link emphasis and sorts links for that
        /// appearance. After that, either the print buttons follow whether the view has tasks, or
        /// (in compact view) the compact engine is cleared or rebuilt from the
        /// predecessor/successor range around the selection.
        /// </summary>
        internal void SelectionChange()
        {
            if (Managers.RenderEngine == null) return;
            Managers.RenderEngine.SetLinkEmphasisFlagbyAppearance(_LinkAppearance);
            Managers.RenderEngine.SortLinksForPriority(_LinkAppearance);
            if (!_showPredCompactView)
            {
                // Printing is enabled only when the view manager reports tasks.
                if (Managers.InterfaceManager != null) Managers.InterfaceManager.PrintButtonsEnabled = Managers.ViewManager.HasTasks;
            }
            else
            {
                //This needs to switch to the compactView Render Engine - and write the requiste objects to it....

                if (!IsaCompactViewMode())
                {
                    // The compact view is on but the appearance is not the predecessor/successor
                    // style, so the compact engine gets no grid, tasks or links and printing is
                    // switched off.
                    Managers.CompactRenderEngine.SetWorldData(null, null, null, null, true);
                    if (Managers.InterfaceManager != null) Managers.InterfaceManager.PrintButtonsEnabled = false;
                }
                else
                {
                    if (Managers.InterfaceManager == null)
                    {
                        // The selected task and the print buttons both come from the interface
                        // manager, so without it nothing is built.
                        return;
                    }
                    // Each step feeds the next: emphasis IDs select the links, and the links
                    // select the tasks they touch.
                    List<int> MirilioIDs = Managers.ViewManager.BuildEmphasisSetFor_PredecssorSuccessorRange();
                    List<LinkData> LinksToUse = Managers.ViewManager.GetLinkDataSetByMirilioIDs(MirilioIDs);
                    List<TaskBaseData> TasksToUse = Managers.ViewManager.GetRelatedTasks(LinksToUse);

                    // A selected task with no links in range yields no tasks; adding a clone of
                    // the selected task lets the compact view still show that one task.
                    if (TasksToUse.Count == 0 && Managers.InterfaceManager.SelectedTask!=null)
                    {
                        TasksToUse.Add(Managers.InterfaceManager.SelectedTask.Clone() as TaskBaseData);
                    }
                // Uses TaskBaseData's default ordering; the layout engine receives the tasks in
                // this order.
                TasksToUse.Sort();
                    // Printing stays off only when no task remains even after the fallback, i.e.
                    // nothing is selected and nothing is linked.
                    Managers.InterfaceManager.PrintButtonsEnabled = (TasksToUse.Count == 0 ? false : true);

                    // The chain-based layout places the tasks and links on a grid, which the
                    // compact engine then draws.
                    PNetLayoutEngine_ChainBased  engine = new PNetLayoutEngine_ChainBased(TasksToUse, LinksToUse);
                    GraphDispalyGrid grid = engine.GetGrid();

                    Managers.CompactRenderEngine.SetWorldData(grid, TasksToUse, LinksToUse, null, false);
                Managers.InterfaceManager.RefreshGuides();
            }
        }

        }

        /// <summary>
        /// Returns true only for PrceccessorSuccessorHighlight; every other style, Criticality
        /// included, returns false.
        /// </summary>
        private bool IsaCompactViewMode()
        {
            switch (_LinkAppearance)
            {
                case LinkDisplayStyle.PrceccessorSuccessorHighlight:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Assigns the default set straight to the fields, so property setters such as
        /// ImageListPath's name logic do not run. Each call makes three new GUIDs (image list,
        /// shape library and view), so two default definitions never share identifiers. Fields not
        /// assigned here, such as the critical link colours, the grouping settings, DrawLinksDirect
        /// and _APPFontColour, keep their initialisers. Returns false after logging if any step
        /// throws.
        /// </summary>
        private bool UseDefaultViewDefinitionValues()
        {
            try
            {
                PowerNetViewDefinition PNVD = new PowerNetViewDefinition();
                _ExportedView = false;

                _ImageListEmbeded = false;
                _imageListGUID = Guid.NewGuid().ToString();
                _ImageListName = "DefaultImageList.dic";
                // Together with the name above, this gives the image list location as the Images
                // folder plus "Default\".
                _ImageListPath = Langs.DocPaths.Images + @"Default\";

                _NodeShapeLibraryEmbeded = false;
                _NodeShapeLibraryGUID = Guid.NewGuid().ToString();
                _NodeShapeLibraryFileName = @"BasicShapes120x90.slc";
                _NodeShapeLibraryPath = Langs.DocPaths.Shapes + @"Default\";
                _NodeShapeLibraryName = "Default UDFs, 140 by 50 pixels";
                _NodeShapeCellAllocationsFile = "DefaultAllocations.txt";

                _PNV_GUID = Guid.NewGuid().ToString();
                _PNV_ProjectDataEmbeded = false;
                _PNV_ProjectDataPath = "";
                // The view name comes from the language table, so it depends on the active
                // language.
                _PNV_ViewName = Langs.GT("DefaultView");
                _PNV_ViewPathname = Langs.DocPaths.Views;

                //Panel 1
                _BackGroundColour = Color.WhiteSmoke;
                _DefaultLinkColour = Color.Black;
                // Differs from the field initialiser (true), so default definitions and freshly
                // deserialised ones disagree here until a stored value is read.
                _RoundLinks = false;
                _ShowArrows = false;
                _ShowImpliedLinks = false;
                _ShowLinkType = false;
                _ShowLinks = true;

                //Panel 2
                _LinkAppearance = LinkDisplayStyle.UseRandomColours;
                _LinkLineWidth = 3F;
                _PredecessorDepth = 1;
                // The initialiser is 1; the default set widens the successor depth to 3 while the
                // predecessor depth stays at 1.
                _SuccessorDepth = 3;
                _showPredCompactView = false;

                //Panel 3
                _UserLanguage = "En-GB";
                _FontFamily = "Arial";
                _FontStyle = FontStyle.Regular;
                _FontSize = 8;
                _FontColour = Color.Black;
                _ConvertCostsToDefaultCurrency = true;
                _DisplaycurrencySymbol = true;
                // These application font fields are declared further down, in the Panel 5 region.
                _AppFontFamily = "Microsoft Sans Serif";
                _AppFontSize = 8.25F;
                _AppFontStyle = FontStyle.Regular;



                return true;
            }
            catch (Exception ex)
            {
                // The source name is built from PN, giving
                // "PowerNetViewDefinition.CreateDefaultViewDefinition".
                Logging.Msg(Logging.MessageType.EXCEPTION, Langs.GT("UnexpectedError"), ex.Message, $"{PN}.CreateDefaultViewDefinition");
                return false;
            }

        }
        #region Panel 5 properties ------

        string _AppFontFamily = "Microsoft Sans Serif";
        float _AppFontSize = 8.25F;
        FontStyle _AppFontStyle = FontStyle.Regular;


        /// <summary>
        /// Not assigned by the default set, so it is Black unless a stored value replaces it.
        /// </summary>
        Color _APPFontColour = Color.Black;
        public string Application_Font_Family
        {
            get
            {
                return _AppFontFamily;
            }
            set
            {
                _AppFontFamily = value;
            }
        }

        public float ApplicationFontSize
        {
            get
            {
                return _AppFontSize;
            }
            set
            {
                _AppFontSize = value;
            }
        }

        public FontStyle Application_Font_Style
        {
            get
            {
                return _AppFontStyle;
            }
            set
            {
                _AppFontStyle = value;
            }
        }

        /// <summary>
        /// Internal, so not serialised; Application_Font_Colour carries the value.
        /// </summary>
        internal Color Application_Font_Color
        {
            get
            {
                return _APPFontColour;
            }
            set
            {
                _APPFontColour = value;
            }
        }
        public string Application_Font_Colour
        {
            get
            {
                return ColorTranslator.ToHtml(_APPFontColour);
            }
            set
            {
                // A null, empty or whitespace string becomes Black instead of being passed to
                // FromHtml; any other text goes through FromHtml and throws if it cannot be
                // parsed.
                if (string.IsNullOrWhiteSpace(value)) _APPFontColour = Color.Black;
                else _APPFontColour = ColorTranslator.FromHtml(value);
            }
        }
        #endregion 

    }

}
