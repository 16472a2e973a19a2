// Stand-in for the host's UI control library (Siemens.Automation.UI.Controls): the facades that bind
// controls to property adapters, and the view adapter that creates them from the controls' Tags.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Siemens.Automation.Basics.DataBinding;

namespace Siemens.Automation.UI.Controls
{
    /// <summary>
    /// Binds one control to a property adapter: shows the adapter's value and enable state, refreshes
    /// when the adapter changes, and writes user input back once the adapter's validator accepts it.
    /// </summary>
    public abstract class ControlFacade : IDisposable
    {
        private IPropertyAdapter m_Adapter;
        private bool m_Refreshing;

        protected ControlFacade(Control control)
        {
            Control = control;
            Control.Disposed += ControlDisposed;
        }

        protected Control Control { get; }

        public IPropertyAdapter Adapter
        {
            get => m_Adapter;
            set
            {
                if (m_Adapter != null)
                {
                    m_Adapter.PropertyChanged -= AdapterPropertyChanged;
                }
                m_Adapter = value;
                if (m_Adapter != null)
                {
                    m_Adapter.PropertyChanged += AdapterPropertyChanged;
                    RefreshControl();
                }
            }
        }

        public void Dispose()
        {
            Adapter = null;
            Control.Disposed -= ControlDisposed;
            Detach();
        }

        /// <summary>Shows the adapter's state in the control.</summary>
        protected abstract void ShowValue();

        /// <summary>Stops listening to the control.</summary>
        protected abstract void Detach();

        /// <summary>
        /// Writes user input to the adapter, unless this facade is refreshing the control itself or the
        /// adapter's validator refuses it; a refusal shows the error and, if asked, shows the adapter's value again.
        /// </summary>
        protected void Commit(object input, bool revertOnRefusal)
        {
            if (m_Adapter == null || m_Refreshing)
            {
                return;
            }
            IErrorInfo errorInfo = new ErrorInfo();
            if (m_Adapter.GetService(typeof(IPropertyValidateValue)) is IPropertyValidateValue validator
                && !validator.ValidateValue(input, null, CultureInfo.CurrentCulture, errorInfo))
            {
                ErrorProvider.SetValidationError(Control, errorInfo.ErrorDescription);
                if (revertOnRefusal)
                {
                    RefreshControl();
                }
                return;
            }
            ErrorProvider.SetValidationError(Control, string.Empty);
            m_Adapter.PropertyValue = input;
        }

        protected void RefreshControl()
        {
            if (m_Adapter == null || Control.IsDisposed)
            {
                return;
            }
            m_Refreshing = true;
            try
            {
                Control.Enabled = m_Adapter.Enable;
                ShowValue();
            }
            finally
            {
                m_Refreshing = false;
            }
        }

        private void AdapterPropertyChanged(object sender, PropertyAdapterUpdateEventArgs e) => RefreshControl();

        private void ControlDisposed(object sender, EventArgs e) => Dispose();
    }

    public class TextBoxFacade : ControlFacade
    {
        private readonly System.Windows.Forms.TextBox m_TextBox;

        public TextBoxFacade(System.Windows.Forms.TextBox control) : base(control)
        {
            m_TextBox = control;
            m_TextBox.Validating += TextBoxValidating;
        }

        protected override void ShowValue() => m_TextBox.Text = Convert.ToString(Adapter.PropertyValue, CultureInfo.CurrentCulture);

        protected override void Detach() => m_TextBox.Validating -= TextBoxValidating;

        private void TextBoxValidating(object sender, CancelEventArgs e) => Commit(m_TextBox.Text, false);
    }

    public class CheckBoxFacade : ControlFacade
    {
        private readonly System.Windows.Forms.CheckBox m_CheckBox;

        public CheckBoxFacade(System.Windows.Forms.CheckBox control) : base(control)
        {
            m_CheckBox = control;
            m_CheckBox.CheckedChanged += CheckedChanged;
        }

        protected override void ShowValue() => m_CheckBox.Checked = Convert.ToBoolean(Adapter.PropertyValue, CultureInfo.CurrentCulture);

        protected override void Detach() => m_CheckBox.CheckedChanged -= CheckedChanged;

        private void CheckedChanged(object sender, EventArgs e) => Commit(m_CheckBox.Checked, true);
    }

    public class ComboBoxFacade : ControlFacade
    {
        private readonly System.Windows.Forms.ComboBox m_ComboBox;

        public ComboBoxFacade(System.Windows.Forms.ComboBox control) : base(control)
        {
            m_ComboBox = control;
            m_ComboBox.SelectedIndexChanged += SelectedIndexChanged;
        }

        protected override void ShowValue()
        {
            TypeConverter converter = Adapter.TypeConverter;
            List<string> items = new List<string>();
            if (converter != null && converter.GetStandardValuesSupported())
            {
                foreach (object item in converter.GetStandardValues() ?? new object[0])
                {
                    items.Add(Convert.ToString(item, CultureInfo.CurrentCulture));
                }
            }
            bool same = items.Count == m_ComboBox.Items.Count;
            for (int i = 0; same && i < items.Count; i++)
            {
                same = Equals(items[i], m_ComboBox.Items[i]);
            }
            if (!same)
            {
                m_ComboBox.Items.Clear();
                m_ComboBox.Items.AddRange(items.ToArray());
            }
            string value = Convert.ToString(Adapter.PropertyValue, CultureInfo.CurrentCulture);
            m_ComboBox.SelectedIndex = items.IndexOf(value);
            if (m_ComboBox.SelectedIndex < 0)
            {
                m_ComboBox.Text = value;
            }
        }

        protected override void Detach() => m_ComboBox.SelectedIndexChanged -= SelectedIndexChanged;

        private void SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_ComboBox.SelectedIndex >= 0)
            {
                Commit(Convert.ToString(m_ComboBox.SelectedItem, CultureInfo.CurrentCulture), true);
            }
        }
    }

    /// <summary>A radio button bound to one option of a property: checked while the value is that option.</summary>
    internal class RadioButtonFacade : ControlFacade
    {
        private readonly System.Windows.Forms.RadioButton m_RadioButton;
        private readonly string m_Option;

        public RadioButtonFacade(System.Windows.Forms.RadioButton control, string option) : base(control)
        {
            m_RadioButton = control;
            m_Option = option;
            m_RadioButton.CheckedChanged += CheckedChanged;
        }

        protected override void ShowValue() => m_RadioButton.Checked = Convert.ToString(Adapter.PropertyValue, CultureInfo.CurrentCulture) == m_Option;

        protected override void Detach() => m_RadioButton.CheckedChanged -= CheckedChanged;

        private void CheckedChanged(object sender, EventArgs e)
        {
            if (m_RadioButton.Checked)
            {
                Commit(m_Option, true);
            }
        }
    }

    /// <summary>Creates a facade for every child control whose Tag names a property of a container.</summary>
    public class ViewAdapter : IDisposable
    {
        private const string OptionSeparator = "##";
        private readonly List<ControlFacade> m_Facades = new List<ControlFacade>();

        public void CreateFacades(Control control, IPropertyContainer container)
        {
            foreach (Control child in control.Controls)
            {
                if (child.Tag is string name)
                {
                    int separator = name.IndexOf(OptionSeparator, StringComparison.Ordinal);
                    bool isOption = child is System.Windows.Forms.RadioButton && separator >= 0;
                    IPropertyAdapter adapter = container[isOption ? name.Substring(0, separator) : name];
                    ControlFacade facade = adapter == null ? null : NewFacade(child, isOption ? name.Substring(separator + OptionSeparator.Length) : null);
                    if (facade != null)
                    {
                        facade.Adapter = adapter;
                        m_Facades.Add(facade);
                    }
                }
                CreateFacades(child, container);
            }
        }

        private static ControlFacade NewFacade(Control control, string option)
        {
            switch (control)
            {
                case System.Windows.Forms.RadioButton radioButton when option != null:
                    return new RadioButtonFacade(radioButton, option);
                case System.Windows.Forms.TextBox textBox:
                    return new TextBoxFacade(textBox);
                case System.Windows.Forms.CheckBox checkBox:
                    return new CheckBoxFacade(checkBox);
                case System.Windows.Forms.ComboBox comboBox:
                    return new ComboBoxFacade(comboBox);
                default:
                    return null;
            }
        }

        public void Dispose()
        {
            foreach (ControlFacade facade in m_Facades)
            {
                facade.Dispose();
            }
            m_Facades.Clear();
        }
    }
}
