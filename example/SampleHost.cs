// The host's part, and no more: it builds a sample project, registers the plug-in's views and
// business logic, and shows one window that lists the CSV consumer and its connection. Opening
// either runs its command target with the edit command; the editors open as tabs.
using System;
using System.Windows.Forms;
using Siemens.Automation.Basics;
using Siemens.Automation.CommonServices;
using Siemens.Automation.CommonServices.SettingsService;
using Siemens.Automation.FrameApplication;
using Siemens.Automation.ObjectFrame;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Welrator.Hmi.WinCCIDB.CSV.BusinessLogic;
using Siemens.Welrator.Hmi.WinCCIDB.CSV.CommandTargets;
using Siemens.Welrator.Hmi.WinCCIDB.CSV.Views;

namespace CsvConsumerExample
{
    public class SampleHost : Form
    {
        /// <summary>
        /// Prefix of the link names; the consumer link name must equal the one
        /// CommonHelper.ConsumerConfigFromConsumerConnection looks up.
        /// </summary>
        private const string LinkData = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.";

        public SampleHost()
        {
            // project / link (provider, consumer) / connections / group / connection
            ProjectObject = new CoreObject(null, null, typeof(ICoreAttributes));
            ((ICoreAttributes)ProjectObject.GetAttributeSet(typeof(ICoreAttributes))).Version = "V2.0";
            // Link object under the project that holds both the provider and the consumer.
            CoreObject link = new CoreObject(null, ProjectObject);
            Provider = new CoreObject(typeof(OPCDAProviderData), link, typeof(ICoreAttributes));
            Consumer = new CoreObject(typeof(ICSVConsumerData), link, typeof(ICoreAttributes), typeof(ICSVConsumerData),
                typeof(ICSVConsumerConnectionData), typeof(IMaxEntries), typeof(IColumnTimeStamp));
            link.Link(LinkData + "Provider", Provider);
            link.Link(LinkData + "Consumer", Consumer);
            CoreObject connections = new CoreObject(null, link);
            // Linked again here because this object is the connection's grandparent (Connection,
            // then its group, then connections), which is where
            // ConsumerConfigFromConsumerConnection looks.
            connections.Link(LinkData + "Consumer", Consumer);
            Connection = new CoreObject(null, new CoreObject(null, connections), typeof(ICoreAttributes), typeof(IColumnName),
                typeof(IDataType), typeof(IActiveConsumer));

            // Registered under the ids by which components load these services through the DLC
            // manager.
            WorkingContext.Register("Siemens.Automation.CommonServices.ProjectManager", new ProjectManager { CurrentProject = Project });
            WorkingContext.Register("Siemens.Automation.CommonServices.SettingsService", Settings);
            CsvArchiveFileNameGenerationLogicFactory archiveLogic = new CsvArchiveFileNameGenerationLogicFactory();
            CsvTimeStampLogicFactory timeStampLogic = new CsvTimeStampLogicFactory();
            // Registering first hands each factory this working context, which the timestamp
            // factory then passes to its active adapter.
            WorkingContext.Register(nameof(CsvArchiveFileNameGenerationLogicFactory), archiveLogic);
            WorkingContext.Register(nameof(CsvTimeStampLogicFactory), timeStampLogic);
            // Both logics are set on the consumer up front, before any editor opens.
            archiveLogic.CreateBusinessLogicObject(Consumer, 1);
            timeStampLogic.CreateBusinessLogicObject(Consumer, 2);

            Text = "CSV consumer - sample project";
            Width = 1240;
            Height = 640;
            TabControl tabs = new TabControl { Dock = DockStyle.Fill };
            Editors = new EditorFrameGroup(tabs, WorkingContext);
            // Maps each view id to the starter type that builds its control.
            Editors.RegisterView("Siemens.Welrator.Hmi.WinCCIDB.CSV.ConsumerConfigurationView", typeof(ConsumerConfigurationViewStarter));
            Editors.RegisterView("Siemens.Welrator.Hmi.WinCCIDB.CSV.TargetConfigurationView", typeof(TargetConfigurationViewStarter));
            Editors.RegisterView("Siemens.Welrator.Hmi.WinCCIDB.CSV.ConsumerConnectionView", typeof(ConsumerConnectionViewStarter));

            ListBox objects = new ListBox { Dock = DockStyle.Left, Width = 200, Items = { "CSV consumer", "Consumer connection" } };
            // With nothing selected, SelectedIndex is -1, which opens the connection, just as
            // index 1 does.
            objects.DoubleClick += (sender, e) => Open(objects.SelectedIndex == 0 ? (ICoreObject)Consumer : Connection);
            Button open = new Button { Dock = DockStyle.Bottom, Text = "Open" };
            open.Click += (sender, e) => Open(objects.SelectedIndex == 0 ? (ICoreObject)Consumer : Connection);
            Panel list = new Panel { Dock = DockStyle.Left, Width = 200 };
            list.Controls.Add(objects);
            list.Controls.Add(open);
            // Docking lays out the last-added control first, so the list takes the left edge and
            // the tabs fill the rest.
            Controls.Add(tabs);
            Controls.Add(list);
        }

        public CoreObject ProjectObject { get; }
        public CoreObject Provider { get; }
        public CoreObject Consumer { get; }
        public CoreObject Connection { get; }
        public WorkingContext WorkingContext { get; } = new WorkingContext();
        public Project Project { get; } = new Project();
        public SettingsService Settings { get; } = new SettingsService();
        public EditorFrameGroup Editors { get; }

        /// <summary>Runs the object's command target with the edit command in the editor area.</summary>
        public CommandResult Open(ICoreObject coreObject)
        {
            // Any object other than the consumer is treated as a connection.
            ICommandTarget target = coreObject == Consumer ? (ICommandTarget)new ConsumerConfigCommandTarget() : new ConsumerConnectionCommandTarget();
            Command command = new Command(ApplicationCommands.EditObject, coreObject);
            // The key under which CommandTargetBase.LoadConfigurationView looks for the frame
            // creator.
            command.Arguments["EditorFrameGroup"] = Editors;
            return target.Execute(command);
        }

        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread, for example for the
        /// clipboard and common dialogs.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.Run(new SampleHost());
        }
    }
}
