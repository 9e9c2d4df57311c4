using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ExportToVALNOREN_DALLELIN;
using LanreNex;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>A fresh temporary folder for each test, deleted after it.</summary>
    public abstract class TempFolderTest : IDisposable
    {
        protected readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "test-" + Guid.NewGuid())).FullName;

        public void Dispose() => Directory.Delete(dir, true);
    }

    /// <summary>
    /// Drives the program's forms as a user would: the package is written by the issuer stand-in,
    /// every modal dialog is answered, and private handlers are clicked by name.
    /// </summary>
    static class Ui
    {
        public static string Data => Path.Combine(Application.StartupPath, "data");

        /// <summary>Writes a fresh sample package for the mode and sets the station mode.</summary>
        public static void Package(int mode, int kits)
        {
            if (Directory.Exists(Data))
                foreach (var file in Directory.GetFiles(Data, "*", SearchOption.AllDirectories).Where(f => !f.EndsWith(".png") && !f.EndsWith(".TTF")))
                    File.Delete(file);
            CommonSettings.StationModuleMode = mode;
            // The open-file dialog starts on the desktop folder, which a new machine may lack.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
            var issuer = Assembly.LoadFrom(Path.Combine(Application.StartupPath, "PackageIssuer.exe"));
            issuer.EntryPoint.Invoke(null, new object[] { new[] { mode.ToString(), Application.StartupPath, kits.ToString() } });
        }

        /// <summary>
        /// Runs the action, answering each modal dialog with choose(its text) (OK by default) and an
        /// open-file dialog with file; returns the texts of the dialogs other than the file dialog.
        /// </summary>
        public static List<string> Answer(Action action, Func<string, DialogResult> choose = null, string file = null)
        {
            var seen = new List<string>();
            var answered = new HashSet<Form>();
            // Only the dialogs that the action opens are answered, not one that was open before it.
            var before = Application.OpenForms.Cast<Form>().ToList();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !before.Contains(f)).ToList())
                {
                    if (form.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) is FileDialog picker)
                    {
                        // The open-file dialog: type the chosen name and press Open.
                        if (answered.Add(form))
                        {
                            Get<ComboBox>(picker, "fileNameComboBox").Text = file;
                            form.BeginInvoke(new Action(Get<Button>(picker, "openSaveButton").PerformClick));
                        }
                        continue;
                    }
                    var text = form.Text + ": " + (form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form)
                               ?? string.Join(" ", form.Controls.Cast<Control>().Select(c => c.Text)));
                    seen.Add(text);
                    form.DialogResult = choose?.Invoke(text) ?? DialogResult.OK;
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return seen;
        }

        public static T Get<T>(object owner, string field)
        {
            var type = owner.GetType();
            while (type.GetField(field, BindingFlags.NonPublic | BindingFlags.Instance) == null) type = type.BaseType;
            return (T)type.GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static void Click(object owner, string handler) =>
            owner.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, new object[] { null, EventArgs.Empty });

        /// <summary>Picks a file in the row's open-file dialog and clicks the load button.</summary>
        public static List<string> Load(ucTaskPanel row, string button, string file, Func<string, DialogResult> choose = null) =>
            Answer(() => Click(row, button), choose, file);
    }
}
