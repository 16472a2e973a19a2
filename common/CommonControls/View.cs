using System.ComponentModel;

namespace Siemens.Welrator.Hmi.WinCCIDB.CommonControls.View
{
    /// <summary>Offers the options a property can take; nothing else is accepted.</summary>
    public class OptionsTypeConverter : StringConverter
    {
        private readonly string[] m_Options;

        public OptionsTypeConverter(params string[] options)
        {
            m_Options = options;
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) => true;

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) => true;

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) => new StandardValuesCollection(m_Options);
    }
}
