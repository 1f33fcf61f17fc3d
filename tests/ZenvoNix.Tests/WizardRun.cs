using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TeamplanHost;

namespace ZenvoNix.Tests
{
    /// <summary>
    /// Starts the EVA Reporter in the suite's stand-in host on a copy of a project file and works
    /// the wizard from inside its own modal loop. Message boxes are answered with the button named
    /// in Answer and their texts are kept in Messages.
    /// </summary>
    sealed class WizardRun
    {
        public readonly List<string> Messages = new List<string>();
        public string Answer = "OK";
        /// <summary>The file name typed into a file dialog, which is then saved.</summary>
        public string FileName;
        public readonly HostProject Project;
        public readonly string ProjectFile;

        public WizardRun(string projectFile = "EVA.project.xml")
        {
            string dir = Path.Combine(Path.GetTempPath(), "ZenvoNixTests");
            Directory.CreateDirectory(dir);
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.project.xml"))
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)), true);
            ProjectFile = Path.Combine(dir, projectFile);
            My.MySettings.Settings.Default.Reset();
            var app = new HostApplication();
            Project = (HostProject)app.Projects.Open(ProjectFile);
            var addIn = (ReportWizard)Program.Start(app, typeof(ReportWizard).Assembly.Location);
            this.addIn = addIn;
        }

        readonly ReportWizard addIn;

        /// <summary>Opens the wizard as the suite does and runs drive once it shows; the wizard is closed after.</summary>
        public void Run(Action<frm_Wizard> drive)
        {
            Exception failure = null;
            var timer = new Timer { Interval = 100 };
            bool driven = false;
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is frm_Wizard) && f.Visible);
                if (box != null)
                {
                    Messages.Add(box.Text + ": " + box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(box));
                    ComboBox name = Controls(box).OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle != ComboBoxStyle.DropDownList);
                    if (name != null && FileName != null)
                        name.Text = FileName;
                    Button button = Controls(box).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == Answer) ?? Controls(box).OfType<Button>().First();
                    button.PerformClick();
                    return;
                }
                frm_Wizard wizard = mod_settings.c_frm_Wizard;
                if (driven || wizard == null || !wizard.Visible)
                    return;
                driven = true;
                // Driven after this tick returns, so the timer keeps answering message boxes.
                wizard.BeginInvoke(new Action(() =>
                {
                    try
                    {
                        drive(wizard);
                    }
                    catch (Exception ex)
                    {
                        failure = ex;
                    }
                    wizard.Close();
                }));
            };
            timer.Start();
            addIn.Execute("");
            timer.Stop();
            if (failure != null)
                throw new Exception("drive failed", failure);
        }

        static IEnumerable<Control> Controls(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
    }
}
