using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using OfficeOpenXml;
using Xunit;

namespace ZenvoNix.Tests
{
    /// <summary>
    /// Reports on EVA.project.xml, worked by hand: Dig (Mon 3 to Fri 7 March, 40 h, 1000 of Labour,
    /// 40 h of Crew) is done by period 1 (report date 8 March, so its slice is the 7th) with 1100
    /// and 44 h spent; Build (10 to 14 March, 2000, 40 h) is half done by period 2 (the 13th) with
    /// 900 and 16 h spent. The baseline has the same dates.
    /// </summary>
    public class ReportTests
    {
        static IEnumerable<TreeNode> All(TreeNodeCollection nodes) => nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(All(n.Nodes)));

        /// <summary>
        /// Runs a report from the wizard with smoothing and rescheduling off, the baseline chosen,
        /// every listed object ticked (codes too when byCode), and gives the workbook written when
        /// Excel is shown.
        /// </summary>
        static ExcelPackage Report(WizardRun run, RadioButton type, bool byCode = false, bool alternateActuals = false)
        {
            string dir = Path.GetDirectoryName(run.ProjectFile);
            string book = Path.Combine(dir, "EVA Reporter Template1.xlsx");
            File.Delete(book);
            Directory.SetCurrentDirectory(dir);
            run.Run(w =>
            {
                w.cmd_Options.PerformClick();
                w.chk_SmoothGraph.Checked = false;
                w.chk_NoReschedule.Checked = true;
                w.cmd_optsClose.PerformClick();
                // The report runs on the wizard's own thread, so the test's run ends with it.
                mod_settings.DebugMode = true;
                mod_settings.UseAlterenateActuals = alternateActuals;
                w.cmd_Next.PerformClick();
                ((RadioButton)w.GetType().GetProperty(type.Name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(w)).Checked = true;
                while (true)
                {
                    if (w.MPageCntrl.SelectedTab == w.pgeCodes)
                        w.chk_byCodelibrary.Checked = byCode;
                    foreach (TreeView tree in new[] { w.trvCost, w.trvResources, byCode ? w.trvCodes : null }.Where(t => t != null && t.Visible))
                        foreach (TreeNode node in All(tree.Nodes).Where(n => n.Parent != null && n.Nodes.Count == 0))
                            node.Checked = true;
                    if (w.cbo_bslnASAP.Visible)
                        w.cbo_bslnASAP.SelectedItem = w.cbo_bslnASAP.Items.Cast<object>().First(i => i.ToString() == "Original");
                    if (!w.cmd_Next.Enabled)
                        break;
                    w.cmd_Next.PerformClick();
                }
                w.cmd_Finnish.PerformClick();
            });
            return new ExcelPackage(new FileInfo(book));
        }

        /// <summary>Live, planned ASAP, earned, earned forecast, actual and actual forecast on a day of a data page.</summary>
        static double?[] Day(ExcelPackage book, string page, int march)
        {
            ExcelWorksheet ws = book.Workbook.Worksheets["Data " + page];
            int row = Enumerable.Range(2, ws.Dimension.End.Row - 1).First(r => DateTime.FromOADate(Convert.ToDouble(ws.Cells[r, 1].Value)) == new DateTime(2025, 3, march));
            return new[] { 2, 3, 5, 6, 7, 8 }.Select(c => ws.Cells[row, c].Value == null ? (double?)null : Math.Round(Convert.ToDouble(ws.Cells[row, c].Value), 2)).ToArray();
        }

        [Fact]
        public void ByCostCentreTheLabourPageHoldsPlannedEarnedActualAndForecastCost()
        {
            var run = new WizardRun();
            ExcelPackage book = Report(run, new RadioButton { Name = "opt_report_Cost" });

            Assert.Equal(new double?[] { 1000, 1000, 1000, null, 1100, null }, Day(book, "Labour", 7));
            Assert.Equal(new double?[] { 2600, 2600, 2000, 2600, 2000, 2000 }, Day(book, "Labour", 13));
            Assert.Equal(new double?[] { 3000, 3000, null, 3000, null, 2400 }, Day(book, "Labour", 14));
            Assert.Contains(run.Messages, m => m.Contains("The report is complete."));
            Assert.DoesNotContain(run.Messages, m => m.Contains("Errors: "));
        }

        [Fact]
        public void AlternateActualsTakeTheCostsFromTheFieldsOfEachProgressPeriod()
        {
            var run = new WizardRun();
            string mask = (string)PE2.GetRegionalDateFormatMask();
            dynamic project = run.Project.ObjectFromID(37);
            foreach (var (period, cost) in new[] { (5, "1200"), (6, "2100") })
            {
                string field = PE2.BuildUDFName(run.Project.ObjectFromID(period), mask);
                run.Project.AddFloatingUDF(Teamplan.ppObjectType.ppExpandedTask, field);
                project.SetUDF(field, cost);
            }

            ExcelPackage book = Report(run, new RadioButton { Name = "opt_report_Cost" }, alternateActuals: true);

            Assert.Equal(new double?[] { 1000, 1000, 1000, null, 1200, null }, Day(book, "Labour", 7));
            Assert.Equal(new double?[] { 2600, 2600, 2000, 2600, 3300, 3300 }, Day(book, "Labour", 13));
        }

        [Fact]
        public void ByResourceTheCrewPageHoldsPlannedEarnedAndActualHours()
        {
            ExcelPackage book = Report(new WizardRun(), new RadioButton { Name = "opt_report_Resource" });

            Assert.Equal(new double?[] { 40, 40, 40, null, 44, null }, Day(book, "Crew", 7));
            Assert.Equal(new double?[] { 72, 72, 60, 72, 60, 60 }, Day(book, "Crew", 13));
        }

        /// <summary>An allocation of Crew with no effort, listed first on Dig, leaves Dig's other hours of Crew counted.</summary>
        [Fact]
        public void AnAllocationWithoutEffortLeavesTheOtherAllocationsOfTheTaskCounted()
        {
            var run = new WizardRun();
            run.Project.Root.Descendants("Allocation").First(a => (string)a.Attribute("id") == "52").AddBeforeSelf(
                new XElement("Allocation", new XAttribute("id", "55"), new XAttribute("of", "32"), new XAttribute("effort", "0")));

            ExcelPackage book = Report(run, new RadioButton { Name = "opt_report_Resource" });

            Assert.Equal(new double?[] { 40, 40, 40, null, 44, null }, Day(book, "Crew", 7));
        }

        [Fact]
        public void ByCodeEachCodeGetsItsOwnPageInDays()
        {
            ExcelPackage book = Report(new WizardRun(), new RadioButton { Name = "opt_report_Duration" }, byCode: true);

            // Civil's one forecast day (Dig ends on Friday the 7th) is drawn on to the next day.
            Assert.Equal(new double?[] { 5, 5, 5, 5, 5, 5 }, Day(book, "Civil", 8));
            Assert.Equal(new double?[] { 5, 5, 5, null, 5, null }, Day(book, "Civil", 13));
            Assert.Equal(new double?[] { 4, 4, 2.5, 4, 4, 4 }, Day(book, "Steel", 13));
        }

        /// <summary>Each task weighs its 40 hours: Build earns half its weight (20) but has worked 32 hours by the 13th.</summary>
        [Fact]
        public void ByWeightingTheTasksEarnTheirWeightAndSpendTheirWorkedHours()
        {
            ExcelPackage book = Report(new WizardRun(), new RadioButton { Name = "Opt_weighted" });

            Assert.Equal(new double?[] { 72, 72, 60, 72, 72, 72 }, Day(book, "Unfiltered", 13));
        }

        /// <summary>Build's progress recorded in two periods (the 12th and the 14th) earns the same half of its weight.</summary>
        [Fact]
        public void ByWeightingProgressInTwoRecordsEarnsTheWeightOnce()
        {
            var run = new WizardRun();
            run.Project.Root.Elements("ProgressPeriod").Last().AddAfterSelf(new XElement("ProgressPeriod",
                new XAttribute("id", "7"), new XAttribute("name", "Mid week 2"), new XAttribute("reportdate", "2025-03-12")));
            run.Project.Root.Descendants("Task").First(t => (string)t.Attribute("name") == "Build").Element("Progress").AddBeforeSelf(
                new XElement("Progress", new XAttribute("period", "7")));

            ExcelPackage book = Report(run, new RadioButton { Name = "Opt_weighted" });

            Assert.Equal(60, Day(book, "Unfiltered", 13)[2]);
        }

        /// <summary>
        /// Weekday.project.xml: Excavate works Monday 3 to Wednesday 5 March (the file's end is the 6th), so
        /// on the Thursday 3 days are planned, not 4; nothing is earned and the forecast ends with the plan.
        /// </summary>
        [Fact]
        public void ATaskEndingOnAWeekdayIsPlannedForItsWorkingDaysOnly()
        {
            ExcelPackage book = Report(new WizardRun("Weekday.project.xml"), new RadioButton { Name = "opt_report_Duration" });

            Assert.Equal(new double?[] { 3, 3, null, null, null, null }, Day(book, "Unfiltered", 6));
        }

        /// <summary>
        /// Resume.project.xml: Excavate's baseline is half done by Friday 7 March and resumes on Wednesday the 12th,
        /// so the report writes its data page and the planned days stay at 5 over the gap (8 to 11 March) and end at
        /// 10 of its 12 working days.
        /// </summary>
        [Fact]
        public void ABaselineTaskThatResumesLaterIsPlannedFlatOverItsGap()
        {
            ExcelPackage book = Report(new WizardRun("Resume.project.xml"), new RadioButton { Name = "opt_report_Duration" });

            Assert.Equal(new double?[] { 5, 5, 5, 6, 10 }, new[] { 7, 10, 11, 12, 18 }.Select(d => Day(book, "Unfiltered", d)[1]));
        }

        [Fact]
        public void WithoutProgressNothingIsEarnedAndTheForecastFollowsThePlan()
        {
            var run = new WizardRun();
            foreach (var progress in run.Project.Root.Descendants("Progress").ToList())
                progress.Remove();

            ExcelPackage book = Report(run, new RadioButton { Name = "opt_report_Duration" });

            Assert.Equal(new double?[] { 9, 9, null, 9, null, 9 }, Day(book, "Unfiltered", 13));
            Assert.Contains(run.Messages, m => m.Contains("The report is complete."));
        }
    }
}
