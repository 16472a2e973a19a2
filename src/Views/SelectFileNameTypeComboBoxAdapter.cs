/*
 * Adapts the file-name-type combo box of a CSV consumer connection by wrapping the adapter passed
 * to the constructor. The constructor looks up the UseDedicatedFileName and
 * ArchieveFileatMaximumEntry adapters from the core object's property container. The
 * PropertyChanged accessors subscribe to those two adapters and to the wrapped adapter while at
 * least one outside handler is attached. Every change from these sources goes to
 * ThisAdapterPropertyChanged, which re-raises it. Enable reads both flags from the core object's
 * attribute set, and TypeConverter picks the offered items by the type of the provider linked to
 * the core object's parent.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.ObjectFrame;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.BusinessLogic;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Welrator.Hmi.WinCCIDB.Common;
using System.Globalization;

namespace Siemens.Welrator.Hmi.WinCCIDB.CSV.Views
{
    /// <summary>
    /// The adapter class for the file name type selection of CSV connection unit.
    /// </summary>
    internal class SelectFileNameTypeComboBoxAdapter : WrapperAdapter
    {
        #region Private Members

        /// <summary>
        /// Null when the constructor received null; Enable then returns false and TypeConverter
        /// does not rebuild the item list.
        /// </summary>
        private ICoreObject m_CoreObject;

        /// <summary>
        /// The UseDedicateTypeName check box property.
        /// </summary>
        private IPropertyAdapter m_UseDedicatedFileNameChkbAdap;

        /// <summary>
        /// The ArchFileMaxEntry check box property.
        /// </summary>
        private IPropertyAdapter m_ArchFileMaxEntryChkbAdp;

        /// <summary>
        /// Static, so one item list is shared by every instance and is replaced on each
        /// TypeConverter read that has a core object.
        /// </summary>
        private static string[] s_Items = null;
        #endregion

        #region Construction

        /// <summary>
        /// The construct function.
        /// </summary>
        /// <param name="selectFileNameAdap">"UseDedicatedFileName" property adapter of CSV connection unit.</param>
        /// <param name="coreObject">The core object on which the adapter work.</param>
        public SelectFileNameTypeComboBoxAdapter(IPropertyAdapter selectFileNameAdap, ICoreObject coreObject)
            : base(selectFileNameAdap)
        {
            if (null == coreObject)
            {
                // Returning early leaves all three instance fields null, so the add accessor later
                // subscribes only the wrapped adapter.
                return;
            }

            m_CoreObject = coreObject;
            // If no container is returned, both sibling adapters stay null and their subscriptions
            // are skipped in the add and remove accessors.
            IPropertyContainer propertyContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(m_CoreObject);
            if (null != propertyContainer)
            {
                m_UseDedicatedFileNameChkbAdap = propertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerConnectionData.UseDedicatedFileName"];
                m_ArchFileMaxEntryChkbAdp = propertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerConnectionData.ArchieveFileatMaximumEntry"];
            }
        }
        #endregion

        /// <summary>
        /// Event occurs when the value of the adapted property is changed
        /// </summary>
        private event EventHandler<PropertyAdapterUpdateEventArgs> m_PropertyChanged;


        /// <summary>
        /// Event raised when Properties of the WrapperAdapter are changed
        /// </summary>
        public override event EventHandler<PropertyAdapterUpdateEventArgs> PropertyChanged
        {
            add
            {
                // Sources are hooked only while m_PropertyChanged is still null, that is, when the
                // first handler arrives. Each source therefore gets one subscription no matter how
                // many handlers follow.
                if (null == m_PropertyChanged && null != m_ArchFileMaxEntryChkbAdp)
                {
                    m_ArchFileMaxEntryChkbAdp.PropertyChanged += ThisAdapterPropertyChanged;
                }

                if (null == m_PropertyChanged && null != m_UseDedicatedFileNameChkbAdap)
                {
                    m_UseDedicatedFileNameChkbAdap.PropertyChanged += ThisAdapterPropertyChanged;
                }

                if (null == m_PropertyChanged && null != ThisAdapter)
                {
                    ThisAdapter.PropertyChanged += ThisAdapterPropertyChanged;
                }

                // A delegate already in the invocation list is not added again, so subscribing the
                // same handler twice leaves one entry, and a single remove drops it.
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

                // The sources are unhooked only after the last handler is removed, in the reverse
                // order of hooking.
                if (null == m_PropertyChanged && null != ThisAdapter)
                {
                    ThisAdapter.PropertyChanged -= ThisAdapterPropertyChanged;
                }

                if (null == m_PropertyChanged && null != m_UseDedicatedFileNameChkbAdap)
                {
                    m_UseDedicatedFileNameChkbAdap.PropertyChanged -= ThisAdapterPropertyChanged;
                }

                if (null == m_PropertyChanged && null != m_ArchFileMaxEntryChkbAdp)
                {
                    m_ArchFileMaxEntryChkbAdp.PropertyChanged -= ThisAdapterPropertyChanged;
                }
            }
        }

        /// <summary>
        /// Enabling state of the control it wrappes
        /// </summary>
        public override bool Enable
        {
            get
            {
                // Both flags must convert to true. For example, UseDedicatedFileName true with
                // ArchieveFileatMaximumEntry false yields false. The attribute set is fetched
                // separately for each flag.
                if (m_CoreObject != null && Convert.ToBoolean((m_CoreObject.GetAttributeSet(typeof(ICSVConsumerConnectionData)) as ICSVConsumerConnectionData).UseDedicatedFileName, new CultureInfo("en-US")) &&
                     Convert.ToBoolean((m_CoreObject.GetAttributeSet(typeof(ICSVConsumerConnectionData)) as ICSVConsumerConnectionData).ArchieveFileatMaximumEntry, new CultureInfo("en-US")))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Get the TypeConverter of the Property
        /// </summary>
        public override TypeConverter TypeConverter
        {
            get
            {
                if (m_CoreObject != null) 
                {
                    ICoreObject csvObject = m_CoreObject.GetParent();
                    // The provider is found through a link on the parent of the core object, not
                    // on the core object itself.
                    ICoreObject providerObject = csvObject.GetLinkedObject("Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.Provider", GetLinkedObjectsFlags.GetOneWay | GetLinkedObjectsFlags.GetPartialMatch | GetLinkedObjectsFlags.RemoveDuplicates); //0xB
                    // Types are compared by full name. A match with any of these three provider
                    // types offers both the custom and the tag-based file name items.
                    if (providerObject.GetObjectType().FullName == typeof(DyDatabaseProviderData).FullName ||
                        providerObject.GetObjectType().FullName == typeof(OPCDAProviderData).FullName ||
                        providerObject.GetObjectType().FullName == typeof(WinCCUAProviderData).FullName)
                    {
                         s_Items = new string[] { Resources.CSV_UseCustomFileNameComboBoxIteamResX, Resources.CSV_UseFileNameFromWinccTagComboBoxIteamResX };
                    }
                    else
                    { //curve and motion provider should have only custom file name.
                        s_Items = new string[] { Resources.CSV_UseCustomFileNameComboBoxIteamResX }; 
                    }
                }
                // A new converter is built on every read from the current contents of the shared
                // list.
                return new ComboTypeConverter(s_Items, true);
            }
        }

        #region override functions

        /// <summary>
        /// The respone of ThisAdapter's PropertyChanged event.
        /// </summary>
        /// <param name="sender">The sender of this event.</param>
        /// <param name="e">Arguments of the event.</param>
        protected override void ThisAdapterPropertyChanged(object sender, PropertyAdapterUpdateEventArgs e)
        {
            // Each source's change is re-raised with freshly built arguments (true, false) in
            // place of the incoming ones, while the original sender is passed through. Subscribers
            // therefore get the same arguments whichever of the three sources changed.
            m_PropertyChanged(sender, new PropertyAdapterUpdateEventArgs(true, false));
        }

        #endregion
    }
}
