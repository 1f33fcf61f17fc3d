// Stands in for the suite's (Teamplan's) objects: each one is a view of one element of the project file held in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Teamplan;
using Calendar = Teamplan.Calendar;

namespace TeamplanHost
{
    /// <summary>
    /// Answers late-bound callers in any case, as the suite's COM objects do ("objecttype", "name", "hours").
    /// </summary>
    public class HostDispatch : System.Dynamic.DynamicObject
    {
        const System.Reflection.BindingFlags Any = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase;

        public override bool TryGetMember(System.Dynamic.GetMemberBinder binder, out object result)
        {
            var property = GetType().GetProperties(Any).FirstOrDefault(p => p.Name.Equals(binder.Name, StringComparison.OrdinalIgnoreCase) && p.GetIndexParameters().Length == 0);
            result = property?.GetValue(this);
            return property != null;
        }

        public override bool TryInvokeMember(System.Dynamic.InvokeMemberBinder binder, object[] args, out object result)
        {
            var method = GetType().GetMethods(Any).FirstOrDefault(m => m.Name.Equals(binder.Name, StringComparison.OrdinalIgnoreCase) && m.GetParameters().Length == args.Length);
            result = method?.Invoke(this, args);
            return method != null;
        }
    }

    /// <summary>
    /// One object of the project: its element in the project file, read and written through.
    /// </summary>
    public class Node : HostDispatch
    {
        protected internal readonly HostProject P;
        public readonly XElement E;

        public Node(HostProject project, XElement element)
        {
            P = project;
            E = element;
        }

        public int ID => (int)E.Attribute("id");

        public string Name
        {
            get => S("name");
            set => E.SetAttributeValue("name", value);
        }

        public ppObjectType ObjectType => P.TypeOf(E);

        protected string S(string attribute) => (string)E.Attribute(attribute) ?? "";

        protected double D(string attribute) => E.Attribute(attribute) == null ? 0 : double.Parse((string)E.Attribute(attribute), CultureInfo.InvariantCulture);

        protected DateTime T(string attribute) => HostProject.Date(S(attribute));

        protected bool B(string attribute) => string.Equals(S(attribute), "True", StringComparison.OrdinalIgnoreCase);

        protected Node Up(string kind) => E.Ancestors(kind).Select(P.Wrap).FirstOrDefault();

        public object GetUDF(string name) => (string)E.Elements("Value").FirstOrDefault(v => (string)v.Attribute("udf") == name);

        public void SetUDF(string name, object value)
        {
            XElement v = E.Elements("Value").FirstOrDefault(x => (string)x.Attribute("udf") == name);
            if (v == null)
            {
                E.Add(v = new XElement("Value", new XAttribute("udf", name)));
            }
            v.Value = Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }

    public class HostRelativeTime : HostDispatch, RelativeTime
    {
        public HostRelativeTime(double hours, ppRelativeTimeRtimeType type = ppRelativeTimeRtimeType.ppWorking)
        {
            Hours = hours;
            this.type = type;
        }

        public double Hours { get; }
        public ppRelativeTimeRtimeType type { get; }
    }

    public class HostMoney : HostDispatch, Money
    {
        public HostMoney(double amount) => Amount = amount;
        public double Amount { get; }
    }

    /// <summary>
    /// The project's working calendar: Monday to Friday, working hours of a fixed length from 08:00.
    /// </summary>
    public class HostCalendar : Node, Calendar, WorkPattern
    {
        static readonly TimeSpan WorkStart = TimeSpan.FromHours(8);

        public HostCalendar(HostProject p, XElement e) : base(p, e) { }

        public double HoursPerDay => E.Attribute("hoursperday") == null ? 8 : D("hoursperday");

        static bool Working(DateTime day) => day.DayOfWeek != DayOfWeek.Saturday && day.DayOfWeek != DayOfWeek.Sunday;

        public RelativeTime RelativeTimeBetween(ref DateTime start, ref DateTime end)
        {
            double hours = 0;
            for (DateTime d = start.Date; d < end; d = d.AddDays(1))
            {
                if (Working(d))
                {
                    DateTime open = d + WorkStart, close = open.AddHours(HoursPerDay);
                    DateTime to = end < close ? end : close;
                    DateTime from = start > open ? start : open;
                    if (to > from) hours += (to - from).TotalHours;
                }
            }
            return new HostRelativeTime(hours);
        }

        /// <summary>
        /// The moment the working hours run out, counted from the date; no hours give the date itself
        /// when it is within or at the end of a working day.
        /// </summary>
        public DateTime DatePlusRelativeTime(ref DateTime date, RelativeTime relative_time)
        {
            double hours = relative_time.Hours;
            for (DateTime d = date.Date; ; d = d.AddDays(1))
            {
                DateTime open = d + WorkStart, from = date > open ? date : open;
                double left = HoursPerDay - (from - open).TotalHours;
                if (!Working(d) || left < 0) continue;
                if (hours <= left) return from.AddHours(hours);
                hours -= left;
            }
        }

        /// <summary>
        /// A date of the file as an end: a date alone (midnight) ends with the working time of the
        /// last working day before it; a date with a time is that moment.
        /// </summary>
        public DateTime EndOfWork(DateTime date)
        {
            if (date.TimeOfDay != TimeSpan.Zero || date == DateTime.MinValue) return date;
            do date = date.AddDays(-1); while (!Working(date));
            return (date + WorkStart).AddHours(HoursPerDay);
        }

        public object GetPattern() => this;
    }

    public class HostTimeUnit : TimeUnit
    {
        readonly double days;

        public HostTimeUnit(string name, double days)
        {
            Name = name;
            this.days = days;
        }

        public string Name { get; }
        public int GetSeconds(WorkPattern pattern) => (int)(days * ((HostCalendar)pattern).HoursPerDay * 3600);
    }

    public class HostTaskBase : Node, TaskBase
    {
        public HostTaskBase(HostProject p, XElement e) : base(p, e) { }

        public Bar Bar => (Bar)Up("Bar");
        public string BarAndTaskName => (Bar == null ? "" : Bar.Name + " - ") + Name;
        public string Pathname => string.Join("\\", E.AncestorsAndSelf().Reverse().Where(x => x.Attribute("id") != null && x.Name != "Bar").Select(x => (string)x.Attribute("name")));
        public DateTime Start => T("start");
        public DateTime End => EndBy(T("end"));
        public DateTime StartOrResume => E.Attribute("resume") == null ? Start : T("resume");
        public DateTime Resume => T("resume");
        public Calendar Calendar => P.CurrentDefaultCalendar;
        public RelativeTime Duration => new HostRelativeTime(Hours(Start, End), B("elapsed") ? ppRelativeTimeRtimeType.ppElapsed : ppRelativeTimeRtimeType.ppWorking);
        public RelativeTime TotalDuration => Duration;
        public RelativeTime TotalFloat => new HostRelativeTime(D("float"));
        public Money Cost => new HostMoney(D("cost"));
        public Money ActualCost => new HostMoney(D("actualcost"));
        public double OverallPercentComplete => D("percent");
        public double CalculatedOverallPercentCompleteWeight => E.Attribute("weight") == null ? Duration.Hours : D("weight");

        public double OverallPercentCompleteWeight
        {
            get => D("weight");
            set => E.SetAttributeValue("weight", value);
        }
        public IEnumerable Allocations => E.Elements("Allocation").Select(P.Wrap).ToList();
        public IEnumerable Codes => E.Elements("Code").Select(c => P.ObjectFromID((int)c.Attribute("entry"))).ToList();
        // Counted from 1, as the suite's collections are: Item(1) is the first section.
        public IEnumerable CompletedSections => E.Attribute("percent") == null ? new Microsoft.VisualBasic.Collection() : new Microsoft.VisualBasic.Collection { new HostCompletedSection(this) };

        public IFCProductSearch IFCProductSet
        {
            get => E.Attribute("ifcproductset") == null ? null : (IFCProductSearch)P.ObjectFromID((int)E.Attribute("ifcproductset"));
            set => E.SetAttributeValue("ifcproductset", value?.ID);
        }

        public object GetCodeLibraryEntry(CodeLibrary code_library) => Codes.Cast<CodeLibraryEntry>().FirstOrDefault(c => c.CodeLibrary == code_library);

        /// <summary>
        /// Progress is taken to have been made evenly from the start up to the current report date.
        /// </summary>
        public double GetActualPercentComplete(DateTime date)
        {
            DateTime report = P.CurrentUser().CurrentProgressPeriod?.ReportDate ?? End;
            double done = Hours(Start, report);
            return done <= 0 ? 0 : OverallPercentComplete * Math.Min(1, Hours(Start, date) / done);
        }

        public RelativeTime GetPlannedActualDuration(DateTime date) => new HostRelativeTime(Hours(Start, date < End ? date : End));

        public double GetPlannedPercentCompleteM(int baseline_id, ref DateTime date, ppMopp mopp)
        {
            HostTaskBase planned = P.Baseline(baseline_id)?.ObjectFromID(ID) as HostTaskBase ?? this;
            double all = planned.Hours(planned.Start, planned.End);
            return all <= 0 ? (date >= planned.End ? 100 : 0) : 100 * Math.Min(1, planned.Hours(planned.Start, date) / all);
        }

        public bool Critical => B("critical");
        public DateTime EarlyStart => E.Attribute("earlystart") == null ? Start : T("earlystart");
        public DateTime EarlyEnd => E.Attribute("earlyend") == null ? End : EndBy(T("earlyend"));
        public DateTime LateStart => E.Attribute("latestart") == null ? Start : T("latestart");
        public DateTime LateEnd => E.Attribute("lateend") == null ? End : EndBy(T("lateend"));
        public RelativeTime FreeFloat => new HostRelativeTime(D("freefloat"));
        public string Notes => S("notes");

        /// <summary>
        /// The cost or income booked to one cost centre: a &lt;Cost centre="id" cost=".." income=".."/&gt; child.
        /// </summary>
        public Money GetCost(CostCentre cost_centre) => new HostMoney(Booked(cost_centre, "cost"));
        public Money GetIncome(CostCentre cost_centre) => new HostMoney(Booked(cost_centre, "income"));

        double Booked(CostCentre cost_centre, string what) => E.Elements("Cost").Where(c => (int?)c.Attribute("centre") == cost_centre?.ID)
            .Sum(c => double.Parse((string)c.Attribute(what) ?? "0", CultureInfo.InvariantCulture));

        public Links Successors => new HostLinks(P.Root.Descendants("Link").Where(l => (int)l.Attribute("from") == ID).Select(l => (Link)P.Wrap(l)).ToList());

        /// <summary>
        /// Where the task's work ends by a date of the file: at the end of the working time of its last
        /// working day (an elapsed task at the date itself), never before its start.
        /// </summary>
        internal DateTime EndBy(DateTime date)
        {
            if (!B("elapsed")) date = ((HostCalendar)Calendar).EndOfWork(date);
            return date < Start ? Start : date;
        }

        public double Hours(DateTime from, DateTime to)
        {
            if (to <= from) return 0;
            return B("elapsed") ? (to - from).TotalHours : Calendar.RelativeTimeBetween(ref from, ref to).Hours;
        }
    }

    public class HostTask : HostTaskBase, Task
    {
        public HostTask(HostProject p, XElement e) : base(p, e) { }

        public bool DisplayInTimeline
        {
            get => B("timeline");
            set => E.SetAttributeValue("timeline", value);
        }

        public void AssignCode(CodeLibraryEntry entry, bool assign)
        {
            E.Elements("Code").Where(c => (int)c.Attribute("entry") == entry.ID).Remove();
            if (assign) E.Add(new XElement("Code", new XAttribute("entry", entry.ID)));
        }
    }

    public class HostExpandedTask : HostTaskBase, ExpandedTask
    {
        public HostExpandedTask(HostProject p, XElement e) : base(p, e) { }

        public object Project => E.AncestorsAndSelf("ExpandedTask").Where(x => (string)x.Attribute("isproject") == "True").Select(P.Wrap).FirstOrDefault();
        public bool IsProject => B("isproject");
        public int HierarchyLevel => E.Ancestors("ExpandedTask").Count();
        public string ChartPath => string.Concat(E.AncestorsAndSelf("ExpandedTask").Reverse().Select(x => (string)x.Attribute("id") + "\\"));
        public Bars ChildBars => new HostCollection(P, E, false, "Bar");
    }

    /// <summary>
    /// The progress recorded on a task, one record for each progress period it names.
    /// </summary>
    public class HostCompletedSection : TaskCompletedSection
    {
        readonly HostTaskBase task;

        public HostCompletedSection(HostTaskBase task) => this.task = task;

        List<XElement> Records => task.E.Elements("Progress").ToList();
        public DateTime Start => task.Start;
        public DateTime End => NumProgressRecords() == 0 ? task.Start : task.EndBy(GetProgressDate(NumProgressRecords() - 1));
        public RelativeTime Duration => new HostRelativeTime(task.Hours(Start, End));
        public double OverallPercentComplete => task.OverallPercentComplete;
        public int NumProgressRecords() => Records.Count;
        public DateTime GetProgressDate(int index) => ((ProgressPeriod)GetProgressPeriod(index)).ReportDate;
        public object GetProgressPeriod(int index) => task.P.ObjectFromID((int)Records[index].Attribute("period"));
    }

    public class HostBar : Node, Bar
    {
        public HostBar(HostProject p, XElement e) : base(p, e) { }

        public TaskBases Tasks => new HostCollection(P, E, false, "Task", "Milestone", "ExpandedTask");
        public ExpandedTask Parent => Up("ExpandedTask") as ExpandedTask;
    }

    public class HostLink : Node, Link
    {
        public HostLink(HostProject p, XElement e) : base(p, e) { }

        public TaskBase Predecessor => (TaskBase)P.ObjectFromID((int)E.Attribute("from"));
        public TaskBase Successor => (TaskBase)P.ObjectFromID((int)E.Attribute("to"));
        public ppLinkKind Type => (ppLinkKind)(int)D("kind");
        public RelativeTime Lag => new HostRelativeTime(D("lag"));
        public LinkCategory Category => E.Attribute("category") == null ? null : (LinkCategory)P.ObjectFromID((int)E.Attribute("category"));
        // A link drives its successor unless the file says driving="False".
        public bool Driving => E.Attribute("driving") == null || B("driving");
        public bool Critical => B("critical");
    }

    public class HostLinks : Links
    {
        readonly List<Link> links;

        public HostLinks(List<Link> links) { this.links = links; }

        public int Count => links.Count;
        public IEnumerator GetEnumerator() => links.GetEnumerator();
    }

    public class HostCodeLibrary : Node, CodeLibrary
    {
        public HostCodeLibrary(HostProject p, XElement e) : base(p, e) { }

        public CodeLibraryEntrys Entries => new HostCollection(P, E, false, "CodeLibraryEntry");
    }

    public class HostCodeLibraryEntry : Node, CodeLibraryEntry, Appearance
    {
        public HostCodeLibraryEntry(HostProject p, XElement e) : base(p, e) { }

        public CodeLibrary CodeLibrary => (CodeLibrary)Up("CodeLibrary");
        public string ShortName => S("short");
        public CodeLibraryEntrys SubEntries => new HostCollection(P, E, false, "CodeLibraryEntry");
        public Appearance Appearance => this;
        public bool GetObjectAsFolder() => B("folder");

        public ppColour ForegroundFillColour
        {
            get => (ppColour)(int)D("foreground");
            set => E.SetAttributeValue("foreground", (int)value);
        }

        public ppColour BackgroundFillColour
        {
            get => (ppColour)(int)D("background");
            set => E.SetAttributeValue("background", (int)value);
        }

        public ppPattern Pattern
        {
            get => (ppPattern)(int)D("pattern");
            set => E.SetAttributeValue("pattern", (int)value);
        }
    }

    public class HostCostCentre : Node, CostCentre
    {
        public HostCostCentre(HostProject p, XElement e) : base(p, e) { }

        public CostCentres SubCostCentres => new HostCollection(P, E, false, "CostCentre");
    }

    public class HostLinkCategory : Node, LinkCategory
    {
        public HostLinkCategory(HostProject p, XElement e) : base(p, e) { }

        public ppColour SpecialColour => (ppColour)(int)D("colour");
    }

    /// <summary>
    /// A permanent resource; the suite hands out its skill and its player as one object here.
    /// </summary>
    public class HostResource : Node, PermResourceSkill, PermanentResource
    {
        public HostResource(HostProject p, XElement e) : base(p, e) { }

        public new ppObjectType ObjectType => ppObjectType.ppPermResourceSkill;
        public PermanentResource Player => this;
        public PermResourceSkills SubResources => new HostCollection(P, E, false, "Resource");
    }

    public class HostProgressPeriod : Node, ProgressPeriod
    {
        public HostProgressPeriod(HostProject p, XElement e) : base(p, e) { }

        public DateTime ReportDate => T("reportdate");
    }

    public class HostBaselineSummary : Node, BaselineSummary
    {
        public HostBaselineSummary(HostProject p, XElement e) : base(p, e) { }

        public int BaselineId => ID;
        public int BaselineProjectId => (int)D("serverprojectid");
        public string Pathname => P.PathOf(S("pathname"));
        public DateTime CreationDate => T("created");
    }

    public class HostView : Node, BarChartView, ViewDefinition, ProjectTree, Filter
    {
        public HostView(HostProject p, XElement e) : base(p, e) { }

        public ppViewType type => (ppViewType)(int)D("type");
        public ViewDefinition Definition => this;
        public Filter Filter => E.Attribute("filter") == null ? null : this;
        string Filter.Name => S("filter");
        public ProjectTree ProjectTree() => this;
        public object AllTaskBaseIds() => P.Ids("Task", "Milestone", "ExpandedTask");
        public object AllBarIds() => P.Ids("Bar");

        public int[] GetProjectTreeSelection() => S("selection").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();

        public void SetProjectTreeSelection(int[] selection) => E.SetAttributeValue("selection", string.Join(",", selection));

        /// <summary>
        /// Opens the view on a chart and makes it the project's current view.
        /// </summary>
        public HostView Open(int chart_id)
        {
            P.Root.Elements("View").Attributes("current").Remove();
            E.SetAttributeValue("current", "True");
            return this;
        }
    }

    public class HostIFCModel : Node, IFCModel, IFCGroupModel
    {
        public HostIFCModel(HostProject p, XElement e) : base(p, e) { }

        /// <summary>
        /// A number here: the add-ins compare it with 215 (model) and 231 (group model).
        /// </summary>
        public new int ObjectType => (int)P.TypeOf(E);

        IEnumerable<XElement> Products => E.Descendants("Product");

        public string[] GetAllProperties() => Products.Attributes().Select(a => a.Name.LocalName).Distinct().ToArray();

        public string[] GetAllPropertyValues(ref string property)
        {
            string name = property;
            return Products.Select(x => (string)x.Attribute(name) ?? "").ToArray();
        }

        public string GetProductPropertyValue(string property, string guid) => (string)Products.FirstOrDefault(x => (string)x.Attribute("ID") == guid)?.Attribute(property) ?? "";

        public void Select()
        {
            P.Root.Descendants().Attributes("active").Remove();
            E.SetAttributeValue("active", "True");
        }
    }

    public class HostIFCProductSearch : Node, IFCProductSearch
    {
        public HostIFCProductSearch(HostProject p, XElement e) : base(p, e) { }

        public string OrderString => string.Join("\\", E.AncestorsAndSelf("IFCProductSearch").Reverse().Select(x => (string)x.Attribute("name")));
        public IFCProductSearchs SubSearches => new HostCollection(P, E, false, "IFCProductSearch");

        public void AddMatchAllCriteria(string property, ppMatchCondition condition, string value) =>
            E.Add(new XElement("Criteria", new XAttribute("property", property), new XAttribute("condition", condition), new XAttribute("value", value)));
    }

    /// <summary>
    /// A cost centre's or resource's allocation to a task: its amount (cost) or hours (effort)
    /// spread evenly over the task's working time, and the actual cost and effort recorded in
    /// each progress period.
    /// </summary>
    public class HostAllocation : Node
    {
        public HostAllocation(HostProject p, XElement e) : base(p, e) { }

        public Node AllocationOf => P.ObjectFromID((int)E.Attribute("of"));
        public HostTaskBase AllocatedTo => (HostTaskBase)P.Wrap(E.Parent);
        public new ppObjectType ObjectType => AllocationOf is CostCentre ? ppObjectType.ppCostAllocation : ppObjectType.ppPermanentScheduledAllocation;
        public DateTime Start => AllocatedTo.Start;
        public DateTime End => AllocatedTo.End;
        public bool PointSpend => B("pointspend");
        public Money Value => new HostMoney(D("value"));
        public Money GivenValue => Value;
        public Money Cost => Value;
        public double Effort => D("effort") * 3600;
        public string PermResPlayerName => AllocationOf.Name;
        public IEnumerable Rates => new ArrayList();
        public IEnumerable CompletedSections => E.Elements("Progress").Select(x => new HostAllocationSection(P, x)).ToList();

        double Done(DateTime date) => AllocatedTo.Hours(Start, date < End ? date : End) / Math.Max(1, AllocatedTo.Hours(Start, End));

        public Money GetBudgetCostOfWorkScheduled(object baseline_id, DateTime date)
        {
            var planned = Convert.ToInt32(baseline_id) > 0 ? P.Baseline(Convert.ToInt32(baseline_id))?.ObjectFromID(ID) as HostAllocation : null;
            return new HostMoney((planned ?? this).D("value") * (planned ?? this).Done(date));
        }

        public RelativeTime GetPlannedActualEffort(DateTime date) => new HostRelativeTime(D("effort") * Done(date));
    }

    /// <summary>The actual cost and effort (in seconds) of an allocation in one progress period.</summary>
    public class HostAllocationSection : Node, AllocationCompletedSection
    {
        public HostAllocationSection(HostProject p, XElement e) : base(p, e) { }

        public Money ActualCost => new HostMoney(D("cost"));
        public double ActualEffort => D("effort") * 3600;
        public int NumProgressRecords() => 1;
        public object GetProgressPeriod(int index) => P.ObjectFromID((int)E.Attribute("period"));
    }
}
