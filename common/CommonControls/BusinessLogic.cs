using System;
using System.Collections.Generic;
using System.ComponentModel;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.ObjectFrame.BusinessLogic;

namespace Siemens.Welrator.Hmi.WinCCIDB.CommonControls.BusinessLogic
{
    /// <summary>Base of the adapters a business logic adds to an object's property container.</summary>
    public abstract class DefaultAdapter : IPropertyAdapter
    {
        private event EventHandler<PropertyAdapterUpdateEventArgs> m_PropertyChanged;

        public ICoreObject CoreObject { get; set; }

        public abstract string PropertyName { get; }

        public abstract object PropertyValue { get; set; }

        public virtual event EventHandler<PropertyAdapterUpdateEventArgs> PropertyChanged
        {
            add { m_PropertyChanged += value; }
            remove { m_PropertyChanged -= value; }
        }

        public virtual bool Enable => true;

        /// <summary>The converter of the value's type.</summary>
        public virtual TypeConverter TypeConverter
        {
            get
            {
                object value = PropertyValue;
                return value == null ? null : TypeDescriptor.GetConverter(value.GetType());
            }
        }

        public virtual object GetService(Type serviceType) => null;
    }

    /// <summary>Hands the host the adapters of a business logic.</summary>
    public class ExtenderBase : IPropertyContainerExtender
    {
        private readonly List<IPropertyAdapter> m_Adapters;

        public ExtenderBase(params IPropertyAdapter[] adapters)
        {
            m_Adapters = new List<IPropertyAdapter>(adapters);
        }

        public IEnumerable<IPropertyAdapter> Adapters => m_Adapters;
    }

    /// <summary>The business logic object of a core object: serves its extender to the host.</summary>
    public class BaseDataLogic<T> : IBusinessLogicObject
    {
        private readonly T m_Service;

        public BaseDataLogic(T service, ICoreObject coreObject)
        {
            m_Service = service;
        }

        public object GetService(Type serviceType) => serviceType == typeof(T) ? (object)m_Service : null;
    }
}
