// Stand-in for the host's common services (Siemens.Automation.CommonServices): commands and their
// targets, the project manager with its transactions, and the settings service.
using System;
using System.Collections;
using System.Collections.Generic;
using Siemens.Automation.Basics;
using Siemens.Automation.ObjectFrame.ObjectSet;

namespace Siemens.Automation.CommonServices
{
    public interface ICommandTarget
    {
        CommandResult Execute(ICommand command);
    }

    public interface ICommand
    {
        string CommandID { get; }
        IDictionary Arguments { get; }
        /// <summary>The objects the command acts on.</summary>
        IList CommandObjects { get; }
    }

    /// <summary>A command as the host sends it.</summary>
    public class Command : ICommand
    {
        public Command(string commandId, params object[] commandObjects)
        {
            CommandID = commandId;
            CommandObjects = new ArrayList(commandObjects);
        }

        public string CommandID { get; }
        public IDictionary Arguments { get; } = new Hashtable();
        public IList CommandObjects { get; }
    }

    public enum CommandReturnCodes
    {
        Ok,
        Processed
    }

    public class CommandResult
    {
        public CommandResult(CommandReturnCodes returnCode)
        {
            ReturnCode = returnCode;
        }

        public CommandReturnCodes ReturnCode { get; set; }
    }

    public static class ApplicationCommands
    {
        public const string EditObject = "Application.EditObject";
    }

    public interface IProject
    {
        Transaction BeginTransaction();
    }

    public interface IProjectManager
    {
        IProject CurrentProject { get; }
    }

    /// <summary>The host's project manager service ("Siemens.Automation.CommonServices.ProjectManager").</summary>
    public class ProjectManager : AbstractDlc, IProjectManager
    {
        public IProject CurrentProject { get; set; }
    }

    /// <summary>The open project: its transactions are kept in order.</summary>
    public class Project : IProject
    {
        public List<Transaction> Transactions { get; } = new List<Transaction>();

        public Transaction BeginTransaction()
        {
            Transaction transaction = new Transaction();
            Transactions.Add(transaction);
            return transaction;
        }
    }
}

namespace Siemens.Automation.CommonServices.SettingsService
{
    public class SettingChangedEventArgs : EventArgs
    {
    }

    public interface ISettingsService
    {
        void AddSettingChangedEventHandler(string settingId, EventHandler<SettingChangedEventArgs> handler);
        void RemoveSettingChangedEventHandler(string settingId, EventHandler<SettingChangedEventArgs> handler);
    }

    /// <summary>The host's settings service ("Siemens.Automation.CommonServices.SettingsService").</summary>
    public class SettingsService : AbstractDlc, ISettingsService
    {
        private readonly Dictionary<string, EventHandler<SettingChangedEventArgs>> m_Handlers = new Dictionary<string, EventHandler<SettingChangedEventArgs>>();

        public void AddSettingChangedEventHandler(string settingId, EventHandler<SettingChangedEventArgs> handler)
        {
            m_Handlers.TryGetValue(settingId, out EventHandler<SettingChangedEventArgs> handlers);
            m_Handlers[settingId] = handlers + handler;
        }

        public void RemoveSettingChangedEventHandler(string settingId, EventHandler<SettingChangedEventArgs> handler)
        {
            m_Handlers.TryGetValue(settingId, out EventHandler<SettingChangedEventArgs> handlers);
            m_Handlers[settingId] = handlers - handler;
        }

        /// <summary>Sets a setting: the handlers registered for it are told.</summary>
        public void SetSetting(string settingId)
        {
            if (m_Handlers.TryGetValue(settingId, out EventHandler<SettingChangedEventArgs> handlers))
            {
                handlers?.Invoke(this, new SettingChangedEventArgs());
            }
        }
    }
}
