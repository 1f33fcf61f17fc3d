using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using ScheduleFromIFC;
using ScheduleFromIFC.UserControls;
using TeamplanHost;
using Xunit;

namespace ScheduleFromIFC.Tests
{
    /// <summary>
    /// Each job of the wizard on TwoModels.project.xml in the stand-in host. The wizard keeps its
    /// state in the static Shared class, so the tests share one class and run one at a time.
    /// </summary>
    public class WizardTests
    {
        HostApplication app = new HostApplication();
        string file;

        public WizardTests()
        {
            file = Path.Combine(Path.GetTempPath(), "SFI-" + Guid.NewGuid().ToString("N") + ".project.xml");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TwoModels.project.xml"), file);
            app.Projects.Open(file);
            Shared.Dispose();
            Shared.tpAPP = app;
            Shared.tpPrj = app.ActiveProject;
            // A wizard form closed by an earlier test must not stay the log's display.
            Shared.LG.SetupLogging(new Logging.LogSettings());
        }

        static T Get<T>(object o, string field) => (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        static void Click(object o, string handler) => o.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { null, EventArgs.Empty });

        void SelectBothModels()
        {
            Shared.SelectedModels.AddRange(Shared.tpPrj.AllIFCModels.Cast<Teamplan.IFCModel>());
        }

        [Fact]
        public void ExecuteOpensTheWizardOnTheModelPage()
        {
            AddinMain addIn = new AddinMain();
            addIn.ApplicationStart(app);
            string page = null;
            int models = 0;
            Timer timer = new Timer { Interval = 500 };
            timer.Tick += (s, e) =>
            {
                frmMain form = Application.OpenForms.OfType<frmMain>().SingleOrDefault();
                if (form == null || !form.Visible) return;
                timer.Stop();
                Control shown = Get<SplitContainer>(form, "splitContainer1").Panel1.Controls[0];
                page = shown.GetType().Name;
                models = Get<CheckedListBox>(shown, "clb_Models").Items.Count;
                form.Close();
            };
            timer.Start();

            addIn.Execute("");

            Assert.Equal("uc_ModelSelector", page);
            Assert.Equal(2, models);
            Assert.Null(Shared.tpPrj);
        }

        [Fact]
        public void ASecondNextWhileThePageLoadsKeepsBackInStep()
        {
            SelectBothModels();
            Shared.HierarchyLevels = new List<string> { "Building" };
            frmMain form = new frmMain();
            form.Show();

            form.BeginInvoke((Action)(() => Click(form, "btn_Next_Click")));
            Click(form, "btn_Next_Click");
            Click(form, "btn_Back_Click");
            Control shown = Get<SplitContainer>(form, "splitContainer1").Panel1.Controls[0];
            form.Close();

            Assert.Equal("uc_ModelSelector", shown.GetType().Name);
        }

        [Fact]
        public void CheckingAModelSelectsIt()
        {
            uc_ModelSelector page = new uc_ModelSelector();
            page.OnLoad();
            Assert.False(page.CanGoNext());

            Get<CheckedListBox>(page, "clb_Models").SetItemChecked(1, true);

            Assert.Equal("Structure", Shared.SelectedModels.Single().Name);
            Assert.True(page.CanGoNext());
        }

        [Fact]
        public void AddedPropertiesBecomeHierarchyLevelsAndAPropertyCanBeAnalysed()
        {
            SelectBothModels();
            uc_properties page = new uc_properties();
            page.OnLoad();
            ListBox available = Get<ListBox>(page, "lsb_properties");

            available.SelectedItem = "Building";
            Click(page, "btn_add_Click");
            available.SelectedItem = "IfcType";
            Click(page, "btn_peek_Click");

            Assert.Equal(new[] { "Building" }, Shared.HierarchyLevels);
            ListView analysis = Get<ListView>(page, "lsv_Analysis");
            Assert.Contains(analysis.Items.Cast<ListViewItem>(), i => i.Text == "IfcType has 5 Distinct entries");
            Assert.Contains(analysis.Items.Cast<ListViewItem>(), i => i.Text == "There are 0 blank entries out of 6 items");
            Assert.Contains(analysis.Items.Cast<ListViewItem>(), i => i.Text == "IfcWall" && i.SubItems[1].Text == "x 2");
        }

        [Fact]
        public void ClearingTheSearchListsEachPropertyOnce()
        {
            SelectBothModels();
            uc_properties page = new uc_properties();
            page.OnLoad();
            ListBox available = Get<ListBox>(page, "lsb_properties");
            List<string> all = available.Items.Cast<string>().ToList();

            Get<TextBox>(page, "txt_search").Text = "Storey";
            Click(page, "btn_clearSearch_Click");

            Assert.Equal(all, available.Items.Cast<string>());
        }

        [Fact]
        public void MovingASummaryUpPutsItsKeysFirst()
        {
            SelectBothModels();
            Shared.HierarchyLevels = new List<string> { "Building", "Storey" };
            Shared.NameOverrideProperty = "<none>";
            uc_SortOrder page = new uc_SortOrder();
            TreeView tree = Get<TreeView>(page, "trv_Preview");
            Assert.StartsWith("North", Shared.UniqueValueCombinationKeysSorted[0]);

            tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "South");
            Click(page, "btn_up_Click");

            Assert.StartsWith("South", Shared.UniqueValueCombinationKeysSorted[0]);
            Assert.Equal("South", tree.Nodes[0].Nodes[0].Text);
        }

        [Fact]
        public void CheckedPropertiesBecomeCodeLibraries()
        {
            SelectBothModels();
            uc_Codes page = new uc_Codes();
            page.OnLoad();
            CheckedListBox properties = Get<CheckedListBox>(page, "clb_Properties");

            properties.SetItemChecked(properties.Items.IndexOf("Storey"), true);

            Assert.Equal(new[] { "Storey" }, Shared.CodeProperties);
        }

        [Fact]
        public void AMappedPropertyTakesTheDataTypeAndAnExistingUDFName()
        {
            SelectBothModels();
            uc_UDFProp page = new uc_UDFProp();
            page.OnLoad();
            Get<ListBox>(page, "lsb_properties").SelectedItem = "Count";
            Click(page, "btn_add_Click");
            DataGridViewRow row = Get<DataGridView>(page, "dgv_UDFMap").Rows[0];

            row.Cells[2].Value = "Whole number: total";
            row.Cells[1].Value = "Crew size";

            UDFPropertMap map = Shared.PropertyUDFMap.Single();
            Assert.Equal("Count", map.PropertyName);
            Assert.Equal(UDFPropertMap.UDFDataType.IntegerTotal, map.DataType);
            Assert.Equal("Crew size", map.UDFName);
        }

        [Fact]
        public void CreateBuildsSummariesTasksCodesAndUDFs()
        {
            SelectBothModels();
            Shared.HierarchyLevels = new List<string> { "Building", "IfcType" };
            Shared.NameOverrideProperty = "Name";
            Shared.DefaultNameText = "<untitled>";
            Shared.CodeProperties = new List<string> { "Storey" };
            Shared.PropertyUDFMap = new List<UDFPropertMap> { new UDFPropertMap("Count") { DataType = UDFPropertMap.UDFDataType.IntegerTotal } };

            TPF.BuildProject();
            ((HostProject)Shared.tpPrj).Save();

            XElement root = XDocument.Load(file).Root;
            XElement north = root.Descendants("ExpandedTask").Single(t => (string)t.Attribute("name") == "North");
            XElement wall = north.Descendants("Task").Single(t => (string)t.Attribute("name") == "Wall W1");
            Assert.Equal("5", wall.Elements("Value").Single(v => (string)v.Attribute("udf") == "Count").Value);
            Assert.Equal(new[] { "Level 1", "Level 2" }, root.Elements("CodeLibrary").Single(l => (string)l.Attribute("name") == "Storey").Elements().Select(e => (string)e.Attribute("name")));
            Assert.Equal(2, wall.Elements("Code").Count());
            XElement search = root.Descendants("IFCProductSearch").Single(s => (string)s.Attribute("name") == "IfcWall");
            Assert.Equal((string)search.Attribute("id"), (string)wall.Attribute("ifcproductset"));
        }

        [Fact]
        public void ACreateThatAddsAUDFBuildsOnlyFromTheSelectedModel()
        {
            Shared.SelectedModels.Add(Shared.tpPrj.AllIFCModels.Cast<Teamplan.IFCModel>().Single(m => m.Name == "Structure"));
            Shared.HierarchyLevels = new List<string> { "IfcType" };
            Shared.NameOverrideProperty = "<none>";
            Shared.PropertyUDFMap = new List<UDFPropertMap> { new UDFPropertMap("Count") };

            TPF.BuildProject();

            Assert.Equal(new[] { "IfcBeam", "IfcColumn" }, ((HostProject)Shared.tpPrj).Root.Descendants("Task").Select(t => (string)t.Attribute("name")).OrderBy(n => n));
        }

        [Fact]
        public void GroupsWhoseJoinedValuesMatchStayApart()
        {
            XElement root = ((HostProject)Shared.tpPrj).Root;
            root.Descendants("Product").Single(p => (string)p.Attribute("ID") == "0S1").SetAttributeValue("Building", "1");
            root.Descendants("Product").Single(p => (string)p.Attribute("ID") == "0S1").SetAttributeValue("Storey", "12");
            root.Descendants("Product").Single(p => (string)p.Attribute("ID") == "0S2").SetAttributeValue("Building", "11");
            root.Descendants("Product").Single(p => (string)p.Attribute("ID") == "0S2").SetAttributeValue("Storey", "2");
            Shared.SelectedModels.Add(Shared.tpPrj.AllIFCModels.Cast<Teamplan.IFCModel>().Single(m => m.Name == "Structure"));
            Shared.HierarchyLevels = new List<string> { "Building", "Storey", "IfcType" };
            Shared.NameOverrideProperty = "<none>";

            TPF.BuildProject();

            root = ((HostProject)Shared.tpPrj).Root;
            XElement beam = root.Descendants("ExpandedTask").Single(t => (string)t.Attribute("name") == "11").Descendants("Task").Single();
            Assert.Equal("IfcBeam", (string)beam.Attribute("name"));
            XElement search = root.Descendants("IFCProductSearch").Single(s => (string)s.Attribute("id") == (string)beam.Attribute("ifcproductset"));
            Assert.Equal(new[] { "IfcBeam", "2", "11" }, search.AncestorsAndSelf("IFCProductSearch").Take(3).Select(s => (string)s.Attribute("name")));
        }

        [Fact]
        public void AnAbortedCreateLeavesTheProjectUnchanged()
        {
            SelectBothModels();
            Shared.HierarchyLevels = new List<string> { "Building" };
            Shared.CodeProperties = new List<string> { "Storey" };
            string before = ((HostProject)Shared.tpPrj).Root.ToString();
            Shared.Abort = true;

            TPF.BuildProject();

            Assert.Equal(before, ((HostProject)Shared.tpPrj).Root.ToString());
        }

        [Fact]
        public void AnAbortedCreateThatAddsAUDFKeepsOnlyTheUDF()
        {
            SelectBothModels();
            Shared.HierarchyLevels = new List<string> { "Building" };
            Shared.CodeProperties = new List<string> { "Storey" };
            Shared.PropertyUDFMap = new List<UDFPropertMap> { new UDFPropertMap("Count") };
            Shared.Abort = true;

            TPF.BuildProject();

            XElement root = ((HostProject)Shared.tpPrj).Root;
            Assert.Contains(root.Elements("UDF"), u => (string)u.Attribute("name") == "Count");
            Assert.Empty(root.Elements("CodeLibrary"));
        }

        [Fact]
        public void ACreateWhoseCodeLibraryFailsLeavesTheProjectUnchanged()
        {
            SelectBothModels();
            HostProject project = (HostProject)Shared.tpPrj;
            project.Root.Add(new XElement("CodeLibrary", new XAttribute("id", 90), new XAttribute("name", "storey")));
            Shared.HierarchyLevels = new List<string> { "Building" };
            Shared.NameOverrideProperty = "<none>";
            Shared.CodeProperties = new List<string> { "Storey" };
            string before = project.Root.ToString();

            TPF.BuildProject();

            Assert.Equal(before, project.Root.ToString());
        }

        class OlderSuite : Teamplan.Application
        {
            public Teamplan.Application Real;
            public string Ver = "16.0.2.113";
            public string Version => Ver;
            public string Fullname => Real.Fullname;
            public Teamplan.Project ActiveProject => Real.ActiveProject;
            public dynamic ActiveModel => Real.ActiveModel;
            public Teamplan.Projects Projects => Real.Projects;
            public Teamplan.CommandBars CommandBars => Real.CommandBars;
        }

        [Fact]
        public void AnOlderSuiteGetsNoProject()
        {
            Shared.tpAPP = new OlderSuite { Real = app };
            Shared.tpPrj = null;
            frmMain form = new frmMain();

            form.Show();
            form.Close();

            Assert.Null(Shared.tpPrj);
            Assert.Contains(Get<ListView>(form, "lsv_log").Items.Cast<ListViewItem>(), i => i.SubItems[2].Text == " 16.02.114");
        }

        [Fact]
        public void ANewerSuiteWithALowerBuildNumberGetsTheProject()
        {
            Shared.tpAPP = new OlderSuite { Real = app, Ver = "16.0.3.12" };
            Shared.tpPrj = null;
            frmMain form = new frmMain();

            form.Show();
            form.Close();
            Shared.LG.SetupLogging(new Logging.LogSettings());

            Assert.Same(app.ActiveProject, Shared.tpPrj);
        }
    }
}
