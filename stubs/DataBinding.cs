// Stand-in for the host's data binding (Siemens.Automation.Basics.DataBinding): property containers
// and adapters that connect the object model to the UI, with validation and error reporting.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace Siemens.Automation.Basics.DataBinding
{
    /// <summary>One bindable property of an object.</summary>
    public interface IPropertyAdapter : IServiceProvider
    {
        string PropertyName { get; }
        object PropertyValue { get; set; }
        bool Enable { get; }
        TypeConverter TypeConverter { get; }
        event EventHandler<PropertyAdapterUpdateEventArgs> PropertyChanged;
    }

    /// <summary>The adapters of an object, by property name.</summary>
    public interface IPropertyContainer
    {
        IPropertyAdapter this[string propertyName] { get; }
    }

    /// <summary>The adapters a business logic adds to (or lays over) an object's container.</summary>
    public interface IPropertyContainerExtender
    {
        IEnumerable<IPropertyAdapter> Adapters { get; }
    }

    public class PropertyAdapterUpdateEventArgs : EventArgs
    {
        // The flags tell whether the value and the state changed; no receiver here reads them.
        public PropertyAdapterUpdateEventArgs(bool valueChanged, bool stateChanged)
        {
        }
    }

    public enum ErrorState
    {
        NoError,
        OK,
        Warning,
        Error
    }

    public interface IErrorInfo
    {
        ErrorState ErrorState { get; set; }
        string ErrorDescription { get; set; }
    }

    /// <summary>Checks a value before a control writes it to its adapter.</summary>
    public interface IPropertyValidateValue
    {
        bool ValidateValue(object inputValue, ITypeDescriptorContext typeContext, CultureInfo cultureInfo, IErrorInfo errorInfo);
    }

    /// <summary>The error a validation reports.</summary>
    public class ErrorInfo : IErrorInfo
    {
        public ErrorState ErrorState { get; set; }
        public string ErrorDescription { get; set; }
    }
}
