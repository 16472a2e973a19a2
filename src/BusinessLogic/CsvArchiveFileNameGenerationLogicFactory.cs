/*
 * Builds the business logic for the archive file name generation option. For a non-null core
 * object it wraps a new CSVArchFileNameGeneOptionsAdapter in an ExtenderBase and places that in a
 * BaseDataLogic bound to the core object. It then registers the result on the object under the
 * given service cookie and returns it.
 */
using Siemens.Automation.Basics;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.CommonServices;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.ObjectFrame.BusinessLogic;
using Siemens.Automation.ObjectFrame.CoreNav;
using Siemens.Automation.ObjectFrame.ObjectSet;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.BusinessLogic;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using System.Windows.Forms;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;

namespace Siemens.Welrator.Hmi.WinCCIDB.CSV.BusinessLogic
{
    /// <summary>
    /// Business Logic factory
    /// </summary>
    public class CsvArchiveFileNameGenerationLogicFactory : AbstractDlc, IBusinessLogicObjectFactory
    {
        #region User Defined Functions

        /// <summary>
        /// Creates business logic object
        /// </summary>
        /// <param name="coreObject">Core object</param>
        /// <param name="serviceCookie">Service cookie</param>
        /// <returns>Returns business logic object</returns>
        public IBusinessLogicObject CreateBusinessLogicObject(ICoreObject coreObject, int serviceCookie)
        {
            // A null core object yields null and nothing is registered.
            if (coreObject == null)
            {
                return null;
            }
            CSVArchFileNameGeneOptionsAdapter adapter = new CSVArchFileNameGeneOptionsAdapter(coreObject);
            ExtenderBase propertyContainerExtender = new ExtenderBase(adapter);
            BaseDataLogic<IPropertyContainerExtender> logObj = new BaseDataLogic<IPropertyContainerExtender>(propertyContainerExtender, coreObject);
            // Registration goes through the core object's IBusinessLogicConnector under the
            // caller's service cookie, and the same logic object is then returned to the caller.
            IBusinessLogicConnector businessLogicConnector = coreObject as IBusinessLogicConnector;
            businessLogicConnector.SetBusinessLogic(serviceCookie, logObj);
            return logObj;
        }

        #endregion User Defined Functions
    }
}
