/*
 * Builds the business logic for a core object's timestamp column. It creates two adapters: one for
 * whether the timestamp is active, which also gets the factory's working context, and one for the
 * column. Both go into an ExtenderBase, which a BaseDataLogic serves to the host. The logic object
 * is set on the core object under the service cookie and also returned; a null core object gives
 * null.
 */
using Siemens.Automation.Basics;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.ObjectFrame.BusinessLogic;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.BusinessLogic;

namespace Siemens.Welrator.Hmi.WinCCIDB.CSV.BusinessLogic
{
    /// <summary>
    /// Business Logic factory of the CSV consumer's timestamp column
    /// </summary>
    public class CsvTimeStampLogicFactory : AbstractDlc, IBusinessLogicObjectFactory
    {
        /// <summary>
        /// Creates business logic object
        /// </summary>
        /// <param name="coreObject">Core object</param>
        /// <param name="serviceCookie">Service cookie</param>
        /// <returns>Returns business logic object</returns>
        public IBusinessLogicObject CreateBusinessLogicObject(ICoreObject coreObject, int serviceCookie)
        {
            if (coreObject == null)
            {
                return null;
            }
            TimeStampActiveAdapter activeAdapter = new TimeStampActiveAdapter(coreObject, WorkingContext);
            TimeStampColumnsAdapter columnsAdapter = new TimeStampColumnsAdapter(coreObject);
            ExtenderBase propertyContainerExtender = new ExtenderBase(activeAdapter, columnsAdapter);
            BaseDataLogic<IPropertyContainerExtender> logObj = new BaseDataLogic<IPropertyContainerExtender>(propertyContainerExtender, coreObject);
            IBusinessLogicConnector businessLogicConnector = coreObject as IBusinessLogicConnector;
            // Attaches the logic under serviceCookie; the same object is also returned to the
            // caller.
            businessLogicConnector.SetBusinessLogic(serviceCookie, logObj);
            return logObj;
        }
    }
}
