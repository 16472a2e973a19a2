using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

using Siemens.Automation.CommonServices;
using Siemens.Automation.UI.Controls;
using Siemens.Automation.Basics;
using Siemens.Automation.FrameApplication;
using Siemens.Automation.ObjectFrame;
using Siemens.Welrator.Hmi.WinCCIDB.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Utilities;
using Siemens.Welrator.Hmi.WinCCIDB.CSV.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CSV.Views;

namespace Siemens.Welrator.Hmi.WinCCIDB.CSV.CommandTargets
{
    /// <summary>
    /// This class executes commands on ConsumerConnection Object.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506", Justification = "Need to work on removing coupling between classes.")]
    [SuppressMessage("Microsoft.Usage", "CA2213", Justification = "Frame object will be disposed in application.")]
    public class ConsumerConnectionCommandTarget : CommandTargetBase
    {
        #region ICommandTarget methods

        /// <summary>
        /// Method to execute a command on the server core object.
        /// </summary>
        /// <param name="command">ICommand to be executed.</param>
        /// <returns>The result of the command execution.</returns>
        public override CommandResult Execute(ICommand command)
        {
            if (command is null)
            {
                throw new ArgumentNullException(nameof(command));
            }

            CommandResult cmdResult = new CommandResult(CommandReturnCodes.Ok);

            switch (command.CommandID)
            {
                case ApplicationCommands.EditObject:
                    LoadCSVConnectionView(command, ref cmdResult);
                    break;
            }
            return cmdResult;
        }
        #endregion

        private IViewFrame m_ConnectionViewFrame;//frame for connection view
        private IViewFrame m_TargetConfigurationViewFrame;//frame for target configuration view


        /// <summary>
        /// Load the target configuration view for consumer connection core object
        /// </summary>
        /// <param name="command">Edit object command</param>
        /// <param name="commandResult">commandResult</param>
        private void LoadCSVConnectionView(ICommand command, ref CommandResult commandResult)
        {
            //Check command core object
            ICoreObject coreObject = CommandHelper.GetSingleCommandObject<ICoreObject>(command);
            if (coreObject is null)
            {
                throw new AutomationException(
                            string.Format(CultureInfo.CreateSpecificCulture("en-US"), "Command '{0}' must contain a command object of type '{1}'.", command.CommandID, typeof(ICoreObject)));
            }
            //Get the group for the csvconnectionview.
            IEditorFrameGroup editorFrameGroup = command.Arguments["EditorFrameGroup"] as IEditorFrameGroup;
            //create frame for target configure view.
            m_TargetConfigurationViewFrame = (IViewFrame)((IFrameCreator)editorFrameGroup).Show(ViewIDs.TargetConfigurationView, coreObject);

            //check if the framework has loaded it properly
            if (m_TargetConfigurationViewFrame is null)
            {
                throw new AutomationException(
                            string.Format(CultureInfo.CreateSpecificCulture("en-US"), "Failed trying to open the {0}: View 'ViewId={1}' could not be found. Check meta definition for the editor.", "editor", ViewIDs.TargetConfigurationView));
            }
            m_TargetConfigurationViewFrame.VisibleChanged += new EventHandler(TargetConfigurationViewFrame_VisibleChanged);

            //Get the group for the csvconnectionview.
            editorFrameGroup = command.Arguments["EditorFrameGroup"] as IEditorFrameGroup;

            //create frame for connection view.
            m_ConnectionViewFrame = (IViewFrame)((IFrameCreator)editorFrameGroup).Show(ViewIDs.ConnectionView, coreObject);

            //check if the framework has loaded it properly
            if (m_ConnectionViewFrame is null)
            {
                throw new AutomationException(
                            string.Format(CultureInfo.CreateSpecificCulture("en-US"), "Failed trying to open the {0}: View 'ViewId={1}' could not be found. Check meta definition for the editor.", "editor", ViewIDs.ConnectionView));
            }
            m_ConnectionViewFrame.VisibleChanged += new EventHandler(ConnectionViewFrame_VisibleChanged);
            commandResult.ReturnCode = CommandReturnCodes.Processed;
        }
        /// <summary>
        /// Connection Frame VisibleChanged. Performs SetItemID before 
        /// processing CSVConnectionMapping.
        /// </summary>
        /// <param name="sender">Source object.</param>
        /// <param name="e">EventArgs</param>
        private void ConnectionViewFrame_VisibleChanged(object sender, EventArgs e)
        {
            if (m_ConnectionViewFrame is null
                || m_ConnectionViewFrame.View is null)
            {
                return;
            }
            //call the function setitemid and setdatatype after view is loaded
            if (m_ConnectionViewFrame.Visible)
            {
                CSVConnectionMapping connectionMapping = ((IServiceProvider)m_ConnectionViewFrame.View).
                        GetService(typeof(CSVConnectionMapping)) as CSVConnectionMapping;

                if (connectionMapping != null)
                {
                    connectionMapping.SetItemIDAndDataType();
                }
            }
        }


        /// <summary>
        /// Target Configuration Frame VisibleChanged. Performs SetItemID before 
        /// processing CSVConnectionMapping Target Configuration.
        /// </summary>
        /// <param name="sender">Source object.</param>
        /// <param name="e">EventArgs</param>
        private void TargetConfigurationViewFrame_VisibleChanged(object sender, EventArgs e)
        {
            if (m_TargetConfigurationViewFrame is null
                || m_TargetConfigurationViewFrame.View is null)
            {
                return;
            }
            //call the function setitemid and setdatatype after view is loaded
            if (m_TargetConfigurationViewFrame.Visible)
            {
                TargetConfigurationConnectionMapping targetConfigurationMapping = ((IServiceProvider)m_TargetConfigurationViewFrame.View).
                        GetService(typeof(TargetConfigurationConnectionMapping)) as TargetConfigurationConnectionMapping;

                if (targetConfigurationMapping != null)
                {
                    targetConfigurationMapping.SetItemIDAndDataType();
                }
            }
        }

    }
}
