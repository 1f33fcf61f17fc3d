// Stands in for the suite (Teamplan), the scheduling program that loads add-ins: it opens a project file and runs one add-in on it.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using AddIn;

namespace TeamplanHost
{
    public static class Program
    {
        /// <summary>
        /// TeamplanHost.exe project-file add-in-dll [function_data]: loads the add-in as the suite
        /// does, runs it on the project, then writes the project as it stands to project-file.out.xml.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: TeamplanHost.exe <project-file> <add-in dll> [function_data]");
                return 2;
            }
            // An error on the add-in's UI thread is reported and the suite runs on (Mono would
            // otherwise end the message loop and close every window).
            Application.ThreadException += (s, e) => Console.Error.WriteLine(e.Exception);
            HostApplication app = new HostApplication();
            app.Projects.Open(args[0]);
            IGarbelioAPPAddIn addIn;
            try
            {
                addIn = Start(app, Path.GetFullPath(args[1]));
            }
            catch (Exception e) when (e is IOException || e is BadImageFormatException)
            {
                Console.Error.WriteLine("TeamplanHost: cannot load " + args[1] + ": " + e.Message);
                return 1;
            }
            if (addIn == null)
            {
                Console.Error.WriteLine("TeamplanHost: no add-in started from " + args[1]);
                return 1;
            }
            addIn.Load();
            addIn.Execute(args.Length > 2 ? args[2] : "");
            // Like the suite, the host runs on while a window the add-in opened is shown.
            while (Application.OpenForms.Cast<Form>().Any(f => f.Visible))
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            if (app.ActiveProject is HostProject project)
            {
                string output = Path.ChangeExtension(project.FileName, ".out.xml");
                project.SaveAs(output);
                Console.WriteLine("TeamplanHost: project written to " + output);
            }
            return 0;
        }

        /// <summary>
        /// Skips the libraries the suite never loads as add-ins, then hands the add-in the
        /// application's IUnknown through the loader, as the suite's native side does.
        /// </summary>
        public static unsafe IGarbelioAPPAddIn Start(HostApplication app, string dll)
        {
            if (Module1.IsExcludedDll(dll))
            {
                return null;
            }
            // The add-in's own libraries lie beside it, not beside the suite.
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                string beside = Path.Combine(Path.GetDirectoryName(dll), new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(beside) ? Assembly.LoadFrom(beside) : null;
            };
            IntPtr unknown = Marshal.GetIUnknownForObject(app);
            try
            {
                return Module1.LoadAddIn(dll, (IUnknown*)unknown);
            }
            finally
            {
                Marshal.Release(unknown);
            }
        }
    }
}
