/*
 * Tests of the connection's target tab. The file combo lists the .csv and .txt files in the
 * consumer's folder. Picking one fills the grid from its header line, and clicking a grid row maps
 * the connection to that column. HostWithFiles writes the files, GridColumnNames reads back the
 * grid, and ClickGridRow raises a cell click through reflection. WaitForExitCode lets the lock
 * test poll a helper process.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.UI.Controls;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Xunit;

namespace Siemens.Welrator.Hmi.WinCCIDB.CSV.Tests
{
    public class TargetConfigurationTests
    {
        /// <summary>
        /// Header lines are joined with the current culture's list separator, the same one the
        /// dialog tests expect in written headers.
        /// </summary>
        private static readonly string s_Separator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;

        /// <summary>A host whose consumer's CSV folder holds these files (name, content).</summary>
        private static CsvConsumerExample.SampleHost HostWithFiles(out string folder, params string[] files)
        {
            var host = Ui.Host();
            folder = Ui.Folder();
            // files holds name and content pairs. With an odd count, files[i + 1] throws for the
            // last name.
            for (int i = 0; i < files.Length; i += 2)
            {
                // UTF8Encoding(false) writes no byte order mark, which the UTF-8 check box test
                // contrasts with a file that has one.
                File.WriteAllText(Path.Combine(folder, files[i]), files[i + 1], new UTF8Encoding(false));
            }
            ((ICSVConsumerData)host.Consumer.GetAttributeSet(typeof(ICSVConsumerData))).CSVPath = folder;
            // The caller owns the host and must dispose it, as the tests do with using.
            return host;
        }

        internal static string[] GridColumnNames(Control view) =>
            Ui.Grid(view).Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[0].Value)).ToArray();

        internal static void ClickGridRow(Control view, int row)
        {
            DataGridView grid = Ui.Grid(view);
            // DataGridView has no public way to raise a cell click, so the protected OnCellClick
            // is invoked for column 0 of the given row.
            typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, row) });
        }

        [Fact]
        public void PickFileThenColumnMapsTheConnection()
        {
            // The space before "Pressure" and the file other.dat check that names are trimmed and
            // that other extensions are not listed.
            using (var host = HostWithFiles(out string folder, "plant.csv", "Temperature" + s_Separator + " Pressure\n1" + s_Separator + "2\n", "notes.txt", "Level\n", "other.dat", "x\n"))
            {
                Control view = Ui.Open(host, host.Connection)[0];
                var files = Ui.Find<Siemens.Automation.UI.Controls.ComboBox>(view, "CSVFileNameComboBox");
                // Items are sorted because the test asserts only which files are listed, not their
                // order.
                Assert.Equal(new[] { "notes.txt", "plant.csv" }, files.Items.Cast<string>().OrderBy(s => s));

                files.SelectedItem = "plant.csv";
                Assert.Equal("plant.csv", Ui.Attributes<ICSVConsumerConnectionData>(host.Consumer).CsvFileName);
                Assert.Equal(new[] { "Temperature", "Pressure", "Add new column" }, GridColumnNames(view));
                // The file is rewritten with a third column. The setting change below is expected
                // to make the grid show it without reselecting the file.
                File.WriteAllText(Path.Combine(folder, "plant.csv"), "Temperature" + s_Separator + "Pressure" + s_Separator + "Flow\n");
                host.Settings.SetSetting("_PREDEFINED/LANGUAGE/CURRENT_GUI_LANGUAGE");
                Assert.Equal(new[] { "Temperature", "Pressure", "Flow", "Add new column" }, GridColumnNames(view));

                // Row 1 is Pressure, and clicking it maps the connection to that column with
                // string type.
                ClickGridRow(view, 1);
                Assert.Equal("Pressure", Ui.Attributes<IColumnName>(host.Connection).ColumnName);
                Assert.Equal("OLE/Binary Automation string (VT_BSTR)", Ui.Attributes<IDataType>(host.Connection).DataType);

                // the tab becomes visible again: the connection takes the column's name
                TabControl tabs = host.Editors.Tabs;
                // Switching to tab 1 and back to tab 0 is what the next assertions need.
                tabs.SelectedIndex = 1;
                tabs.SelectedIndex = 0;
                Assert.Equal("Pressure", Ui.Attributes<ICoreAttributes>(host.Connection).Name);
                Assert.Equal(ActiveConsumerView.RuntimeValues, Ui.Attributes<IActiveConsumer>(host.Connection).ActiveConsumer);
            }
        }

        [Fact]
        public void Utf8BoxShowsWhetherTheFileStartsWithAByteOrderMark()
        {
            using (var host = HostWithFiles(out string folder, "plain.csv", "A\n"))
            {
                File.WriteAllText(Path.Combine(folder, "bom.csv"), "A\n", new UTF8Encoding(true));
                Control view = Ui.Open(host, host.Connection)[0];
                var files = Ui.Find<Siemens.Automation.UI.Controls.ComboBox>(view, "CSVFileNameComboBox");
                var utf8 = Ui.Find<Siemens.Automation.UI.Controls.CheckBox>(view, "UtfFileFormatCheckBox");
                files.SelectedItem = "bom.csv";
                Assert.True(utf8.Checked);
                // The box only shows what was read from the file, and the user cannot change it.
                Assert.False(utf8.Enabled);
                files.SelectedItem = "plain.csv";
                Assert.False(utf8.Checked);
            }
        }

        [Fact]
        public void FileLockedByAnotherProcessIsRefused()
        {
            using (var host = HostWithFiles(out string folder, "locked.csv", "A\n"))
            using (Process holder = Process.Start(new ProcessStartInfo("flock", "\"" + Path.Combine(folder, "locked.csv") + "\" sleep 30") { UseShellExecute = false }))
            {
                try
                {
                    DateTime until = DateTime.Now.AddSeconds(10);
                    // flock -n exits with 0 only while it can take the lock at once. The empty
                    // loop waits until the holder has the lock, or until 10 seconds have passed.
                    while (Process.Start(new ProcessStartInfo("flock", "-n \"" + Path.Combine(folder, "locked.csv") + "\" true") { UseShellExecute = false }).WaitForExitCode() == 0
                        && DateTime.Now < until)
                    {
                    }
                    Control view = Ui.Open(host, host.Connection)[0];
                    var files = Ui.Find<Siemens.Automation.UI.Controls.ComboBox>(view, "CSVFileNameComboBox");
                    MessageBoxWindow message = null;
                    Ui.WhileModal<MessageBoxWindow>(() => files.SelectedItem = "locked.csv", form => message = form);
                    Assert.Equal("locked.csv is in use by another process.", message.Heading);
                    // The refused file is not stored as the connection's file name.
                    Assert.Equal("", Ui.Attributes<ICSVConsumerConnectionData>(host.Consumer).CsvFileName);
                }
                finally
                {
                    // Killing the holder ends its lock even when an assertion above fails.
                    holder.Kill();
                }
            }
        }

        [Fact]
        public void ClosedViewIsNoLongerRefreshedBySettingChanges()
        {
            using (var host = HostWithFiles(out string folder, "plant.csv", "A\n"))
            {
                Control view = Ui.Open(host, host.Connection)[0];
                Ui.Find<Siemens.Automation.UI.Controls.ComboBox>(view, "CSVFileNameComboBox").SelectedItem = "plant.csv";
                DataGridView grid = Ui.Grid(view);
                // The view is disposed before the setting change, and its grid is expected to have
                // no rows afterwards.
                view.Dispose();
                host.Settings.SetSetting("_PREDEFINED/LANGUAGE/CURRENT_GUI_LANGUAGE");
                Assert.Empty(grid.Rows);
            }
        }

        [Fact]
        public void NewFileWithoutLinkedConsumerIsRefused()
        {
            using (var host = Ui.Host())
            {
                ((CoreObject)host.Connection.GetParent().GetParent()).Link("Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.Consumer", null);
                Control view = Ui.Open(host, host.Connection)[0];
                MessageBoxWindow refused = null;
                Ui.WhileModal<MessageBoxWindow>(Ui.Find<Siemens.Automation.UI.Controls.Button>(view, "NewCSVFileButton").PerformClick, form => refused = form);
                Assert.Equal("Connection refused:", refused.Heading);
            }
        }

        [Fact]
        public void FolderWithoutCsvFilesOffersNothing()
        {
            using (var host = HostWithFiles(out string folder, "readme.md", "x"))
            {
                Control view = Ui.Open(host, host.Connection)[0];
                Assert.Empty(Ui.Find<Siemens.Automation.UI.Controls.ComboBox>(view, "CSVFileNameComboBox").Items);
                // Without a file the grid has no rows at all, not even the "Add new column" row.
                Assert.Empty(GridColumnNames(view));
            }
        }
    }

    internal static class ProcessExtensions
    {
        /// <summary>
        /// Blocks until the process ends, then returns its exit code. The lock test uses it in its
        /// polling condition.
        /// </summary>
        public static int WaitForExitCode(this Process process)
        {
            process.WaitForExit();
            return process.ExitCode;
        }
    }
}
