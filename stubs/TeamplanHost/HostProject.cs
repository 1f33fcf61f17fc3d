// Stands in for the suite's (Teamplan's) application, projects and collections, over a project file held in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Teamplan;
using Calendar = Teamplan.Calendar;

namespace TeamplanHost
{
    public class HostApplication : Application
    {
        public readonly HostProjects OpenProjects;

        public HostApplication()
        {
            OpenProjects = new HostProjects(this);
        }

        public string Version => "16.0.2.200";
        /// <summary>
        /// The suite's executable in the host's folder; add-ins find their files beside it.
        /// </summary>
        public string Fullname => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Teamplan.exe");
        public Project ActiveProject => OpenProjects.Count == 0 ? null : OpenProjects.Item(OpenProjects.Count);
        public Projects Projects => OpenProjects;
        /// <summary>
        /// No add-in job reaches the ribbon (009's shortcut helper is never called), so the host has none.
        /// </summary>
        public CommandBars CommandBars => throw new NotSupportedException("The stand-in host has no ribbon.");

        public dynamic ActiveModel
        {
            get
            {
                HostProject p = (HostProject)ActiveProject;
                XElement model = p?.Root.Descendants().FirstOrDefault(x => (string)x.Attribute("active") == "True")
                    ?? p?.Root.Descendants("IFCModel").FirstOrDefault();
                return model == null ? null : p.Wrap(model);
            }
        }
    }

    public class HostProjects : Projects
    {
        readonly HostApplication app;
        internal readonly List<HostProject> List = new List<HostProject>();

        public HostProjects(HostApplication app) => this.app = app;

        public int Count => List.Count;
        public Project Item(int index) => List[index - 1];
        public IEnumerator GetEnumerator() => List.GetEnumerator();

        public Project Open(string path_or_name, object User = null, object password = null, object Server = null, object data_source_id = null, object workgroup = null, object subproject = null)
        {
            HostProject project = new HostProject(app, Path.GetFullPath(path_or_name));
            if (this == app.OpenProjects) List.Add(project);
            return project;
        }
    }

    /// <summary>
    /// A project read from its file: every object is an element with an "id"; the whole file is
    /// written back by Save.
    /// </summary>
    public class HostProject : Project
    {
        readonly HostApplication app;
        XDocument doc;
        readonly Dictionary<XElement, Node> wrappers = new Dictionary<XElement, Node>();
        readonly Stack<XDocument> undo = new Stack<XDocument>();
        XDocument transaction;
        HostProjects baselines;
        object straightening;

        public HostProject(HostApplication app, string fileName)
        {
            this.app = app;
            FileName = fileName;
            doc = XDocument.Load(fileName);
        }

        public XElement Root => doc.Root;
        public string FileName { get; }
        public string Name => (string)Root.Attribute("name");
        public bool IsLocalProject => true;
        public bool Mounted { get; private set; } = true;
        public Application Application => app;
        public DateTime ProjectStart => Date((string)Root.Attribute("start"));
        public int ServerProjectID => (int?)Root.Attribute("serverprojectid") ?? 0;

        public static DateTime Date(string text) => string.IsNullOrEmpty(text) ? DateTime.MinValue : DateTime.Parse(text, CultureInfo.InvariantCulture);

        internal string PathOf(string file) => file.Length == 0 ? "" : Path.Combine(Path.GetDirectoryName(FileName), file);

        public ppObjectType TypeOf(XElement e) => Enum.TryParse("pp" + e.Name.LocalName, out ppObjectType t) ? t : ppObjectType.ppExtensionData;

        public Node Wrap(XElement e)
        {
            if (!wrappers.TryGetValue(e, out Node n))
            {
                switch (e.Name.LocalName)
                {
                    case "Task": case "Milestone": n = new HostTask(this, e); break;
                    case "ExpandedTask": n = new HostExpandedTask(this, e); break;
                    case "Bar": n = new HostBar(this, e); break;
                    case "CodeLibrary": n = new HostCodeLibrary(this, e); break;
                    case "CodeLibraryEntry": n = new HostCodeLibraryEntry(this, e); break;
                    case "CostCentre": n = new HostCostCentre(this, e); break;
                    case "LinkCategory": n = new HostLinkCategory(this, e); break;
                    case "Link": n = new HostLink(this, e); break;
                    case "Resource": n = new HostResource(this, e); break;
                    case "ProgressPeriod": n = new HostProgressPeriod(this, e); break;
                    case "Allocation": n = new HostAllocation(this, e); break;
                    case "Baseline": n = new HostBaselineSummary(this, e); break;
                    case "Calendar": n = new HostCalendar(this, e); break;
                    case "View": n = new HostView(this, e); break;
                    case "IFCModel": case "IFCGroupModel": n = new HostIFCModel(this, e); break;
                    case "IFCProductSearch": n = new HostIFCProductSearch(this, e); break;
                    default: n = new Node(this, e); break;
                }
                wrappers[e] = n;
            }
            return n;
        }

        XElement Element(int id) => Root.DescendantsAndSelf().FirstOrDefault(x => (int?)x.Attribute("id") == id);

        public dynamic ObjectFromID(int objectID)
        {
            XElement e = Element(objectID);
            return e == null ? null : Wrap(e);
        }

        public object ObjectsFromID(object id_array) => ((IEnumerable)id_array).Cast<object>().Select(id => (object)ObjectFromID(Convert.ToInt32(id))).ToArray();

        public void DeleteObject(int objectID) => Element(objectID)?.Remove();

        /// <summary>
        /// Adds a new object with the next free id under the given parent.
        /// </summary>
        internal Node Add(XElement parent, string kind, params object[] content)
        {
            int id = Root.DescendantsAndSelf().Select(x => (int?)x.Attribute("id") ?? 0).Max() + 1;
            XElement e = new XElement(kind, new XAttribute("id", id), content);
            parent.Add(e);
            return Wrap(e);
        }

        internal int[] Ids(params string[] kinds) => Root.Descendants().Where(x => kinds.Contains(x.Name.LocalName)).Select(x => (int)x.Attribute("id")).ToArray();

        HostCollection All(params string[] kinds) => new HostCollection(this, Root, true, kinds);

        HostCollection Top(params string[] kinds) => new HostCollection(this, Root, false, kinds);

        public View CurrentView => (View)Root.Elements("View").Select(Wrap).OrderBy(v => (string)v.E.Attribute("current") != "True").FirstOrDefault();
        public IEnumerable Views => Top("View");
        public CodeLibrarys CodeLibrarys => Top("CodeLibrary");
        public CodeLibrarys AllCodeLibrarys => Top("CodeLibrary");
        public CostCentres CostCentres => Top("CostCentre");
        public CostCentres AllCostCentres => All("CostCentre");
        public LinkCategorys AllLinkCategorys => Top("LinkCategory");
        public PermResourceSkills PermResourceSkills => Top("Resource");
        public IEnumerable BaselineSummaries => Top("Baseline");
        public IEnumerable AllProgressPeriods => Top("ProgressPeriod");
        public IFCProductSearchs IFCProductSearchs => Top("IFCProductSearch");
        public IFCProductSearchs AllIFCProductSearchs => All("IFCProductSearch");
        public IFCModels AllIFCModels => All("IFCModel");
        public IFCGroupModels AllIFCGroupModels => All("IFCGroupModel");

        public Calendar CurrentDefaultCalendar
        {
            get
            {
                if (Root.Element("Calendar") == null) Add(Root, "Calendar");
                return (Calendar)Wrap(Root.Element("Calendar"));
            }
        }

        public IEnumerable TimeUnits => new[] { new HostTimeUnit("Hour", 1 / ((HostCalendar)CurrentDefaultCalendar).HoursPerDay), new HostTimeUnit("Day", 1), new HostTimeUnit("Week", 5) };

        public Projects BslnProjects
        {
            get
            {
                if (baselines == null)
                {
                    baselines = new HostProjects(app);
                    foreach (HostBaselineSummary b in BaselineSummaries)
                    {
                        if (File.Exists(b.Pathname)) baselines.List.Add(new HostProject(app, b.Pathname));
                    }
                }
                return baselines;
            }
        }

        internal HostProject Baseline(int baseline_id)
        {
            string path = (ObjectFromID(baseline_id) as HostBaselineSummary)?.Pathname;
            return BslnProjects.Cast<HostProject>().FirstOrDefault(p => p.FileName == path);
        }

        public User CurrentUser() => new HostUser(this);

        sealed class HostUser : User
        {
            readonly HostProject p;

            public HostUser(HostProject p) => this.p = p;

            public ProgressPeriod CurrentProgressPeriod => (ProgressPeriod)p.Root.Elements("ProgressPeriod").Select(p.Wrap).OrderBy(x => ((HostProgressPeriod)x).ReportDate).LastOrDefault();

            public ProgressPeriod ProgressPeriodForStraightening
            {
                get => (ProgressPeriod)p.straightening;
                set => p.straightening = value;
            }
        }

        public void Save() => doc.Save(FileName);

        /// <summary>
        /// Writes the project as it now stands to another file, for reading a run's result.
        /// </summary>
        public void SaveAs(string path) => doc.Save(path);

        public void Close(object saveChanges = null, object path = null)
        {
            if (saveChanges is bool save && save) Save();
            app.OpenProjects.List.Remove(this);
        }

        void Restore(XDocument copy)
        {
            doc = copy;
            wrappers.Clear();
        }

        public void StartTransaction(string pTransName) => transaction = new XDocument(doc);
        public bool TransactionInProgress() => transaction != null;
        public void EndTransaction() => transaction = null;

        public void AbandonTransaction()
        {
            // Nothing to undo keeps the objects handed out valid, as a read-only transaction does.
            if (transaction != null && !XNode.DeepEquals(transaction, doc)) Restore(transaction);
            transaction = null;
        }

        /// <summary>
        /// The host schedules nothing: the dates in the file stand. A reschedule can still be undone.
        /// </summary>
        public void Reschedule(ExpandedTask expanded_task, bool whole_chart) => undo.Push(new XDocument(doc));
        public void RescheduleBars(Bar[] bars, object whole_bar) => undo.Push(new XDocument(doc));
        public void WaitForNotificationProcessing() { }

        public void Undo()
        {
            if (undo.Count > 0) Restore(undo.Pop());
        }

        public void Mount() => Mounted = true;
        public void Dismount() => Mounted = false;

        IEnumerable<XElement> Udfs(ppObjectType object_type) => Root.Elements("UDF").Where(u => (int)u.Attribute("objecttype") == (int)object_type);

        /// <summary>
        /// Name and type code pairs, one after the other.
        /// </summary>
        public object ListOfUDFs(ppObjectType object_type) => Udfs(object_type).SelectMany(u => new object[] { (string)u.Attribute("name"), (int)u.Attribute("type") }).ToArray();

        public string ListOfUDFsAsCommaSeparatedString(ppObjectType object_type) => string.Join(",", Udfs(object_type).Select(u => (string)u.Attribute("name")));

        void AddUDF(ppObjectType object_type, string name, int type_code) =>
            Root.Add(new XElement("UDF", new XAttribute("objecttype", (int)object_type), new XAttribute("name", name), new XAttribute("type", type_code)));

        public void AddBoolUDF(ppObjectType object_type, string Name) => AddUDF(object_type, Name, 0);
        public void AddIntegerUDF(ppObjectType object_type, string Name) => AddUDF(object_type, Name, 6);
        public void AddFloatingUDF(ppObjectType object_type, string Name) => AddUDF(object_type, Name, 8);
        public void AddStringUDF(ppObjectType object_type, string Name, int Length) => AddUDF(object_type, Name, 9);
        public void AddDateUDF(ppObjectType object_type, string Name) => AddUDF(object_type, Name, 13);
        public void AddDurationUDF(ppObjectType object_type, string Name) => AddUDF(object_type, Name, 15);
        public void AddUrlUDF(ppObjectType object_type, string Name, int Length) => AddUDF(object_type, Name, 24);

        double HoursPerDay => ((HostCalendar)CurrentDefaultCalendar).HoursPerDay;

        public RelativeTime DurationFromString(string duration_str)
        {
            Match m = Regex.Match(duration_str.Trim(), @"^([\d.]+)\s*([hdw]?)", RegexOptions.IgnoreCase);
            double n = double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
            string unit = m.Groups[2].Value.ToLowerInvariant();
            return new HostRelativeTime(unit == "h" ? n : unit == "w" ? n * 5 * HoursPerDay : n * HoursPerDay);
        }

        public string FormatDuration(RelativeTime duration_obj, object base_unit_id = null, object significant_units = null, object dec_places = null) =>
            (duration_obj.Hours / HoursPerDay).ToString("0.##", CultureInfo.InvariantCulture) + "d";

        /// <summary>
        /// Answers "select # | field, ... from KIND [where FIELD op VALUE [and ...]]" with op one of
        /// =, &lt;&gt;, &gt;, &lt;, in (list). One field gives an array of values, several an array of rows.
        /// </summary>
        public object ExecuteTQL(string query, ppTqlQueryOption Option, ppExecLocale exec_local)
        {
            Match m = Regex.Match(query, @"^\s*select\s+(.+?)\s+from\s+(\w+)(?:\s+where\s+(.*))?$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (!m.Success) throw new ArgumentException("TQL query not understood: " + query);
            string[] fields = m.Groups[1].Value.Split(',').Select(f => f.Trim()).ToArray();
            string kind = m.Groups[2].Value;
            string[] kinds = kind.Equals("TaskBase", StringComparison.OrdinalIgnoreCase) ? new[] { "Task", "Milestone", "ExpandedTask" } : new[] { kind };
            IEnumerable<XElement> rows = Root.Descendants().Where(x => kinds.Contains(x.Name.LocalName, StringComparer.OrdinalIgnoreCase));
            if (m.Groups[3].Success)
            {
                foreach (string condition in Regex.Split(m.Groups[3].Value, @"\s+and\s+", RegexOptions.IgnoreCase))
                {
                    Match c = Regex.Match(condition.Trim(), @"^(?:\w+\.)?(\w+)\s*(=|<>|>|<|\bin\b)\s*(.*)$", RegexOptions.IgnoreCase);
                    if (!c.Success) throw new ArgumentException("TQL condition not understood: " + condition);
                    string field = c.Groups[1].Value, op = c.Groups[2].Value.ToLowerInvariant(), value = c.Groups[3].Value.Trim();
                    rows = rows.Where(x => Matches(Field(x, field), op, value)).ToList();
                }
            }
            if (fields.Length == 1) return rows.Select(x => Field(x, fields[0])).ToArray();
            return rows.Select(x => (object)fields.Select(f => Field(x, f)).ToArray()).ToArray();
        }

        static bool Matches(object field, string op, string value)
        {
            string text = Convert.ToString(field, CultureInfo.InvariantCulture);
            if (op == "in") return value.Trim('(', ')').Split(',').Select(v => v.Trim()).Contains(text);
            string literal = value.StartsWith("'") ? value.Substring(1, value.Length - 2).Replace("''", "'") : value;
            if (op == "=") return string.Equals(text, literal, StringComparison.OrdinalIgnoreCase);
            if (op == "<>") return !string.Equals(text, literal, StringComparison.OrdinalIgnoreCase);
            double a, b;
            if (!double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out a) || !double.TryParse(literal, NumberStyles.Any, CultureInfo.InvariantCulture, out b)) return false;
            return op == ">" ? a > b : a < b;
        }

        /// <summary>
        /// A field of an object: its id ("#"), an attribute, or the id or name of the object that
        /// holds it (etask, project, codelibrary, libraryname); isproject is True or False.
        /// </summary>
        object Field(XElement x, string field)
        {
            switch (field.ToLowerInvariant())
            {
                case "#":
                case "id":
                    return (int)x.Attribute("id");
                case "etask":
                    return (int?)x.Ancestors("ExpandedTask").FirstOrDefault()?.Attribute("id");
                case "isproject":
                    return (string)x.Attribute("isproject") == "True" ? "True" : "False";
                case "project":
                    return (int?)x.AncestorsAndSelf("ExpandedTask").FirstOrDefault(a => (string)a.Attribute("isproject") == "True")?.Attribute("id");
                case "codelibrary":
                    return (int?)x.Ancestors("CodeLibrary").FirstOrDefault()?.Attribute("id");
                case "libraryname":
                    return (string)x.Ancestors("CodeLibrary").FirstOrDefault()?.Attribute("name");
            }
            return (string)x.Attributes().FirstOrDefault(a => a.Name.LocalName.Equals(field, StringComparison.OrdinalIgnoreCase));
        }
    }

    /// <summary>
    /// The objects of one kind under a parent: its children, or all its descendants.
    /// </summary>
    public class HostCollection : CodeLibrarys, CodeLibraryEntrys, CostCentres, LinkCategorys, PermResourceSkills, IFCModels, IFCGroupModels, IFCProductSearchs, Bars, TaskBases
    {
        readonly HostProject p;
        readonly XElement parent;
        readonly bool deep;
        readonly string[] kinds;

        public HostCollection(HostProject p, XElement parent, bool deep, params string[] kinds)
        {
            this.p = p;
            this.parent = parent;
            this.deep = deep;
            this.kinds = kinds;
        }

        IEnumerable<Node> Items => (deep ? parent.Descendants() : parent.Elements()).Where(x => kinds.Contains(x.Name.LocalName)).Select(p.Wrap).ToList();

        public int Count => Items.Count();
        public IEnumerator GetEnumerator() => Items.GetEnumerator();
        Node At(int index) => Items.ElementAt(index - 1);

        IFCProductSearch IFCProductSearchs.Item(int index) => (IFCProductSearch)At(index);
        TaskBase ITaskBases.Item(int index) => (TaskBase)At(index);

        IFCProductSearch IFCProductSearchs.Add(string name) => (IFCProductSearch)p.Add(parent, "IFCProductSearch", new XAttribute("name", name));
        CodeLibrary CodeLibrarys.Add() => (CodeLibrary)p.Add(parent, "CodeLibrary");
        CodeLibraryEntry CodeLibraryEntrys.Add() => (CodeLibraryEntry)p.Add(parent, "CodeLibraryEntry");
        Bar Bars.Add() => (Bar)p.Add(parent, "Bar");

        /// <summary>
        /// A new task on this bar, ending at the given date or lasting the given number of working hours.
        /// </summary>
        public dynamic AddTask(DateTime start_date, object duration_or_end_date = null)
        {
            DateTime end = duration_or_end_date is DateTime d ? d
                : duration_or_end_date == null || duration_or_end_date == Type.Missing ? start_date
                : p.CurrentDefaultCalendar.DatePlusRelativeTime(ref start_date, new HostRelativeTime(Convert.ToDouble(duration_or_end_date)));
            return p.Add(parent, "Task", new XAttribute("start", Iso(start_date)), new XAttribute("end", Iso(end)));
        }

        public dynamic AddSummaryTask(DateTime drawn_date) => p.Add(parent, "ExpandedTask", new XAttribute("start", Iso(drawn_date)), new XAttribute("end", Iso(drawn_date)));

        static string Iso(DateTime date) => date.ToString("s", CultureInfo.InvariantCulture);
    }
}
