/*
 * Tests of the archive settings on the connection's second tab. Each test sets the WinForms
 * controls by their names, then checks the control states and the attribute sets on host.Consumer
 * or host.Connection. The tests expect a chain of enabling. The archive check box enables the
 * entries, path and dedicated-name controls. A max-entries value then enables the three naming
 * radio buttons, and the dedicated-name box enables the file name type combo. One test checks the
 * property adapters of the views against a listener, using a change action for each adapter.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.ObjectFrame;
using Siemens.Welrator.Hmi.WinCCIDB.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Xunit;
using Controls = Siemens.Automation.UI.Controls;

namespace Siemens.Welrator.Hmi.WinCCIDB.CSV.Tests
{
    public class ArchiveSettingsTests
    {
        /// <summary>
        /// Element 1 of what Ui.Open returns for host.Connection, which every test here treats as
        /// the archive settings view.
        /// </summary>
        private static Control ArchiveTab(CsvConsumerExample.SampleHost host) => Ui.Open(host, host.Connection)[1];

        /// <summary>
        /// Setting Text alone is not enough for these tests. ValidateChildren raises the validation
        /// events of the child controls, and the tests expect the typed value in the model, or an
        /// error on the box, only after that step.
        /// </summary>
        private static void Type(Control view, string box, string text)
        {
            Ui.Find<Controls.TextBox>(view, box).Text = text;
            ((ContainerControl)view).ValidateChildren();
        }

        [Fact]
        public void ArchiveWithSerialNumberAndFileNameFromTag()
        {
            using (var host = Ui.Host())
            {
                string folder = Ui.Folder();
                // The folder is stored before the view is built, and the path box is then expected
                // to show it.
                Ui.Attributes<ICSVConsumerData>(host.Consumer).CSVPath = folder;
                Control view = ArchiveTab(host);
                var settings = Ui.Attributes<ICSVConsumerConnectionData>(host.Consumer);
                Assert.Equal(folder, Ui.Find<Controls.TextBox>(view, "ArchivePathTextBox").Text);

                Ui.Find<Controls.CheckBox>(view, "ArchiveFileatMaximumEntryCheckBox").Checked = true;
                // Typing "100" and validating must give MaxEntries 100 on the consumer.
                Type(view, "MaxEntriesTextBox", "100");
                Assert.Equal(100, Ui.Attributes<IMaxEntries>(host.Consumer).MaxEntries);
                var serial = Ui.Find<Controls.RadioButton>(view, "UseSerialNumberRadioButton");
                // The serial number option is enabled here only because a max-entries value was
                // typed above.
                Assert.True(serial.Enabled);
                serial.Checked = true;
                Assert.Equal(ArchiveFileNameGenerationOption.UseSerialNumber, settings.ArchiveFileNameGenerationEnum);

                Ui.Find<Controls.CheckBox>(view, "UseDedicatedFileNameCheckBox").Checked = true;
                var type = Ui.Find<Controls.ComboBox>(view, "SelectFileNameTypeComboBox");
                Assert.True(type.Enabled);
                // Choosing the tag entry maps the connection to a column "FileNameTag" of string
                // type and names it "FileNameTag (Tag)". It also changes the label text and
                // disables the custom name box.
                type.SelectedItem = Resources.CSV_UseFileNameFromWinccTagComboBoxIteamResX;
                Assert.Equal(Resources.CSV_UseFileNameFromWinccTagComboBoxIteamResX, settings.FileNameType);
                Assert.Equal("FileNameTag", Ui.Attributes<IColumnName>(host.Connection).ColumnName);
                Assert.Equal("FileNameTag (Tag)", Ui.Attributes<ICoreAttributes>(host.Connection).Name);
                Assert.Equal("OLE/Binary Automation string (VT_BSTR)", Ui.Attributes<IDataType>(host.Connection).DataType);
                Assert.Equal("Map the tag to:", Ui.Find<Controls.Label>(view, "CustomFileNameLabel").Text);
                Assert.False(Ui.Find<Controls.TextBox>(view, "CustomFileNameTextBox").Enabled);

                // The name is cleared so that the next step shows it being set again when tab 1 is
                // selected, along with the active consumer view.
                Ui.Attributes<ICoreAttributes>(host.Connection).Name = "";
                host.Editors.Tabs.SelectedIndex = 1;
                Assert.Equal(ActiveConsumerView.TagMapping, Ui.Attributes<IActiveConsumer>(host.Connection).ActiveConsumer);
                Assert.Equal("FileNameTag (Tag)", Ui.Attributes<ICoreAttributes>(host.Connection).Name);
            }
        }

        [Fact]
        public void ArchivingEnablesTheSettingsAndMaxEntriesTheFileNameOptions()
        {
            using (var host = Ui.Host())
            {
                Control view = ArchiveTab(host);
                var archive = Ui.Find<Controls.CheckBox>(view, "ArchiveFileatMaximumEntryCheckBox");
                string[] settings = { "MaxEntriesTextBox", "ArchivePathTextBox", "UseDedicatedFileNameCheckBox" };
                string[] options = { "UseCurrentDateandTimeRadioButton", "UseCurrentDateandSerialNoRadioButton", "UseSerialNumberRadioButton" };
                bool Enabled(string name) => Ui.Find<Control>(view, name).Enabled;

                // The predicate form of DoesNotContain passes only when no control in either list
                // is enabled before archiving is switched on.
                Assert.DoesNotContain(settings.Concat(options), Enabled);
                archive.Checked = true;
                Assert.All(settings, name => Assert.True(Enabled(name)));
                // Archiving alone leaves the naming options disabled, because they also need a
                // max-entries value.
                Assert.DoesNotContain(options, Enabled);
                Assert.False(Enabled("SelectFileNameTypeComboBox"));
                // A value of 1 is enough to enable all three naming options.
                Type(view, "MaxEntriesTextBox", "1");
                Assert.All(options, name => Assert.True(Enabled(name)));
                Ui.Find<Controls.CheckBox>(view, "UseDedicatedFileNameCheckBox").Checked = true;
                Assert.True(Enabled("SelectFileNameTypeComboBox"));
                // Unchecking archiving disables every control again, the combo included, even
                // though the dedicated-name box is still checked.
                archive.Checked = false;
                Assert.DoesNotContain(settings.Concat(options).Concat(new[] { "SelectFileNameTypeComboBox" }), Enabled);
            }
        }

        [Fact]
        public void MaxEntriesTakesOnlyAWholeNumberFromZeroToIntMax()
        {
            using (var host = Ui.Host())
            {
                Control view = ArchiveTab(host);
                Ui.Find<Controls.CheckBox>(view, "ArchiveFileatMaximumEntryCheckBox").Checked = true;
                var box = Ui.Find<Controls.TextBox>(view, "MaxEntriesTextBox");
                // Each refused value fails a different rule: "abc" is not a number, "-1" is below
                // zero, "2147483648" is int.MaxValue plus one, and "1.5" is not whole.
                foreach (string refused in new[] { "abc", "-1", "2147483648", "1.5" })
                {
                    Type(view, "MaxEntriesTextBox", refused);
                    Assert.Equal("Max entries must be a whole number from 0 to 2147483647.", ErrorShown.At(box));
                    // A refused value must not reach the model, so MaxEntries stays at its
                    // starting value of 0.
                    Assert.Equal(0, Ui.Attributes<IMaxEntries>(host.Consumer).MaxEntries);
                }
                // The upper bound itself is accepted, and the error text on the box goes back to
                // empty.
                Type(view, "MaxEntriesTextBox", "2147483647");
                Assert.Equal(int.MaxValue, Ui.Attributes<IMaxEntries>(host.Consumer).MaxEntries);
                Assert.Equal("", ErrorShown.At(box));
            }
        }

        [Fact]
        public void PanelIsBuiltWhenTheStoredArchivePathIsNull()
        {
            using (var host = Ui.Host())
            {
                // Only the null path is set. The test passes if the tab is built and its label
                // shows the expected text.
                Ui.Attributes<ICSVConsumerConnectionData>(host.Consumer).ArchivePath = null;
                Assert.Equal("Archive path:", Ui.Find<Controls.Label>(ArchiveTab(host), "ArchivePathLabel").Text);
            }
        }

        [Fact]
        public void ViewAdaptersTellAListenerOnceAndNotAfterItsRemoval()
        {
            using (var host = Ui.Host())
            {
                // Property adapters in the container are looked up by the full interface name, a
                // dot and the property name, so this prefix is joined with each property.
                const string Data = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerConnectionData.";
                var container = (IPropertyContainer)host.Consumer.GetService(typeof(IPropertyContainer));
                var settings = Ui.Attributes<ICSVConsumerConnectionData>(host.Consumer);
                var consumer = Ui.Attributes<ICSVConsumerData>(host.Consumer);
                // Both files written below live in this folder, so the file name swap at the end
                // always names an existing file.
                consumer.CSVPath = Ui.Folder();
                File.WriteAllText(Path.Combine(consumer.CSVPath, "a.csv"), "A\n");
                File.WriteAllText(Path.Combine(consumer.CSVPath, "b.csv"), "B\n");
                // The action flips the flag each time it runs, so every call is a real change
                // whatever the current value is.
                System.Action archive = () => settings.ArchieveFileatMaximumEntry = !settings.ArchieveFileatMaximumEntry;
                Ui.TellsAListenerOnce(new Views.CustomeFileNameTextBoxAdapter(container[Data + "CustomFileName"], host.Consumer), archive);
                Ui.TellsAListenerOnce(new Views.SelectFileNameTypeComboBoxAdapter(container[Data + "FileNameType"], host.Consumer), archive);
                Ui.TellsAListenerOnce(new Views.UseDedicatedFileNameCheckboxAdapter(container[Data + "UseDedicatedFileName"], host.Consumer), archive);
                Ui.TellsAListenerOnce(new Views.ArchivePathTextBoxAdapter(container[Data + "ArchivePath"], container[Data + "ArchieveFileatMaximumEntry"], host.Consumer), archive);
                IPropertyAdapter fileName = container[Data + "CsvFileName"];
                // For the file name adapter the change is appending a separator to CSVPath, which
                // alters the path string each time.
                Ui.TellsAListenerOnce(new Views.FileNamePropAdapter(fileName, container[typeof(ICSVConsumerData).FullName + ".CSVPath"], host.Consumer),
                    () => consumer.CSVPath += Path.DirectorySeparatorChar);
                Ui.TellsAListenerOnce(new BusinessLogic.FileTypePropAdapter(container[Data + "IsUtfFileFormat"], fileName, host.Consumer),
                    () => settings.CsvFileName = settings.CsvFileName == "a.csv" ? "b.csv" : "a.csv");
            }
        }

        [Fact]
        public void FileNameFromTagIsOfferedOnlyForTagProviders()
        {
            using (var host = Ui.Host())
            {
                Control view = ArchiveTab(host);
                Ui.Find<Controls.CheckBox>(view, "ArchiveFileatMaximumEntryCheckBox").Checked = true;
                Ui.Find<Controls.CheckBox>(view, "UseDedicatedFileNameCheckBox").Checked = true;
                var type = Ui.Find<Controls.ComboBox>(view, "SelectFileNameTypeComboBox");
                // For the sample host's own provider, the combo offers both the custom name and
                // the tag entry, in that order.
                Assert.Equal(new[] { "Use custom filename", Resources.CSV_UseFileNameFromWinccTagComboBoxIteamResX }, type.Items.Cast<string>());

                // a provider of another kind (such as a curve provider) offers only the custom file name
                var link = (CoreObject)host.Consumer.GetParent();
                link.Link("Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.Provider", new CoreObject(typeof(IColumnName), link));
                // The box is unchecked and checked again so that the combo items are built anew
                // after the provider link has changed.
                Ui.Find<Controls.CheckBox>(view, "UseDedicatedFileNameCheckBox").Checked = false;
                Ui.Find<Controls.CheckBox>(view, "UseDedicatedFileNameCheckBox").Checked = true;
                Assert.Equal(new[] { "Use custom filename" }, type.Items.Cast<string>());
            }
        }

        [Fact]
        public void CustomFileNameIsEnabledForTheCustomTypeAndRefusesInvalidNames()
        {
            using (var host = Ui.Host())
            {
                Control view = ArchiveTab(host);
                Ui.Find<Controls.CheckBox>(view, "ArchiveFileatMaximumEntryCheckBox").Checked = true;
                Ui.Find<Controls.CheckBox>(view, "UseDedicatedFileNameCheckBox").Checked = true;
                var name = Ui.Find<Controls.TextBox>(view, "CustomFileNameTextBox");
                // The name box stays disabled after the dedicated-name box is checked, until the
                // custom type is picked in the combo.
                Assert.False(name.Enabled);
                Ui.Find<Controls.ComboBox>(view, "SelectFileNameTypeComboBox").SelectedItem = "Use custom filename";
                Assert.True(name.Enabled);
                Assert.Equal("Custom filename:", Ui.Find<Controls.Label>(view, "CustomFileNameLabel").Text);

                // The slash makes this name invalid. The error text is shown and CustomFileName
                // stays empty.
                Type(view, "CustomFileNameTextBox", "day/1.csv");
                Assert.Equal("The filename contains characters that are not allowed in a filename.", ErrorShown.At(name));
                Assert.Equal("", Ui.Attributes<ICSVConsumerConnectionData>(host.Consumer).CustomFileName);
                // A valid name is stored as typed.
                Type(view, "CustomFileNameTextBox", "day.csv");
                Assert.Equal("day.csv", Ui.Attributes<ICSVConsumerConnectionData>(host.Consumer).CustomFileName);
            }
        }
    }
}
