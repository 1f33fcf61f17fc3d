using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Teamplan;
using Xunit;

namespace ZenvoNix.Tests
{
    public class WizardTests
    {
        static IEnumerable<string> Names(TreeNodeCollection nodes) => nodes.Cast<TreeNode>().SelectMany(n => new[] { n.Text }.Concat(Names(n.Nodes)));

        [Fact]
        public void NextWalksEveryPageWithTheListsFilledFromTheProject()
        {
            var run = new WizardRun();
            var pages = new List<string>();
            List<string> codes = null, costs = null, baselines = null;
            run.Run(w =>
            {
                pages.Add(w.MPageCntrl.SelectedTab.Name);
                while (w.cmd_Next.Enabled)
                {
                    w.cmd_Next.PerformClick();
                    pages.Add(w.MPageCntrl.SelectedTab.Name);
                }
                codes = Names(w.trvCodes.Nodes).ToList();
                baselines = w.cbo_bslnASAP.Items.Cast<object>().Select(o => o.ToString()).ToList();
                while (w.MPageCntrl.SelectedTab != w.pgeReport)
                    w.cmd_Back.PerformClick();
                w.opt_report_Cost.Checked = true;
                while (w.MPageCntrl.SelectedTab != w.PgeCostCenters)
                    w.cmd_Next.PerformClick();
                costs = Names(w.trvCost.Nodes).ToList();
            });

            Assert.Equal(new[] { "pgeIntro", "pgeReport", "pgeCodes", "pgeBaselines", "pgeScope", "pgeProgress" }, pages);
            Assert.Contains("Civil", codes);
            Assert.Contains("Original", baselines);
            Assert.Contains("Labour", costs);
            Assert.Empty(run.Messages);
        }

        [Fact]
        public void AViewThatIsNotABarChartGetsTheBarChartMessage()
        {
            var run = new WizardRun();
            run.Project.Root.Element("View").SetAttributeValue("type", 1);

            run.Run(w => { });

            Assert.Contains(run.Messages, m => m.Contains("must be a bar chart"));
        }

        [Fact]
        public void OptionsAreSavedAndReadBackAndABadDayLengthFallsBack()
        {
            var run = new WizardRun();
            run.Run(w =>
            {
                w.cmd_Options.PerformClick();
                w.chk_XasPercentage.Checked = true;
                w.chk_OverideDayLength.Checked = true;
                w.txt_hrsPerDay.Text = "30";
                w.cmd_optsClose.PerformClick();
            });
            mod_settings.Y_Axis_As_Percentage = false;
            mod_settings.LoadUSerSettings();
            bool percentage = mod_settings.Y_Axis_As_Percentage;
            double hours = mod_settings.OverrideDayHours;
            mod_settings.Y_Axis_As_Percentage = false;
            mod_settings.OverideDayLength = false;
            mod_settings.SaveUserSettings();

            Assert.True(percentage);
            Assert.Equal(7.5, hours);
        }

        [Fact]
        public void AlternateActualsAddOneFloatFieldPerProgressPeriod()
        {
            var run = new WizardRun { Answer = "Yes" };
            run.Run(w => { w.cmd_Options.PerformClick(); w.chk_alternateActuals.Checked = true; w.cmd_addLazyAct.PerformClick(); });

            string[] fields = ((object[])run.Project.ListOfUDFs(ppObjectType.ppExpandedTask)).OfType<string>().ToArray();
            Assert.Equal(2, fields.Count(f => f.StartsWith("actCost_")));
        }

        [Fact]
        public void ResetWeightingWeighsATaskByItsHoursAgain()
        {
            var run = new WizardRun();
            TaskBase dig = run.Project.ObjectFromID(41);
            dig.OverallPercentCompleteWeight = 99;

            run.Run(w => { w.cmd_Options.PerformClick(); w.cmd_ResetWeighting.PerformClick(); });

            Assert.Equal(40, dig.CalculatedOverallPercentCompleteWeight);
        }

        [Fact]
        public void TheLogFilterHidesWarningsAndTheLogIsSaved()
        {
            string file = Path.Combine(Path.GetTempPath(), "ZenvoNixTests", "log.txt");
            File.Delete(file);
            var run = new WizardRun { FileName = file, Answer = "Save" };
            List<string> filtered = null;
            run.Run(w =>
            {
                while (w.cmd_Next.Enabled)
                    w.cmd_Next.PerformClick();
                PE2.LogWarning("a warning");
                PE2.LogMsg("some news");
                w.chk_filterwarning.Checked = true;
                filtered = w.lst_log.Items.Cast<ListViewItem>().Select(i => i.Text.Trim()).ToList();
                w.chk_filterwarning.Checked = false;
                w.cmd_saveLog.PerformClick();
            });

            Assert.Contains("some news", filtered);
            Assert.DoesNotContain("a warning", filtered);
            Assert.Contains("a warning", File.ReadAllText(file));
        }
    }
}
