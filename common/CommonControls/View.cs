using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;

namespace Siemens.Welrator.Hmi.WinCCIDB.CommonControls.View
{
    /// <summary>Offers the options a property can take; nothing else is accepted.</summary>
    public class OptionsTypeConverter : ComboTypeConverter
    {
        public OptionsTypeConverter(params string[] options) : base(options, true)
        {
        }
    }
}
