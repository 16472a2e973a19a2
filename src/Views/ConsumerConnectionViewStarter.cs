#region Using Directives
using System;
using System.Windows.Forms;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Automation.ObjectFrame;
using Siemens.Welrator.Hmi.WinCCIDB.Common;
#endregion

namespace Siemens.Welrator.Hmi.WinCCIDB.CSV.Views
{
  public class ConsumerConnectionViewStarter : ViewStarterBase
  {

    #region Properties
    public override Control Control
    {
      get
      {
        if (ViewUserControl == null)
        {
          ViewUserControl = new CSVConnectionMapping(this.WorkingContext, BaseCoreObject);
        }
        return ViewUserControl;
      }
    }
    #endregion Properties

    #region Methods
    /// <summary>
    /// GetService: Method to return the intialized instance of respective user control.
    /// </summary>
    /// <param name="serviceType"></param>
    /// <returns></returns>
    public override object GetService(Type serviceType)
    {
      // check for the service type passed and then return the respective UserControl instance
      if (serviceType == typeof(Siemens.Welrator.Hmi.WinCCIDB.CSV.Views.CSVConnectionMapping))
      {
        if (ViewUserControl == null)
        {
          ViewUserControl = new CSVConnectionMapping(this.WorkingContext, BaseCoreObject);
        }
        return ViewUserControl;
      }
      if (serviceType == typeof(ICoreObject) && BaseCoreObject != null)
      {
        return BaseCoreObject.GetParent();
      }
      return base.GetService(serviceType);
    }

    #endregion
  }
}
