using AddIn;

namespace AddIn.Tests
{
    /// <summary>
    /// The smallest add-in: it keeps the application it is started with and, when run, adds a code
    /// library named after its function data to the active project.
    /// </summary>
    public class TestAddIn : IGarbelioAPPAddIn
    {
        public object Application;

        public void Load() { }

        public void ApplicationStart(object application) => Application = application;

        public void Execute(string function_data)
        {
            Teamplan.CodeLibrary library = ((Teamplan.Application)Application).ActiveProject.CodeLibrarys.Add();
            library.Name = function_data;
        }
    }
}
