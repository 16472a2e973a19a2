/*
 * Handles edit commands on a CSV consumer configuration object by opening its configuration view
 * through the base class helper LoadConfigurationView. Only the EditObject command does anything;
 * every other command ID falls through and returns the initial Ok result untouched.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Siemens.Automation.CommonServices;
using Siemens.Automation.UI.Controls;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Utilities;
using Siemens.Welrator.Hmi.WinCCIDB.CSV.Common;

namespace Siemens.Welrator.Hmi.WinCCIDB.CSV.CommandTargets
{
    /// <summary>
    /// This class executes commands on ConsumerConfig Object.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2213", Justification = "Frame object will be disposed in application.")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506", Justification = "Need to work on removing coupling between classes.")]
    public class ConsumerConfigCommandTarget : CommandTargetBase
    {
        #region ICommandTarget methods
        private const string m_CsvConsumerSetView = "CSV Consumer Config View";
        public override CommandResult Execute(ICommand command)
        {
            if (command is null)
            {
                throw new ArgumentNullException(nameof(command));
            }

            // The result starts as Ok, so any command ID not matched below still reports Ok.
            CommandResult cmdResult = new CommandResult(CommandReturnCodes.Ok);

            switch (command.CommandID)
            {
                case ApplicationCommands.EditObject:
                    // cmdResult is passed by ref, so the helper can update or replace the result
                    // returned below.
                    LoadConfigurationView(command, ref cmdResult, ViewIDs.ConsumerView, m_CsvConsumerSetView, true);
                    break;
            }
            return cmdResult;
        }
        #endregion
    }
}
