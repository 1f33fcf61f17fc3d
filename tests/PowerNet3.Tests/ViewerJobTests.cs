using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using System.Linq;
using System.Windows.Forms;
using PowerNet3.User_Controls;
using TeamplanHost;
using Xunit;

namespace PowerNet3.Tests
{
    /// <summary>
    /// Each job acts on the viewer that the stand-in host started on the example project.
    /// </summary>
    public abstract class ViewerTest
    {
        protected readonly ViewerFixture v;
        protected ViewerTest(ViewerFixture fixture) { v = fixture; }
        protected static ViewHandler VH => Managers.ViewManager;
    }

    [Collection("viewer")]
    public class OpensTheProjectAndDrawsItsNetworkTest : ViewerTest
    {
        public OpensTheProjectAndDrawsItsNetworkTest(ViewerFixture fixture) : base(fixture) { }

        [Fact]
        public void OpensTheProjectAndDrawsItsNetwork()
        {
            Assert.True(v.Ui(() => v.Main.Visible));
            TaskBaseData foundations = VH.GetTaskDataByMirilioID(42);
            Assert.Equal("Site works - Foundations", foundations.BarAndTaskName);
            Assert.True(VH.GetTaskDataByMirilioID(47).GridX > foundations.GridX);
            Assert.Null(VH.GetTaskDataByMirilioID(37));
            LinkData lagged = VH.GetLinkDataByMirilioID(63);
            Assert.Equal(Teamplan.ppLinkKind.ppSs, lagged.LinkType);
            Assert.Equal(31, lagged.MirilioLinkCategoryID);
            Assert.Equal("2d", lagged.LagDays);
            Assert.Equal("Foundations", ((TaskPropertyQueryResult_Text)foundations.DataSlots[0]).Value);

            // A link drives unless the project says otherwise.
            Assert.True(VH.GetLinkDataByMirilioID(60).isDriving);
            Assert.False(VH.GetLinkDataByMirilioID(66).isDriving);

            // The window settles: no check box keeps resizing in its flow layout (under Mono the
            // layout and a self-sizing box chased each other, and the right-hand panel never painted).
            int resizes = 0;
            v.Ui(() => { foreach (Control c in v.Main.Controls.Find("LCC_1_Logic", true)) c.SizeChanged += (s, e) => resizes++; });
            System.Threading.Thread.Sleep(1000);
            Assert.Equal(0, resizes);
        }
    }

    public class ANodeFarPastTheFirstGridGuessIsPlacedTest
    {
        /// <summary>
        /// A chain that merges late can put a node more than one growth step (10 columns to 21) past the grid the
        /// layout first sized; the drawing loops stop short of XMax, so the node's column must lie below it.
        /// </summary>
        [Fact]
        public void ANodeFarPastTheFirstGridGuessIsPlaced()
        {
            GraphDispalyGrid grid = new GraphDispalyGrid(10, 10);
            grid.SetItem(22, 2, 7);
            Assert.Equal(7, grid.GetItem(22, 2));
            Assert.True(grid.XMax > 22);
        }
    }

    [Collection("viewer")]
    public class RefreshReadsTheProjectAgainTest : ViewerTest
    {
        public RefreshReadsTheProjectAgainTest(ViewerFixture fixture) : base(fixture) { }

        [Fact]
        public void RefreshReadsTheProjectAgain()
        {
            v.Element(48).SetAttributeValue("name", "Roof beams");
            v.Click("toolStripLower", "tsb_Data");
            Assert.Equal("Frame - Roof beams", VH.GetTaskDataByMirilioID(48).BarAndTaskName);
            v.Element(48).SetAttributeValue("name", "Beams");
            v.Click("toolStripLower", "tsb_Data");
        }
    }

    [Collection("viewer")]
    public class ArrangesBySummaryAndByACodeChosenInThePickerTest : ViewerTest
    {
        public ArrangesBySummaryAndByACodeChosenInThePickerTest(ViewerFixture fixture) : base(fixture) { }

        [Fact]
        public void ArrangesBySummaryAndByACodeChosenInThePicker()
        {
            v.Click("toolStripLower", "tsb_TaskOrder");
            v.Ui(() => v.Find<RadioButton>("rdo_GroupTasksByCode").PerformClick());
            v.WithDialog<frm_itemSelector>(() => v.Find<Button>("btn_SelectGroupingCode").PerformClick(), picker =>
            {
                ListBox codes = (ListBox)picker.Controls.Find("lstCodes", true)[0];
                Assert.True(v.ShownWhole(codes) && codes.Height > codes.ItemHeight);
                codes.SelectedItem = "Trade";
                ((Button)picker.Controls.Find("btn_ok", true)[0]).PerformClick();
            });
            Assert.Equal("Trade", VH.GetCurrentViewDefinition().GroupingCode);
            Assert.Equal("Steelwork", VH.GetTaskDataByMirilioID(48).GroupCodeName);
            Assert.Equal(3, VH.GetTaskDataByMirilioID(50).GroupCodeSortOrder);

            v.Ui(() => v.Find<RadioButton>("rdo_GroupBySummary").PerformClick());
            Assert.Equal(PowerNetViewDefinition.TaskGroupMode.BySummaries, VH.GetCurrentViewDefinition().GroupMode);
            Assert.Equal(45, VH.GetTaskDataByMirilioID(50).SummaryID);
            Assert.Equal("Substructure", VH.GetTaskDataByMirilioID(44).SummaryName);

            // The panel's header check box leaves No Grouping uncovered.
            Control header = v.Find<CheckBox>("chk_ArrangeTasks"), none = v.Find<RadioButton>("rdo_NoGrouping");
            Assert.False(v.Ui(() => header.RectangleToScreen(header.ClientRectangle).IntersectsWith(none.RectangleToScreen(none.ClientRectangle))));
            v.Ui(() => v.Find<RadioButton>("rdo_NoGrouping").PerformClick());
            Assert.Equal(PowerNetViewDefinition.TaskGroupMode.None, VH.GetCurrentViewDefinition().GroupMode);
        }
    }

    [Collection("viewer")]
    public class SelectingATaskShowsItsValuesAndItsChainTest : ViewerTest
    {
        public SelectingATaskShowsItsValuesAndItsChainTest(ViewerFixture fixture) : base(fixture) { }

        [Fact]
        public void SelectingATaskShowsItsValuesAndItsChain()
        {
            // A click anywhere inside the node selects it.
            v.ClickAt(VH.GetTaskDataByMirilioID(42).WorldHotSpot + new System.Drawing.Size(60, 25));
            Assert.Equal(42, v.Ui(() => Managers.InterfaceManager.SelectedTask?.MirilioId));
            TableLayoutPanel panel = v.Find<TableLayoutPanel>("tableLayoutTaskProperties");
            Assert.Contains("Foundations", v.Ui(() => panel.Controls.Cast<Control>().Select(c => c.Text).ToList()));

            List<int> chain = v.Ui(() => VH.BuildEmphasisSetFor_PredecssorSuccessorRange());
            Assert.Contains(60, chain);
            Assert.Contains(62, chain);
            Assert.DoesNotContain(61, chain);

            v.Ui(() =>
            {
                v.Find<CheckBox>("chk_showCompactView").Checked = true;
                v.Find<ComboBox>("cbo_LinkStyleMode").SelectedIndex = (int)PowerNetViewDefinition.LinkDisplayStyle.PrceccessorSuccessorHighlight;
            });
            Assert.True(v.ShownWhole(v.Find<Button>("LockSelectionQ")));
            List<TaskBaseData> compact = ViewerFixture.Get<List<TaskBaseData>>(Managers.CompactRenderEngine, "CurrentTaskData");
            Assert.Contains(compact, t => t.MirilioId == 41);
            Assert.DoesNotContain(compact, t => t.MirilioId == 44);
            v.Ui(() =>
            {
                v.Find<ComboBox>("cbo_LinkStyleMode").SelectedIndex = 0;
                v.Find<CheckBox>("chk_showCompactView").Checked = false;
                Managers.InterfaceManager.SelectedTask = null;
            });
        }
    }

    [Collection("viewer")]
    public class ZoomsToTheBoxDraggedOnTheDrawingTest : ViewerTest
    {
        public ZoomsToTheBoxDraggedOnTheDrawingTest(ViewerFixture fixture) : base(fixture) { }

        /// <summary>
        /// Drags a zoom box from one corner to the other, unzoomed and unscrolled, and gives the scale and scroll
        /// it leaves; the view is put back afterwards.
        /// </summary>
        int[] Zoom(System.Drawing.Point from, System.Drawing.Point to) => v.Ui(() =>
        {
            PNRenderEngine engine = Managers.RenderEngine;
            ScrollBar h = v.Find<HScrollBar>("hScrollBar1"), vert = v.Find<VScrollBar>("vScrollBar1");
            int scale = engine.ScaleIndex;
            engine.HorizontalScroll = h.Value = h.Minimum;
            engine.VerticalScroll = vert.Value = vert.Minimum;
            foreach (var step in new[] { ("PB_DrawingArea_MouseDown", from), ("PB_DrawingArea_MouseMove", to), ("PB_DrawingArea_MouseUp", to) })
                typeof(frm_Main).GetMethod(step.Item1, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(v.Main, new object[] { v.Find<Control>("PB_DrawingArea"), new MouseEventArgs(MouseButtons.Left, 1, step.Item2.X, step.Item2.Y, 0) });
            int[] result = { engine.ScaleIndex, h.Value, vert.Value };
            engine.ScaleIndex = scale;
            engine.HorizontalScroll = h.Value = h.Minimum;
            engine.VerticalScroll = vert.Value = vert.Minimum;
            return result;
        });

        [Fact]
        public void ABoxDraggedFromUpperRightToLowerLeftZoomsAsFromUpperLeft()
        {
            int[] downRight = Zoom(new System.Drawing.Point(100, 60), new System.Drawing.Point(400, 260));
            Assert.NotEqual(v.Ui(() => Managers.RenderEngine.ScaleIndex), downRight[0]);
            Assert.Equal(downRight, Zoom(new System.Drawing.Point(400, 60), new System.Drawing.Point(100, 260)));
        }
    }

    [Collection("viewer")]
    public class FindsTasksByTheirValuesTest : ViewerTest
    {
        public FindsTasksByTheirValuesTest(ViewerFixture fixture) : base(fixture) { }

        [Fact]
        public void FindsTasksByTheirValues()
        {
            v.Click("toolStripLower", "tsb_Properties");
            v.Ui(() =>
            {
                ComboBox slots = v.Find<ComboBox>("cbo_searchableProperties");
                slots.SelectedIndex = 0;
                v.Find<TextBox>("txt_search").Text = "beams";
                v.Find<Button>("btnSearch").PerformClick();
            });
            Assert.Equal(1, VH.SearchResultSetSize);
            Assert.All(new[] { "btn_ClearSearchResults", "btnSearch", "btn_searchResultsPrevious", "btn_searchResultsNext" }, n => Assert.True(v.ShownWhole(v.Find<Button>(n)), n));
            Assert.Equal(48, v.Ui(() => Managers.InterfaceManager.SelectedTask.MirilioId));

            v.Ui(() => v.Find<CheckBox>("chk_MatchCase").Checked = true);
            Assert.Equal(0, VH.SearchResultSetSize);

            v.Ui(() =>
            {
                v.Find<CheckBox>("chk_MatchCase").Checked = false;
                v.Find<TextBox>("txt_search").Text = "s";
                v.Find<Button>("btnSearch").PerformClick();
            });
            Assert.Equal(6, VH.SearchResultSetSize);
            v.Ui(() => v.Find<Button>("btn_searchResultsNext").PerformClick());
            Assert.Equal(1, VH.SearchResultSelectedIndex);

            v.Ui(() => v.Find<CheckBox>("chk_WholeWord").Checked = true);
            Assert.Equal(0, VH.SearchResultSetSize);
            v.Ui(() =>
            {
                v.Find<CheckBox>("chk_WholeWord").Checked = false;
                v.Find<Button>("btn_ClearSearchResults").PerformClick();
            });
        }
    }

    [Collection("viewer")]
    public class FiltersLinksByCategoryAndStyleTest : ViewerTest
    {
        public FiltersLinksByCategoryAndStyleTest(ViewerFixture fixture) : base(fixture) { }

        [Fact]
        public void FiltersLinksByCategoryAndStyle()
        {
            CheckBox resource = v.Ui(() => v.Main.Controls.Find("LCC_2_Resource", true).OfType<CheckBox>().Single());
            v.Ui(() => resource.Checked = false);
            Assert.True(VH.GetLinkCategoryByID(31).isFiltered);
            v.Ui(() => v.Main.Refresh());
            Assert.True(VH.GetLinkDataByMirilioID(63).isHidden);
            v.Ui(() => resource.Checked = true);

            v.Ui(() => v.Find<ComboBox>("cbo_LinkStyleMode").SelectedIndex = 1);
            Assert.Equal(PowerNetViewDefinition.LinkDisplayStyle.Criticality, VH.GetCurrentViewDefinition().LinkAppearance);
            v.Ui(() => v.Find<CheckBox>("chk_ShowNonDrivingLinks").Checked = true);
            Assert.True(VH.GetCurrentViewDefinition().ShowNonDrivingLinks);
            v.Ui(() => v.Find<CheckBox>("chk_ShowNonDrivingLinks").Checked = false);
        }
    }

    [Collection("viewer")]
    public class PreviewsThePrintTest : ViewerTest
    {
        public PreviewsThePrintTest(ViewerFixture fixture) : base(fixture) { }

        [Fact]
        public void PreviewsThePrint()
        {
            // The printer's paper sizes arrive from a background task.
            for (int i = 0; i < 100 && v.Ui(() => v.Find<ComboBox>("cboPageSize").SelectedIndex) < 0; i++) System.Threading.Thread.Sleep(100);
            v.Click("toolStripLower", "tsb_print");
            Assert.Equal("1", v.Ui(() => v.Find<Label>("lbl_pageCount").Text));
            v.WithDialog<PrintPreviewDialog>(() => v.Find<Button>("btn_Preview").PerformClick(), preview => preview.Close());
            Assert.True(v.Ui(() => v.Find<Button>("btn_Preview").Enabled));
        }

        [Fact]
        public void AFailedPaperSizeReadIsShownByTheUiThread()
        {
            PNetPrintLayout layout = v.Find<PNetPrintLayout>("pNetPrintLayout1");
            System.Reflection.MethodInfo fill = typeof(PNetPrintLayout).GetMethod("PopulatePageSizesCombo", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            ComboBox sizes = v.Find<ComboBox>("cboPageSize");
            System.Threading.Tasks.Task.Run(() => fill.Invoke(layout, new object[] { sizes, null, "A4" })).Wait();
            v.Ui(() => { });
            frm_msg shown = v.Ui(() => Application.OpenForms.OfType<frm_msg>().Last());
            Assert.False(v.Ui(() => shown.InvokeRequired));
            v.Ui(() => shown.Close());
        }
    }

    [Collection("viewer")]
    public class FormatsAreKeptInTheSavedViewTest : ViewerTest
    {
        public FormatsAreKeptInTheSavedViewTest(ViewerFixture fixture) : base(fixture) { }

        [Fact]
        public void FormatsAreKeptInTheSavedView()
        {
            v.WithDialog<frm_Formats>(() => v.Click("toolStripUpper", "tsb_Font"), formats =>
            {
                ((TextBox)formats.Controls.Find("txt_dateFormat", true)[0]).Text = "yyyy-MM-dd";
                ((Button)formats.Controls.Find("btn_Ok", true)[0]).PerformClick();
            });
            Assert.Equal("2025-03-10", ((TaskPropertyQueryResult_Text)VH.GetTaskDataByMirilioID(42).DataSlots[1]).Value);
            Assert.Equal("yyyy-MM-dd", v.Ui(() => new ViewHandler().GetCurrentViewDefinition().OverrideDateFormat));

            v.WithDialog<frm_Formats>(() => v.Click("toolStripUpper", "tsb_Font"), formats =>
            {
                ((TextBox)formats.Controls.Find("txt_dateFormat", true)[0]).Text = "";
                ((Button)formats.Controls.Find("btn_Ok", true)[0]).PerformClick();
            });
            v.Ui(() =>
            {
                ViewHandler saved = new ViewHandler();
                saved.GetCurrentViewDefinition().FontSize = 14;
                saved.ResetViewHandler();
            });
            Assert.Equal(8, v.Ui(() => new ViewHandler().GetCurrentViewDefinition().FontSize));
            v.Ui(() => VH.SaveViewSettings());
        }

        /// <summary>Colours picked while the dialog is open go back to their old values on Cancel.</summary>
        [Fact]
        public void CancelPutsBackTheBannerAndNearCriticalLinkColours()
        {
            PowerNetViewDefinition view = v.Ui(() => VH.GetCurrentViewDefinition());
            string banner = view.GroupBannerColourName;
            System.Drawing.Color nearCritical = view.CriticalNearLinkColour;
            v.WithDialog<frm_Formats>(() => v.Click("toolStripUpper", "tsb_Font"), formats =>
            {
                view.GroupBannerColourName = "Black";
                view.CriticalNearLinkColour = System.Drawing.Color.Black;
                ((Button)formats.Controls.Find("btn_Cancel", true)[0]).PerformClick();
            });
            Assert.Equal(banner, view.GroupBannerColourName);
            Assert.Equal(nearCritical, view.CriticalNearLinkColour);
        }

        /// <summary>The default view names its image list by folder and name; saved and read back, it still finds the list.</summary>
        [Fact]
        public void TheDefaultImageListIsKeptInTheSavedView()
        {
            string collection = v.Ui(() =>
            {
                ViewHandler saved = new ViewHandler();
                saved.ResetViewHandler();
                return ViewerFixture.Get<string>(ViewerFixture.Get<object>(saved, "CurrentViewImageCollection"), "CollectionName");
            });
            v.Ui(() => VH.SaveViewSettings());
            Assert.Equal("Default Images", collection);
        }
    }

    [Collection("viewer")]
    public class ADamagedSettingsFileCanBeSavedOverTest : ViewerTest
    {
        public ADamagedSettingsFileCanBeSavedOverTest(ViewerFixture fixture) : base(fixture) { }

        [Fact]
        public void ADamagedSettingsFileCanBeSavedOver()
        {
            string file = Path.Combine(Path.GetTempPath(), "pn3view-" + Guid.NewGuid().ToString("N") + ".PNV");
            File.WriteAllText(file, "<PowerNetViewDefinition><FontSize>");
            bool loaded = true;
            PowerNetFileSerialiser serialiser = new PowerNetFileSerialiser();
            Assert.Null(v.Ui(() => serialiser.Load(file, ref loaded, typeof(PowerNetViewDefinition))));
            Assert.False(loaded);
            Assert.True(v.Ui(() => serialiser.Save(file, new PowerNetViewDefinition(true))));
            Assert.NotNull(v.Ui(() => serialiser.Load(file, ref loaded, typeof(PowerNetViewDefinition))));
        }
    }

    [Collection("viewer")]
    public class ChoosesACodeLibraryForTheNodeCellsTest : ViewerTest
    {
        public ChoosesACodeLibraryForTheNodeCellsTest(ViewerFixture fixture) : base(fixture) { }

        /// <summary>
        /// Opens the task values dialog from the toolbar and adds a value of the given kind; the
        /// dialog stays open, and the handle is set once the caller's work after it is done.
        /// </summary>
        System.Threading.WaitHandle AddTaskValue(string description, out frmTaskProperties dialog)
        {
            frmTaskProperties opened = null;
            System.Threading.WaitHandle applied = v.WithDialog<frmTaskProperties>(() => v.Click("toolStripUpper", "tsb_ChooseTaskProperties"), d =>
            {
                opened = d;
                ((Button)d.Controls.Find("btn_PropertOrder_Add", true)[0]).PerformClick();
                ComboBox properties = (ComboBox)d.Controls.Find("cbo_properties", true)[0];
                properties.SelectedItem = properties.Items.Cast<object>().First(i => ViewerFixture.Get<string>(i, "Description") == description);
                typeof(frmTaskProperties).GetMethod("cbo_properties_SelectionChangeCommitted", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(d, new object[] { properties, System.EventArgs.Empty });
            }, closes: false);
            dialog = opened;
            return applied;
        }

        /// <summary>The first two values are removed and the last one moved up: the rest keep their order but for that move.</summary>
        [Fact]
        public void KeepsTheOrderOfTheTaskValuesAfterRemovingSome()
        {
            List<object> expected = null, shown = null;
            v.WithDialog<frmTaskProperties>(() => v.Click("toolStripUpper", "tsb_ChooseTaskProperties"), d =>
            {
                ListBox values = (ListBox)d.Controls.Find("lst_ChoosenProperties", true)[0];
                expected = values.Items.Cast<object>().Skip(2).ToList();
                expected.Reverse(expected.Count - 2, 2);
                for (int i = 0; i < 2; i++)
                {
                    values.SelectedIndex = 0;
                    ((Button)d.Controls.Find("btn_PropertOrder_Remove", true)[0]).PerformClick();
                }
                values.SelectedIndex = values.Items.Count - 1;
                ((Button)d.Controls.Find("btn_PropertOrder_UP", true)[0]).PerformClick();
                shown = values.Items.Cast<object>().ToList();
                ((Button)d.Controls.Find("Btn_Close", true)[0]).PerformClick();
            });
            Assert.Equal(expected, shown);
        }

        [Fact]
        public void ChoosesACodeLibraryForTheNodeCells()
        {
            System.Threading.WaitHandle applied = AddTaskValue("Code", out frmTaskProperties dialog);
            v.WithDialog<frm_itemSelector>(() => ((Button)dialog.Controls.Find("btn_SelectSpecificParamater", true)[0]).PerformClick(), picker =>
            {
                ((ListBox)picker.Controls.Find("lstCodes", true)[0]).SelectedItem = "Trade";
                ((Button)picker.Controls.Find("btn_ok", true)[0]).PerformClick();
            });
            v.Ui(() => ((Button)dialog.Controls.Find("btn_Apply", true)[0]).PerformClick());
            Assert.True(applied.WaitOne(30000));
            Assert.Contains(VH.GetTaskDataByMirilioID(47).DataSlots, s => (s as TaskPropertyQueryResult_Text)?.Value == "Steelwork");
        }

        [Fact]
        public void ChoosesACostCentreForTheNodeCells()
        {
            System.Threading.WaitHandle applied = AddTaskValue("Cost", out frmTaskProperties dialog);
            v.WithDialog<frm_itemSelector>(() => ((Button)dialog.Controls.Find("btn_SelectSpecificParamater", true)[0]).PerformClick(), picker =>
            {
                TreeView centres = (TreeView)picker.Controls.Find("trv_CostCentres", true)[0];
                centres.SelectedNode = centres.Nodes[0].Nodes[0].Nodes[0];
                ((Button)picker.Controls.Find("btn_ok", true)[0]).PerformClick();
            });
            Assert.Equal("Site crew", v.Ui(() => dialog.Controls.Find("txt_Paramater", true)[0].Text));
            v.Ui(() => ((Button)dialog.Controls.Find("btn_Apply", true)[0]).PerformClick());
            Assert.True(applied.WaitOne(30000));
            Assert.Contains(VH.GetTaskDataByMirilioID(41).DataSlots, s => (s as TaskPropertyQueryResult_Cost)?.ValSymPair.Value == 3000);
        }

        /// <summary>The project has task user fields but no milestone ones; the picker offers the task fields only.</summary>
        [Fact]
        public void OffersOnlyTheProjectsUserFieldsForTheNodeCells()
        {
            System.Threading.WaitHandle closed = AddTaskValue("User defined field", out frmTaskProperties dialog);
            v.Ui(() =>
            {
                ComboBox sources = (ComboBox)dialog.Controls.Find("cbo_Source", true)[0];
                sources.SelectedItem = sources.Items.Cast<object>().First(i => ViewerFixture.Get<string>(i, "Text") == "Task");
                typeof(frmTaskProperties).GetMethod("cbo_Source_SelectionChangeCommitted", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(dialog, new object[] { sources, System.EventArgs.Empty });
            });
            string[] offered = null;
            v.WithDialog<frm_itemSelector>(() => ((Button)dialog.Controls.Find("btn_SelectSpecificParamater", true)[0]).PerformClick(), picker =>
            {
                offered = ((ListView)picker.Controls.Find("lsv_UDF", true)[0]).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                ((Button)picker.Controls.Find("btn_cancel", true)[0]).PerformClick();
            });
            v.Ui(() => ((Button)dialog.Controls.Find("Btn_Close", true)[0]).PerformClick());
            Assert.True(closed.WaitOne(30000));
            Assert.Equal(new[] { "Crew size" }, offered);
        }
    }

    [Collection("viewer")]
    public class OpensTheImageAndShapeManagersAndTheMessageLogTest : ViewerTest
    {
        public OpensTheImageAndShapeManagersAndTheMessageLogTest(ViewerFixture fixture) : base(fixture) { }

        [Fact]
        public void OpensTheImageAndShapeManagersAndTheMessageLog()
        {
            v.WithDialog<frm_ImageManager>(() => v.Click("toolStripUpper", "tsBtnImages"), images => ((Button)images.Controls.Find("btn_Cancel", true)[0]).PerformClick());
            bool shapesChanged = false;
            v.Ui(() => VH.ShapeSetChanged += (s, e) => shapesChanged = true);
            v.WithDialog<Frm_ShapeList>(() => v.Click("toolStripUpper", "tsbtn_shapeManager"), shapes =>
                typeof(Frm_ShapeList).GetMethod("btn_Ok_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(shapes, new object[] { null, System.EventArgs.Empty }));
            Assert.True(shapesChanged);
            v.Click("toolStripLower", "tsb_Log");
            frm_MessageLog log = v.Ui(() => Application.OpenForms.OfType<frm_MessageLog>().Single());
            Assert.True(v.Ui(() => log.Visible));
            Assert.NotEqual(0, v.Ui(() => ((ListView)log.Controls.Find("lsv_log", true)[0]).Items.Count));
            v.Ui(() => log.Close());
        }
    }

    [Collection("viewer")]
    public class ChangingShapesAfterARefreshThatFoundNoTasksTest : ViewerTest
    {
        public ChangingShapesAfterARefreshThatFoundNoTasksTest(ViewerFixture fixture) : base(fixture) { }

        [Fact]
        public void ChangingShapesAfterARefreshThatFoundNoTasks()
        {
            List<XElement> tasks = v.Project.Root.Descendants().Where(x => x.Name == "Task" || x.Name == "Milestone").ToList();
            XName[] names = tasks.Select(x => x.Name).ToArray();
            try
            {
                tasks.ForEach(x => x.Name = "Hidden");
                v.Click("toolStripLower", "tsb_Data");
                v.WithDialog<Frm_ShapeList>(() => v.Click("toolStripUpper", "tsbtn_shapeManager"), shapes =>
                    typeof(Frm_ShapeList).GetMethod("btn_Ok_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(shapes, new object[] { null, System.EventArgs.Empty }));
            }
            finally
            {
                for (int i = 0; i < tasks.Count; i++) tasks[i].Name = names[i];
                v.Click("toolStripLower", "tsb_Data");
            }
            Assert.Equal("Site works - Foundations", VH.GetTaskDataByMirilioID(42).BarAndTaskName);
        }
    }

    [Collection("viewer")]
    public class ATaskGetsNoShapeFromAShapesFolderWithNoLibraryTest : ViewerTest
    {
        public ATaskGetsNoShapeFromAShapesFolderWithNoLibraryTest(ViewerFixture fixture) : base(fixture) { }

        /// <summary>A shapes folder that holds no library loads none; a task then gets no shape, which the drawing skips.</summary>
        [Fact]
        public void ATaskGetsNoShapeFromAShapesFolderWithNoLibrary()
        {
            string folder = Path.Combine(Path.GetTempPath(), "pn3shapes-" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(folder);
            const System.Reflection.BindingFlags Own = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
            Assert.Null(v.Ui(() =>
            {
                PNShapeManager shapes = new PNShapeManager(VH, false);
                typeof(PNShapeManager).GetMethod("loadShapeLibraries", Own).Invoke(shapes, new object[] { folder });
                return typeof(PNShapeManager).GetMethod("GetShapeForType", Own).Invoke(shapes, new object[] { VH.GetTaskDataByMirilioID(42) });
            }));
        }
    }

    [Collection("viewer")]
    public class AResizedCheckBoxTellsItsResizeHandlersTest : ViewerTest
    {
        public AResizedCheckBoxTellsItsResizeHandlersTest(ViewerFixture fixture) : base(fixture) { }

        /// <summary>A link category box widened by hand sizes itself back to its panel; each change reaches the Resize handlers.</summary>
        [Fact]
        public void AResizedCheckBoxTellsItsResizeHandlers()
        {
            int resizes = v.Ui(() =>
            {
                CheckBox box = v.Main.Controls.Find("LCC_1_Logic", true).OfType<CheckBox>().Single();
                int n = 0;
                EventHandler count = (s, e) => n++;
                box.Resize += count;
                box.Width += 20;
                box.Resize -= count;
                return n;
            });
            Assert.NotEqual(0, resizes);
        }
    }

    [Collection("viewer")]
    public class AnImageNumberPastTheLoadedImagesGivesTheUnknownImageTest : ViewerTest
    {
        public AnImageNumberPastTheLoadedImagesGivesTheUnknownImageTest(ViewerFixture fixture) : base(fixture) { }

        /// <summary>A collection of 100 entries loads its first 99 images; number 100 shows the unknown image.</summary>
        [Fact]
        public void AnImageNumberPastTheLoadedImagesGivesTheUnknownImage()
        {
            string file = Path.Combine(Path.GetTempPath(), "pn3images-" + Guid.NewGuid().ToString("N") + ".dic");
            File.WriteAllText(file, "[DESCRIPTION]\tHundred\n[GUID]\t" + Guid.NewGuid() + "\n" + string.Concat(Enumerable.Range(1, 100).Select(n => "Image " + n + "\t/nowhere/" + n + ".png\n")));
            Type collection = typeof(PN3).Assembly.GetType("PowerNet3.DisplayImageCollection");
            object images = Activator.CreateInstance(collection, true);

            Assert.True(v.Ui(() => (bool)collection.GetMethod("Load", new[] { typeof(string) }).Invoke(images, new object[] { file })));
            Assert.NotNull(v.Ui(() => collection.GetMethod("GetImageByindex").Invoke(images, new object[] { 100 })));
        }
    }

    [Collection("viewer")]
    public class CreateViewReportsWhatIsMissingTest : ViewerTest
    {
        public CreateViewReportsWhatIsMissingTest(ViewerFixture fixture) : base(fixture) { }

        [Fact]
        public void CreateViewReportsWhatIsMissing()
        {
            List<ViewHandler.CreateViewReturnConstants> results = v.Ui(() =>
            {
                List<ViewHandler.CreateViewReturnConstants> r = new List<ViewHandler.CreateViewReturnConstants>();
                ViewHandler handler = new ViewHandler();
                r.Add(handler.CreateView(ViewHandler.ViewType.LiveProjectView, new List<TaskBaseData>(), new List<LinkData>()));
                HostApplication app = new HostApplication();
                handler.SetApplication(app);
                r.Add(handler.CreateView(ViewHandler.ViewType.LiveProjectView, new List<TaskBaseData>(), new List<LinkData>()));
                HostProject project = (HostProject)app.Projects.Open(v.Project.FileName);
                project.Root.Elements("View").Remove();
                r.Add(handler.CreateView(ViewHandler.ViewType.LiveProjectView, new List<TaskBaseData>(), new List<LinkData>()));
                project.Root.Add(new XElement("View", new XAttribute("id", 2), new XAttribute("type", 0)));
                project.Root.Descendants("Task").Remove();
                project.Root.Descendants("Milestone").Remove();
                r.Add(handler.CreateView(ViewHandler.ViewType.LiveProjectView, new List<TaskBaseData>(), new List<LinkData>()));
                return r;
            });
            Assert.Equal(new[] { ViewHandler.CreateViewReturnConstants.APPLICATIONNOTOPEN, ViewHandler.CreateViewReturnConstants.PROJECTNOTOPEN,
                ViewHandler.CreateViewReturnConstants.VIEWNOTOPEN, ViewHandler.CreateViewReturnConstants.NOTASKS }, results.ToArray());
        }
    }
}
