// Stand-in for the host's object model (Siemens.Automation.ObjectFrame): core objects with their
// attribute sets, links and parents, business logic and a property container per object.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.ObjectFrame.BusinessLogic;

namespace Siemens.Automation.ObjectFrame
{
    public interface ICoreObject
    {
        object GetAttributeSet(Type attributeSetType);
        object GetAttributeSet(Type attributeSetType, bool createIfMissing);
        ICoreObject GetParent();
        ICoreObject GetLinkedObject(string linkName);
        ICoreObject GetLinkedObject(string linkName, GetLinkedObjectsFlags flags);
        Type GetObjectType();
    }

    /// <summary>The name and version every object carries.</summary>
    public interface ICoreAttributes
    {
        string Name { get; set; }
        string Version { get; set; }
    }

    [Flags]
    public enum GetLinkedObjectsFlags
    {
        GLO_ResolveInstanceOf = 0x1,
        GLO_Realize = 0x2,
        UseNameFilter = 0x4,
        UseObjectTypeFilter = 0x8,
        OnlyDirectConnection = 0x10,
        Referenced = 0x20,
        SearchAllTypes = 0x40,
        GetByEndpoint1BlockObjectMask = 0x80,
        GetByEndpoint2BlockObjectMask = 0x100,
        GetOnlySpecifiedObjects = 0x200,
        MustHaveRootObjectPath = 0x400,
        GetOneWay = 0x1000,
        GetPartialMatch = 0x2000,
        RemoveDuplicates = 0x8000
    }

    /// <summary>
    /// An object of the host's model. Each attribute set is one of the model's interfaces, backed by a
    /// property bag; its property container holds one adapter per attribute-set property, overlaid by
    /// the adapters of the business logics set on the object.
    /// </summary>
    public class CoreObject : ICoreObject, IServiceProvider, IBusinessLogicConnector, IPropertyContainer
    {
        private readonly Type m_ObjectType;
        private readonly CoreObject m_Parent;
        private readonly Dictionary<Type, object> m_AttributeSets = new Dictionary<Type, object>();
        private readonly Dictionary<string, ICoreObject> m_Links = new Dictionary<string, ICoreObject>();
        private readonly Dictionary<int, IBusinessLogicObject> m_BusinessLogics = new Dictionary<int, IBusinessLogicObject>();
        private readonly Dictionary<string, AttributeAdapter> m_Adapters = new Dictionary<string, AttributeAdapter>();

        public CoreObject(Type objectType, CoreObject parent, params Type[] attributeSetTypes)
        {
            m_ObjectType = objectType;
            m_Parent = parent;
            foreach (Type type in attributeSetTypes)
            {
                m_AttributeSets[type] = new AttributeSetProxy(type, this).GetTransparentProxy();
            }
        }

        public void Link(string linkName, ICoreObject target) => m_Links[linkName] = target;

        public object GetAttributeSet(Type attributeSetType) => GetAttributeSet(attributeSetType, false);

        public object GetAttributeSet(Type attributeSetType, bool createIfMissing)
        {
            m_AttributeSets.TryGetValue(attributeSetType, out object set);
            return set;
        }

        public ICoreObject GetParent() => m_Parent;

        public ICoreObject GetLinkedObject(string linkName) => GetLinkedObject(linkName, 0);

        public ICoreObject GetLinkedObject(string linkName, GetLinkedObjectsFlags flags)
        {
            m_Links.TryGetValue(linkName, out ICoreObject target);
            return target;
        }

        public Type GetObjectType() => m_ObjectType;

        public object GetService(Type serviceType) => serviceType == typeof(IPropertyContainer) ? this : null;

        public void SetBusinessLogic(int serviceCookie, IBusinessLogicObject businessLogic) => m_BusinessLogics[serviceCookie] = businessLogic;

        public IPropertyAdapter this[string propertyName]
        {
            get
            {
                foreach (IBusinessLogicObject logic in m_BusinessLogics.Values)
                {
                    IPropertyAdapter adapter = (logic.GetService(typeof(IPropertyContainerExtender)) as IPropertyContainerExtender)?
                        .Adapters.FirstOrDefault(a => a.PropertyName == propertyName);
                    if (adapter != null)
                    {
                        return adapter;
                    }
                }
                if (!m_Adapters.TryGetValue(propertyName, out AttributeAdapter plain))
                {
                    plain = (from set in m_AttributeSets.Keys
                             from property in set.GetProperties()
                             where set.FullName + "." + property.Name == propertyName
                             select new AttributeAdapter(this, set, property)).FirstOrDefault();
                    if (plain == null)
                    {
                        return null;
                    }
                    m_Adapters[propertyName] = plain;
                }
                return plain;
            }
        }

        internal void OnAttributeChanged(Type attributeSetType, string property)
        {
            if (m_Adapters.TryGetValue(attributeSetType.FullName + "." + property, out AttributeAdapter adapter))
            {
                adapter.RaisePropertyChanged();
            }
        }

        /// <summary>Backs an attribute-set interface with a property bag.</summary>
        private class AttributeSetProxy : RealProxy
        {
            private readonly Type m_Type;
            private readonly CoreObject m_Owner;
            private readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();

            public AttributeSetProxy(Type type, CoreObject owner) : base(type)
            {
                m_Type = type;
                m_Owner = owner;
                foreach (PropertyInfo property in type.GetProperties())
                {
                    Type t = property.PropertyType;
                    m_Values[property.Name] = t == typeof(string) ? string.Empty : (t.IsValueType ? Activator.CreateInstance(t) : null);
                }
            }

            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                string name = call.MethodName;
                if (name.StartsWith("get_", StringComparison.Ordinal))
                {
                    return new ReturnMessage(m_Values[name.Substring(4)], null, 0, call.LogicalCallContext, call);
                }
                if (name.StartsWith("set_", StringComparison.Ordinal))
                {
                    string property = name.Substring(4);
                    object value = call.InArgs[0];
                    if (!Equals(m_Values[property], value))
                    {
                        m_Values[property] = value;
                        m_Owner.OnAttributeChanged(m_Type, property);
                    }
                    return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
                }
                return new ReturnMessage(new NotSupportedException(name), call);
            }
        }

        /// <summary>The plain adapter of one attribute-set property.</summary>
        private class AttributeAdapter : IPropertyAdapter
        {
            private readonly CoreObject m_Owner;
            private readonly Type m_Set;
            private readonly PropertyInfo m_Property;

            public AttributeAdapter(CoreObject owner, Type set, PropertyInfo property)
            {
                m_Owner = owner;
                m_Set = set;
                m_Property = property;
            }

            public string PropertyName => m_Set.FullName + "." + m_Property.Name;

            public object PropertyValue
            {
                get => m_Property.GetValue(m_Owner.GetAttributeSet(m_Set));
                set => m_Property.SetValue(m_Owner.GetAttributeSet(m_Set), Convert(value));
            }

            public bool Enable => true;

            public TypeConverter TypeConverter => TypeDescriptor.GetConverter(m_Property.PropertyType);

            public event EventHandler<PropertyAdapterUpdateEventArgs> PropertyChanged;

            public object GetService(Type serviceType) => null;

            internal void RaisePropertyChanged() => PropertyChanged?.Invoke(this, new PropertyAdapterUpdateEventArgs(true, false));

            private object Convert(object value)
            {
                Type type = m_Property.PropertyType;
                if (value == null || type.IsInstanceOfType(value))
                {
                    return value;
                }
                if (type.IsEnum && !(value is string))
                {
                    return Enum.ToObject(type, value);
                }
                if (value is string text)
                {
                    return TypeConverter.ConvertFromInvariantString(text);
                }
                return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
            }
        }
    }
}

namespace Siemens.Automation.ObjectFrame.BusinessLogic
{
    /// <summary>The logic the host attaches to an object; asked for its services (such as its extender).</summary>
    public interface IBusinessLogicObject : IServiceProvider
    {
    }

    public interface IBusinessLogicObjectFactory
    {
        IBusinessLogicObject CreateBusinessLogicObject(ICoreObject coreObject, int serviceCookie);
    }

    public interface IBusinessLogicConnector
    {
        void SetBusinessLogic(int serviceCookie, IBusinessLogicObject businessLogic);
    }
}

namespace Siemens.Automation.ObjectFrame.ObjectSet
{
    /// <summary>A change of the project; committed by the code that began it.</summary>
    public class Transaction
    {
        public bool IsCommitted { get; private set; }

        public void Commit() => IsCommitted = true;
    }
}
