using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using PowerNet3;
using TeamplanHost;
using Xunit;

namespace PowerNet3.Tests
{
    /// <summary>
    /// The viewer started by the stand-in host on the sample project, on its own UI thread with a
    /// fresh data folder; tests act on it through Ui.
    /// </summary>
    public sealed class ViewerFixture : IDisposable
    {
        public readonly HostProject Project;
        public Form Main;
        public readonly System.Collections.Generic.List<Exception> UiErrors = new System.Collections.Generic.List<Exception>();
        readonly Thread ui;

        public ViewerFixture()
        {
            string home = Path.Combine(Path.GetTempPath(), "pn3tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
            Directory.CreateDirectory(home);
            string sample = Path.Combine(home, "Network.project.xml");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Network.project.xml"), sample);
            HostApplication app = new HostApplication();
            Project = (HostProject)app.Projects.Open(sample);
            ManualResetEvent ready = new ManualResetEvent(false);
            Exception failure = null;
            ui = new Thread(() =>
            {
                // Mono's list box can throw from its focus handling when its items were rebound;
                // such errors are kept here instead of ending the test run.
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                Application.ThreadException += (s, e) => UiErrors.Add(e.Exception);
                try
                {
                    AddIn.IGarbelioAPPAddIn addIn = TeamplanHost.Program.Start(app, typeof(PN3).Assembly.Location);
                    addIn.Load();
                    addIn.Execute("");
                    Main = Application.OpenForms["frm_Main"];
                    Main.BeginInvoke((Action)(() => ready.Set()));
                }
                catch (Exception e)
                {
                    failure = e;
                    ready.Set();
                    return;
                }
                Application.Run(Main);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            if (!ready.WaitOne(60000) || failure != null) throw new Exception("the viewer did not open", failure);
        }

        public T Ui<T>(Func<T> f) => (T)Main.Invoke(f);

        public void Ui(Action a) => Main.Invoke(a);

        public T Find<T>(string name) where T : Control => Ui(() => (T)Main.Controls.Find(name, true)[0]);

        public void Click(string toolStrip, string item) => Ui(() => Find<ToolStrip>(toolStrip).Items[item].PerformClick());

        /// <summary>
        /// Opens a modal dialog without waiting for it, then acts on it once it shows. The handle
        /// is set once the caller's work after the dialog has finished.
        /// </summary>
        public WaitHandle WithDialog<TForm>(Action open, Action<TForm> use, bool closes = true) where TForm : Form
        {
            Exception failure = null;
            ManualResetEvent returned = new ManualResetEvent(false);
            Main.BeginInvoke((Action)(() =>
            {
                try { open(); }
                catch (Exception e) { failure = e; }
                finally { returned.Set(); }
            }));
            TForm dialog = null;
            for (int i = 0; i < 300 && dialog == null && failure == null; i++)
            {
                Thread.Sleep(100);
                dialog = Ui(() => Application.OpenForms.OfType<TForm>().LastOrDefault(f => f.Visible));
            }
            if (dialog == null) throw new Exception(typeof(TForm).Name + " did not open", failure);
            // Under Mono a dialog shows before its Load handler has run.
            Thread.Sleep(1000);
            Ui(() => { });
            Ui(() => use(dialog));
            // Under Mono the modal loop can run queued calls after the dialog hides and before
            // ShowDialog returns, so wait for the caller's own work after the dialog to finish.
            if (closes && !returned.WaitOne(30000)) throw new Exception(typeof(TForm).Name + " did not close");
            return returned;
        }

        /// <summary>
        /// A left click on the drawing area at a point of the unscrolled, unzoomed world: the
        /// pointer goes there, where the hit test reads it, and the button goes down and up.
        /// </summary>
        public void ClickAt(System.Drawing.Point world) => Ui(() =>
        {
            Control area = Find<Control>("PB_DrawingArea");
            Cursor.Position = area.PointToScreen(world);
            object[] click = { area, new MouseEventArgs(MouseButtons.Left, 1, world.X, world.Y, 0) };
            foreach (string handler in new[] { "PB_DrawingArea_MouseDown", "PB_DrawingArea_MouseUp" })
                typeof(frm_Main).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Main, click);
        });

        /// <summary>
        /// Whether the control lies whole inside its parent and no sibling above it covers it.
        /// </summary>
        public bool ShownWhole(Control c) => Ui(() => c.Width > 0 && c.Height > 0 && c.Parent.ClientRectangle.Contains(c.Bounds)
            && c.Parent.Controls.Cast<Control>().TakeWhile(o => o != c).All(o => !o.Visible || !o.Bounds.IntersectsWith(c.Bounds)));

        public XElement Element(int id) => Project.Root.Descendants().First(x => (int?)x.Attribute("id") == id);

        public static T Get<T>(object o, string name)
        {
            const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            Type t = o as Type ?? o.GetType();
            PropertyInfo p = t.GetProperty(name, Any);
            return (T)(p != null ? p.GetValue(o is Type ? null : o) : t.GetField(name, Any).GetValue(o is Type ? null : o));
        }

        public void Dispose()
        {
            Ui(() => Main.Close());
            ui.Join(30000);
        }
    }

    /// <summary>
    /// PN3 keeps one viewer per process, so the jobs share the one the host started, one after another.
    /// </summary>
    [CollectionDefinition("viewer")]
    public class ViewerCollection : ICollectionFixture<ViewerFixture> { }
}
