/*
 * Holds the identifiers of the CSV consumer's configuration, connection and target-configuration
 * views as internal constants; the private constructor prevents instances.
 */
namespace Siemens.Welrator.Hmi.WinCCIDB.CSV
{
    public class ViewIDs
    {
        #region Constructors
        private ViewIDs()
        {
        }
        #endregion

        #region Data

        internal const string ConsumerView = "Siemens.Welrator.Hmi.WinCCIDB.CSV.ConsumerConfigurationView";
        internal const string ConnectionView = "Siemens.Welrator.Hmi.WinCCIDB.CSV.ConsumerConnectionView";
        internal const string TargetConfigurationView = "Siemens.Welrator.Hmi.WinCCIDB.CSV.TargetConfigurationView";

        #endregion
    }
}
