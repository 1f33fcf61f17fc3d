using System.IO;
using TeamplanHost;
using Xunit;

namespace AddIn.Tests
{
    public class LoaderTests
    {
        [Fact]
        public void LoadAddInCreatesTheAddInTypeOfTheLibraryAndStartsItWithTheApplication()
        {
            HostApplication app = new HostApplication();

            // The test library's own file serves as the add-in library.
            IGarbelioAPPAddIn addIn = Program.Start(app, typeof(TestAddIn).Assembly.Location);

            Assert.Equal(typeof(TestAddIn).FullName, addIn.GetType().FullName);
            // The IUnknown handoff must deliver the very HostApplication object, not a wrapper.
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
            // Folders match regardless of case but whole: BidConSyncOld is not skipped.
            Assert.False(Module1.IsExcludedDll(Path.Combine(root, "AddIns", "BidConSyncOld", "Tools.dll")));
        }
    }
}
