/*
 * Shared helpers and base types for the consumer plug-ins. A singleton finds an object's property
 * container and the consumer linked two levels above a connection, Base64-encodes and decodes
 * UTF-8 text, and checks project versions and file paths. WrapperAdapter passes name and value
 * through to an inner adapter and re-raises that adapter's change events as its own, while
 * subclasses may override enablement, converter or validation.
 * CommandTargetBase.LoadConfigurationView uses CommandHelper to take the command's single core
 * object and asks the command's editor frame group to show a view for it. It throws
 * AutomationException when either the object or the view is missing.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using Siemens.Automation.Basics;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.CommonServices;
using Siemens.Automation.FrameApplication;
using Siemens.Automation.ObjectFrame;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Utilities;

namespace Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common
{
    /// <summary>
    /// Used to format the exception messages below, so their text does not vary with the user's
    /// regional settings.
    /// </summary>
    public static class CommonConstants
    {
        public static readonly CultureInfo FormatProviderCultureInfo = CultureInfo.CreateSpecificCulture("en-US");
    }

    /// <summary>Helpers the consumers share.</summary>
    public class CommonHelper
    {
        /// <summary>The first project version that stores connection strings encrypted.</summary>
        private static readonly Version s_EncryptedSince = new Version(2, 0);

        /// <summary>
        /// Private, so SingletonInstance stays the only instance.
        /// </summary>
        private CommonHelper()
        {
        }

        public static CommonHelper SingletonInstance { get; } = new CommonHelper();

        /// <summary>
        /// Null when coreObject is null, is not an IServiceProvider, or offers no
        /// IPropertyContainer.
        /// </summary>
        public IPropertyContainer RetrievePropertyContainer(ICoreObject coreObject) =>
            (coreObject as IServiceProvider)?.GetService(typeof(IPropertyContainer)) as IPropertyContainer;

        /// <summary>The consumer linked on the grandparent of a consumer connection.</summary>
        public ICoreObject ConsumerConfigFromConsumerConnection(ICoreObject consumerConnection) =>
            consumerConnection?.GetParent()?.GetParent()?.GetLinkedObject("Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.Consumer");

        /// <summary>
        /// Base64 of the UTF-8 bytes, which DecryptString reverses: "ab" becomes "YWI=" and back.
        /// </summary>
        public string EncryptString(string text) => Convert.ToBase64String(Encoding.UTF8.GetBytes(text));

        /// <summary>
        /// Throws FormatException when the text is not valid Base64.
        /// </summary>
        public string DecryptString(string text) => Encoding.UTF8.GetString(Convert.FromBase64String(text));

        /// <summary>Whether a project of that version ("V2.1", "2.1") stores its connection strings encrypted.</summary>
        public static bool CheckEncryptedVersion(string version) =>
            Version.TryParse(version?.TrimStart('V', 'v'), out Version parsed) && parsed >= s_EncryptedSince;

        /// <summary>The path when it is a usable one, else empty.</summary>
        public string ValidateFilePathName(string filePathName)
        {
            // Null, empty, or holding any character from Path.GetInvalidPathChars is rejected
            // before GetFullPath is tried.
            if (string.IsNullOrEmpty(filePathName) || filePathName.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
            {
                return string.Empty;
            }
            try
            {
                // Called only to see whether it throws. The caller gets the path as given, not the
                // full path, so a relative path stays relative.
                Path.GetFullPath(filePathName);
                return filePathName;
            }
            catch (Exception ex) when (ex is ArgumentException || ex is NotSupportedException || ex is IOException)
            {
                // ArgumentException, NotSupportedException (such as a misplaced colon) and
                // IOException (including PathTooLongException) mean an unusable path. Other
                // exceptions propagate.
                return string.Empty;
            }
        }

        /// <summary>The text of the document's first element of that tag when it is a usable path, else empty.</summary>
        public string ValidateFilePathName(XmlDocument document, string tagName)
        {
            // Searches the whole document by tag name, so when several elements match, the first
            // in document order is used.
            XmlNodeList nodes = document.GetElementsByTagName(tagName);
            // No such element gives empty; otherwise its inner text is checked like any other
            // path.
            return nodes.Count > 0 ? ValidateFilePathName(nodes[0].InnerText) : string.Empty;
        }
    }

    [Serializable]
    public class IdbcsException : Exception
    {
        public IdbcsException()
        {
        }

        public IdbcsException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>The separator of the columns in a CSV file.</summary>
    public class FileSeparator
    {
        /// <summary>
        /// The first character of the culture's list separator: ',' under en-US and ';' under
        /// de-DE, so the result depends on the machine's settings.
        /// </summary>
        public char FindSeparator() => CultureInfo.CurrentCulture.TextInfo.ListSeparator[0];
    }

    /// <summary>Offers a fixed list of values.</summary>
    public class ComboTypeConverter : StringConverter
    {
        /// <summary>
        /// The values offered, in this order, by list editors such as a property grid.
        /// </summary>
        private readonly string[] m_Items;
        /// <summary>
        /// True accepts only m_Items; false also lets the user type another value.
        /// </summary>
        private readonly bool m_Exclusive;

        public ComboTypeConverter(string[] items, bool exclusive)
        {
            m_Items = items;
            m_Exclusive = exclusive;
        }

        /// <summary>
        /// Always true, so the editor shows the drop-down list.
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) => true;

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) => m_Exclusive;

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) => new StandardValuesCollection(m_Items);
    }

    /// <summary>
    /// Lays a behaviour over another adapter: name and value pass through, the rest may be overridden.
    /// </summary>
    public class WrapperAdapter : IPropertyAdapter, IPropertyValidateValue
    {
        /// <summary>
        /// This wrapper's own handlers, separate from the inner adapter's; they are raised with the
        /// wrapper as sender.
        /// </summary>
        private event EventHandler<PropertyAdapterUpdateEventArgs> m_PropertyChanged;

        public WrapperAdapter(IPropertyAdapter adapter)
        {
            ThisAdapter = adapter;
        }

        public IPropertyAdapter ThisAdapter { get; }

        public ICoreObject CoreObjectInstance { get; set; }

        public string PropertyName => ThisAdapter.PropertyName;

        public object PropertyValue
        {
            get => ThisAdapter.PropertyValue;
            set => ThisAdapter.PropertyValue = value;
        }

        public virtual bool Enable => ThisAdapter.Enable;

        public virtual TypeConverter TypeConverter => ThisAdapter.TypeConverter;

        public virtual event EventHandler<PropertyAdapterUpdateEventArgs> PropertyChanged
        {
            add
            {
                // On the first handler the wrapper subscribes to the inner adapter, so a wrapper
                // nobody listens to adds no handler to it.
                if (m_PropertyChanged == null)
                {
                    ThisAdapter.PropertyChanged += ThisAdapterPropertyChanged;
                }
                m_PropertyChanged += value;
            }
            remove
            {
                m_PropertyChanged -= value;
                // When the last handler is removed, the wrapper unsubscribes, so the inner adapter
                // no longer holds a reference to it.
                if (m_PropertyChanged == null)
                {
                    ThisAdapter.PropertyChanged -= ThisAdapterPropertyChanged;
                }
            }
        }

        /// <summary>Offers itself as validator, so that every ValidateValue override is reached.</summary>
        public virtual object GetService(Type serviceType) =>
            serviceType == typeof(IPropertyValidateValue) ? this : ThisAdapter.GetService(serviceType);

        /// <summary>Accepts what the wrapped adapter's own validator accepts.</summary>
        public virtual bool ValidateValue(object inputValue, ITypeDescriptorContext typeContext, CultureInfo cultureInfo, IErrorInfo errorInfo) =>
            !(ThisAdapter.GetService(typeof(IPropertyValidateValue)) is IPropertyValidateValue validator)
            || validator.ValidateValue(inputValue, typeContext, cultureInfo, errorInfo);

        /// <summary>
        /// Relays the inner adapter's event with this wrapper as sender and the same arguments.
        /// </summary>
        protected virtual void ThisAdapterPropertyChanged(object sender, PropertyAdapterUpdateEventArgs e) =>
            m_PropertyChanged?.Invoke(this, e);
    }

    /// <summary>What the host's editor frame creates for a view id.</summary>
    public abstract class ViewStarterBase : IViewStarter
    {
        /// <summary>
        /// The control the editor frame shows; each subclass builds its own.
        /// </summary>
        public abstract Control Control { get; }

        protected Siemens.Automation.UI.Controls.UserControl ViewUserControl { get; set; }

        protected IWorkingContext WorkingContext { get; private set; }

        protected ICoreObject BaseCoreObject { get; private set; }

        /// <summary>
        /// WorkingContext and BaseCoreObject stay null until this has run.
        /// </summary>
        public void Start(IWorkingContext workingContext, ICoreObject coreObject)
        {
            WorkingContext = workingContext;
            BaseCoreObject = coreObject;
        }

        /// <summary>
        /// Offers no services by default; subclasses override this.
        /// </summary>
        public virtual object GetService(Type serviceType) => null;
    }

    /// <summary>Base of the command targets that open configuration views.</summary>
    public abstract class CommandTargetBase : ICommandTarget
    {
        public abstract CommandResult Execute(ICommand command);

        /// <summary>Opens the view for the command's object in the command's editor frame group.</summary>
        protected void LoadConfigurationView(ICommand command, ref CommandResult commandResult, string viewId, string viewName, bool isEditor)
        {
            // Null unless the command carries exactly one object and that object is an
            // ICoreObject.
            ICoreObject coreObject = CommandHelper.GetSingleCommandObject<ICoreObject>(command);
            if (coreObject == null)
            {
                throw new AutomationException(string.Format(CommonConstants.FormatProviderCultureInfo,
                    "Command '{0}' must contain a command object of type '{1}'.", command.CommandID, typeof(ICoreObject)));
            }
            // A missing key, or a value that is not an IFrameCreator, gives null, and the next
            // check reports that as a view that could not be found.
            IFrameCreator frameCreator = command.Arguments["EditorFrameGroup"] as IFrameCreator;
            // A null result from Show is treated the same as having no frame creator: both throw.
            if (frameCreator?.Show(viewId, coreObject) == null)
            {
                throw new AutomationException(string.Format(CommonConstants.FormatProviderCultureInfo,
                    "Failed trying to open the {0} '{1}': View 'ViewId={2}' could not be found.", isEditor ? "editor" : "view", viewName, viewId));
            }
            // Set only after the view has opened; the caller's result object is changed in place.
            commandResult.ReturnCode = CommandReturnCodes.Processed;
        }
    }

    /// <summary>Exports a consumer's configuration as XML.</summary>
    public abstract class BaseGetXmls
    {
        /// <summary>
        /// Each method builds the XML of one object: the consumer, a consumer connection, or the
        /// consumer's settings.
        /// </summary>
        public abstract IXPathNavigable GetConsumerXmlNode(ICoreObject consumerCoreObject);
        public abstract IXPathNavigable GetConsumerConnectionXmlNode(ICoreObject consumerConnectionCoreObject);
        public abstract IXPathNavigable GetConsumerSettingsXmlNode(ICoreObject consumerConfig);
    }

    /// <summary>Imports a consumer's configuration from XML.</summary>
    public abstract class BaseSetXmls
    {
        /// <summary>
        /// Counterparts of BaseGetXmls: each writes a node back into the given object and returns a
        /// bool.
        /// </summary>
        public abstract bool SetConsumerCoreObject(ICoreObject consumerCoreObject, IXPathNavigable csvConsumerXmlNode);
        public abstract bool SetConsumerConnectionCoreObject(ICoreObject consumerConnectionCoreObject, IXPathNavigable consumerConnectionXmlNode);
        public abstract bool SetConsumerSettingsCoreObject(ICoreObject consumerConfigCoreObject, IXPathNavigable consumerSettingsXmlNode);
    }
}
