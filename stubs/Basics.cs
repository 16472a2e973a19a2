// Stand-in for the host's basics (Siemens.Automation.Basics): the working context with its loader of
// host components (DLCs), multi-language texts and the host's exception.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace Siemens.Automation.Basics
{
    /// <summary>The context a host component runs in.</summary>
    public interface IWorkingContext
    {
        IDlcManager DlcManager { get; }
    }

    /// <summary>Loads host components (services) by id.</summary>
    public interface IDlcManager
    {
        object Load(string dlcId);
        object Load(string dlcId, bool throwOnError);
    }

    /// <summary>A component the host loads; the host hands it the working context.</summary>
    public abstract class AbstractDlc
    {
        public IWorkingContext WorkingContext { get; internal set; }
    }

    /// <summary>The host's working context: each component registered under its id.</summary>
    public class WorkingContext : IWorkingContext, IDlcManager
    {
        private readonly Dictionary<string, object> m_Dlcs = new Dictionary<string, object>();

        public IDlcManager DlcManager => this;

        public void Register(string dlcId, object dlc)
        {
            if (dlc is AbstractDlc abstractDlc)
            {
                abstractDlc.WorkingContext = this;
            }
            m_Dlcs[dlcId] = dlc;
        }

        public object Load(string dlcId) => Load(dlcId, true);

        public object Load(string dlcId, bool throwOnError)
        {
            if (m_Dlcs.TryGetValue(dlcId, out object dlc))
            {
                return dlc;
            }
            if (throwOnError)
            {
                throw new AutomationException("No component is registered under '" + dlcId + "'.");
            }
            return null;
        }
    }

    /// <summary>A text looked up in an assembly's resources for the current UI culture.</summary>
    public class MultiLanguageString
    {
        private readonly string m_Key;
        private readonly ResourceManager m_Resources;

        public MultiLanguageString(string key, string assemblyName, string baseName)
        {
            m_Key = key;
            m_Resources = new ResourceManager(baseName, Assembly.Load(assemblyName));
        }

        public string Text => m_Resources.GetString(m_Key, CultureInfo.CurrentUICulture) ?? m_Key;

        public override string ToString() => Text;
    }

    [Serializable]
    public class AutomationException : Exception
    {
        public AutomationException(string message) : base(message)
        {
        }
    }
}
