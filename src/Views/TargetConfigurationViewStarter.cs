using System;
using Siemens.Automation.Basics;
using Siemens.Automation.CommonServices.TypeManager;
using Siemens.Automation.ObjectFrame;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;


namespace Siemens.Welrator.Hmi.WinCCIDB.CSV.Views
{
    /// <summary>
    ///  The ViewStarter object for the connection configure dialog;
    /// </summary>
    public class TargetConfigurationViewStarter : ViewStarterBase
    {
        /// <summary>
        /// IController Control
        /// </summary>
        public override System.Windows.Forms.Control Control
        {
            get
            {
                if (this.ViewUserControl == null)
                {
                    this.ViewUserControl = new TargetConfigurationConnectionMapping(this.WorkingContext, this.BaseCoreObject);
                }
                return this.ViewUserControl;
            }
        }
        
        /// <summary>
        /// Called by the Document Explorer to retrieve service objects like IControlFactory.Control 
        /// </summary>
        /// <param name="serviceType">The type of the requested service.</param>
        /// <returns>object which fulfills type of requested service type</returns>
        public override object GetService(Type serviceType)
        {
            if (serviceType == typeof(TargetConfigurationConnectionMapping))
            {
                if (this.ViewUserControl == null)
                {
                    this.ViewUserControl = new TargetConfigurationConnectionMapping(this.WorkingContext, this.BaseCoreObject);
                }
                return this.ViewUserControl;
            }

            if (serviceType == typeof(ICoreObject))
            {
                if(this.BaseCoreObject!=null)
                {
                return this.BaseCoreObject.GetParent();
                }
            }

            return base.GetService(serviceType);
        }
    }
}
