/*
 * Tests of the two edit command targets. Edit commands for the consumer and the connection are
 * processed, and the editor group ends up with three tab pages whose first controls are of the
 * listed types, in order. A command carrying no core object makes each target throw
 * AutomationException.
 */
using System.Linq;
using Siemens.Automation.Basics;
using Siemens.Automation.CommonServices;
using Siemens.Automation.FrameApplication;
using Siemens.Welrator.Hmi.WinCCIDB.CSV.CommandTargets;
using Xunit;

namespace Siemens.Welrator.Hmi.WinCCIDB.CSV.Tests
{
    public class StartTests
    {
        [Fact]
        public void EditCommandsOpenTheConsumerAndConnectionEditors()
        {
            using (var host = Ui.Host())
            {
                Assert.Equal(CommandReturnCodes.Processed, host.Open(host.Consumer).ReturnCode);
                Assert.Equal(CommandReturnCodes.Processed, host.Open(host.Connection).ReturnCode);
                // Lets queued window messages run before the tab pages are read.
                System.Windows.Forms.Application.DoEvents();
                Assert.Equal(new[] { "CSVConfiguration", "TargetConfigurationConnectionMapping", "CSVConnectionMapping" },
                    host.Editors.Tabs.TabPages.Cast<System.Windows.Forms.TabPage>().Select(p => p.Controls[0].GetType().Name));
            }
        }

        [Fact]
        public void EditCommandWithoutCoreObjectRaisesAutomationException()
        {
            using (var host = Ui.Host())
            {
                foreach (ICommandTarget target in new ICommandTarget[] { new ConsumerConfigCommandTarget(), new ConsumerConnectionCommandTarget() })
                {
                    // Unlike the other tests, the command is built with no object argument.
                    var command = new Command(ApplicationCommands.EditObject);
                    command.Arguments["EditorFrameGroup"] = host.Editors;
                    Assert.Throws<AutomationException>(() => target.Execute(command));
                }
            }
        }
    }
}
