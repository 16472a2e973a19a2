/*
 * Tests of the consumer's CSV configuration view and of its edit command target. Typing a folder
 * must store it together with a connection string. The edit command must be processed for an
 * object that offers nothing. The Test button must report in a message box whether the folder
 * exists. WithoutContainer returns null from every member, so any attribute set, parent, link or
 * service the target asks for is absent.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Siemens.Automation.CommonServices;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.UI.Controls;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Xunit;

namespace Siemens.Welrator.Hmi.WinCCIDB.CSV.Tests
{
    public class CsvConfigurationTests
    {
        [Fact]
        public void TypedFolderIsStoredWithItsConnectionString()
        {
            using (var host = Ui.Host())
            {
                string folder = Ui.Folder();
                // Element 0 of what Ui.Open returns for the consumer is used as the CSV
                // configuration view.
                Control view = Ui.Open(host, host.Consumer)[0];
                Ui.Find<Siemens.Automation.UI.Controls.TextBox>(view, "CSVTextBox").Text = folder;
                ((ContainerControl)view).ValidateChildren();

                var data = (ICSVConsumerData)host.Consumer.GetAttributeSet(typeof(ICSVConsumerData));
                Assert.Equal(folder, data.CSVPath);
                // The stored connection string embeds the typed folder as its data source and ends
                // in fixed text options.
                Assert.Equal("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + folder + ";Extended Properties=\"text;HDR=Yes;FMT=Delimited\"", data.ConnectionString);
                Assert.Equal("CSV, TXT:", Ui.Find<Siemens.Automation.UI.Controls.Label>(view, "CSVTEXTLabel").Text);
            }
        }

        /// <summary>An object of which the host offers no property container.</summary>
        private class WithoutContainer : ICoreObject, IServiceProvider
        {
            public object GetAttributeSet(Type attributeSetType) => null;
            public object GetAttributeSet(Type attributeSetType, bool createIfMissing) => null;
            public ICoreObject GetParent() => null;
            public ICoreObject GetLinkedObject(string linkName) => null;
            public ICoreObject GetLinkedObject(string linkName, GetLinkedObjectsFlags flags) => null;
            public Type GetObjectType() => null;
            public object GetService(Type serviceType) => null;
        }

        [Fact]
        public void EditorOpensForAnObjectWithoutPropertyContainer()
        {
            using (var host = Ui.Host())
            {
                // The command carries the WithoutContainer object, and the editor group is passed
                // as the EditorFrameGroup argument. Processed is expected even though the object
                // offers no property container.
                var command = new Command(ApplicationCommands.EditObject, new WithoutContainer());
                command.Arguments["EditorFrameGroup"] = host.Editors;
                Assert.Equal(CommandReturnCodes.Processed, new CommandTargets.ConsumerConfigCommandTarget().Execute(command).ReturnCode);
            }
        }

        [Fact]
        public void TestButtonTellsWhetherTheFolderExists()
        {
            using (var host = Ui.Host())
            {
                string folder = Ui.Folder();
                Control view = Ui.Open(host, host.Consumer)[0];
                var box = Ui.Find<Siemens.Automation.UI.Controls.TextBox>(view, "CSVTextBox");
                var test = Ui.Find<Siemens.Automation.UI.Controls.Button>(view, "TestButton");
                // The loop covers one folder that exists and one subfolder that is never created.
                foreach (string path in new[] { folder, Path.Combine(folder, "missing") })
                {
                    box.Text = path;
                    ((ContainerControl)view).ValidateChildren();
                    MessageBoxWindow message = null;
                    Ui.WhileModal<MessageBoxWindow>(test.PerformClick, form => message = form);
                    if (path == folder)
                    {
                        Assert.Equal("Connected:", message.Heading);
                        // On success the message text is the data source and nothing more, so
                        // Equal is used.
                        Assert.Equal("Data Source=" + folder, message.MessageText);
                    }
                    else
                    {
                        Assert.Equal("Connection refused:", message.Heading);
                        // On failure the text only starts with the path and the refusal, so
                        // StartsWith is used.
                        Assert.StartsWith("Data Source=" + path + ";is not a valid path.", message.MessageText);
                    }
                }
            }
        }
    }
}
