using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CsvConsumerExample;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.FrameApplication;
using Siemens.Automation.ObjectFrame;

namespace Siemens.Welrator.Hmi.WinCCIDB.CSV.Tests
{
    /// <summary>Drives the sample host as a user would: opens editors, finds controls, answers modal windows.</summary>
    internal static class Ui
    {
        public static SampleHost Host()
        {
            SampleHost host = new SampleHost();
            host.Show();
            Application.DoEvents();
            return host;
        }

        /// <summary>Opens the object's editors and returns their views, in the order the command showed them.</summary>
        public static List<Control> Open(SampleHost host, ICoreObject coreObject)
        {
            int before = host.Editors.Tabs.TabPages.Count;
            host.Open(coreObject);
            Application.DoEvents();
            return host.Editors.Tabs.TabPages.Cast<TabPage>().Skip(before).Select(p => p.Controls[0]).ToList();
        }

        public static T Attributes<T>(ICoreObject coreObject) => (T)coreObject.GetAttributeSet(typeof(T));

        public static T Find<T>(Control root, string name) where T : Control => (T)root.Controls.Find(name, true).Single();

        /// <summary>The column browser's grid on the target configuration tab.</summary>
        public static DataGridView Grid(Control view) => Find<Control>(view, "CSVColumnBrowserPanel").Controls[0].Controls.OfType<DataGridView>().Single();

        /// <summary>A new empty folder.</summary>
        public static string Folder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "csvtest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>Adds a listener twice and removes it once: the adapter tells it once of a change, and not after its removal.</summary>
        public static void TellsAListenerOnce(IPropertyAdapter adapter, Action change)
        {
            int told = 0;
            EventHandler<PropertyAdapterUpdateEventArgs> listener = (sender, e) => told++;
            adapter.PropertyChanged += listener;
            adapter.PropertyChanged += listener;
            change();
            Xunit.Assert.Equal(1, told);
            adapter.PropertyChanged -= listener;
            change();
            Xunit.Assert.Equal(1, told);
        }

        /// <summary>Runs the trigger; each modal window of type T it opens is handed to the handler, then closed.</summary>
        public static void WhileModal<T>(Action trigger, Action<T> handle) where T : Form
        {
            HashSet<T> seen = new HashSet<T>();
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (T form in Application.OpenForms.OfType<T>().Where(f => f.Modal && f.Visible && seen.Add(f)).ToList())
                    {
                        handle(form);
                        if (form.Visible && form.DialogResult == DialogResult.None)
                        {
                            form.Close();
                        }
                    }
                };
                timer.Start();
                trigger();
            }
            Xunit.Assert.NotEmpty(seen);
        }
    }
}

namespace Siemens.Welrator.Hmi.WinCCIDB.CSV.Tests
{
    internal static class ErrorShown
    {
        /// <summary>The validation error that the control's registered error provider shows.</summary>
        public static string At(Control control)
        {
            var providers = (System.Collections.IDictionary)typeof(Siemens.Automation.UI.Controls.ErrorProvider)
                .GetField("s_Providers", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
            return ((ErrorProvider)providers[control]).GetError(control);
        }
    }
}
