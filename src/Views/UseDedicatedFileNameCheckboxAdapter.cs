using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.ObjectFrame;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using System;
using System.Globalization;
using System.Linq;

namespace Siemens.Welrator.Hmi.WinCCIDB.CSV.Views
{
    /// <summary>
    /// The adapter class for the "UseDedicatedFileName" property of CSV connection unit.
    /// </summary>
    internal class UseDedicatedFileNameCheckboxAdapter : WrapperAdapter
    {
       private IPropertyAdapter m_ArchFileMaxEntryChkbAdp = null;
       private ICoreObject m_CoreObject = null;

        /// <summary>
        /// The construct function.
        /// </summary>
        /// <param name="useDedicatedFileNameAdap">"UseDedicatedFileName" property adapter of CSV connection unit.</param>
        /// <param name="coreObject">The core object on which the adapter work.</param>
        public UseDedicatedFileNameCheckboxAdapter(IPropertyAdapter useDedicatedFileNameAdap, ICoreObject coreObject) : base(useDedicatedFileNameAdap)
        {
            if (null == coreObject)
            {
                return;
            }

            m_CoreObject = coreObject;
            IPropertyContainer propertyContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(coreObject);
            if (null != propertyContainer)
            {
                m_ArchFileMaxEntryChkbAdp = propertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerConnectionData.ArchieveFileatMaximumEntry"];
            }
        }

        private event EventHandler<PropertyAdapterUpdateEventArgs> m_PropertyChanged;

        /// <summary>
        /// The event raised when the value of property is updated.
        /// </summary>
        public override event EventHandler<PropertyAdapterUpdateEventArgs> PropertyChanged
        {
            add
            {
                if (null == m_PropertyChanged && null != m_ArchFileMaxEntryChkbAdp) 
                {
                    m_ArchFileMaxEntryChkbAdp.PropertyChanged += this.ArchFileMaxEntryChkb_PropertyChanged;
                }

                if (null == m_PropertyChanged && null != ThisAdapter)
                {
                   ThisAdapter.PropertyChanged += ThisAdapterPropertyChanged;
                }

                if (null == m_PropertyChanged || null == m_PropertyChanged.GetInvocationList() ||
                      !m_PropertyChanged.GetInvocationList().Contains(value))
                {
                   m_PropertyChanged += value;
                }
            }

            remove
            {
                if (null != m_PropertyChanged)
                {
                   m_PropertyChanged -= value;
                }

                if (null == m_PropertyChanged && null != ThisAdapter)
                {
                   ThisAdapter.PropertyChanged -= ThisAdapterPropertyChanged;
                }

                if (null == m_PropertyChanged && null != m_ArchFileMaxEntryChkbAdp) 
                {
                   m_ArchFileMaxEntryChkbAdp.PropertyChanged -= this.ArchFileMaxEntryChkb_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// The enable state of the control which the adapter adapted.
        /// To determine if the control shall be enable in scenario that "ArchiveFileatMaximumEntry" check box 
        /// controling the enable state of Use dedicated file name checkbox if "ArchiveFileatMaximumEntry" check box is checked.
        /// </summary>
        public override bool Enable
        {
            get
            {
                if (m_CoreObject != null && Convert.ToBoolean((m_CoreObject.GetAttributeSet(typeof(ICSVConsumerConnectionData)) as ICSVConsumerConnectionData).ArchieveFileatMaximumEntry, new CultureInfo("en-US")))
                {
                    return true;
                }
                return false;
            }
        }

        private void ArchFileMaxEntryChkb_PropertyChanged(object sender, PropertyAdapterUpdateEventArgs e)
        {
            m_PropertyChanged(sender, new PropertyAdapterUpdateEventArgs(true, false));
        }

        /// <summary>
        /// The respone of ThisAdapter's PropertyChanged event.
        /// </summary>
        /// <param name="sender">The sender of this event.</param>
        /// <param name="e">Arguments of the event.</param>
        protected override void ThisAdapterPropertyChanged(object sender, PropertyAdapterUpdateEventArgs e)
        {
            m_PropertyChanged(sender, new PropertyAdapterUpdateEventArgs(true, false));
        }
    }
}
