using System.IO;
using System.Linq;
using System.Xml.Linq;
using TeamplanHost;
using Xunit;

namespace AddIn.Tests
{
    public class LoaderTests
    {
        static string Sample => Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Sample.project.xml");

        [Fact]
        public void LoadAddInCreatesTheAddInTypeOfTheLibraryAndStartsItWithTheApplication()
        {
            HostApplication app = new HostApplication();

            IGarbelioAPPAddIn addIn = Program.Start(app, typeof(TestAddIn).Assembly.Location);

            Assert.Equal(typeof(TestAddIn).FullName, addIn.GetType().FullName);
            Assert.Same(app, addIn.GetType().GetField("Application").GetValue(addIn));
        }

        [Fact]
        public void LoadAddInGivesNullForALibraryWithoutAnAddIn()
        {
            Assert.Null(Program.Start(new HostApplication(), typeof(Teamplan.Application).Assembly.Location));
        }

        [Fact]
        public void IsExcludedDllSkipsTheInteropLibraryAndTheBidConSyncFolder()
        {
            string root = Path.GetTempPath();
            Assert.True(Module1.IsExcludedDll(Path.Combine(root, "AddIns", "CppInterface.dll")));
            Assert.True(Module1.IsExcludedDll(Path.Combine(root, "AddIns", "bidconsync", "Sync", "Tools.dll")));
            Assert.False(Module1.IsExcludedDll(Path.Combine(root, "AddIns", "BidConSyncOld", "Tools.dll")));
        }

        [Fact]
        public void HostRunsTheAddInOnTheProjectAndWritesTheResult()
        {
            string project = Path.Combine(Path.GetTempPath(), "AddInTests.project.xml");
            File.Copy(Sample, project, true);

            int exit = Program.Main(new[] { project, typeof(TestAddIn).Assembly.Location, "Trades" });

            Assert.Equal(0, exit);
            XDocument result = XDocument.Load(Path.ChangeExtension(project, ".out.xml"));
            Assert.Contains(result.Root.Elements("CodeLibrary"), l => (string)l.Attribute("name") == "Trades");
        }
    }
}
