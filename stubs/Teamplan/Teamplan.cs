// Stands in for the suite's COM type library "Teamplan": the interfaces its add-ins (004, 007, 009) call that the first commit does not hold, with only the members they call.
using System;
using System.Collections;

namespace Teamplan
{
    /// <summary>
    /// The base of the host's dispatch collections.
    /// </summary>
    public interface IDODLDispatch
    {
    }

    public interface Application
    {
        string Version { get; }
        string Fullname { get; }
        Project ActiveProject { get; }
        /// <summary>
        /// The selected IFC model or group model; the caller tells them apart by ObjectType.
        /// </summary>
        dynamic ActiveModel { get; }
        Projects Projects { get; }
        CommandBars CommandBars { get; }
    }

    public interface Project : IProject
    {
        Application Application { get; }
        DateTime ProjectStart { get; }
        int ServerProjectID { get; }
        Projects BslnProjects { get; }
        IEnumerable BaselineSummaries { get; }
        IEnumerable AllProgressPeriods { get; }
        IEnumerable Views { get; }
        IEnumerable TimeUnits { get; }
        Calendar CurrentDefaultCalendar { get; }
        PermResourceSkills PermResourceSkills { get; }
        User CurrentUser();
        void Reschedule(ExpandedTask expanded_task, bool whole_chart);
        void RescheduleBars(Bar[] bars, object whole_bar);
        void WaitForNotificationProcessing();
        void Undo();
    }

    public interface Projects : IProjects
    {
        int Count { get; }
    }

    public interface User
    {
        ProgressPeriod CurrentProgressPeriod { get; }
        ProgressPeriod ProgressPeriodForStraightening { get; set; }
    }

    public interface ProgressPeriod
    {
        string Name { get; }
        DateTime ReportDate { get; }
    }

    public interface BaselineSummary
    {
        int BaselineId { get; }
        int BaselineProjectId { get; }
        string Name { get; }
        string Pathname { get; }
        DateTime CreationDate { get; }
    }

    public interface View
    {
        string Name { get; }
        ppViewType type { get; }
        ViewDefinition Definition { get; }
    }

    public interface ViewDefinition
    {
        int ID { get; }
    }

    public interface BarChartView : View
    {
        Filter Filter { get; }
        ProjectTree ProjectTree();
        object AllTaskBaseIds();
        object AllBarIds();
    }

    public interface Filter
    {
        string Name { get; }
    }

    public interface ProjectTree
    {
        int[] GetProjectTreeSelection();
        void SetProjectTreeSelection(int[] selection);
    }

    public interface RelativeTime
    {
        double Hours { get; }
        ppRelativeTimeRtimeType type { get; }
    }

    public interface Money
    {
        double Amount { get; }
    }

    public interface Calendar
    {
        RelativeTime RelativeTimeBetween(ref DateTime start, ref DateTime end);
        DateTime DatePlusRelativeTime(ref DateTime date, RelativeTime relative_time);
        object GetPattern();
    }

    public interface WorkPattern
    {
    }

    public interface TimeUnit
    {
        string Name { get; }
        int GetSeconds(WorkPattern pattern);
    }

    public interface TaskBase
    {
        int ID { get; }
        string Name { get; set; }
        ppObjectType ObjectType { get; }
        string BarAndTaskName { get; }
        string Pathname { get; }
        Bar Bar { get; }
        DateTime Start { get; }
        DateTime End { get; }
        DateTime StartOrResume { get; }
        RelativeTime Duration { get; }
        RelativeTime TotalDuration { get; }
        RelativeTime TotalFloat { get; }
        Calendar Calendar { get; }
        Money Cost { get; }
        Money ActualCost { get; }
        double OverallPercentComplete { get; }
        double OverallPercentCompleteWeight { get; set; }
        double CalculatedOverallPercentCompleteWeight { get; }
        IEnumerable Allocations { get; }
        IEnumerable Codes { get; }
        IFCProductSearch IFCProductSet { get; set; }
        object GetCodeLibraryEntry(CodeLibrary code_library);
        double GetActualPercentComplete(DateTime date);
        RelativeTime GetPlannedActualDuration(DateTime date);
        double GetPlannedPercentCompleteM(int baseline_id, ref DateTime date, ppMopp mopp);
        object GetUDF(string name);
        void SetUDF(string name, object value);
        bool Critical { get; }
        DateTime EarlyStart { get; }
        DateTime EarlyEnd { get; }
        DateTime LateStart { get; }
        DateTime LateEnd { get; }
        RelativeTime FreeFloat { get; }
        string Notes { get; }
        /// <summary>
        /// The cost or income booked to one cost centre and those under it; null gives the whole.
        /// </summary>
        Money GetCost(CostCentre cost_centre);
        Money GetIncome(CostCentre cost_centre);
        /// <summary>
        /// The links that leave this task base.
        /// </summary>
        Links Successors { get; }
    }

    public interface Task : TaskBase
    {
        bool DisplayInTimeline { get; set; }
        void AssignCode(CodeLibraryEntry entry, bool assign);
    }

    public interface ExpandedTask : TaskBase
    {
        object Project { get; }
        bool IsProject { get; }
        int HierarchyLevel { get; }
        string ChartPath { get; }
        Bars ChildBars { get; }
    }

    public interface TaskBases : ITaskBases
    {
    }

    public interface Bar
    {
        int ID { get; }
        /// <summary>
        /// The summary the bar sits in; null for a bar at the top of the chart.
        /// </summary>
        ExpandedTask Parent { get; }
        string Name { get; set; }
        TaskBases Tasks { get; }
        void SetUDF(string name, object value);
    }

    public interface Bars
    {
        Bar Add();
    }

    public interface TaskCompletedSection
    {
        DateTime Start { get; }
        DateTime End { get; }
        RelativeTime Duration { get; }
        double OverallPercentComplete { get; }
        int NumProgressRecords();
        DateTime GetProgressDate(int index);
        object GetProgressPeriod(int index);
    }

    public interface AllocationCompletedSection
    {
        Money ActualCost { get; }
        double ActualEffort { get; }
        int NumProgressRecords();
        object GetProgressPeriod(int index);
    }

    public interface CostAndIncomeRate
    {
        Money Amount { get; }
        CostCentre CostCentre { get; }
    }

    public interface CostCentres : IEnumerable
    {
        int Count { get; }
    }

    public interface CostCentre
    {
        int ID { get; }
        string Name { get; }
        CostCentres SubCostCentres { get; }
    }

    public interface PermResourceSkills : IEnumerable
    {
        int Count { get; }
    }

    public interface PermResourceSkill
    {
        int ID { get; }
        PermanentResource Player { get; }
    }

    public interface PermanentResource
    {
        string Name { get; }
        PermResourceSkills SubResources { get; }
    }

    public interface LinkCategorys : IEnumerable
    {
    }

    public interface Link
    {
        int ID { get; }
        TaskBase Predecessor { get; }
        TaskBase Successor { get; }
        ppLinkKind Type { get; }
        RelativeTime Lag { get; }
        LinkCategory Category { get; }
        bool Driving { get; }
        bool Critical { get; }
    }

    public interface Links : IEnumerable
    {
        int Count { get; }
    }

    public interface LinkCategory
    {
        int ID { get; }
        string Name { get; }
        ppColour SpecialColour { get; }
    }

    public interface ICodeLibrary
    {
        string Name { get; set; }
    }

    public interface CodeLibrary : ICodeLibrary
    {
        int ID { get; }
        CodeLibraryEntrys Entries { get; }
    }

    public interface CodeLibrarys : IEnumerable
    {
        CodeLibrary Add();
    }

    public interface CodeLibraryEntry
    {
        string ShortName { get; }
        int ID { get; }
        string Name { get; set; }
        CodeLibrary CodeLibrary { get; }
        CodeLibraryEntrys SubEntries { get; }
        Appearance Appearance { get; }
        bool GetObjectAsFolder();
    }

    public interface CodeLibraryEntrys : IEnumerable
    {
        int Count { get; }
        CodeLibraryEntry Add();
    }

    public interface Appearance
    {
        ppColour ForegroundFillColour { get; set; }
        ppColour BackgroundFillColour { get; set; }
        ppPattern Pattern { get; set; }
    }

    public interface IFCModel
    {
        int ID { get; }
        string Name { get; }
        string[] GetAllProperties();
        string[] GetAllPropertyValues(ref string property);
        string GetProductPropertyValue(string property, string guid);
        void Select();
    }

    public interface IFCModels : IEnumerable
    {
    }

    public interface IFCGroupModel
    {
        int ID { get; }
        void Select();
    }

    public interface IFCGroupModels : IEnumerable
    {
    }

    public interface IFCProductSearch
    {
        int ID { get; }
        string Name { get; }
        string OrderString { get; }
        IFCProductSearchs SubSearches { get; }
        void AddMatchAllCriteria(string property, ppMatchCondition condition, string value);
    }

    public interface IFCProductSearchs : IEnumerable
    {
        int Count { get; }
        IFCProductSearch Item(int index);
        IFCProductSearch Add(string name);
    }

    public interface CommandBars
    {
        CommandBar Item(int index);
    }

    public interface CommandBar
    {
        RibbonTabs RibbonTabs { get; }
    }

    public interface RibbonTabs : IRibbonTabs
    {
    }

    public interface RibbonTab
    {
        string Name { get; set; }
        bool Visible { get; set; }
        RibbonGroups RibbonGroups { get; }
    }

    public interface RibbonGroups : IRibbonGroups
    {
    }

    public interface RibbonGroup
    {
        string Name { get; set; }
        bool Visible { get; set; }
        CommandBarControls Controls { get; }
    }

    public interface CommandBarControls : ICommandBarControls
    {
    }

    public interface CommandBarControl
    {
        string Caption { get; set; }
        string DescriptionText { get; set; }
        string TooltipText { get; set; }
        bool Visible { get; set; }
        string Parameter { get; }
        void SetIconFromFile(string path);
    }

    /// <summary>
    /// The add-ins spell the bar chart view three ways.
    /// </summary>
    public enum ppViewType
    {
        ppViewBarChart,
        ppBarChartView = ppViewBarChart,
        ppViewTypeGaant = ppViewBarChart,
    }

    public enum ppRelativeTimeRtimeType
    {
        ppWorking,
        ppElapsed,
    }

    public enum ppMopp
    {
        ppMoppOverall,
    }
}
