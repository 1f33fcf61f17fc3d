using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Teamplan;

namespace PowerNet3
{
    /// <summary>
    /// Reads the host's current project into the viewer's task and link lists, and holds what
    /// belongs to the current view: its settings, the cell allocations, the image collection, the
    /// link categories and the search set.
    /// </summary>
    public class ViewHandler
    {
        public enum ViewType { LiveProjectView, SavedViewX }

        public enum CreateViewReturnConstants
        {
            SUCCESS, ERROR, FILELOADERROR, NOTIMPLIMENTED, APPLICATIONNOTOPEN, PROJECTNOTOPEN,
            VIEWNOTOPEN, NOTASKS, OBJECTDISPOSED, USERCANCEL
        }

        const string PN = "ViewHandler";
        const float MinimumFontSize = 6F;

        public event EventHandler ProjectViewChanged;
        public event EventHandler ShapeSetChanged;

        Teamplan.Application _App = null;
        Teamplan.Project _Project = null;
        PowerNetViewDefinition _ViewDefinition = null;
        ProjectValueDefinitionCollection _CellAllocations = null;
        DisplayImageCollection _ImageCollection = new DisplayImageCollection();
        List<TaskBaseData> _Tasks = new List<TaskBaseData>();
        List<LinkData> _Links = new List<LinkData>();
        /// <summary>
        /// One list for the life of the handler: the link renderer keeps a reference to it.
        /// </summary>
        List<LinkCategory> _LinkCategories = new List<LinkCategory>();
        DynamicTaskPropertiesPanelController _PropertiesPanel = null;
        ComboBox _SearchCombo = null;
        List<TaskBaseData> _SearchResults = new List<TaskBaseData>();
        int _SearchIndex = -1;

        public bool HasTasks { get; set; }
        public PNetLayoutEngine_PrecedenceMartix PrecedenceNetwork { get; private set; }
        public bool Search_MatchCase { get; set; }
        public bool Search_FindWholeWord { get; set; }

        public ViewHandler()
        {
            LoadViewSettings();
        }

        public void SetApplication(Teamplan.Application App)
        {
            _App = App;
        }

        #region View settings
        string ViewSettingsFile { get { return Langs.DocPaths.Views + Langs.DocPaths.DefaultView; } }

        void LoadViewSettings()
        {
            bool Loaded = false;
            // A missing or unreadable file leaves the default view definition in place.
            if (System.IO.File.Exists(ViewSettingsFile))
                _ViewDefinition = new PowerNetFileSerialiser().Load(ViewSettingsFile, ref Loaded, typeof(PowerNetViewDefinition)) as PowerNetViewDefinition;
            if (!Loaded || _ViewDefinition == null)
                _ViewDefinition = new PowerNetViewDefinition(true);

            _CellAllocations = new ProjectValueDefinitionCollection();
            string AllocationsFile = _ViewDefinition.NodeShapeLibraryPath + _ViewDefinition.NodeShapeCellAllocationsFile;
            // A missing file, a failed load or an empty set all fall back to the defaults. The
            // default set gets the directory and file name so that a later SaveAs writes to the
            // same place.
            if (!System.IO.File.Exists(AllocationsFile) || !_CellAllocations.Load(AllocationsFile) || _CellAllocations.Count() == 0)
            {
                _CellAllocations = new ProjectValueDefinitionCollection(true);
                _CellAllocations.CollectionDirectoryPath = _ViewDefinition.NodeShapeLibraryPath;
                _CellAllocations.CollectionFilename = _ViewDefinition.NodeShapeCellAllocationsFile;
            }

            _ImageCollection = new DisplayImageCollection();
            _ImageCollection.Load(ImageListFile);
        }

        /// <summary>
        /// The image collection file: the default view keeps a folder and a name, the image manager a whole path (whose
        /// file name then is the name too).
        /// </summary>
        string ImageListFile => _ViewDefinition.ImageListPath.EndsWith(_ViewDefinition.ImageListName) ? _ViewDefinition.ImageListPath : _ViewDefinition.ImageListPath + _ViewDefinition.ImageListName;

        public PowerNetViewDefinition GetCurrentViewDefinition()
        {
            return _ViewDefinition;
        }

        internal DisplayImageCollection CurrentViewImageCollection { get { return _ImageCollection; } }

        public void SaveViewSettings()
        {
            new PowerNetFileSerialiser().Save(ViewSettingsFile, _ViewDefinition);
        }

        /// <summary>
        /// Back to the default view settings, saved so the next start uses them too.
        /// </summary>
        public void ResetViewHandler()
        {
            // The defaults are saved first, so that LoadViewSettings reads them back and rebuilds
            // the allocations and images from the default paths.
            _ViewDefinition = new PowerNetViewDefinition(true);
            SaveViewSettings();
            LoadViewSettings();
        }

        /// <summary>
        /// The view's own date format, or the regional short date when the view has none.
        /// </summary>
        public string ViewDateFormat
        {
            get
            {
                if (string.IsNullOrEmpty(_ViewDefinition.OverrideDateFormat))
                    return CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
                return _ViewDefinition.OverrideDateFormat;
            }
            set { _ViewDefinition.OverrideDateFormat = value; }
        }

        /// <summary>
        /// Reads the project again and keeps the selection.
        /// </summary>
        public void RefreshProjectData()
        {
            if (ProjectViewChanged != null) ProjectViewChanged(this, null);
        }
        #endregion

        #region Reading the host's project
        public CreateViewReturnConstants CreateView(ViewType Type, List<TaskBaseData> TD, List<LinkData> LD)
        {
            if (Type != ViewType.LiveProjectView) return CreateViewReturnConstants.NOTIMPLIMENTED;
            if (_App == null) return CreateViewReturnConstants.APPLICATIONNOTOPEN;
            try
            {
                _Project = _App.ActiveProject;
                if (_Project == null) return CreateViewReturnConstants.PROJECTNOTOPEN;
                if (_Project.CurrentView == null) return CreateViewReturnConstants.VIEWNOTOPEN;
                BarChartView Chart = _Project.CurrentView as BarChartView;
                if (Chart == null)
                {
                    Logging.Msg(Logging.MessageType.WARNING, Langs.GT("UnsupportedView"), _Project.Name, PN + ".CreateView");
                    return CreateViewReturnConstants.VIEWNOTOPEN;
                }

                Array Ids = Chart.AllTaskBaseIds() as Array;
                if (Ids == null || Ids.Length == 0) return CreateViewReturnConstants.NOTASKS;
                // Ids and Objects are both read before anything changes. An empty chart returns
                // before _Tasks, _Links and PrecedenceNetwork are touched, so the previous view's
                // data stays in place.
                Array Objects = _Project.ObjectsFromID(Ids) as Array;

                ReadLinkCategories();
                ReadTasks(Objects, TD);
                if (TD.Count == 0) return CreateViewReturnConstants.NOTASKS;
                // ReadLinks must follow ReadTasks, because it keeps only links whose two ends were
                // read as tasks.
                ReadLinks(Objects, TD, LD);

                // The lists are stored only after success. Search_ClearResults then clears the
                // flags on the previous result objects and resets the index.
                _Tasks = TD;
                _Links = LD;
                PrecedenceNetwork = new PNetLayoutEngine_PrecedenceMartix(TD, LD);
                Search_ClearResults();
                if (Managers.ShapeManager != null)
                    Managers.ShapeManager.AnalyseProjectValueDefinitions_For_ShapeDriver(_CellAllocations);
                return CreateViewReturnConstants.SUCCESS;
            }
            catch (ObjectDisposedException)
            {
                return CreateViewReturnConstants.OBJECTDISPOSED;
            }
            catch (Exception ex)
            {
                Logging.Msg(Logging.MessageType.EXCEPTION, Langs.GT("UnexpectedError"), ex.Message, PN + ".CreateView");
                return CreateViewReturnConstants.ERROR;
            }
        }

        void ReadTasks(Array Objects, List<TaskBaseData> TD)
        {
            Dictionary<int, int> BarRows = new Dictionary<int, int>();
            Dictionary<int, int> SummaryOrder = new Dictionary<int, int>();
            CodeLibrary GroupLibrary = null;
            // The library is looked up only when grouping by code. When it is not found, tasks get
            // no group fields.
            if (_ViewDefinition.GroupMode == PowerNetViewDefinition.TaskGroupMode.ByCode)
                GroupLibrary = FindCodeLibrary(_ViewDefinition.GroupingCode);

            foreach (object Item in Objects)
            {
                TaskBase TB = Item as TaskBase;
                // Summaries group the tasks under them; they are no nodes of their own.
                if (TB == null || TB is ExpandedTask) continue;
                Bar ParentBar = TB.Bar;
                TaskBaseData T = new TaskBaseData();
                T.MirilioId = TB.ID;
                T.BarId = ParentBar.ID;
                T.BarAndTaskName = TB.BarAndTaskName;
                // Bars are numbered from 1 in the order they are first met. Tasks on bars 7, 7, 3
                // get rows 1, 1, 2.
                if (!BarRows.ContainsKey(ParentBar.ID)) BarRows.Add(ParentBar.ID, BarRows.Count + 1);
                T.BarRowOrder = BarRows[ParentBar.ID];
                // The task's 1-based place on its bar, in read order: the third task read for a
                // bar gets 3. FindAll walks the whole list for each task.
                T.TaskOrder = TD.FindAll(x => x.BarId == ParentBar.ID).Count + 1;
                T.Critical = TB.Critical;
                // 100 or more is completed, above 0 is in progress, otherwise not started. 0.5
                // counts as in progress.
                T.ProcessState = TB.OverallPercentComplete >= 100 ? ppTaskProcessState.ppTpsCompleted
                               : TB.OverallPercentComplete > 0 ? ppTaskProcessState.ppTpsInProgress : ppTaskProcessState.ppTpsNotStarted;

                ExpandedTask Summary = ParentBar.Parent;
                // With no summary the task takes id 0, the project name and an empty path.
                T.SummaryID = Summary == null ? 0 : Summary.ID;
                T.SummaryName = Summary == null ? _Project.Name : Summary.Name;
                T.SummaryPath = Summary == null ? string.Empty : Summary.ChartPath;
                // Summaries are numbered the same way. Tasks with no summary share the key 0.
                if (!SummaryOrder.ContainsKey(T.SummaryID)) SummaryOrder.Add(T.SummaryID, SummaryOrder.Count + 1);
                T.SummaryNaturalOrder = SummaryOrder[T.SummaryID];

                if (GroupLibrary != null) SetGroupCode(T, TB, GroupLibrary);

                // One result per data slot, in DataSlots order. The search combo's SlotIndex
                // relies on this order.
                foreach (ProjectValueDefinition PVD in _CellAllocations.DataSlots)
                {
                    TaskPropertyQueryResult Slot = ReadSlot(TB, PVD);
                    Slot.DisplayInCell = PVD.DisplayInCell;
                    Slot.DisplayInSummary = PVD.DispalyInSummary;
                    T.DataSlots.Add(Slot);
                }
                TD.Add(T);
            }
            // Runs after the loop because the count needs every task read. A bar with three tasks
            // gives each of them 3.
            foreach (TaskBaseData T in TD)
                T.BarTotalCount = TD.FindAll(x => x.BarId == T.BarId).Count;
        }

        void SetGroupCode(TaskBaseData T, TaskBase TB, CodeLibrary Library)
        {
            CodeLibraryEntry Entry = TB.GetCodeLibraryEntry(Library) as CodeLibraryEntry;
            int Order = 1;
            foreach (CodeLibraryEntry E in Library.Entries)
            {
                // Order counts the library's entries up to the task's own, from 1. With no entry,
                // or one not in the library, the loop runs to the end and Order becomes the entry
                // count plus one, so tasks without a code sort after every coded group.
                if (Entry != null && E.ID == Entry.ID) break;
                Order++;
            }
            T.GroupCodeName = Entry == null ? Langs.GT("NoCode") : Entry.Name;
            T.GroupCodeId = Entry == null ? 0 : Entry.ID;
            T.GroupCodeSortOrder = Order;
        }

        void ReadLinks(Array Objects, List<TaskBaseData> TD, List<LinkData> LD)
        {
            Dictionary<int, TaskBaseData> Shown = new Dictionary<int, TaskBaseData>();
            foreach (TaskBaseData T in TD) Shown[T.MirilioId] = T;
            foreach (object Item in Objects)
            {
                TaskBase TB = Item as TaskBase;
                // Only objects read as tasks are walked. Successors alone are followed, so each
                // link is read once, from its predecessor end.
                if (TB == null || !Shown.ContainsKey(TB.ID)) continue;
                foreach (Link L in TB.Successors)
                {
                    // Links to tasks outside the chart have no node to end on.
                    if (!Shown.ContainsKey(L.Successor.ID)) continue;
                    LinkData D = new LinkData();
                    D.MirilioLinkId = L.ID;
                    D.FromTaskID = TB.ID;
                    D.FromTaskIdentifier = Shown[TB.ID].BarAndTaskName;
                    D.ToTaskID = L.Successor.ID;
                    D.ToTaskIdentifier = Shown[L.Successor.ID].BarAndTaskName;
                    D.LinkType = L.Type;
                    D.isDriving = L.Driving;
                    D.isCritical = L.Critical;
                    D.isLocalLink = true;
                    // A link counts as complete only when both of its tasks are completed.
                    D.isComplete = Shown[TB.ID].ProcessState == ppTaskProcessState.ppTpsCompleted
                                && Shown[L.Successor.ID].ProcessState == ppTaskProcessState.ppTpsCompleted;
                    D.MirilioLinkCategoryID = L.Category == null ? 0 : L.Category.ID;
                    D.Lag = L.Lag == null ? string.Empty : _Project.FormatDuration(L.Lag);
                    D.LagDays = D.Lag;
                    LD.Add(D);
                }
            }
        }

        /// <summary>
        /// Categories keep their filter state and their control over a refresh; new ones are added.
        /// </summary>
        void ReadLinkCategories()
        {
            if (_Project.AllLinkCategorys == null) return;
            // Categories are only added. Ones gone from the project stay in the list, and a null
            // collection leaves the list as it is.
            foreach (Teamplan.LinkCategory TLC in _Project.AllLinkCategorys)
            {
                if (GetLinkCategoryByID(TLC.ID) == null)
                    _LinkCategories.Add(new LinkCategory(TLC));
            }
        }

        CodeLibrary FindCodeLibrary(string Name)
        {
            if (!string.IsNullOrEmpty(Name))
                foreach (CodeLibrary CL in _Project.AllCodeLibrarys)
                    if (CL.Name == Name) return CL;
            Logging.Msg(Logging.MessageType.WARNING, Langs.GT("MissingCodeLibrary_Title"), Langs.GT("MissingCodeLibrary") + " " + Name, PN + ".FindCodeLibrary");
            return null;
        }

        CostCentre FindCostCentre(CostCentres Centres, string Name)
        {
            // The search is depth-first, with a centre before its sub-centres. The first name
            // match wins.
            if (Centres == null || string.IsNullOrEmpty(Name)) return null;
            foreach (CostCentre CC in Centres)
            {
                if (CC.Name == Name) return CC;
                CostCentre Sub = FindCostCentre(CC.SubCostCentres, Name);
                if (Sub != null) return Sub;
            }
            return null;
        }

        /// <summary>
        /// One cell value of a task, in the form its definition drives: text, cost, shape, image or fill.
        /// </summary>
        TaskPropertyQueryResult ReadSlot(TaskBase TB, ProjectValueDefinition PVD)
        {
            // FromBar only changes Name and ID.
            bool FromBar = PVD.Source == ProjectValueDefinition.TaskValueSource.BAR;
            object Value = null;
            CodeLibraryEntry Entry = null;
            switch (PVD.Moniker)
            {
                case ProjectValueDefinition.TaskValueName.Name: Value = FromBar ? TB.Bar.Name : TB.Name; break;
                case ProjectValueDefinition.TaskValueName.ID: Value = FromBar ? TB.Bar.ID : TB.ID; break;
                case ProjectValueDefinition.TaskValueName.UniqueId: Value = TB.ID; break;
                case ProjectValueDefinition.TaskValueName.StartDate: Value = TB.Start; break;
                case ProjectValueDefinition.TaskValueName.EndDate: Value = TB.End; break;
                case ProjectValueDefinition.TaskValueName.EarlyStart: Value = TB.EarlyStart; break;
                case ProjectValueDefinition.TaskValueName.EarlyEnd: Value = TB.EarlyEnd; break;
                case ProjectValueDefinition.TaskValueName.LateStart: Value = TB.LateStart; break;
                case ProjectValueDefinition.TaskValueName.LateEnd: Value = TB.LateEnd; break;
                case ProjectValueDefinition.TaskValueName.Duration:
                    // Milestones show a symbol instead of a formatted duration.
                    Value = TB.ObjectType == ppObjectType.ppMilestone ? Langs.GT("MilestoneDurationSymbol") : _Project.FormatDuration(TB.Duration);
                    break;
                case ProjectValueDefinition.TaskValueName.TotalDuration: Value = _Project.FormatDuration(TB.TotalDuration); break;
                case ProjectValueDefinition.TaskValueName.TotalFloat: Value = _Project.FormatDuration(TB.TotalFloat); break;
                case ProjectValueDefinition.TaskValueName.FreeFloat: Value = _Project.FormatDuration(TB.FreeFloat); break;
                case ProjectValueDefinition.TaskValueName.Critical: Value = TB.Critical; break;
                case ProjectValueDefinition.TaskValueName.Progress: Value = TB.OverallPercentComplete; break;
                case ProjectValueDefinition.TaskValueName.Notes: Value = TB.Notes; break;
                case ProjectValueDefinition.TaskValueName.ParentTaskName: Value = TB.Bar.Parent == null ? _Project.Name : TB.Bar.Parent.Name; break;
                case ProjectValueDefinition.TaskValueName.Pathname: Value = TB.Pathname; break;
                case ProjectValueDefinition.TaskValueName.ObjectType: Value = (int)TB.ObjectType; break;
                case ProjectValueDefinition.TaskValueName.FIXEDITEM: Value = PVD.Paramater; break;
                case ProjectValueDefinition.TaskValueName.Cost:
                case ProjectValueDefinition.TaskValueName.Income:
                case ProjectValueDefinition.TaskValueName.NetCost:
                case ProjectValueDefinition.TaskValueName.NetIncome:
                    // Cost values return from here, so the definition's Drives setting never
                    // applies to them.
                    return ReadCost(TB, PVD);
                case ProjectValueDefinition.TaskValueName.UDF:
                    Value = TB.GetUDF(PVD.Paramater);
                    break;
                case ProjectValueDefinition.TaskValueName.Code:
                    CodeLibrary Library = FindCodeLibrary(PVD.Paramater);
                    if (Library != null) Entry = TB.GetCodeLibraryEntry(Library) as CodeLibraryEntry;
                    // With no library or no entry, Value stays null. That gives empty text, or 0
                    // for shape and image.
                    if (Entry == null) break;
                    if (PVD.Member == ProjectValueDefinition.TaskValueMember.SORTORDER)
                    {
                        int Order = 1;
                        foreach (CodeLibraryEntry E in Library.Entries) { if (E.ID == Entry.ID) break; Order++; }
                        Value = Order;
                    }
                    else Value = PVD.Member == ProjectValueDefinition.TaskValueMember.SHORTNAME ? Entry.ShortName : Entry.Name;
                    break;
                default:
                    Value = string.Empty;
                    break;
            }

            switch (PVD.Drives)
            {
                case ProjectValueDefinition.TaskValueDrives.SHAPE:
                    return new TaskPropertyQueryResult_Shape(ToNumber(Value));
                case ProjectValueDefinition.TaskValueDrives.IMAGE:
                    TaskPropertyQueryResult_Image Img = new TaskPropertyQueryResult_Image(ToNumber(Value));
                    Img.Description = _ImageCollection.GetImageDescriptionByindex(Img.ImageNo);
                    return Img;
                case ProjectValueDefinition.TaskValueDrives.FILL:
                    TaskPropertyQueryResult_Fill Fill = new TaskPropertyQueryResult_Fill();
                    Fill.Description = FormatValue(Value, PVD);
                    // Pattern and colours come only from a code entry. Any other value leaves
                    // Entry null, which gives a clear fill with no brushes.
                    Fill.FillType = Entry == null ? ppPattern.ppCLEAR : Entry.Appearance.Pattern;
                    if (Entry != null)
                    {
                        Fill.ColorValue = TeamplanConversions.GetNetColourFromTeamplanColour(Entry.Appearance.ForegroundFillColour);
                        Fill.BackColorValue = TeamplanConversions.GetNetColourFromTeamplanColour(Entry.Appearance.BackgroundFillColour);
                        Fill.Brush = new SolidBrush(Fill.ColorValue);
                        Image Pattern = TeamplanConversions.GetFillPatternImageFromTeamplanPatternEnum(Entry.Appearance.Pattern);
                        // Fill.Fill is set only when the pattern has an image.
                        if (Pattern != null) Fill.Fill = new TextureBrush(Pattern);
                    }
                    return Fill;
                default:
                    return new TaskPropertyQueryResult_Text(FormatValue(Value, PVD));
            }
        }

        TaskPropertyQueryResult ReadCost(TaskBase TB, ProjectValueDefinition PVD)
        {
            CostCentre Centre = FindCostCentre(_Project.AllCostCentres, PVD.Paramater);
            // An empty or unknown Paramater gives a null centre, and cost is then the task's total
            // cost.
            double Cost = Centre == null ? TB.Cost.Amount : TB.GetCost(Centre).Amount;
            double Income = TB.GetIncome(Centre).Amount;
            CostSymbolPair Pair = new CostSymbolPair();
            switch (PVD.Moniker)
            {
                case ProjectValueDefinition.TaskValueName.Cost: Pair.Value = Cost; break;
                case ProjectValueDefinition.TaskValueName.Income: Pair.Value = Income; break;
                case ProjectValueDefinition.TaskValueName.NetCost: Pair.Value = Cost - Income; break;
                // Everything else here is NetIncome. With cost 120 and income 200, NetCost is -80
                // and NetIncome is 80.
                default: Pair.Value = Income - Cost; break;
            }
            // The currency symbol is shown only when the view asks for it. Decimal places always
            // follow the current culture.
            Pair.Symbol = _ViewDefinition.DisplaycurrencySymbol ? CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol : string.Empty;
            Pair.PosFormat = ppCurrencyUnitPositiveCurrencyFormat.ppPfFs;
            Pair.NegFormat = ppCurrencyUnitNegativeCurrencyFormat.ppFhfs;
            Pair.DecimalPlaces = CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalDigits;
            Pair.CalculateFormatedValues(Pair.PosFormat, Pair.NegFormat, Pair.DecimalPlaces);
            return new TaskPropertyQueryResult_Cost(Pair);
        }

        string FormatValue(object Value, ProjectValueDefinition PVD)
        {
            if (Value == null) return string.Empty;
            if (Value is DateTime) return ((DateTime)Value).ToString(ViewDateFormat);
            // True shows the translated "OK" text, and false shows nothing.
            if (Value is bool) return (bool)Value ? Langs.GT("OK") : string.Empty;
            if (PVD.Moniker == ProjectValueDefinition.TaskValueName.ObjectType)
                return Langs.GT("ppObjectType" + ((ppObjectType)(int)Value).ToString());
            return Convert.ToString(Value, CultureInfo.CurrentCulture);
        }

        static int ToNumber(object Value)
        {
            int Number;
            // Ints pass through. Anything else is parsed as invariant text: "12" gives 12, "12.5"
            // gives 0, and null gives 0.
            if (Value is int) return (int)Value;
            if (Value != null && int.TryParse(Convert.ToString(Value, CultureInfo.InvariantCulture), out Number)) return Number;
            return 0;
        }
        #endregion

        #region Lookups
        public TaskBaseData GetTaskDataByMirilioID(int MirilioID)
        {
            return _Tasks.Find(x => x.MirilioId == MirilioID);
        }

        public LinkData GetLinkDataByMirilioID(int MirilioID)
        {
            return _Links.Find(x => x.MirilioLinkId == MirilioID);
        }

        public List<LinkData> GetLinkDataSetByMirilioIDs(List<int> MirilioIDs)
        {
            List<LinkData> Result = new List<LinkData>();
            foreach (int ID in MirilioIDs)
            {
                LinkData LD = GetLinkDataByMirilioID(ID);
                if (LD != null && !Result.Contains(LD)) Result.Add(LD.Clone() as LinkData);
            }
            return Result;
        }

        /// <summary>
        /// Copies of the tasks at both ends of the links, each once.
        /// </summary>
        public List<TaskBaseData> GetRelatedTasks(List<LinkData> Links)
        {
            List<TaskBaseData> Result = new List<TaskBaseData>();
            foreach (LinkData LD in Links)
                foreach (int ID in new int[] { LD.FromTaskID, LD.ToTaskID })
                {
                    TaskBaseData TD = GetTaskDataByMirilioID(ID);
                    // Duplicates are checked by id, so a task at several link ends is added once.
                    if (TD != null && !Result.Exists(x => x.MirilioId == ID)) Result.Add(TD.Clone() as TaskBaseData);
                }
            return Result;
        }

        /// <summary>
        /// The ids of the links within the view's predecessor and successor depth of the locked
        /// task, or else of the selected one.
        /// </summary>
        public List<int> BuildEmphasisSetFor_PredecssorSuccessorRange()
        {
            List<int> Result = new List<int>();
            if (Managers.InterfaceManager == null || PrecedenceNetwork == null) return Result;
            // The locked task wins over the selected one.
            TaskBaseData Centre = Managers.InterfaceManager.LockedTask ?? Managers.InterfaceManager.SelectedTask;
            if (Centre == null) return Result;
            Result.AddRange(PrecedenceNetwork.GetTaskInlinkIDs(Centre.PrecedenceNetworkID, _ViewDefinition.PredecessorDepth));
            // Out-links are added after in-links, skipping ids already present.
            foreach (int ID in PrecedenceNetwork.GetTaskOutlinkIDs(Centre.PrecedenceNetworkID, _ViewDefinition.SuccessorDepth))
                if (!Result.Contains(ID)) Result.Add(ID);
            return Result;
        }

        public List<LinkCategory> GetLinkCategories()
        {
            return _LinkCategories;
        }

        public LinkCategory GetLinkCategoryByID(int ID)
        {
            return _LinkCategories.Find(x => x.MirilioID == ID);
        }

        public void SetLinkCategoryDisplayState(bool Show, int ID)
        {
            LinkCategory LC = GetLinkCategoryByID(ID);
            // An unknown ID is ignored. isFiltered is the inverse of Show.
            if (LC != null) LC.isFiltered = !Show;
        }
        #endregion

        #region Search
        public void Search_SetCombo(ComboBox Combo)
        {
            _SearchCombo = Combo;
        }

        public void Search_PopulateSearchablePropertiesList()
        {
            if (_SearchCombo == null) return;
            // The old selection is restored if it is still in range, otherwise the first item is
            // selected.
            int Selected = _SearchCombo.SelectedIndex;
            _SearchCombo.Items.Clear();
            for (int i = 0; i < _CellAllocations.DataSlots.Count; i++)
            {
                SearchableProjectValueDefinition SPV = new SearchableProjectValueDefinition();
                SPV.Description = _CellAllocations.DataSlots[i].UserDisplayName;
                SPV.SlotIndex = i;
                _SearchCombo.Items.Add(SPV);
            }
            if (_SearchCombo.Items.Count > 0)
                _SearchCombo.SelectedIndex = (Selected >= 0 && Selected < _SearchCombo.Items.Count) ? Selected : 0;
        }

        /// <summary>
        /// Marks the tasks whose value in the slot holds the text and returns how many there are.
        /// </summary>
        public int Search_Find(string Text, int SlotIndex)
        {
            // Flags from the previous search are cleared first.
            Search_ClearResults();
            StringComparison Comparison = Search_MatchCase ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase;
            foreach (TaskBaseData TD in _Tasks)
            {
                // A task without that slot is skipped.
                if (SlotIndex < 0 || SlotIndex >= TD.DataSlots.Count) continue;
                string Value = SlotText(TD.DataSlots[SlotIndex]);
                // Whole-word mode splits on the listed separators and also compares the whole
                // value. For "Phase 2-A", the text "A" matches, and so does "Phase 2-A". In
                // substring mode an empty Text matches every task, since IndexOf of an empty
                // string is 0.
                bool Found = Search_FindWholeWord ? Array.Exists(Value.Split(' ', '\t', ',', '.', ';', ':', '-', '/'), w => string.Equals(w, Text, Comparison)) || string.Equals(Value, Text, Comparison)
                                                  : Value.IndexOf(Text, Comparison) >= 0;
                if (!Found) continue;
                TD.EmphasiseFlag = true;
                _SearchResults.Add(TD);
            }
            // After sorting, the selected index steps through results in the comparer's order, not
            // the order they were read.
            _SearchResults.Sort(new TaskBaseData_CompareAbsoluteGridPoistion_search());
            return _SearchResults.Count;
        }

        static string SlotText(TaskPropertyQueryResult Slot)
        {
            if (Slot is TaskPropertyQueryResult_Text) return ((TaskPropertyQueryResult_Text)Slot).Value ?? string.Empty;
            if (Slot is TaskPropertyQueryResult_Cost) return ((TaskPropertyQueryResult_Cost)Slot).ValSymPair.LongDisplayValue ?? string.Empty;
            if (Slot is TaskPropertyQueryResult_Shape) return ((TaskPropertyQueryResult_Shape)Slot).ShapeNumber.ToString();
            if (Slot is TaskPropertyQueryResult_Image) return ((TaskPropertyQueryResult_Image)Slot).Description ?? string.Empty;
            if (Slot is TaskPropertyQueryResult_Fill) return ((TaskPropertyQueryResult_Fill)Slot).Description ?? string.Empty;
            return string.Empty;
        }

        public void Search_ClearResults()
        {
            // Flags are reset before the list is emptied, otherwise they would stay set.
            foreach (TaskBaseData TD in _SearchResults) TD.EmphasiseFlag = false;
            _SearchResults.Clear();
            _SearchIndex = -1;
        }

        public int SearchResultSetSize { get { return _SearchResults.Count; } }

        /// <summary>
        /// Setting the index selects that result, held within the set.
        /// </summary>
        public int SearchResultSelectedIndex
        {
            get { return _SearchIndex; }
            set
            {
                // An empty set gives -1 and leaves the selection alone.
                if (_SearchResults.Count == 0) { _SearchIndex = -1; return; }
                // Clamped into the set: with 5 results, 9 becomes 4 and -2 becomes 0.
                _SearchIndex = Math.Max(0, Math.Min(value, _SearchResults.Count - 1));
                if (Managers.InterfaceManager != null)
                    Managers.InterfaceManager.SelectedTask = _SearchResults[_SearchIndex];
            }
        }

        public void SynchroniseSelctionWithSearchSet(TaskBaseData Selected)
        {
            if (Selected == null) return;
            int Index = _SearchResults.FindIndex(x => x.MirilioId == Selected.MirilioId);
            // A task that is not in the set leaves the index unchanged.
            if (Index >= 0) _SearchIndex = Index;
        }
        #endregion

        #region Saved view data
        string SavedTasksFile { get { return Langs.DocPaths.ProjectData + "SavedViewTasks.xml"; } }
        string SavedLinksFile { get { return Langs.DocPaths.ProjectData + "SavedViewLinks.xml"; } }

        public void SaveViewData(List<TaskBaseData> TD, List<LinkData> LD)
        {
            PowerNetFileSerialiser Serialiser = new PowerNetFileSerialiser();
            Serialiser.Save(SavedTasksFile, TD);
            Serialiser.Save(SavedLinksFile, LD);
        }

        public void LoadViewData(ref List<TaskBaseData> TD, ref List<LinkData> LD)
        {
            PowerNetFileSerialiser Serialiser = new PowerNetFileSerialiser();
            bool Loaded = false;
            TD = Serialiser.Load(SavedTasksFile, ref Loaded, typeof(List<TaskBaseData>)) as List<TaskBaseData>;
            LD = Serialiser.Load(SavedLinksFile, ref Loaded, typeof(List<LinkData>)) as List<LinkData>;
            // The ref arguments are replaced even when a load fails. The caller may get null back,
            // while the handler keeps its previous lists and network.
            if (TD == null || LD == null) return;
            _Tasks = TD;
            _Links = LD;
            PrecedenceNetwork = new PNetLayoutEngine_PrecedenceMartix(TD, LD);
        }
        #endregion

        #region Dialogs
        public DynamicTaskPropertiesPanelController TaskPropertiesLayoutTable_Create(TableLayoutPanel Table)
        {
            _PropertiesPanel = new DynamicTaskPropertiesPanelController(Table);
            _PropertiesPanel.PopulateTaskPropertiesLayoutTable(_CellAllocations);
            return _PropertiesPanel;
        }

        /// <summary>
        /// Lets the user choose the values shown in the nodes; on OK they are saved and read again.
        /// </summary>
        public void ShowTaskPropertiesDialog()
        {
            using (frmTaskProperties Dialog = new frmTaskProperties())
            {
                // Returning here leaves the allocations unsaved. The dialog is disposed before the
                // save.
                if (!Dialog.SetDefinitions(_CellAllocations, _Project)) return;
            }
            _CellAllocations.SaveAs(_ViewDefinition.NodeShapeCellAllocationsFile, _ViewDefinition.NodeShapeLibraryPath);
            if (_PropertiesPanel != null) _PropertiesPanel.PopulateTaskPropertiesLayoutTable(_CellAllocations);
            // Reads the project again so that every task gets the new slots.
            RefreshProjectData();
        }

        /// <summary>
        /// The code library picker for grouping; it tells whether the view is sorted on a code.
        /// </summary>
        public string ShowCodeLibraryPickerWithSortCodeInfo(string Default, Form Owner)
        {
            string Info = string.IsNullOrEmpty(_ViewDefinition.GroupingCode) ? Langs.GT("NoViewCodeSort") : Langs.GT("ViewSortedOnCode") + " " + _ViewDefinition.GroupingCode;
            using (frm_itemSelector Picker = new frm_itemSelector())
                return Picker.GetCodeLibraryAsStringWithSortCodeInfo(Default, Owner, _Project, Info);
        }

        public void ShowImageManager()
        {
            using (frm_ImageManager Dialog = new frm_ImageManager())
                Dialog.ShowDialog();
            // Reloaded whatever the dialog returns, then redrawn.
            _ImageCollection = new DisplayImageCollection();
            _ImageCollection.Load(ImageListFile);
            if (Managers.InterfaceManager != null) Managers.InterfaceManager.ForceRedaw();
        }

        public void ShowShapeManager(PNShapeManager ShapeManager)
        {
            using (Frm_ShapeList Dialog = new Frm_ShapeList())
                if (Dialog.ShowForView(ShapeManager, _ViewDefinition) != DialogResult.OK) return;
            if (ShapeSetChanged != null) ShapeSetChanged(this, EventArgs.Empty);
            SaveViewSettings();
        }

        public void ShowMessageLog()
        {
            new frm_MessageLog().Show();
        }

        public void ShowViewManager()
        {
            using (frm_ViewProperties Dialog = new frm_ViewProperties())
                Dialog.ShowDialog();
        }
        #endregion

        #region Scaling of forms, fonts and images
        /// <summary>
        /// The icon size that suits the application font: "16", "24", "32", "48" or "64".
        /// </summary>
        public string Iconsize { get { return IconsizeValue.ToString(); } }

        public int IconsizeValue
        {
            get
            {
                float Size = _ViewDefinition.ApplicationFontSize;
                // The thresholds run 24, 18, 14 and 11. A 12pt font gives 24, and 9pt gives 16.
                if (Size >= 24) return 64;
                if (Size >= 18) return 48;
                if (Size >= 14) return 32;
                if (Size >= 11) return 24;
                return 16;
            }
        }

        public Image GetImageForScale(string ImageName)
        {
            // The resource name is ImageName followed by the size, so a 14pt font asks for
            // ImageName + "32".
            return UI_Images.ResourceManager.GetObject(ImageName + Iconsize) as Image;
        }

        /// <summary>
        /// A button takes the image named by ImageName, or by its Tag; a tool strip rescales each item by its Tag.
        /// </summary>
        public void SetimageForControlType(Control Cntrl, string ImageName)
        {
            if (Cntrl is ToolStrip)
            {
                ToolStrip TS = Cntrl as ToolStrip;
                TS.ImageScalingSize = new Size(IconsizeValue, IconsizeValue);
                foreach (ToolStripItem Item in TS.Items)
                    if (!string.IsNullOrWhiteSpace(Item.Tag as string)) Item.Image = GetImageForScale((string)Item.Tag);
                return;
            }
            ButtonBase Btn = Cntrl as ButtonBase;
            if (Btn == null) return;
            // The Tag is used only when no ImageName is given.
            if (ImageName == null) ImageName = Btn.Tag as string;
            if (string.IsNullOrWhiteSpace(ImageName)) return;
            Btn.Image = GetImageForScale(ImageName);
        }

        public void ScaleFontAndImages(Form Target, PowerNetViewDefinition ViewDef = null)
        {
            if (ViewDef == null) ViewDef = _ViewDefinition;
            Target.Font = new Font(ViewDef.Application_Font_Family, ViewDef.ApplicationFontSize, ViewDef.Application_Font_Style);
            // Images are set after the font, on every descendant, through ScaleImages.
            ScaleImages(Target);
        }

        void ScaleImages(Control Parent)
        {
            foreach (Control C in Parent.Controls)
            {
                SetimageForControlType(C, null);
                // Recursion reaches controls nested in panels and group boxes.
                ScaleImages(C);
            }
        }

        public Size ScreenSize(Form Target)
        {
            return Screen.FromControl(Target).WorkingArea.Size;
        }

        public void TrimToScreenSize(Form Target)
        {
            Size Screen = ScreenSize(Target);
            // This only shrinks the form, never grows it.
            Target.Size = new Size(Math.Min(Target.Width, Screen.Width), Math.Min(Target.Height, Screen.Height));
        }

        /// <summary>
        /// Sizes the form and moves it back inside the screen it is on.
        /// </summary>
        public void KeepWithinScreenBoundry(Form Target, Size Dimensions)
        {
            Rectangle Area = Screen.FromControl(Target).WorkingArea;
            Target.Size = new Size(Math.Min(Dimensions.Width, Area.Width), Math.Min(Dimensions.Height, Area.Height));
            // The size is clamped first, so the form always fits. With a working area from 0 to
            // 1920, a width of 800 and Left 1500, Left becomes 1120.
            int Left = Math.Max(Area.Left, Math.Min(Target.Left, Area.Right - Target.Width));
            int Top = Math.Max(Area.Top, Math.Min(Target.Top, Area.Bottom - Target.Height));
            Target.Location = new Point(Left, Top);
        }

        /// <summary>
        /// True while the size is larger than the screen and the font can still be made smaller.
        /// </summary>
        public bool ExceedsScreenSize(Form Target, Size Dimensions)
        {
            // At or below the minimum font this returns false, which ends a shrink loop.
            if (_ViewDefinition.ApplicationFontSize <= MinimumFontSize) return false;
            Size Screen = ScreenSize(Target);
            return Dimensions.Width > Screen.Width || Dimensions.Height > Screen.Height;
        }

        public float ReduceFontSize(float FontSize)
        {
            // Never below 6: 6.5 becomes 6, and 10 becomes 9.
            return Math.Max(MinimumFontSize, FontSize - 1F);
        }

        /// <summary>
        /// True when A is wider or taller than B.
        /// </summary>
        public bool CompareSizeGreater(Size A, Size B)
        {
            return A.Width > B.Width || A.Height > B.Height;
        }

        /// <summary>
        /// True when A is wider or taller than B by more than Percent per cent.
        /// </summary>
        public bool ExceedsPercentofMinimumSize(Size A, Size B, int Percent)
        {
            // Integer maths avoids rounding. With B at 1000 and 10 per cent, 1100 is not over but
            // 1101 is.
            return A.Width * 100 > B.Width * (100 + Percent) || A.Height * 100 > B.Height * (100 + Percent);
        }

        public void AssertFormIsMinSize(Form Target)
        {
            // This only grows the form.
            Target.Size = new Size(Math.Max(Target.Width, Target.MinimumSize.Width), Math.Max(Target.Height, Target.MinimumSize.Height));
        }

        /// <summary>
        /// The longest text among the control's children.
        /// </summary>
        public string FindLongestString(Control Parent)
        {
            string Longest = string.Empty;
            foreach (Control C in Parent.Controls)
                if (C.Text.Length > Longest.Length) Longest = C.Text;
            return Longest;
        }
        #endregion
    }
}
