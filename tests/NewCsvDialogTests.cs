/*
 * Tests of the New CSV file dialog, opened from the connection's target tab. WithDialog sets the
 * consumer's CSV folder and presses NewCSVFileButton. It runs fill while the dialog is modal, then
 * runs then while the host is still alive. The tests cover editing the column list, the bytes
 * written for each encoding, the rules that enable OK and Add, and refusing an existing file or a
 * missing folder.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Siemens.Automation.UI.Controls;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Xunit;

namespace Siemens.Welrator.Hmi.WinCCIDB.CSV.Tests
{
    public class NewCsvDialogTests
    {
        /// <summary>Opens the connection's target tab with the consumer's CSV folder set, and presses "New CSV file".</summary>
        private static void WithDialog(string folder, Action<DialogWindow> fill, Action<CsvConsumerExample.SampleHost, Control> then = null)
        {
            using (var host = Ui.Host())
            {
                ((ICSVConsumerData)host.Consumer.GetAttributeSet(typeof(ICSVConsumerData))).CSVPath = folder;
                Control view = Ui.Open(host, host.Connection)[0];
                Ui.WhileModal<DialogWindow>(Ui.Find<Siemens.Automation.UI.Controls.Button>(view, "NewCSVFileButton").PerformClick, fill);
                // then is optional. It runs inside the using block, so its checks on the model and
                // the grid happen before the host is disposed.
                then?.Invoke(host, view);
            }
        }

        private static void AddColumn(DialogWindow dialog, string name)
        {
            // Sets the name box and presses Add, so an empty name tests the dialog's default
            // column entry.
            Ui.Find<Siemens.Automation.UI.Controls.TextBox>(dialog, "ColumnNameTextBox").Text = name;
            Ui.Find<Siemens.Automation.UI.Controls.Button>(dialog, "AddButton").PerformClick();
        }

        /// <summary>
        /// Returns the list items as shown, each with its position prefix such as "1:   Pressure".
        /// </summary>
        private static string[] Columns(DialogWindow dialog) => Ui.Find<Siemens.Automation.UI.Controls.ListBox>(dialog, "ColumnListBox").Items.Cast<string>().ToArray();

        [Fact]
        public void CreateWritesTheHeaderAndChoosesTheFile()
        {
            string folder = Ui.Folder();
            WithDialog(folder, dialog =>
            {
                AddColumn(dialog, "Temperature");
                // The empty name still adds an entry, which ends up at index 1 between the two
                // named columns.
                AddColumn(dialog, "");
                AddColumn(dialog, "Pressure");
                var list = Ui.Find<Siemens.Automation.UI.Controls.ListBox>(dialog, "ColumnListBox");
                // Index 1 is the entry from the empty name, so removing it leaves Temperature,
                // Pressure.
                list.SelectedIndex = 1;
                Ui.Find<Siemens.Automation.UI.Controls.Button>(dialog, "RemoveButton").PerformClick();
                // Index 1 is now Pressure, and Up moves it first. The numbering is rewritten to 1
                // and 2.
                list.SelectedIndex = 1;
                Ui.Find<Siemens.Automation.UI.Controls.Button>(dialog, "UpButton").PerformClick();
                Assert.Equal(new[] { "1:   Pressure", "2:   Temperature" }, Columns(dialog));
                Ui.Find<Siemens.Automation.UI.Controls.ComboBox>(dialog, "EncodingComboBox").SelectedItem = "UTF-8";
                Ui.Find<Siemens.Automation.UI.Controls.TextBox>(dialog, "FileNameTextBox").Text = "plant.csv";
                dialog.OkButton.PerformClick();
            }, (host, view) =>
            {
                string separator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
                // With UTF-8 chosen, the file starts with the three-byte byte order mark. The
                // header follows, joined by the current culture's list separator and ended by
                // Environment.NewLine.
                byte[] expected = new byte[] { 0xEF, 0xBB, 0xBF }.Concat(Encoding.UTF8.GetBytes("Pressure" + separator + "Temperature" + Environment.NewLine)).ToArray();
                Assert.Equal(expected, File.ReadAllBytes(Path.Combine(folder, "plant.csv")));
                Assert.Equal("plant.csv", ((ICSVConsumerConnectionData)host.Consumer.GetAttributeSet(typeof(ICSVConsumerConnectionData))).CsvFileName);
                // The grid of the target tab lists the new file's columns in order, followed by
                // its "Add new column" row.
                Assert.Equal(new[] { "Pressure", "Temperature", "Add new column" }, TargetConfigurationTests.GridColumnNames(view));
            });
        }

        [Fact]
        public void AnsiFileIsWrittenInTheAnsiCodePage()
        {
            string folder = Ui.Folder();
            WithDialog(folder, dialog =>
            {
                AddColumn(dialog, "Größe");
                Ui.Find<Siemens.Automation.UI.Controls.TextBox>(dialog, "FileNameTextBox").Text = "ansi.csv";
                dialog.OkButton.PerformClick();
            }, (host, view) => Assert.Equal(new[] { "Größe", "Add new column" }, TargetConfigurationTests.GridColumnNames(view)));
            // No encoding is picked, and the file is expected in code page 1252 with no byte order
            // mark. The check runs after the host is disposed, because the file stays on disk.
            Assert.Equal(Encoding.GetEncoding(1252).GetBytes("Größe" + Environment.NewLine), File.ReadAllBytes(Path.Combine(folder, "ansi.csv")));
        }

        [Fact]
        public void CreateNeedsAColumnAndACsvOrTxtNameOfMoreThanFourCharacters()
        {
            WithDialog(Ui.Folder(), dialog =>
            {
                var fileName = Ui.Find<Siemens.Automation.UI.Controls.TextBox>(dialog, "FileNameTextBox");
                fileName.Text = "a.csv";
                // A valid name alone does not enable OK, because at least one column is needed.
                Assert.False(dialog.OkButton.Enabled);
                AddColumn(dialog, "");
                Assert.Equal(new[] { "1:   SpalteNr  1" }, Columns(dialog));
                Assert.True(dialog.OkButton.Enabled);
                // ".txt" has the right extension but only four characters, so OK is disabled
                // again.
                fileName.Text = ".txt";
                Assert.False(dialog.OkButton.Enabled);
                fileName.Text = "a.doc";
                Assert.False(dialog.OkButton.Enabled);
                fileName.Text = "a.txt";
                Assert.True(dialog.OkButton.Enabled);
                // With the entry above, this loop makes 80 entries in all, after which Add is
                // expected to be disabled.
                for (int i = 1; i < 80; i++)
                {
                    AddColumn(dialog, "c" + i);
                }
                Assert.False(Ui.Find<Siemens.Automation.UI.Controls.Button>(dialog, "AddButton").Enabled);
            });
        }

        [Fact]
        public void ExistingFileOrMissingFolderIsRefused()
        {
            string folder = Ui.Folder();
            File.WriteAllText(Path.Combine(folder, "plant.csv"), "old");
            string message = null;
            WithDialog(folder, dialog =>
            {
                AddColumn(dialog, "A");
                Ui.Find<Siemens.Automation.UI.Controls.TextBox>(dialog, "FileNameTextBox").Text = "plant.csv";
                // The existing file makes OK show a message box. DialogResult stays None, so the
                // dialog does not close.
                Ui.WhileModal<MessageBoxWindow>(dialog.OkButton.PerformClick, form => message = form.Heading);
                Assert.Equal(DialogResult.None, dialog.DialogResult);
            });
            Assert.Equal("A file with the same name already exists.", message);
            // The existing file keeps its old content.
            Assert.Equal("old", File.ReadAllText(Path.Combine(folder, "plant.csv")));

            string missing = Path.Combine(folder, "missing");
            MessageBoxWindow refused = null;
            using (var host = Ui.Host())
            {
                ((ICSVConsumerData)host.Consumer.GetAttributeSet(typeof(ICSVConsumerData))).CSVPath = missing;
                Control view = Ui.Open(host, host.Connection)[0];
                // With a folder that does not exist, the button shows the refusal message instead
                // of the dialog.
                Ui.WhileModal<MessageBoxWindow>(Ui.Find<Siemens.Automation.UI.Controls.Button>(view, "NewCSVFileButton").PerformClick, form => refused = form);
            }
            Assert.Equal("Connection refused:", refused.Heading);
            Assert.StartsWith("Data Source=" + missing + ";is not a valid path.", refused.MessageText);
        }
    }
}
