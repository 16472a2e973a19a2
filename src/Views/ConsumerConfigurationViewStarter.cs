using System.Windows.Forms;

using Siemens.Automation.FrameApplication;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;

namespace Siemens.Welrator.Hmi.WinCCIDB.CSV.Views
{
    /// <summary>
    /// CSV Consumer setting user control
    /// </summary>
    public class ConsumerConfigurationViewStarter : ViewStarterBase
    {        
        /// <summary>
        /// Gets the UserControl of the view starter
        /// </summary>
        public override Control Control
        {
            get
            {
                if (ViewUserControl is null)
                {
                    ViewUserControl = new CSVConfiguration(WorkingContext, BaseCoreObject);
                }
                return ViewUserControl;
            }
        }

    }
}
