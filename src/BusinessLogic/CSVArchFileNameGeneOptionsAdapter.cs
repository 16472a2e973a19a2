/*
 * Exposes the CSV consumer connection's archive file name generation option as a combobox property
 * whose value is the option's enum name. The constructor looks up two sibling adapters in the core
 * object's property container: the archive-at-maximum-entry checkbox and the maximum entry count.
 * The first subscriber to PropertyChanged hooks both of them, so editing either one makes this
 * adapter re-raise its own change and lets subscribers re-read Enable. Enable combines the
 * checkbox flag stored on the core object with a parse of the maximum entry text. The setter
 * writes the chosen name back through the property container as an enum value.
 */
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.ObjectFrame;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.BusinessLogic;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.View;
using System;
using System.ComponentModel;
using System.Linq;

namespace Siemens.Welrator.Hmi.WinCCIDB.CSV.BusinessLogic
{
    #region CSVArchiveFileNameGenerationOptionsAdapter

    /// <summary>
    /// Adapter class for property "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ArchiveFileNameGenerationExt.ArchiveFileNameGenerationOption"
    /// </summary>
    class CSVArchFileNameGeneOptionsAdapter : DefaultAdapter
    {
        #region Members

        /// <summary>
        /// Checkbox adapter for ArchieveFileatMaximumEntry. It stays null when no container was
        /// retrieved, and then no change forwarding is set up for it.
        /// </summary>
        private IPropertyAdapter m_ArchFileMaxEntryChkbAdp;
        /// <summary>
        /// Adapter for IMaxEntries.MaxEntries. MaxentryValidation parses its value, and when it is
        /// null that validation fails.
        /// </summary>
        private IPropertyAdapter m_MaxEntrytxtbAdp;

        /// <summary>
        /// PropertyChanged event handler
        /// </summary>
        event EventHandler<PropertyAdapterUpdateEventArgs> m_PropertyChanged;

        #endregion Members

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="coreObject">CSV Consumer Connection Data Core object</param>
        public CSVArchFileNameGeneOptionsAdapter(ICoreObject coreObject)
        {
            // A null core object leaves CoreObject and both sibling adapters unset, so
            // PropertyValue returns null and Enable returns false.
            if (coreObject == null)
            {
                return;
            }
            CoreObject = coreObject;

            IPropertyContainer container = CommonHelper.SingletonInstance.RetrievePropertyContainer(coreObject);
            if (container != null)
            {
                m_ArchFileMaxEntryChkbAdp = container["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerConnectionData.ArchieveFileatMaximumEntry"];
                m_MaxEntrytxtbAdp = container["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IMaxEntries.MaxEntries"];
            }
        }
        #endregion Constructor

        #region DefaultAdapter

        #region Properties

        #region PropertyChanged

        /// <summary>
        /// Occurs when the property value changes.
        /// </summary>
        public override event EventHandler<PropertyAdapterUpdateEventArgs> PropertyChanged
        {
            add
            {
                // Sibling adapters are subscribed only when the first external handler arrives, so
                // each is hooked once however many handlers attach. Both feed the same forwarding
                // handler.
                if (m_PropertyChanged == null && m_ArchFileMaxEntryChkbAdp != null)
                {
                    m_ArchFileMaxEntryChkbAdp.PropertyChanged += ArchFileMaxEntryChkb_PropertyChanged;
                }
                if (m_PropertyChanged == null && m_MaxEntrytxtbAdp != null)
                {
                    m_MaxEntrytxtbAdp.PropertyChanged += ArchFileMaxEntryChkb_PropertyChanged;
                }
                // A handler already in the invocation list is not added again, so attaching the
                // same delegate twice still gives one callback per change.
                if (m_PropertyChanged == null || (m_PropertyChanged.GetInvocationList() == null || !m_PropertyChanged.GetInvocationList().Contains(value)))
                {
                    m_PropertyChanged += value;
                }
            }
            remove
            {
                if (m_PropertyChanged != null)
                {
                    m_PropertyChanged -= value;
                }

                // Once the last handler is removed the field is null again, and the sibling
                // subscriptions are dropped to mirror the add accessor.
                if (m_PropertyChanged == null && m_MaxEntrytxtbAdp != null)
                {
                    m_MaxEntrytxtbAdp.PropertyChanged -= ArchFileMaxEntryChkb_PropertyChanged;
                }

                if (m_PropertyChanged == null && m_ArchFileMaxEntryChkbAdp != null)
                {
                    m_ArchFileMaxEntryChkbAdp.PropertyChanged -= ArchFileMaxEntryChkb_PropertyChanged;
                }
            }
        }

        #endregion PropertyChanged

        /// <summary>
        /// Gets the property name that this adapter encapsulates.
        /// </summary>
        public override string PropertyName
        {
            get
            {
                return "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ArchiveFileNameGenerationExt.ArchiveFileNameGenerationOption";
            }
        }

        /// <summary>
        /// Gets/Sets the property value.
        /// </summary>
        public override object PropertyValue
        {
            get
            {
                // Returns the enum name, for example FileWithAbsTime, so the value matches one of
                // the strings offered by TypeConverter. It returns null when the core object has
                // no connection data attribute set.
                if (CoreObject != null && CoreObject.GetAttributeSet(typeof(ICSVConsumerConnectionData)) != null)
                {
                    return ((ICSVConsumerConnectionData)CoreObject.GetAttributeSet(typeof(ICSVConsumerConnectionData))).ArchiveFileNameGenerationEnum.ToString();
                }
                return null;
            }
            set
            {
                if (CoreObject != null)
                {
                    var serviceProvider = CoreObject as IServiceProvider;
                    IPropertyContainer propertyContainer = serviceProvider.GetService(typeof(IPropertyContainer)) as IPropertyContainer;
                    // The value is written only when a property container is available and exposes
                    // the maximum-entry property; otherwise the assignment is ignored.
                    if (propertyContainer != null && propertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerConnectionData.ArchieveFileatMaximumEntry"] != null)
                    {
                        // The incoming value is turned into text with the en-US culture and parsed
                        // as an ArchiveFileNameGenerationOption name, so the combobox string
                        // FileWithAbsInUTCTime becomes that enum member. A name that matches no
                        // member makes Enum.Parse throw.
                        propertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerConnectionData.ArchiveFileNameGenerationEnum"].PropertyValue = Enum.Parse(typeof(ArchiveFileNameGenerationOption), Convert.ToString(value, System.Globalization.CultureInfo.CreateSpecificCulture("en-US")));
                    }
                }
            }
        }

        /// <summary>
        ///Gets Enabled flag to support Readonly flags.
        /// </summary>
        public override bool Enable
        {
            get
            {
                // The maximum entry validation runs on every read, before the checkbox flag is
                // looked at.
                bool updateStatus = MaxentryValidation();
                if (CoreObject != null && CoreObject.GetAttributeSet(typeof(ICSVConsumerConnectionData)) != null)
                {
                    // When the stored checkbox flag is cleared the combobox is disabled whatever
                    // the entry count. Without connection data, only the count decides.
                    if (!((ICSVConsumerConnectionData)CoreObject.GetAttributeSet(typeof(ICSVConsumerConnectionData))).ArchieveFileatMaximumEntry)
                    {
                        return false;
                    }
                }

                // Example: with the checkbox set, MaxEntries "500" yields true, while "0" or "abc"
                // yields false.
                if (updateStatus)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Gets the type converter which will be used to map the property value to UI element and vice verse.
        /// </summary>
        public override TypeConverter TypeConverter
        {
            get
            {
                // A new converter is built on each read with the three option names in this order.
                // These are the strings PropertyValue returns and the setter parses.
                return new OptionsTypeConverter(((ArchiveFileNameGenerationOption.FileWithAbnincTime).ToString()),
                                ((ArchiveFileNameGenerationOption.FileWithAbsInUTCTime).ToString()),
                                ((ArchiveFileNameGenerationOption.FileWithAbsTime).ToString()));// Actual COMBOBOX options. This is what a user gets to choose.
            }
        }
        #endregion Properties

        #endregion DefaultAdapter

        #region Handler

        /// <summary>
        /// ArchFileMaxEntryChkb_PropertyChanged event handler.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Argument passed</param>
        private void ArchFileMaxEntryChkb_PropertyChanged(object sender, PropertyAdapterUpdateEventArgs e)
        {
            // A change on either sibling adapter is re-raised to this adapter's subscribers with
            // the original sender, since either one can change the Enable result.
            m_PropertyChanged(sender, new PropertyAdapterUpdateEventArgs(true, false));
        }

        #endregion Handler

        #region User Defined Functions

        /// <summary>
        /// Maximum Entry Validation
        /// </summary>
        /// <returns>true if passed</returns>
        private bool MaxentryValidation()
        {
            // Starts at 0 so that a missing MaxEntries adapter fails the check below.
            int iMaxEntry = 0;
            // Text that is not an integer maps to -1: "abc" gives -1, while "12" gives 12.
            if ((m_MaxEntrytxtbAdp != null) && (!int.TryParse(m_MaxEntrytxtbAdp.PropertyValue.ToString(), out iMaxEntry)))
            {
                iMaxEntry = -1;
            }

            // Only counts of at least 1 pass. Zero, negative numbers and unparsable text all
            // return false.
            if (iMaxEntry < 1)
            {
                return false;
            }

            return true;
        }

        #endregion User Defined Functions
    }
    #endregion CSVArchiveFileNameGenerationOptionsAdapter
}
