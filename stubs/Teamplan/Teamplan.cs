// Stands in for the suite's COM type library "Teamplan": the interfaces its add-ins call that the first commit does not hold.
namespace Teamplan
{
    public interface Application
    {
    }

    public interface Project : IProject
    {
    }

    public interface Projects : IProjects
    {
    }

    public interface View
    {
    }

    public interface BarChartView : View
    {
    }

    public interface ProjectTree
    {
    }

    public interface TaskBase
    {
    }

    public interface TaskBases : ITaskBases
    {
    }

    public interface ExpandedTask : TaskBase
    {
    }

    public interface Task : TaskBase
    {
    }

    public interface Bar
    {
    }

    public interface Bars
    {
    }

    public interface CodeLibrary
    {
    }

    public interface ICodeLibrary
    {
    }

    public interface CodeLibrarys
    {
    }

    public interface CodeLibraryEntry
    {
    }

    public interface CodeLibraryEntrys
    {
    }

    public interface Appearance
    {
    }

    public interface CostCentre
    {
    }

    public interface CostCentres
    {
    }

    public interface LinkCategory
    {
    }

    public interface LinkCategorys
    {
    }

    public interface RelativeTime
    {
    }

    public interface ProgressPeriod
    {
    }

    public interface BaselineSummary
    {
    }

    public interface Calendar
    {
    }

    public interface User
    {
    }

    public interface PermResourceSkill
    {
    }

    public interface PermResourceSkills
    {
    }

    public interface PermanentResource
    {
    }

    public interface TaskCompletedSection
    {
    }

    public interface AllocationCompletedSection
    {
    }

    public interface WorkPattern
    {
    }

    public interface CostAndIncomeRate
    {
    }

    public interface TimeUnit
    {
    }

    public interface IFCModel
    {
    }

    public interface IFCModels
    {
    }

    public interface IFCGroupModel
    {
    }

    public interface IFCGroupModels
    {
    }

    public interface IFCProductSearch
    {
    }

    public interface IFCProductSearchs
    {
    }

    public interface CommandBars
    {
    }

    public interface CommandBar
    {
    }

    public interface CommandBarControl
    {
    }

    public interface CommandBarControls : ICommandBarControls
    {
    }

    public interface RibbonTab
    {
    }

    public interface RibbonTabs : IRibbonTabs
    {
    }

    public interface RibbonGroup
    {
    }

    public interface RibbonGroups : IRibbonGroups
    {
    }

    public interface IDODLDispatch
    {
    }

    public enum ppViewType { ppViewBarChart }
    public enum ppRelativeTimeRtimeType { ppElapsed }
    public enum ppMopp { ppMoppOverall }
}